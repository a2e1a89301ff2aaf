/*
 * Drives Form1's preferences, server, go-to and about dialogs through its menu items and toolbar
 * handler. Each test builds steps that fill in a dialog and press its buttons, and gives them
 * before the click that opens the dialog. It then checks the form's private fields, controls or
 * status text. Tests that start the form twice check that what the first start saved is read back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SimpleNotesAndScreenshots.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// xUnit makes a new instance for every test, so this runs before each one.
		/// </summary>
		public DialogTests() { File.Delete(Ui.PrefsFile); }

		static Action<Form> SetNumber(string name, decimal value)
		{
			return f => Ui.Get<NumericUpDown>(f, name).Value = value;
		}

		static Action<Form> Then(params Action<Form>[] steps)
		{
			// Runs the given steps in order against the same form, so one step can fill in a
			// dialog and then close it.
			return f => { foreach (Action<Form> s in steps) s(f); };
		}

		// presses a button once the answer is done, so that a dialog it opens runs outside the answer
		static Action<Form> Later(string button)
		{
			return f => f.BeginInvoke((MethodInvoker)delegate { Ui.Press(button)(f); });
		}

		[Fact]
		public void PreferencesColoursAndFontAreKeptForTheNextStart()
		{
			Form1 form = Ui.Start();
			ColorDialog colors = null;
			FontDialog fonts = null;
			// The steps run in order: keep the preferences form's two dialogs and press the colour
			// button later, fill in the colour dialog, click fontButton in the same posted way,
			// pick size 20, then press OK on the preferences form.
			Ui.Answer(
				f => { colors = Ui.Get<ColorDialog>(f, "colorDialog1"); fonts = Ui.Get<FontDialog>(f, "fontDialog1"); Later("Screen Background Color...")(f); },
				f =>
				{
					Ui.Get<TextBox>(colors, "redTextBox").Text = "10";
					Ui.Get<TextBox>(colors, "greenTextBox").Text = "20";
					Ui.Get<TextBox>(colors, "blueTextBox").Text = "30";
					// This private method of the dialog takes the typed RGB values into its colour
					// before OK is clicked.
					Ui.Call(colors, "UpdateFromRGBTextBoxes");
					Ui.Get<Button>(colors, "okButton").PerformClick();
				},
				f => f.BeginInvoke((MethodInvoker)delegate { Ui.Get<Button>(f, "fontButton").PerformClick(); }),
				f =>
				{
					ListBox sizes = Ui.Get<ListBox>(fonts, "fontsizeListBox");
					// FindStringExact gives -1 when no entry reads exactly 20, which clears the
					// selection and fails the size check below.
					sizes.SelectedIndex = sizes.FindStringExact("20");
					Ui.Get<Button>(fonts, "okButton").PerformClick();
				},
				Ui.Press("OK"));
			Ui.Click(form, "menuFilePreferences");
			Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), Ui.Get<Microsoft.Ink.InkPicture>(form, "inkPicture1").BackColor.ToArgb());
			Assert.Equal(20f, Ui.Get<TextBox>(form, "notePad").Font.Size);
			Ui.Close(form);

			form = Ui.Start();
			Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), Ui.Get<Microsoft.Ink.InkPicture>(form, "inkPicture1").BackColor.ToArgb());
			Assert.Equal(20f, Ui.Get<TextBox>(form, "notePad").Font.Size);
			Ui.Close(form);
		}

		[Fact]
		public void InkSettingsAreKeptForTheNextStart()
		{
			Form1 form = Ui.Start();
			// Worked numbers: thickness 2.5 appears below as a drawing width of 500 and highlight
			// 7 as 1400, both times 200.
			Ui.Answer(Then(SetNumber("inkThickness", 2.5m), SetNumber("highlightThickness", 7), Ui.Press("OK")));
			Ui.Click(form, "menuInkPreferences");
			Assert.Equal(500f, Ui.Get<Microsoft.Ink.InkPicture>(form, "inkPicture1").DefaultDrawingAttributes.Width);
			Ui.Close(form);

			form = Ui.Start();
			Assert.Equal(2.5f, Ui.Get<float>(form, "prefsInkThickness"));
			Assert.Equal(7f, Ui.Get<float>(form, "prefsHighlightThickness"));
			Ui.Click(form, "menuInkYellow");
			Assert.Equal(1400f, Ui.Get<Microsoft.Ink.InkPicture>(form, "inkPicture1").DefaultDrawingAttributes.Width);
			Ui.Close(form);
		}

		[Fact]
		public void ManualServerUrlIsSetAndCancelChangesNothing()
		{
			Form1 form = Ui.Start();
			// The predicate matches any text box, so the URL goes into the first one found in the
			// dialog.
			Ui.Answer(Then(f => Ui.Find<TextBox>(f, t => true).Text = "http://127.0.0.1:9", Ui.Press("Cancel")));
			Ui.Click(form, "menuServerManual");
			Assert.Null(Ui.Get<string>(form, "screenURL"));
			Assert.Equal(" Server not set...", Ui.Status(form, 0));

			Ui.Answer(Then(f => Ui.Find<TextBox>(f, t => true).Text = "http://127.0.0.1:9", Ui.Press("OK")));
			Ui.Click(form, "menuServerManual");
			Assert.Equal("http://127.0.0.1:9", Ui.Get<string>(form, "screenURL"));
			Assert.Equal(" Ready", Ui.Status(form, 0));
			Ui.Close(form);
		}

		[Fact]
		public void AlignmentChangesTheLayoutAndIsSavedAsDefault()
		{
			Form1 form = Ui.Start();
			Bitmap screen = new Bitmap(400, 300);
			MemoryStream jpeg = new MemoryStream();
			screen.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
			Ui.Call(form, "appendPageWith", jpeg.ToArray(), true);
			PictureBox picture = Ui.Get<Microsoft.Ink.InkPicture>(form, "inkPicture1");
			Assert.Equal(PictureBoxSizeMode.CenterImage, picture.SizeMode);
			int width90 = picture.Image.Width;

			// Picks the 80% option and ticks the first check box found; the restart at the end
			// shows that alignment 1 is kept for the next start.
			Ui.Answer(Then(f => Ui.Find<RadioButton>(f, r => r.Text.StartsWith("80%")).Checked = true, f => Ui.Find<CheckBox>(f, c => true).Checked = true, Ui.Press("OK")));
			Ui.Click(form, "menuDocumentPreferences");
			Assert.Equal(1, Ui.Get<int>(form, "prefsScreenAlign"));
			Assert.Equal(PictureBoxSizeMode.Normal, picture.SizeMode);
			// Going from 90% to 80% scales the width by 8/9, for example 360 pixels to 320, with
			// one pixel either way for rounding.
			Assert.InRange(picture.Image.Width, width90 * 8 / 9 - 1, width90 * 8 / 9 + 1);
			Ui.Close(form);

			form = Ui.Start();
			Assert.Equal(1, Ui.Get<int>(form, "prefsScreenAlign"));
			Ui.Close(form);
		}

		[Fact]
		public void GoToJumpsToTheChosenPage()
		{
			Form1 form = Ui.Start();
			Ui.Click(form, "menuDocumentAppendBlank");
			Ui.Click(form, "menuDocumentAppendBlank");
			Assert.Equal("Page 3 of 3", Ui.Status(form, 1));
			Ui.Answer(Then(SetNumber("pageNumber", 1), Ui.Press("OK")));
			// The toolbar handler is called directly with gotoButton in its event arguments, as a
			// click on that button would call it.
			Ui.Call(form, "toolBar1_ButtonClick", form, new ToolBarButtonClickEventArgs(Ui.Get<ToolBarButton>(form, "gotoButton")));
			Assert.Equal("Page 1 of 3", Ui.Status(form, 1));
			Ui.Close(form);
		}

		[Fact]
		public void AboutShowsTheProgramAndVersion()
		{
			Form1 form = Ui.Start();
			string shown = null;
			Ui.Answer(Then(f => shown = Ui.Get<Label>(f, "versionLabel").Text, Ui.Press("OK")));
			Ui.Click(form, "menuHelpAbout");
			Assert.Equal(new[] { "BIRD Notes And Screenshots: About..." }, Ui.Titles);
			Assert.Equal("Version " + Application.ProductVersion, shown);
			Ui.Close(form);
		}
	}
}
