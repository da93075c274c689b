/*
 * Tests the start screen by running the program's private Main through reflection while a WinForms
 * timer on the same message loop drives its windows. The timer answers the Start window, then
 * records and closes the first other visible form it finds on top. The tests cover three paths:
 * cancelling, following each link to its editor, and the About window's labels and links.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace IxsaVan.Tests
{
	public class StartTests
	{
		/// <summary>Runs IxsaVan.exe's Main; choose answers the start screen. Returns the editor that opened, closed again.</summary>
		static Form RunMain(Action<Start> choose)
		{
			Form opened = null;
			Timer timer = new Timer();
			timer.Interval = 200;
			// Runs on the UI thread inside Main's message loop. Start gets an answer on every tick
			// it is on top. Any other form is recorded and closed, so the result stays null if
			// none appeared.
			timer.Tick += delegate
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible);
				if (f is Start) choose((Start)f);
				else if (f != null) { opened = f; timer.Stop(); f.Close(); }
			};
			timer.Start();
			// Main is non-public and static, so it is looked up by binding flags and invoked with
			// no arguments; the call blocks while it runs.
			typeof(Start).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			timer.Dispose();
			return opened;
		}

		[Fact]
		public void CancelEndsTheProgramAfterStartingSetupHelper()
		{
			Assert.True(File.Exists(Ui.Here + "/engines.xml"));
			File.Delete(Ui.AppData + "/engines.xml");
			Assert.Null(RunMain(start => start.DialogResult = DialogResult.Cancel));
			// Polls up to 200 times at 50 ms (about ten seconds), since the file may appear only
			// after Main returns.
			for (int i = 0; i < 200 && !File.Exists(Ui.AppData + "/engines.xml"); i++) System.Threading.Thread.Sleep(50);
			Assert.True(File.Exists(Ui.AppData + "/engines.xml"));
		}

		[Theory]
		[InlineData("linkLabel_menu1_LinkClicked", typeof(Sleipnir.SleipnirSBarEditor))]
		[InlineData("linkLabel_menu2_LinkClicked", typeof(IEadbarEditor.IEadbarEditor))]
		[InlineData("linkLabel_menu3_LinkClicked", typeof(IERCS.IERCSEditor))]
		public void EachLinkOpensItsEditor(string link, Type editor)
		{
			string ini = Ui.NewFolder() + "/Search.ini";
			File.WriteAllText(ini, "[SearchEngine]\r\nSearchEngineCount=0\r\n");
			new ConfigManager(Ui.ConfigXml)["sleipnirSearchIniFilePath"] = ini;
			Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_LOCALMACHINE_LOCKDOWN").SetValue("iexplore.exe", 0);
			// Ui.Call picks the handler by the runtime types of start and the event args.
			Form opened = RunMain(start => Ui.Call(start, link, start, new LinkLabelLinkClickedEventArgs(null)));
			Assert.IsType(editor, opened);
		}

		[Fact]
		public void AboutShowsTheAssemblysAttributesAndItsLinksReachTheBrowser()
		{
			using (About about = new About())
			{
				about.Show();
				Assert.Equal("Dalrotro検索", Ui.Get<Label>(about, "titleLabel").Text);
				Assert.StartsWith("Copyright", Ui.Get<Label>(about, "copyrightLabel").Text);
				Assert.Equal("version:1.2", Ui.Get<Label>(about, "versionLabel").Text);
				Assert.Equal("revision:5", Ui.Get<Label>(about, "revisionLabel").Text);
				Ui.Call(about, "HPLabelClick", about, EventArgs.Empty);
				// OpenedUrls waits for the log and then deletes it, so each check sees only the
				// newest address.
				Assert.Equal("http://www.tools.example/Tools/Dalrotro.htm\n", Ui.OpenedUrls());
				Ui.Call(about, "MailLabelClick", about, EventArgs.Empty);
				Assert.Equal("mailto:author@mail.example\n", Ui.OpenedUrls());
			}
		}
	}
}
