/*
 * Each test gets its own temporary folder holding a small red GIF and green JPEG, and a form
 * started with no preferences file. Dispose closes the form unless the test already has, then
 * deletes the folder. Helpers reach Form1's private fields and handlers by name: the document
 * object, the page text in the second status panel, the notes box, the dirty flag, the toolbar
 * handler and Alt+arrow keys. Dialog answers are given before the click that raises them, in the
 * order the dialogs appear.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Ink;
using Xunit;

namespace SimpleNotesAndScreenshots.Tests
{
	// File and Document menus, page turning and notes kept per page, each driven through Form1's menus, toolbar and dialogs
	public class DocumentTests : IDisposable
	{
		const string App = "BIRD Notes And Screenshots";
		readonly string dir = Path.Combine(Path.GetTempPath(), "doctests" + Guid.NewGuid().ToString("N"));
		readonly string gif, jpg;
		Form1 form;

		public DocumentTests()
		{
			// With no preferences file the screen alignment starts at 2, which the tests below
			// rely on.
			File.Delete(Ui.PrefsFile);
			Directory.CreateDirectory(dir);
			gif = Image(".gif", ImageFormat.Gif, Color.Red);
			jpg = Image(".jpg", ImageFormat.Jpeg, Color.Green);
			form = Ui.Start();
		}

		/// <summary>
		/// xUnit calls this after each test; a test that exits the form leaves it disposed, hence
		/// the check.
		/// </summary>
		public void Dispose()
		{
			if (!form.IsDisposed)
				Ui.Close(form);
			Directory.Delete(dir, true);
		}

		string Image(string ext, ImageFormat format, Color c)
		{
			string path = Path.Combine(dir, "pic" + ext);
			using (Bitmap b = new Bitmap(64, 48))
			{
				using (Graphics g = Graphics.FromImage(b))
					g.Clear(c);
				b.Save(path, format);
			}
			return path;
		}

		NotesSerializationObjectV2 Doc { get { return Ui.Get<NotesSerializationObjectV2>(form, "NSO"); } }
		string Page { get { return Ui.Status(form, 1); } }
		void Type(string text) { Ui.Get<TextBox>(form, "notePad").Text = text; }
		bool Dirty { get { return Ui.Get<bool>(form, "dirty"); } }
		/// <summary>
		/// Calls the private toolbar handler as a click on that button would, then pumps queued
		/// messages so anything the handler posted has run before the next assertion.
		/// </summary>
		void Toolbar(string button)
		{
			Ui.Call(form, "toolBar1_ButtonClick", form, new ToolBarButtonClickEventArgs(Ui.Get<ToolBarButton>(form, button)));
			Application.DoEvents();
		}
		void Key(Keys k)   // Alt+k typed in the notes
		{
			TextBox notes = Ui.Get<TextBox>(form, "notePad");
			PreviewKeyDownEventArgs p = new PreviewKeyDownEventArgs(Keys.Alt | k);
			Ui.Call(notes, "OnPreviewKeyDown", p);
			Assert.True(p.IsInputKey);   // else Mono's dialog-key handling moves the focus instead
			Ui.Call(notes, "OnKeyDown", new KeyEventArgs(Keys.Alt | k));
		}
		void Pages(params string[] notes)   // appends blank pages and types their notes, the first on the current page
		{
			// Example: on a new document, Pages("one", "two", "three") types one on page 1, then
			// appends pages 2 and 3 holding two and three, ending on page 3 of 3.
			for (int i = 0; i < notes.Length; i++)
			{
				if (i > 0)
					Ui.Click(form, "menuDocumentAppendBlank");
				Type(notes[i]);
			}
		}
		void Pick(string dialog, string menuItem, string text)
		{
			Ui.Answer(Ui.Pick(Ui.Get<FileDialog>(form, dialog), text));
			Ui.Click(form, menuItem);
		}
		/// <summary>
		/// Quoted("x.gif", "y.jpg") gives "x.gif" "y.jpg", each name in quotes with a space
		/// between, as a file dialog's name box holds several files.
		/// </summary>
		static string Quoted(params string[] paths) { return "\"" + string.Join("\" \"", paths) + "\""; }

		[Fact]
		public void NewAsksToSaveAChangedDocument()
		{
			Ui.Click(form, "menuFileNew");   // unchanged: no question
			Assert.Empty(Ui.Titles);
			Pages("one", "two");

			Ui.Answer(Ui.Press("Cancel"));
			Ui.Click(form, "menuFileNew");
			Assert.Equal(App + ": Save?", Ui.Titles[0]);
			Assert.Equal("Page 2 of 2", Page);
			Assert.Equal("two", Ui.Notes(form));

			Ui.Answer(Ui.Press("Yes"), Ui.Press("Cancel"));   // Yes, then the save dialog cancelled: the document stays
			Ui.Click(form, "menuFileNew");
			Assert.Equal("Page 2 of 2", Page);
			Assert.Equal("two", Ui.Notes(form));

			string path = Path.Combine(dir, "new.snt");
			// Yes and a file name: the document is saved there, then replaced by a new one that is
			// neither named nor dirty.
			Ui.Answer(Ui.Press("Yes"), Ui.Pick(Ui.Get<FileDialog>(form, "saveFileDialog1"), path));
			Ui.Click(form, "menuFileNew");
			Assert.True(File.Exists(path));
			Assert.Equal("Page 1 of 1", Page);
			Assert.Equal("", Ui.Notes(form));
			Assert.Equal(App, form.Text);
			Assert.False(Dirty);

			Type("changed");
			Ui.Answer(Ui.Press("No"));
			Ui.Click(form, "menuFileNew");
			// Six titles: Save? once, then Save? and the save dialog twice, then Save? answered
			// No, which clears the document without a dialog.
			Assert.Equal(6, Ui.Titles.Count);
			Assert.Equal("", Ui.Notes(form));
			Assert.Equal(1, Doc.getSize());
		}

		static byte[] OneStroke()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			// A fixed byte sequence: 1, blue's ARGB value, CopyPen and 53, then 2 and the points
			// (10, 20) and (300, 400); the test below needs only that the opened page's ink saves
			// back to these same bytes.
			w.Write(1); w.Write(Color.Blue.ToArgb()); w.Write((int)RasterOperation.CopyPen); w.Write(53f);
			w.Write(2); w.Write(10f); w.Write(20f); w.Write(300f); w.Write(400f);
			return ms.ToArray();
		}

		[Fact]
		public void OldFormatOpensAndNonBirdFileGivesNewDocument()
		{
			// An old-format document of two pages with alignment 1: a GIF, one stroke and a note,
			// then no screen, empty ink and a note.
			NotesSerializationObject old = new NotesSerializationObject();
			old.setAlignment(1);
			old.addScreenGIF(new Bitmap(gif)); old.addInkBytes(OneStroke()); old.addTextString("old one");
			old.addScreenGIF(null); old.addInkBytes(new Ink().Save(PersistenceFormat.InkSerializedFormat)); old.addTextString("old two");
			string path = Path.Combine(dir, "old.snt");
			using (Stream s = File.Create(path))
				new BinaryFormatter().Serialize(s, old);

			Pick("openFileDialog1", "menuFileOpen", path);
			Assert.Equal("Page 1 of 2", Page);
			Assert.Equal("old one", Ui.Notes(form));
			Assert.Equal(App + ": old.snt   ", form.Text);
			Assert.Equal(1, Ui.Get<int>(form, "prefsScreenAlign"));
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { Doc.getScreenBYTES(0)[0], Doc.getScreenBYTES(0)[1] });
			InkPicture ink = Ui.Get<InkPicture>(form, "inkPicture1");
			Assert.NotNull(ink.Image);
			Assert.Equal(OneStroke(), ink.Ink.Save(PersistenceFormat.InkSerializedFormat));   // the page's ink, carried over
			Assert.Null(Doc.getScreenBYTES(1));
			Toolbar("forwardButton");
			Assert.Equal("old two", Ui.Notes(form));
			Assert.Null(ink.Image);

			string bad = Path.Combine(dir, "bad.snt");
			File.WriteAllText(bad, "not a notes file");
			Type("changed");
			int asked = Ui.Titles.Count;
			Ui.Answer(Ui.Press("No"), Ui.Pick(Ui.Get<FileDialog>(form, "openFileDialog1"), bad), Ui.Press("OK"), Ui.Press("Cancel"));   // the Cancel only for a second Save?
			Ui.Click(form, "menuFileOpen");
			Assert.Equal(asked + 3, Ui.Titles.Count);   // Save?, the file, the message: no second Save?
			Assert.Equal(App + ": old.snt   : Non-BIRD file...", Ui.Titles[Ui.Titles.Count - 1]);
			Assert.False(Dirty);
			// The failed open leaves a fresh one-page document with no screen, default alignment 2
			// and nothing unsaved.
			Assert.Equal("Page 1 of 1", Page);
			Assert.Equal("", Ui.Notes(form));
			Assert.Null(Doc.getScreenBYTES(0));
			Assert.Equal(App, form.Text);   // not bound to bad.snt, so Save asks for a name
			Assert.Equal(2, Ui.Get<int>(form, "prefsScreenAlign"));
		}

		[Fact]
		public void SaveAndSaveAsThenOpenGiveTheDocumentBack()
		{
			Pages("first");
			// The note first goes on page 1; the GIF becomes page 2 and is shown, so second is
			// typed there.
			Pick("openFileDialog2", "menuDocumentAppendFromFile", gif);
			Type("second");
			byte[] screen = Doc.getScreenBYTES(1);
			// Choosing Full stores alignment 0, which the reopened files must bring back.
			Ui.Answer(f => { Ui.Find<RadioButton>(f, r => r.Text.StartsWith("Full")).Checked = true; Ui.Press("OK")(f); });
			Ui.Click(form, "menuDocumentPreferences");

			string a = Path.Combine(dir, "a.snt"), b = Path.Combine(dir, "b.snt");
			Pick("saveFileDialog1", "menuFileSave", a);
			Assert.Equal(App + ": a.snt   ", form.Text);
			Assert.False(Dirty);
			Type("second, saved again");
			int asked = Ui.Titles.Count;
			Ui.Click(form, "menuFileSave");   // has a name now: no dialog
			Assert.Equal(asked, Ui.Titles.Count);
			Pick("saveFileDialog1", "menuFileSaveAs", b);
			Assert.Equal(App + ": b.snt   ", form.Text);

			// New resets alignment to 2 before each open, so reading 0 afterwards shows it is kept
			// in the file; both files must hold the notes as last saved.
			foreach (string path in new[] { a, b })
			{
				Ui.Click(form, "menuFileNew");
				Assert.Equal(2, Ui.Get<int>(form, "prefsScreenAlign"));
				Pick("openFileDialog1", "menuFileOpen", path);
				Assert.Equal("Page 1 of 2", Page);
				Assert.Equal("first", Ui.Notes(form));
				Assert.Equal(0, Ui.Get<int>(form, "prefsScreenAlign"));
				Assert.Null(Doc.getScreenBYTES(0));
				Assert.Equal(screen, Doc.getScreenBYTES(1));
				Toolbar("forwardButton");
				Assert.Equal("second, saved again", Ui.Notes(form));
			}
		}

		[Fact]
		public void ExitAndClosingAskToSaveAChangedDocument()
		{
			Type("keep me");
			Ui.Answer(Ui.Press("Cancel"));
			Ui.Click(form, "menuFileExit");
			Ui.Answer(Ui.Press("Cancel"));
			form.Close();
			Application.DoEvents();
			// Both Exit and closing the window asked once and were cancelled, so the form stays
			// open with its notes.
			Assert.Equal(new[] { App + ": Save?", App + ": Save?" }, Ui.Titles);
			Assert.False(form.IsDisposed);
			Assert.True(form.Visible);
			Assert.Equal("keep me", Ui.Notes(form));

			Ui.Answer(Ui.Press("No"), Ui.Press("Cancel"));   // a second question would cancel, and fail below rather than hang
			form.Close();
			Assert.True(form.IsDisposed);
			Assert.Equal(3, Ui.Titles.Count);   // asked once only

			form = Ui.Start();
			Type("changed");
			// Exit answered No closes at once; the single title shows the Cancel was never needed.
			Ui.Answer(Ui.Press("No"), Ui.Press("Cancel"));
			Ui.Click(form, "menuFileExit");
			Assert.True(form.IsDisposed);
			Assert.Single(Ui.Titles);

			form = Ui.Start();
			Ui.Click(form, "menuFileExit");   // unchanged: closes without asking
			Assert.True(form.IsDisposed);
			Assert.Empty(Ui.Titles);
		}

		[Fact]
		public void AppendBlankPageByMenuAndToolbarUpTo512Pages()
		{
			Type("one");
			Ui.Click(form, "menuDocumentAppendBlank");
			Assert.Equal("Page 2 of 2", Page);
			Assert.Equal("", Ui.Notes(form));
			Assert.True(Dirty);
			Toolbar("appendBlankButton");
			Assert.Equal("Page 3 of 3", Page);
			Assert.Equal("one", Doc.getTextNotesString(0));
			Assert.Null(Doc.getScreenBYTES(2));

			// lastPage counts from 0, so the loop stops at 512 pages; the handler is called
			// directly, without the toolbar helper's message pumping.
			while (Ui.Get<int>(form, "lastPage") < 511)
				Ui.Call(form, "menuDocumentAppendBlank_Click", form, EventArgs.Empty);
			Assert.Equal("Page 512 of 512", Page);
			Assert.Empty(Ui.Titles);
			Ui.Answer(Ui.Press("OK"));
			// A 513th page is refused with a message, and the document keeps its 512 pages.
			Toolbar("appendBlankButton");
			Assert.Equal(App + ": Page Limit Reached", Ui.Titles[0]);
			Assert.Equal("Page 512 of 512", Page);
			Assert.Equal(512, Doc.getSize());
		}

		[Fact]
		public void AppendAndInsertImagesFromFiles()
		{
			Pages("one", "two");
			Toolbar("backButton");
			// Appending adds the files at the end in the order named, whatever page is current:
			// from page 1 of 2 they become pages 3 and 4, and page 3 is shown.
			Pick("openFileDialog2", "menuDocumentAppendFromFile", Quoted(gif, jpg));
			Assert.Equal("Page 3 of 4", Page);   // the first appended
			Assert.NotNull(Ui.Get<InkPicture>(form, "inkPicture1").Image);
			Assert.Equal("GIF8", System.Text.Encoding.ASCII.GetString(Doc.getScreenBYTES(2), 0, 4));
			Assert.Equal(0xD8, Doc.getScreenBYTES(3)[1]);

			Toolbar("backButton"); Toolbar("backButton");
			// From page 1, the JPEG and GIF are inserted as pages 2 and 3, moving two to page 4
			// and the earlier GIF and JPEG to pages 5 and 6.
			Pick("openFileDialog2", "menuDocumentInsertFromFile", Quoted(jpg, gif));
			Assert.Equal("Page 2 of 6", Page);   // the first inserted, after page 1
			Assert.Equal(0xD8, Doc.getScreenBYTES(1)[1]);
			Assert.Equal("GIF8", System.Text.Encoding.ASCII.GetString(Doc.getScreenBYTES(2), 0, 4));
			Assert.Equal("two", Doc.getTextNotesString(3));
			Assert.Equal("GIF8", System.Text.Encoding.ASCII.GetString(Doc.getScreenBYTES(4), 0, 4));
		}

		[Fact]
		public void InsertDuplicateScreenshotAndBlankPageAfterCurrent()
		{
			// The new document's single page stays page 1; the GIF is appended as page 2, which
			// gets shot, and last goes on page 3.
			Pick("openFileDialog2", "menuDocumentAppendFromFile", gif);
			Pages("shot", "last");
			Toolbar("backButton");
			Ui.Click(form, "menuDocumentInsertDuplicate");
			Assert.Equal("Page 3 of 4", Page);
			Assert.Equal("", Ui.Notes(form));
			Assert.Equal(Doc.getScreenBYTES(1), Doc.getScreenBYTES(2));
			// Equal contents but not the same array, so the duplicate holds its own copy of the
			// screen bytes.
			Assert.NotSame(Doc.getScreenBYTES(1), Doc.getScreenBYTES(2));
			Assert.NotNull(Ui.Get<InkPicture>(form, "inkPicture1").Image);

			Ui.Click(form, "menuDocumentInsertBlank");
			Assert.Equal("Page 4 of 5", Page);
			Assert.Null(Doc.getScreenBYTES(3));
			Assert.Null(Ui.Get<InkPicture>(form, "inkPicture1").Image);
			// Inserting after page 3 puts the blank at index 3, so last moves to index 4.
			Assert.Equal(new[] { "", "shot", "", "", "last" }, Enumerable.Range(0, 5).Select(Doc.getTextNotesString).ToArray());
		}

		[Fact]
		public void DeleteCurrentPageAsksAndLeavesOneEmptyPage()
		{
			Pages("one", "two", "three");
			Ui.Answer(Ui.Press("No"));
			Ui.Click(form, "menuDocumentDeleteCurrent");
			Assert.Equal(App + ": Delete page?", Ui.Titles[0]);
			Assert.Equal("Page 3 of 3", Page);

			Ui.Answer(Ui.Press("Yes"));
			// The toolbar button asks the same question; deleting the last page shows the one
			// before it.
			Toolbar("deleteCurrentButton");
			Assert.Equal("Page 2 of 2", Page);
			Assert.Equal("two", Ui.Notes(form));

			Toolbar("backButton");
			Ui.Answer(Ui.Press("Yes"));
			Ui.Click(form, "menuDocumentDeleteCurrent");
			Assert.Equal("Page 1 of 1", Page);
			Assert.Equal("two", Ui.Notes(form));

			Ui.Answer(Ui.Press("Yes"));
			Ui.Click(form, "menuDocumentDeleteCurrent");
			Assert.Equal("Page 1 of 1", Page);
			// Deleting the only page leaves one empty page, not none, and still marks the document
			// changed.
			Assert.Equal("", Ui.Notes(form));
			Assert.Equal(1, Doc.getSize());
			Assert.Null(Doc.getScreenBYTES(0));
			Assert.True(Dirty);
		}

		[Fact]
		public void BackNextAndAltArrowsTurnPages()
		{
			Pages("one", "two", "three");
			Toolbar("backButton");
			Assert.Equal("Page 2 of 3", Page);
			Key(Keys.Left);
			Assert.Equal("Page 1 of 3", Page);
			Key(Keys.Left);
			// On page 1, neither Alt+Left nor the back button goes further.
			Toolbar("backButton");
			Assert.Equal("Page 1 of 3", Page);
			Assert.Equal("one", Ui.Notes(form));
			Toolbar("forwardButton");
			Assert.Equal("two", Ui.Notes(form));
			Key(Keys.Right);
			Key(Keys.Right);
			Toolbar("forwardButton");
			Assert.Equal("Page 3 of 3", Page);
			Assert.Equal("three", Ui.Notes(form));
		}

		[Fact]
		public void NotesAreKeptPerPage()
		{
			Pages("one", "two");
			Toolbar("backButton");
			Type("one, edited");
			// The blank page goes in after page 1, so two moves to page 3.
			Ui.Click(form, "menuDocumentInsertBlank");
			Type("inserted");
			Toolbar("forwardButton");
			Assert.Equal("two", Ui.Notes(form));
			Key(Keys.Left);
			Assert.Equal("inserted", Ui.Notes(form));
			Key(Keys.Left);
			Assert.Equal("one, edited", Ui.Notes(form));
		}
	}
}
