// A small stand-in for the Tablet PC SDK's ink library (Microsoft.Ink), with the mouse as the pen.
// It holds only what SimpleNotesAndScreenshots' Form1 uses: an InkPicture that collects, erases,
// selects and moves strokes with the mouse (right button = the pen's barrel button), and an Ink
// that saves and loads its strokes in a byte format of its own (see Ink.Save).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Ink
{
	public enum PersistenceFormat { InkSerializedFormat }
	public enum RasterOperation { MaskPen = 9, CopyPen = 13 }
	public enum InkOverlayEditingMode { Ink, Delete, Select }
	public enum InkOverlayEraserMode { StrokeErase, PointErase }
	public enum CursorButtonState { Unavailable, Up, Down }

	/// <summary>One stroke: its points in ink space (HIMETRIC) and its own drawing attributes.</summary>
	internal class InkStroke
	{
		internal List<PointF> Points;
		internal DrawingAttributes Attributes;

		internal InkStroke(DrawingAttributes attributes, List<PointF> points)
		{
			Attributes = attributes;
			Points = points;
		}
	}

	public class Ink : IDisposable
	{
		internal readonly List<InkStroke> strokes = new List<InkStroke>();
		internal event EventHandler Changed;

		/// <summary>
		/// Little-endian: int32 stroke count, then per stroke: int32 colour ARGB, int32 raster operation,
		/// float32 width, int32 point count, then that many (float32 x, float32 y) in ink space.
		/// </summary>
		public byte[] Save(PersistenceFormat p)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(strokes.Count);
			foreach (InkStroke s in strokes)
			{
				w.Write(s.Attributes.Color.ToArgb());
				w.Write((int)s.Attributes.RasterOperation);
				w.Write(s.Attributes.Width);
				w.Write(s.Points.Count);
				foreach (PointF pt in s.Points)
				{
					w.Write(pt.X);
					w.Write(pt.Y);
				}
			}
			w.Flush();
			return ms.ToArray();
		}

		public void Load(byte[] data)
		{
			strokes.Clear();
			BinaryReader r = new BinaryReader(new MemoryStream(data));
			int count = r.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				DrawingAttributes a = new DrawingAttributes();
				a.Color = Color.FromArgb(r.ReadInt32());
				a.RasterOperation = (RasterOperation)r.ReadInt32();
				a.Width = r.ReadSingle();
				int n = r.ReadInt32();
				List<PointF> points = new List<PointF>(n);
				for (int k = 0; k < n; k++)
					points.Add(new PointF(r.ReadSingle(), r.ReadSingle()));
				strokes.Add(new InkStroke(a, points));
			}
			if (Changed != null) Changed(this, EventArgs.Empty);
		}

		public void Dispose()
		{
			strokes.Clear();
		}
	}

	// No handwriting recognizers are installed with this stand-in.
	public class Recognizers { public int Count { get { return 0; } } }

	public class DrawingAttributes
	{
		public Color Color = Color.Black;
		public RasterOperation RasterOperation = RasterOperation.CopyPen;
		public float Width = 53;

		internal DrawingAttributes Clone()
		{
			return (DrawingAttributes)MemberwiseClone();
		}
	}

	public class Renderer
	{
		internal Matrix View = new Matrix();
		internal event EventHandler Changed;

		public void SetViewTransform(Matrix m)
		{
			View = m.Clone();
			if (Changed != null) Changed(this, EventArgs.Empty);
		}
	}

	public class Strokes { internal readonly List<InkStroke> list = new List<InkStroke>(); public int Count { get { return list.Count; } } }
	public class CursorButton { public string Name; public CursorButtonState State; }
	public class CursorButtons
	{
		internal readonly List<CursorButton> list = new List<CursorButton>();
		public int Count { get { return list.Count; } }
		public CursorButton this[int i] { get { return list[i]; } }
	}

	/// <summary>The mouse as a pen: button "Tip" (left or right mouse button) and "Barrel" (right mouse button).</summary>
	public class Cursor
	{
		public CursorButtons Buttons = new CursorButtons();
		public bool Inverted;

		internal Cursor(bool tip, bool barrel)
		{
			Buttons.list.Add(new CursorButton { Name = "Tip", State = tip ? CursorButtonState.Down : CursorButtonState.Up });
			Buttons.list.Add(new CursorButton { Name = "Barrel", State = barrel ? CursorButtonState.Down : CursorButtonState.Up });
		}
	}

	public class InkCollectorStrokeEventArgs : EventArgs { }
	public class InkCollectorCursorButtonDownEventArgs : EventArgs { public Cursor Cursor; }
	public class InkCollectorCursorButtonUpEventArgs : EventArgs { public Cursor Cursor; }
	public class InkCollectorCursorInRangeEventArgs : EventArgs { public Cursor Cursor; }
	public class InkCollectorNewInAirPacketsEventArgs : EventArgs { public Cursor Cursor; }
	public delegate void InkCollectorStrokeEventHandler(object sender, InkCollectorStrokeEventArgs e);
	public delegate void InkCollectorCursorButtonDownEventHandler(object sender, InkCollectorCursorButtonDownEventArgs e);
	public delegate void InkCollectorCursorButtonUpEventHandler(object sender, InkCollectorCursorButtonUpEventArgs e);
	public delegate void InkCollectorCursorInRangeEventHandler(object sender, InkCollectorCursorInRangeEventArgs e);
	public delegate void InkCollectorNewInAirPacketsEventHandler(object sender, InkCollectorNewInAirPacketsEventArgs e);

	/// <summary>
	/// A PictureBox with ink over it. Ink space is HIMETRIC: an ink point is drawn at
	/// pixel = viewTransform(point) * dpi / 2540, and a mouse point is taken back through the inverse.
	/// </summary>
	public class InkPicture : PictureBox
	{
		private enum Drag { None, Ink, Erase, Lasso, Move }

		private Ink ink;
		private readonly Renderer renderer = new Renderer();
		private readonly Strokes selection = new Strokes();
		private InkOverlayEditingMode editingMode = InkOverlayEditingMode.Ink;
		private bool inkEnabled = true;
		private bool autoRedraw = true;
		private float dpiX, dpiY;

		private Drag drag;
		private MouseButtons dragButton;
		private bool barrelDown;
		private PointF last;
		private InkStroke current;
		private List<PointF> lasso;

		public DrawingAttributes DefaultDrawingAttributes = new DrawingAttributes();
		public InkOverlayEraserMode EraserMode = InkOverlayEraserMode.StrokeErase;
		public int EraserWidth = 53;
		public int MarginX, MarginY;
		public event InkCollectorStrokeEventHandler Stroke;
		public event InkCollectorCursorButtonDownEventHandler CursorButtonDown;
		public event InkCollectorCursorButtonUpEventHandler CursorButtonUp;
		public event InkCollectorCursorInRangeEventHandler CursorInRange;
		public event InkCollectorNewInAirPacketsEventHandler NewInAirPackets;

		public InkPicture()
		{
			DoubleBuffered = true;
			Ink = new Ink();
			renderer.Changed += delegate { Invalidate(); };
		}

		public Ink Ink
		{
			get { return ink; }
			set
			{
				if (ink != null) ink.Changed -= InkChanged;
				ink = value;
				ink.Changed += InkChanged;
				InkChanged(this, EventArgs.Empty);
			}
		}

		public Renderer Renderer { get { return renderer; } }
		public Strokes Selection { get { return selection; } }
		public bool CollectingInk { get { return drag == Drag.Ink; } }

		public InkOverlayEditingMode EditingMode
		{
			get { return editingMode; }
			set
			{
				if (value == editingMode) return;
				editingMode = value;
				if (value != InkOverlayEditingMode.Select && selection.Count > 0)
				{
					selection.list.Clear();
					Invalidate();
				}
			}
		}

		public bool InkEnabled
		{
			get { return inkEnabled; }
			set { inkEnabled = value; if (!value) EndDrag(); }
		}

		public bool AutoRedraw
		{
			get { return autoRedraw; }
			set { autoRedraw = value; Invalidate(); }
		}

		private void InkChanged(object sender, EventArgs e)
		{
			selection.list.Clear();
			Invalidate();
		}

		// ---- ink space <-> pixels ----

		private void MeasureDpi()
		{
			if (dpiX != 0) return;
			using (Graphics g = CreateGraphics())
			{
				dpiX = g.DpiX;
				dpiY = g.DpiY;
			}
		}

		private PointF[] ToPixels(List<PointF> points)
		{
			MeasureDpi();
			PointF[] p = points.ToArray();
			renderer.View.TransformPoints(p);
			for (int i = 0; i < p.Length; i++)
				p[i] = new PointF(p[i].X * dpiX / 2540f, p[i].Y * dpiY / 2540f);
			return p;
		}

		private PointF ToInk(Point pixel)
		{
			MeasureDpi();
			PointF[] p = { new PointF(pixel.X * 2540f / dpiX, pixel.Y * 2540f / dpiY) };
			Matrix inverse = renderer.View.Clone();
			inverse.Invert();
			inverse.TransformPoints(p);
			return p[0];
		}

		/// <summary>Pixels per ink-space unit (the view's scale times dpi / 2540).</summary>
		private float PixelScale()
		{
			MeasureDpi();
			float[] m = renderer.View.Elements;
			return (float)Math.Sqrt(Math.Abs(m[0] * m[3] - m[1] * m[2])) * dpiX / 2540f;
		}

		// ---- drawing ----

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!autoRedraw) return;
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (InkStroke s in ink.strokes)
				DrawStroke(g, s, selection.list.Contains(s));
			if (current != null) DrawStroke(g, current, false);
			if (lasso != null && lasso.Count > 1)
				using (Pen pen = new Pen(Color.Gray, 1))
				{
					pen.DashStyle = DashStyle.Dash;
					g.DrawLines(pen, ToPixels(lasso));
				}
		}

		private void DrawStroke(Graphics g, InkStroke s, bool marked)
		{
			PointF[] p = ToPixels(s.Points);
			float w = Math.Max(1f, s.Attributes.Width * PixelScale());
			if (marked) DrawLine(g, p, SystemColors.Highlight, w + 6);
			Color c = s.Attributes.Color;
			// A highlighter (MaskPen) is drawn half transparent so that what lies under it shows through.
			if (s.Attributes.RasterOperation == RasterOperation.MaskPen) c = Color.FromArgb(128, c);
			DrawLine(g, p, c, w);
		}

		private static void DrawLine(Graphics g, PointF[] p, Color c, float w)
		{
			if (p.Length == 1)
			{
				using (Brush b = new SolidBrush(c))
					g.FillEllipse(b, p[0].X - w / 2, p[0].Y - w / 2, w, w);
				return;
			}
			using (Pen pen = new Pen(c, w))
			{
				pen.StartCap = pen.EndCap = LineCap.Round;
				pen.LineJoin = LineJoin.Round;
				g.DrawLines(pen, p);
			}
		}

		// ---- the mouse as the pen ----

		private Cursor PenCursor(bool tip)
		{
			return new Cursor(tip, tip && barrelDown);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (inkEnabled && CursorInRange != null)
				CursorInRange(this, new InkCollectorCursorInRangeEventArgs { Cursor = PenCursor(drag != Drag.None) });
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!inkEnabled || drag != Drag.None || (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)) return;
			barrelDown = e.Button == MouseButtons.Right;
			if (CursorButtonDown != null)
				CursorButtonDown(this, new InkCollectorCursorButtonDownEventArgs { Cursor = PenCursor(true) });
			if (!inkEnabled) return;
			dragButton = e.Button;
			last = ToInk(e.Location);
			switch (editingMode)
			{
				case InkOverlayEditingMode.Ink:
					current = new InkStroke(DefaultDrawingAttributes.Clone(), new List<PointF> { last });
					drag = Drag.Ink;
					break;
				case InkOverlayEditingMode.Delete:
					drag = Drag.Erase;
					Erase(last, last);
					break;
				default:
					if (selection.Count > 0 && OnSelection(last))
						drag = Drag.Move;
					else
					{
						selection.list.Clear();
						lasso = new List<PointF> { last };
						drag = Drag.Lasso;
					}
					break;
			}
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!inkEnabled) return;
			if (drag == Drag.None)
			{
				if (NewInAirPackets != null)
					NewInAirPackets(this, new InkCollectorNewInAirPacketsEventArgs { Cursor = PenCursor(false) });
			}
			else
				Extend(ToInk(e.Location));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (drag == Drag.None || e.Button != dragButton) return;
			Extend(ToInk(e.Location));
			barrelDown = false;
			if (CursorButtonUp != null)
				CursorButtonUp(this, new InkCollectorCursorButtonUpEventArgs { Cursor = PenCursor(false) });
			InkStroke done = drag == Drag.Ink ? current : null;
			EndDrag();
			if (done != null)
			{
				ink.strokes.Add(done);
				Invalidate();
				if (Stroke != null) Stroke(this, new InkCollectorStrokeEventArgs());
			}
		}

		private void EndDrag()
		{
			if (drag == Drag.None) return;
			drag = Drag.None;
			barrelDown = false;
			current = null;
			lasso = null;
			Invalidate();
		}

		private void Extend(PointF p)
		{
			if (p == last) return;
			switch (drag)
			{
				case Drag.Ink:
					current.Points.Add(p);
					break;
				case Drag.Erase:
					Erase(last, p);
					break;
				case Drag.Move:
					foreach (InkStroke s in selection.list)
						for (int i = 0; i < s.Points.Count; i++)
							s.Points[i] = new PointF(s.Points[i].X + p.X - last.X, s.Points[i].Y + p.Y - last.Y);
					break;
				case Drag.Lasso:
					// The selection follows the lasso as it is drawn, so it is current when CursorButtonUp is raised.
					lasso.Add(p);
					selection.list.Clear();
					if (lasso.Count > 2)
						foreach (InkStroke s in ink.strokes)
							if (s.Points.TrueForAll(Enclosed))
								selection.list.Add(s);
					break;
			}
			last = p;
			Invalidate();
		}

		// ---- selection ----

		private bool Enclosed(PointF p)
		{
			bool inside = false;
			for (int i = 0, j = lasso.Count - 1; i < lasso.Count; j = i++)
			{
				PointF a = lasso[i], b = lasso[j];
				if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < a.X + (p.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y))
					inside = !inside;
			}
			return inside;
		}

		private bool OnSelection(PointF p)
		{
			float pad = selection.list.Max(s => s.Attributes.Width) / 2 + 4 / PixelScale();
			RectangleF box = InkBounds(selection.list.SelectMany(s => s.Points));
			box.Inflate(pad, pad);
			return box.Contains(p);
		}

		private static RectangleF InkBounds(IEnumerable<PointF> points)
		{
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (PointF p in points)
			{
				x0 = Math.Min(x0, p.X);
				y0 = Math.Min(y0, p.Y);
				x1 = Math.Max(x1, p.X);
				y1 = Math.Max(y1, p.Y);
			}
			return RectangleF.FromLTRB(x0, y0, x1, y1);
		}

		// ---- erasing ----

		/// <summary>Erases along the eraser's path from a to b (ink space).</summary>
		private void Erase(PointF a, PointF b)
		{
			List<InkStroke> list = ink.strokes;
			for (int i = list.Count - 1; i >= 0; i--)
			{
				InkStroke s = list[i];
				if (EraserMode == InkOverlayEraserMode.StrokeErase)
				{
					// The eraser touches a stroke where it meets the drawn ink (half its width, plus 2 pixels).
					if (Cut(s.Points, a, b, s.Attributes.Width / 2 + 2 / PixelScale()) == null) continue;
					list.RemoveAt(i);
					selection.list.Remove(s);
				}
				else
				{
					List<List<PointF>> pieces = Cut(s.Points, a, b, EraserWidth / 2f);
					if (pieces == null) continue;
					list.RemoveAt(i);
					selection.list.Remove(s);
					for (int k = pieces.Count - 1; k >= 0; k--)
						list.Insert(i, new InkStroke(s.Attributes.Clone(), pieces[k]));
				}
			}
		}

		/// <summary>
		/// Cuts out of a polyline the parts within r of segment ab: null if none is, else the pieces that are left
		/// (each of at least two points; a one-point stroke within r leaves no piece).
		/// </summary>
		private static List<List<PointF>> Cut(List<PointF> points, PointF a, PointF b, float r)
		{
			RectangleF box = InkBounds(points);
			box.Inflate(r, r);
			if (!box.IntersectsWith(RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X) + 0.001f, Math.Max(a.Y, b.Y) + 0.001f)))
				return null;
			List<List<PointF>> pieces = new List<List<PointF>>();
			if (points.Count == 1)
				return Distance(points[0], a, b) <= r ? pieces : null;
			bool hit = false;
			List<PointF> piece = new List<PointF>();
			if (Distance(points[0], a, b) > r) piece.Add(points[0]);
			for (int i = 0; i + 1 < points.Count; i++)
			{
				PointF p = points[i], q = points[i + 1];
				float t0, t1;
				if (!Within(p, q, a, b, r, out t0, out t1))
				{
					piece.Add(q);
					continue;
				}
				hit = true;
				if (t0 > 0) piece.Add(Lerp(p, q, t0));
				if (piece.Count >= 2) pieces.Add(piece);
				piece = new List<PointF>();
				if (t1 < 1)
				{
					piece.Add(Lerp(p, q, t1));
					piece.Add(q);
				}
			}
			if (piece.Count >= 2) pieces.Add(piece);
			return hit ? pieces : null;
		}

		/// <summary>
		/// Whether part of segment pq lies within r of segment ab; if so [t0, t1] along pq is that part
		/// (one interval, as distance to a segment is convex), t0 and t1 taken just outside it unless 0 or 1.
		/// </summary>
		private static bool Within(PointF p, PointF q, PointF a, PointF b, float r, out float t0, out float t1)
		{
			t0 = 0;
			t1 = 1;
			float lo = 0, hi = 1;
			for (int i = 0; i < 60; i++)
			{
				float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
				if (Distance(Lerp(p, q, m1), a, b) < Distance(Lerp(p, q, m2), a, b)) hi = m2;
				else lo = m1;
			}
			float tm = (lo + hi) / 2;
			if (Distance(Lerp(p, q, tm), a, b) > r) return false;
			if (Distance(p, a, b) > r) t0 = Boundary(p, q, a, b, r, 0, tm);
			if (Distance(q, a, b) > r) t1 = Boundary(p, q, a, b, r, 1, tm);
			return true;
		}

		/// <summary>Bisects between t = outside (beyond r) and t = inside for the edge of the part within r.</summary>
		private static float Boundary(PointF p, PointF q, PointF a, PointF b, float r, float outside, float inside)
		{
			for (int i = 0; i < 40; i++)
			{
				float m = (outside + inside) / 2;
				if (Distance(Lerp(p, q, m), a, b) > r) outside = m;
				else inside = m;
			}
			return outside;
		}

		private static PointF Lerp(PointF p, PointF q, float t)
		{
			return new PointF(p.X + (q.X - p.X) * t, p.Y + (q.Y - p.Y) * t);
		}

		private static float Distance(PointF p, PointF a, PointF b)
		{
			float dx = b.X - a.X, dy = b.Y - a.Y;
			float len = dx * dx + dy * dy;
			float t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
			float x = p.X - (a.X + t * dx), y = p.Y - (a.Y + t * dy);
			return (float)Math.Sqrt(x * x + y * y);
		}
	}
}
