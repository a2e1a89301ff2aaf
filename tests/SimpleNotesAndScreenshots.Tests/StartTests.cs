/*
 * Checks what Form1 shows at start, both without arguments and when given an .snt file path, which
 * it opens. The constructor deletes the prefs file before each test, so Form1 starts without saved
 * prefs.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Ink;
using Xunit;

namespace SimpleNotesAndScreenshots.Tests
{
	public class StartTests
	{
		public StartTests() { File.Delete(Ui.PrefsFile); }

		[Fact]
		public void StartShowsMenusToolbarAndStatus()
		{
			Form1 form = Ui.Start();
			Assert.Equal(" Server not set...", Ui.Status(form, 0));
			Assert.Equal("Page 1 of 1", Ui.Status(form, 1));
			Assert.Equal(9, Ui.Get<ImageList>(form, "toolbarImageList").Images.Count);
			Assert.Equal(5, form.Menu.MenuItems.Count);
			Assert.Equal("BIRD Notes And Screenshots", form.Text);
			Ui.Close(form);
		}

		[Fact]
		public void StartWithFileOpensIt()
		{
			string path = Path.GetTempFileName() + ".snt";
			// Builds two pages, each with no screen, empty ink and a notes string, and writes them
			// with BinaryFormatter as the file to open.
			NotesSerializationObjectV2 doc = new NotesSerializationObjectV2();
			foreach (string notes in new[] { "first", "second" })
			{
				doc.addScreenBytes(null);
				doc.addInkOnScreenBytes(new Ink().Save(PersistenceFormat.InkSerializedFormat));
				doc.addTextNotesString(notes);
			}
			using (Stream s = File.Create(path))
				new BinaryFormatter().Serialize(s, doc);

			Form1 form = Ui.Start(path);
			// Polls for up to 10 seconds, pumping messages, until the opened file's page count
			// appears.
			Ui.Wait(() => Ui.Status(form, 1) == "Page 1 of 2");
			Assert.Equal("Page 1 of 2", Ui.Status(form, 1));
			Assert.Equal("first", Ui.Notes(form));
			Assert.Equal("BIRD Notes And Screenshots: " + Path.GetFileName(path) + "   ", form.Text);
			Ui.Close(form);
		}
	}
}
