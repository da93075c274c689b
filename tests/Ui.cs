using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using IxsaVan.DalrotroView;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxsaVan.Tests
{
	/// <summary>Drives the program's windows: private members, and answers to the dialogs it opens.</summary>
	static class Ui
	{
		static Ui()
		{
			// the browser and mail-client stand-in of stubs/
			Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(Here, "../../../../stubs")) + ":" + Environment.GetEnvironmentVariable("PATH"));
		}

		/// <summary>The address the browser stand-in was started with, once it is there.</summary>
		public static string OpenedUrls()
		{
			string log = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/opened-urls.log";
			for (int i = 0; i < 100 && !File.Exists(log); i++) System.Threading.Thread.Sleep(50);
			string text = File.Exists(log) ? File.ReadAllText(log) : "";
			File.Delete(log);
			return text;
		}

		public static string AppData { get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/IxsaVan"; } }

		/// <summary>The Sleipnir editor's settings file (config.xml under local application data).</summary>
		public static string ConfigXml { get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/IxsaVan/config.xml"; } }

		public static string Here { get { return Path.GetDirectoryName(typeof(Ui).Assembly.Location); } }

		/// <summary>A new empty folder under the test run's HOME.</summary>
		public static string NewFolder()
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "t" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		static FieldInfo FieldOf(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
				if (f != null) return f;
			}
			throw new MissingFieldException(name);
		}

		public static T Get<T>(object o, string name) { return (T)FieldOf(o.GetType(), name).GetValue(o); }

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
		}

		/// <summary>Runs form as the program does (Application.Run), doing whileRunning once it is up.</summary>
		public static void Run(Form form, Action whileRunning)
		{
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate { timer.Stop(); whileRunning(); };
			timer.Start();
			Application.Run(form);
			timer.Dispose();
		}

		/// <summary>A folder's tree as text: folders in [], separators as -, engines by name.</summary>
		public static string Shape(DalrotroFolder f)
		{
			StringBuilder sb = new StringBuilder();
			foreach (DalrotroItem item in f.Items)
			{
				if (item is DalrotroFolder) sb.Append("[" + ((DalrotroFolder)item).Text + ":" + Shape((DalrotroFolder)item) + "]");
				else if (item is DalrotroEngine) sb.Append(((DalrotroEngine)item).Text + ",");
				else sb.Append("-,");
			}
			return sb.ToString();
		}

		/// <summary>Opens the item's folder in the view and selects the item in its list.</summary>
		public static void Select(DalrotroView.DalrotroView view, DalrotroItem item)
		{
			ListView list = Get<ListView>(view, "EngineView");
			view.ContextFolder = item.Parent;
			list.Items[item.Index].Selected = true;
			list.Focus();
		}

		public static void Click(object form, string menuItem) { Get<MenuItem>(form, menuItem).PerformClick(); }

		/// <summary>
		/// Runs action; each time a new modal window is showing, the next answer is given to it, one per tick,
		/// so a window that refuses to close gets the next answer too.
		/// </summary>
		public static void Answer(Action action, params Action<Form>[] answers)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
			HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			Exception failed = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => !before.Contains(x) && x.Visible && x.Modal);
				if (f == null) return;
				if (queue.Count == 0) { failed = failed ?? new Exception("unexpected window " + f.Text); f.DialogResult = DialogResult.Cancel; return; }
				Action<Form> answer = queue.Dequeue();
				// given after this tick, so a window that the answer opens gets its answer too
				f.BeginInvoke((MethodInvoker)delegate
				{
					try { answer(f); }
					catch (Exception e) { failed = failed ?? e; f.DialogResult = DialogResult.Cancel; }
				});
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			if (failed != null) throw new Exception("answer failed", failed);
			Assert.Empty(queue);
		}

		/// <summary>An answer that sets the named text boxes (name, text, ...) and closes with result.</summary>
		public static Action<Form> Fill(DialogResult result, params string[] boxAndText)
		{
			return f =>
			{
				for (int i = 0; i < boxAndText.Length; i += 2) Get<Control>(f, boxAndText[i]).Text = boxAndText[i + 1];
				f.DialogResult = result;
			};
		}

		/// <summary>An answer that checks the window's error provider shows text on the named box.</summary>
		public static Action<Form> Refused(string box, string error)
		{
			return f => Assert.Equal(error, Get<ErrorProvider>(f, "errorProvider").GetError(Get<Control>(f, box)));
		}

		/// <summary>Answers an open file dialog: types the names into it and presses Open.</summary>
		public static Action<Form> Open(string names)
		{
			return f =>
			{
				Control box = All(f).First(c => c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
				box.Text = names;
				((Button)All(f).First(c => c is Button && ((Button)c).Text.Contains("Open"))).PerformClick();
			};
		}

		static IEnumerable<Control> All(Control c)
		{
			foreach (Control child in c.Controls)
			{
				yield return child;
				foreach (Control x in All(child)) yield return x;
			}
		}
	}
}
