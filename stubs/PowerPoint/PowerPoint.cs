// A stand-in for PowerPoint's COM interop (PowerPoint._Application, Office.MsoTriState) as Form1's import uses it:
// the file is converted to PDF by LibreOffice (soffice) and read and rendered by poppler-utils (pdfinfo, pdftoppm).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Office
{
	public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
}

namespace PowerPoint
{
	public interface _Application
	{
		Presentations Presentations { get; }
	}

	public class ApplicationClass : _Application
	{
		public Presentations Presentations { get { return new Presentations(); } }
	}

	public class Presentations
	{
		/// <summary>
		/// readOnly, untitled and withWindow are ignored in this stub, while PowerPoint honours
		/// them, for example opening no window when withWindow is msoFalse.
		/// </summary>
		public _Presentation Open(string fileName, Office.MsoTriState readOnly, Office.MsoTriState untitled, Office.MsoTriState withWindow)
		{
			return new Presentation(fileName);
		}
	}

	public interface _Presentation
	{
		PageSetup PageSetup { get; }
		Slides Slides { get; }
		void Export(string path, string filterName, int scaleWidth, int scaleHeight);
		void Close();
	}

	public class PageSetup
	{
		public float SlideWidth, SlideHeight;
	}

	public class Slides
	{
		public int Count;
	}

	class Presentation : _Presentation
	{
		private string dir, pdf;
		public PageSetup PageSetup { get; private set; }
		public Slides Slides { get; private set; }

		public Presentation(string fileName)
		{
			dir = Path.Combine(Path.GetTempPath(), "ppt" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				Run("soffice", "--headless --convert-to pdf --outdir \"" + dir + "\" \"" + Path.GetFullPath(fileName) + "\"");
				pdf = Path.Combine(dir, Path.GetFileNameWithoutExtension(fileName) + ".pdf");
				if (!File.Exists(pdf))
					throw new IOException("LibreOffice could not convert " + fileName);
				string info = Run("pdfinfo", "\"" + pdf + "\"");
				Match size = Regex.Match(info, @"Page size:\s*([\d.]+) x ([\d.]+)");
				PageSetup = new PageSetup();
				PageSetup.SlideWidth = float.Parse(size.Groups[1].Value, CultureInfo.InvariantCulture);
				PageSetup.SlideHeight = float.Parse(size.Groups[2].Value, CultureInfo.InvariantCulture);
				Slides = new Slides();
				Slides.Count = int.Parse(Regex.Match(info, @"Pages:\s*(\d+)").Groups[1].Value);
			}
			catch
			{
				Close();
				throw;
			}
		}

		/// <summary>
		/// filterName is ignored here, so pages always come out as JPEG files, whereas PowerPoint
		/// takes the image format from the filter name.
		/// </summary>
		public void Export(string path, string filterName, int scaleWidth, int scaleHeight)
		{
			string images = Path.Combine(dir, "images");
			Directory.CreateDirectory(images);
			Run("pdftoppm", "-jpeg -scale-to-x " + scaleWidth + " -scale-to-y " + scaleHeight + " \"" + pdf + "\" \"" + Path.Combine(images, "p") + "\"");
			foreach (string image in Directory.GetFiles(images, "p-*.jpg"))
			{
				string page = Path.GetFileNameWithoutExtension(image).Substring(2);
				File.Move(image, Path.Combine(path, "Slide" + int.Parse(page) + ".jpg"));
			}
		}

		public void Close()
		{
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		private static string Run(string program, string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}
	}
}
