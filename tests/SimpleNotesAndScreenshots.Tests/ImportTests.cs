/*
 * Covers File > Import PowerPoint with two tests. One builds a two-slide presentation with soffice
 * and imports it: each slide should become a page with the slides' 4:3 shape, and the result
 * should be left untitled. The other imports random bytes, which should give the "PowerPoint not
 * installed" message and a new one-page document. xUnit builds a new instance for each test, so
 * each test gets its own temporary folder and form from the constructor, and Dispose closes both.
 * Import queues the dialog answers before it clicks the menu, because the click does not return
 * until the modal dialogs are done.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SimpleNotesAndScreenshots.Tests
{
	// File > Import PowerPoint, through the PowerPoint stand-in (LibreOffice and poppler)
	public class ImportTests : IDisposable
	{
		// two 4:3 slides (25.4 x 19.05 cm = 720 x 540 pt), quoted with ' here and with " when written (LibreOffice knows a flat
		// presentation only by office:mimetype="..."); it ignores the page size without <office:styles/>
		const string Slides = @"<?xml version='1.0' encoding='UTF-8'?>
<office:document xmlns:office='urn:oasis:names:tc:opendocument:xmlns:office:1.0' xmlns:style='urn:oasis:names:tc:opendocument:xmlns:style:1.0' xmlns:text='urn:oasis:names:tc:opendocument:xmlns:text:1.0' xmlns:draw='urn:oasis:names:tc:opendocument:xmlns:drawing:1.0' xmlns:fo='urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0' xmlns:svg='urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0' xmlns:presentation='urn:oasis:names:tc:opendocument:xmlns:presentation:1.0' office:version='1.2' office:mimetype='application/vnd.oasis.opendocument.presentation'>
 <office:styles/>
 <office:automatic-styles><style:page-layout style:name='PM1'><style:page-layout-properties fo:margin-top='0cm' fo:margin-bottom='0cm' fo:margin-left='0cm' fo:margin-right='0cm' fo:page-width='25.4cm' fo:page-height='19.05cm' style:print-orientation='landscape'/></style:page-layout></office:automatic-styles>
 <office:master-styles><style:master-page style:name='Default' style:page-layout-name='PM1'/></office:master-styles>
 <office:body><office:presentation>
  <draw:page draw:name='Slide1' draw:master-page-name='Default'><draw:frame svg:x='2cm' svg:y='2cm' svg:width='20cm' svg:height='3cm'><draw:text-box><text:p>First slide</text:p></draw:text-box></draw:frame></draw:page>
  <draw:page draw:name='Slide2' draw:master-page-name='Default'><draw:frame svg:x='2cm' svg:y='2cm' svg:width='20cm' svg:height='3cm'><draw:text-box><text:p>Second slide</text:p></draw:text-box></draw:frame></draw:page>
 </office:presentation></office:body>
</office:document>";

		/// <summary>
		/// A fresh folder per test instance; the "N" format gives 32 hex digits with no dashes, so
		/// the name is safe to use as a path.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "importtests" + Guid.NewGuid().ToString("N"));
		readonly Form1 form;

		public ImportTests()
		{
			Directory.CreateDirectory(dir);
			form = Ui.Start();
		}

		public void Dispose()
		{
			Ui.Close(form);
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// The open dialog's pick is queued first and thenAnswers after it, so the dialogs that
		/// follow the file choice are answered in the order given. Answers queued earlier by the
		/// caller come before both.
		/// </summary>
		void Import(string path, params Action<Form>[] thenAnswers)
		{
			Ui.Answer(Ui.Pick(Ui.Get<OpenFileDialog>(form, "openFileDialog3"), path));
			Ui.Answer(thenAnswers);
			Ui.Click(form, "menuFileImport");
		}

		[Fact]
		public void EachSlideBecomesAPage()
		{
			string fodp = Path.Combine(dir, "slides.fodp");
			File.WriteAllText(fodp, Slides.Replace('\'', '"'));
			// soffice names its output after the input file, so slides.fodp becomes slides.ppt in
			// dir; WaitForExit makes sure the file is complete before it is checked.
			ProcessStartInfo start = new ProcessStartInfo("soffice", "--headless --convert-to ppt --outdir \"" + dir + "\" \"" + fodp + "\"");
			start.UseShellExecute = false;
			using (Process soffice = Process.Start(start))
				soffice.WaitForExit();
			// Fails here with a clear reason if the conversion did not happen, before any UI is
			// driven.
			Assert.True(File.Exists(Path.Combine(dir, "slides.ppt")), "soffice made no slides.ppt");

			// Saving first gives the form a path, so the test can later check that the import
			// drops it rather than keeping orig.snt; status panel 2 shows the file name followed
			// by three spaces.
			Ui.Answer(Ui.Pick(Ui.Get<FileDialog>(form, "saveFileDialog1"), Path.Combine(dir, "orig.snt")));
			Ui.Click(form, "menuFileSave");
			Assert.Equal("orig.snt   ", Ui.Status(form, 2));

			Import(Path.Combine(dir, "slides.ppt"));
			Assert.Equal("Page 1 of 2", Ui.Status(form, 1));
			// untitled, so Save asks (proposing the presentation's name) and does not write over orig.snt
			Assert.Equal("", Ui.Get<string>(form, "savePath"));
			Assert.Equal("", Ui.Status(form, 2));
			Assert.Equal("BIRD Notes And Screenshots", form.Text);
			// The proposed save name is the presentation's path without its extension.
			Assert.Equal(Path.Combine(dir, "slides"), Ui.Get<FileDialog>(form, "saveFileDialog1").FileName);
			NotesSerializationObjectV2 doc = Ui.Get<NotesSerializationObjectV2>(form, "NSO");
			Assert.Equal(2, doc.getSize());
			for (int i = 0; i < 2; i++)
				using (Image slide = doc.getScreenIMAGE(i))
				{
					Assert.NotNull(slide);
					// Compares the image's width/height with 720/540. For example, a 960 x 720
					// image gives 960*540 / (720*720) = 1.0. The ±0.5% band allows for rounding in
					// the rendered size.
					Assert.InRange(slide.Width * 540.0 / (slide.Height * 720.0), 0.995, 1.005);
				}
		}

		[Fact]
		public void AFileThatIsNoPresentationGivesTheMessageAndANewDocument()
		{
			string junk = Path.Combine(dir, "junk.ppt");
			// A fixed seed gives the same 4096 bytes on every run.
			byte[] bytes = new byte[4096];
			new Random(7).NextBytes(bytes);
			File.WriteAllBytes(junk, bytes);
			// Appending a blank page adds a second page and gives a state whose return the Cancel
			// check can see.
			Ui.Click(form, "menuDocumentAppendBlank");
			Assert.Equal("Page 2 of 2", Ui.Status(form, 1));

			// Status and cursor are taken before the import so the assertions can show that a
			// cancelled Save prompt leaves them unchanged.
			string status = Ui.Status(form, 0);
			Cursor cursor = Cursor.Current;
			Ui.Answer(Ui.Press("Cancel"));
			Ui.Click(form, "menuFileImport");
			Assert.Equal("Page 2 of 2", Ui.Status(form, 1));
			Assert.Equal(status, Ui.Status(form, 0));   // status and cursor as before
			Assert.Same(cursor, Cursor.Current);

			Ui.Answer(Ui.Press("No"));
			Import(junk, Ui.Press("OK"));
			// The Cancel earlier recorded Titles[0]. After that come Save? (answered No), the file
			// dialog (answered by Pick) and the message (answered OK), so there are four titles.
			Assert.EndsWith(": Save?", Ui.Titles[1]);
			Assert.EndsWith(": PowerPoint not installed...", Ui.Titles[3]);
			Assert.Equal(4, Ui.Titles.Count);
			Assert.Equal("Page 1 of 1", Ui.Status(form, 1));
			// The new document's only page has no screen image.
			Assert.Null(Ui.Get<NotesSerializationObjectV2>(form, "NSO").getScreenIMAGE(0));
		}
	}
}
