/*
 * Exercises inking on Form1's inkPicture1 by calling its protected mouse handlers, menu items and
 * toolbar handler through reflection, then reading the ink back. Strokes parses the bytes that
 * ip.Ink.Save returns into colour, raster operation, width and points for each stroke, and the
 * tests compare those values. Line and Drag feed ordered down/move/up events, with a message pump
 * after each drag. The constructor deletes the prefs file before starting Form1, so the thickness
 * and colour settings begin without saved prefs. Each test has its own form and temporary .snt
 * path, which Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Ink;
using Xunit;

namespace SimpleNotesAndScreenshots.Tests
{
	// Pen, highlighter, erasers, Hide Ink, the barrel button and ink kept with its page, driven through Form1's menus, toolbar and inkPicture1's mouse
	public class InkTests : IDisposable
	{
		readonly Form1 form;
		readonly InkPicture ip;
		/// <summary>
		/// Only the save-and-open test writes this file; Dispose deletes it either way.
		/// </summary>
		readonly string path = Path.Combine(Path.GetTempPath(), "inktests" + Guid.NewGuid().ToString("N") + ".snt");

		public InkTests()
		{
			File.Delete(Ui.PrefsFile);
			form = Ui.Start();
			ip = Ui.Get<InkPicture>(form, "inkPicture1");
		}

		public void Dispose()
		{
			Ui.Close(form);
			File.Delete(path);
		}

		/// <summary>
		/// The fields Strokes reads for each stroke, in the order they are read.
		/// </summary>
		class Stroke { public Color Color; public RasterOperation Op; public float Width; public PointF[] Points; }

		List<Stroke> Strokes()
		{
			// The layout read here is an Int32 stroke count, then for each stroke an ARGB Int32, a
			// RasterOperation Int32, a Single width, an Int32 point count and that many X,Y Single
			// pairs.
			BinaryReader r = new BinaryReader(new MemoryStream(ip.Ink.Save(PersistenceFormat.InkSerializedFormat)));
			List<Stroke> list = new List<Stroke>();
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				Stroke s = new Stroke { Color = Color.FromArgb(r.ReadInt32()), Op = (RasterOperation)r.ReadInt32(), Width = r.ReadSingle() };
				s.Points = new PointF[r.ReadInt32()];
				for (int i = 0; i < s.Points.Length; i++)
					s.Points[i] = new PointF(r.ReadSingle(), r.ReadSingle());
				list.Add(s);
			}
			return list;
		}

		// a pen drag on inkPicture1 through the given pixels, pressed with the tip (Left) or the barrel button (Right)
		void Drag(MouseButtons button, params int[] xy)
		{
			// xy holds x,y pairs and needs at least one pair. The first pair is the press and each
			// later pair is a move. The last pair is also where the button is released, so with
			// two pairs the second point gets both a move and the up event.
			Ui.Call(ip, "OnMouseDown", new MouseEventArgs(button, 1, xy[0], xy[1], 0));
			for (int i = 2; i < xy.Length; i += 2)
				Ui.Call(ip, "OnMouseMove", new MouseEventArgs(button, 0, xy[i], xy[i + 1], 0));
			Ui.Call(ip, "OnMouseUp", new MouseEventArgs(button, 1, xy[xy.Length - 2], xy[xy.Length - 1], 0));
			Application.DoEvents();
		}

		void Line(int x0, int y0, int x1, int y1)   // a tip drag in 10 steps
		{
			// Eleven points at i = 0..10 with integer division; for (50,50) to (250,50), x runs
			// 50, 70, ..., 250 at y 50.
			Drag(MouseButtons.Left, Enumerable.Range(0, 11).SelectMany(i => new[] { x0 + (x1 - x0) * i / 10, y0 + (y1 - y0) * i / 10 }).ToArray());
		}

		void Toolbar(string button)
		{
			// Calls the toolbar click handler directly with event args for the named button, as a
			// click would.
			Ui.Call(form, "toolBar1_ButtonClick", form, new ToolBarButtonClickEventArgs(Ui.Get<ToolBarButton>(form, button)));
			Application.DoEvents();
		}

		bool Dirty { get { return Ui.Get<bool>(form, "dirty"); } }

		void AssertLastStroke(Color c, RasterOperation op, string thickness)
		{
			float width = 200 * Ui.Get<float>(form, thickness);   // Form1's base width times the Ink Settings thickness
			Stroke s = Strokes().Last();
			Assert.Equal(c.ToArgb(), s.Color.ToArgb());
			Assert.Equal(op, s.Op);
			Assert.Equal(width, s.Width);
		}

		[Fact]
		public void PenAndHighlighterStrokesCarryTheirColourAndRasterOperation()
		{
			// A new document starts clean, and the first stroke marks it dirty.
			Assert.False(Dirty);
			Ui.Click(form, "menuInkRed");
			Line(50, 50, 250, 50);
			Assert.Single(Strokes());
			AssertLastStroke(Color.Red, RasterOperation.CopyPen, "prefsInkThickness");
			Assert.True(Dirty);

			Ui.Click(form, "menuInkPurple");
			Line(50, 100, 250, 100);
			// Purple is a highlighter colour, so it uses MaskPen and the highlight thickness
			// rather than the pen's.
			AssertLastStroke(Color.MediumPurple, RasterOperation.MaskPen, "prefsHighlightThickness");

			Ui.Click(form, "menuHCMyellow");   // the highlighter button's drop-down menu
			Line(50, 150, 250, 150);
			AssertLastStroke(Color.FromArgb(255, 255, 47), RasterOperation.MaskPen, "prefsHighlightThickness");

			// penButton brings back red even though highlighter colours were chosen after it;
			// highlighterButton brings back the last highlighter colour, yellow.
			Toolbar("penButton");   // back to the last pen colour
			Line(50, 200, 250, 200);
			AssertLastStroke(Color.Red, RasterOperation.CopyPen, "prefsInkThickness");
			Toolbar("highlighterButton");
			Line(50, 250, 250, 250);
			AssertLastStroke(Color.FromArgb(255, 255, 47), RasterOperation.MaskPen, "prefsHighlightThickness");
			// Each of the five lines is a separate stroke.
			Assert.Equal(5, Strokes().Count);
		}

		[Fact]
		public void PointEraserSplitsAStrokeAndStrokeEraserRemovesAWholeOne()
		{
			Line(50, 100, 350, 100);
			Line(50, 200, 350, 200);
			// The first stroke runs from (50,100) to (350,100) in steps of 30 pixels.
			PointF[] a = Strokes()[0].Points;

			Ui.Click(form, "menuInkEraser1");   // small point eraser
			Assert.Equal(InkOverlayEditingMode.Delete, ip.EditingMode);
			Assert.Equal(InkOverlayEraserMode.PointErase, ip.EraserMode);
			Assert.Equal(400, ip.EraserWidth);
			// A vertical drag at x = 200 crosses the first line only.
			Drag(MouseButtons.Left, 200, 70, 200, 100, 200, 130);
			List<Stroke> s = Strokes();
			// The two pieces of the first line come first, and the untouched second line is last,
			// at index 2.
			Assert.Equal(3, s.Count);
			Assert.Equal(a[0], s[0].Points[0]);   // the ends are left, the middle is gone
			Assert.Equal(a.Last(), s[1].Points.Last());
			float gap = s[1].Points[0].X - s[0].Points.Last().X;
			// The X distance between the pieces is in the same units as EraserWidth and must be
			// within ±5% of it.
			Assert.InRange(gap, ip.EraserWidth * 0.95f, ip.EraserWidth * 1.05f);
			PointF[] b = s[2].Points;

			Ui.Click(form, "menuInkEraseStrokes");
			Assert.Equal(InkOverlayEraserMode.StrokeErase, ip.EraserMode);
			// The stroke eraser takes the whole second line (b) and leaves both pieces of the
			// first.
			Drag(MouseButtons.Left, 300, 180, 300, 220);   // touches the second stroke only, near one end
			s = Strokes();
			Assert.Equal(2, s.Count);
			Assert.DoesNotContain(s, x => x.Points.SequenceEqual(b));
			Assert.Equal(a[0], s[0].Points[0]);
			Assert.Equal(a.Last(), s[1].Points.Last());
		}

		[Fact]
		public void HideInkStopsShowingAndCollectingInk()
		{
			// Hide Ink turns off AutoRedraw, and drawing then adds no stroke and leaves the
			// document clean; a second click restores both.
			Ui.Click(form, "menuInkHide");
			Assert.True(Ui.Get<MenuItem>(form, "menuInkHide").Checked);
			Assert.False(ip.AutoRedraw);
			Line(50, 100, 250, 100);
			Assert.Empty(Strokes());
			Assert.False(Dirty);

			Ui.Click(form, "menuInkHide");
			Assert.False(Ui.Get<MenuItem>(form, "menuInkHide").Checked);
			Assert.True(ip.AutoRedraw);
			Line(50, 100, 250, 100);
			Assert.Single(Strokes());
			Assert.True(Dirty);
		}

		[Fact]
		public void BarrelButtonSelectsInkAndInkModeComesBackWhenNothingIsSelected()
		{
			Line(100, 100, 200, 100);
			// Pressing the barrel button switches to Select mode at once. The lasso goes round
			// (80,80)–(220,120), enclosing the line at y = 100 from x 100 to 200, and the release
			// near the start point closes it.
			Ui.Call(ip, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 80, 80, 0));
			Assert.Equal(InkOverlayEditingMode.Select, ip.EditingMode);
			foreach (int[] p in new[] { new[] { 220, 80 }, new[] { 220, 120 }, new[] { 80, 120 } })
				Ui.Call(ip, "OnMouseMove", new MouseEventArgs(MouseButtons.Right, 0, p[0], p[1], 0));
			Ui.Call(ip, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 80, 85, 0));
			Assert.Equal(1, ip.Selection.Count);
			Assert.Equal(InkOverlayEditingMode.Select, ip.EditingMode);   // kept while something is selected

			// An empty lasso clears the selection and brings back Ink mode without deleting the
			// earlier stroke.
			Drag(MouseButtons.Right, 300, 300, 340, 300, 340, 340, 300, 340);   // encloses nothing
			Assert.Equal(0, ip.Selection.Count);
			Assert.Equal(InkOverlayEditingMode.Ink, ip.EditingMode);
			Assert.Single(Strokes());
			Line(100, 200, 200, 200);   // and the tip inks again
			Assert.Equal(2, Strokes().Count);
		}

		[Fact]
		public void InkIsKeptWithItsPageAcrossPageChangeAndSaveOpen()
		{
			// Each page keeps its own ink: the new blank page shows none, and going back shows the
			// first page's stroke alone.
			Line(50, 100, 250, 150);
			PointF[] first = Strokes()[0].Points;
			Ui.Click(form, "menuDocumentAppendBlank");
			Assert.Empty(Strokes());
			Line(60, 300, 260, 250);
			PointF[] second = Strokes()[0].Points;
			Toolbar("backButton");
			Assert.Equal("Page 1 of 2", Ui.Status(form, 1));
			Assert.Equal(first, Strokes().Single().Points);

			// The pick is queued before Save As so the save dialog is answered when it appears.
			Ui.Answer(Ui.Pick(Ui.Get<FileDialog>(form, "saveFileDialog1"), path));
			Ui.Click(form, "menuFileSaveAs");
			Assert.True(File.Exists(path));
			Ui.Click(form, "menuFileNew");
			Assert.Empty(Strokes());

			// Reopening restores both pages' ink: the first on page 1, and the second after moving
			// forward.
			Ui.Answer(Ui.Pick(Ui.Get<FileDialog>(form, "openFileDialog1"), path));
			Ui.Click(form, "menuFileOpen");
			Assert.Equal("Page 1 of 2", Ui.Status(form, 1));
			Assert.Equal(first, Strokes().Single().Points);
			Toolbar("forwardButton");
			Assert.Equal(second, Strokes().Single().Points);
		}
	}
}
