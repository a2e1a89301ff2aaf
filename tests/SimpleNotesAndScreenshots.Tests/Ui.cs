using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SimpleNotesAndScreenshots;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SimpleNotesAndScreenshots.Tests
{
	// Drives Form1 as a user would: starts it as Main does, clicks its menu items and answers its modal dialogs
	public static class Ui
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		static readonly Timer answerer = new Timer();
		static Form answered;
		public static readonly List<string> Titles = new List<string>();

		static Ui()
		{
			// Form1 loads its cursor and prefs beside the running exe, which under the test host is the host's
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pencil.cur"), Path.Combine(Application.StartupPath, "Pencil.cur"), true);
			// Mono's file dialogs open in the last folder used (kept in ~/.mono/mwf_config), else in ~/Desktop, and stop on a
			// message box when that is missing (a test's temporary folder is gone by the next run)
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
			answerer.Interval = 100;
			answerer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.Modal && f.Visible && f != answered && answers.Count > 0)
					{
						answered = f;
						f.VisibleChanged += Hidden;
						Titles.Add(f.Text);
						answers.Dequeue()(f);
						return;
					}
			};
		}

		// a dialog shown again (a file dialog reuses its form) is a new one to answer
		static void Hidden(object sender, EventArgs e)
		{
			Form f = (Form)sender;
			if (f.Visible)
				return;
			f.VisibleChanged -= Hidden;
			if (answered == f)
				answered = null;
		}

		public static string PrefsFile { get { return Path.Combine(Application.StartupPath, "prefs." + Environment.UserName); } }

		public static Form1 Start(params string[] argv)
		{
			answers.Clear();
			Titles.Clear();
			answerer.Start();
			Form1 form = new Form1(argv);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static void Close(Form1 form)
		{
			Set(form, "dirty", false);
			form.Dispose();
			Application.DoEvents();
		}

		// the dialogs to come, answered in turn
		public static void Answer(params Action<Form>[] a)
		{
			foreach (Action<Form> x in a)
				answers.Enqueue(x);
		}

		public static Action<Form> Press(string text)
		{
			return f => Find<Button>(f, b => b.Text.Replace("&", "") == text).PerformClick();
		}

		// types a file name (or several, each in quotes) into a file dialog and presses its Open/Save button
		public static Action<Form> Pick(FileDialog dialog, string text)
		{
			return f =>
			{
				Get<ComboBox>(dialog, "fileNameComboBox").Text = text;
				// Mono's file view makes image thumbnails on a thread that deadlocks with a click while it works,
				// so press the button a moment later, as a user would
				Timer later = new Timer { Interval = 500 };
				later.Tick += delegate { later.Dispose(); Get<Button>(dialog, "openSaveButton").PerformClick(); };
				later.Start();
			};
		}

		public static T Find<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T && match((T)c))
					return (T)c;
				T inner = Find(c, match);
				if (inner != null)
					return inner;
			}
			return null;
		}

		public static void Wait(Func<bool> done, int seconds = 10)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		public static T Get<T>(object o, string name)
		{
			return (T)Field(o, name).GetValue(o);
		}

		public static void Set(object o, string name, object value)
		{
			Field(o, name).SetValue(o, value);
		}

		// private fields of base classes too (a file dialog's controls are FileDialog's)
		static FieldInfo Field(object o, string name)
		{
			for (Type t = o.GetType(); ; t = t.BaseType)
				if (t.GetField(name, Any) != null || t.BaseType == null)
					return t.GetField(name, Any);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Any).Invoke(o, args);
		}

		public static void Click(Form1 form, string menuItem)
		{
			Get<MenuItem>(form, menuItem).PerformClick();
			Application.DoEvents();
		}

		public static string Status(Form1 form, int panel)
		{
			return Get<StatusBar>(form, "statusBar1").Panels[panel].Text;
		}

		public static string Notes(Form1 form)
		{
			return Get<TextBox>(form, "notePad").Text;
		}
	}
}
