using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace IxsaVan.Tests
{
	public class HelperProgramsTests
	{
		const string MenuExt = @"Software\Microsoft\Internet Explorer\MenuExt\";

		/// <summary>Runs SearchHelper.exe with its one argument; returns what the stand-in browser was asked to open.</summary>
		static string Search(string lpxText, string word)
		{
			string lpx = Ui.NewFolder() + "/engine.lpx";
			File.WriteAllText(lpx, lpxText);
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Ui.Here + "/SearchHelper.exe\" \"dalrotro:///?" + lpx + "|" + word + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		static void RunMain(Type program)
		{
			// Main is a non-public static method with no parameters, hence NonPublic | Static and
			// a null argument array.
			Ui.Answer(() => program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
		}

		[Fact]
		public void AGetSearchOpensResulturlWithTheWordInTheDefinitionsCharset()
		{
			// Get: only the URL is printed, with %s in resulturl replaced by the word in
			// Shift_JIS, percent-escaped.
			Assert.Equal("http://get.example/search?q=%8c%9f%8d%f5%8c%ea&x=1\n",
				Search(Lpx.Text("G", "get", "Shift_JIS", "g", "http://get.example/search?q=%s&x=1"), "検索語"));
		}

		[Fact]
		public void APostSearchSendsTheQueryOfResulturlToAction()
		{
			// Post: the URL is the form action, the body is the query part of resulturl with the
			// escaped UTF-8 word in place of %s, and the content-type header follows.
			Assert.Equal("http://post.example/search\nq=%e6%a4%9c%e7%b4%a2&y=2\nContent-type:application/x-www-form-urlencoded \n",
				Search(Lpx.Text("P", "post", "UTF-8", "p", "http://post.example/search?q=%s&y=2"), "検索"));
		}

		[Fact]
		public void SetupCopiesTheDataOnceAndRegistersTheMenus()
		{
			if (Directory.Exists(Ui.AppData)) Directory.Delete(Ui.AppData, true);
			RunMain(typeof(SetupHelper.SetupHelper));
			Assert.Equal(File.ReadAllText(Ui.Here + "/engines.xml"), File.ReadAllText(Ui.AppData + "/engines.xml"));
			Assert.True(File.Exists(Ui.AppData + "/FormFiles/example.lpx"));
			// opened by the names the programs use: Mono keeps one open key per name within a process
			RegistryKey menu = Registry.CurrentUser.OpenSubKey(MenuExt + "Dalrotro検索\\");
			Assert.Equal(new object[] { Ui.Here + "\\IERCS\\RCSearch.htm", 0x11, 1 }, new[] { menu.GetValue(""), menu.GetValue("contexts"), menu.GetValue("Flags") });
			menu = Registry.CurrentUser.OpenSubKey(MenuExt + "FormMaker\\");
			Assert.Equal(new object[] { Ui.Here + "\\FormMaker2\\FormMaker2.htm", 0x04, 1 }, new[] { menu.GetValue(""), menu.GetValue("contexts"), menu.GetValue("Flags") });
			// Running setup again over a changed engines.xml must leave that file as it is.
			File.WriteAllText(Ui.AppData + "/engines.xml", "<enginelist />");
			RunMain(typeof(SetupHelper.SetupHelper));
			Assert.Equal("<enginelist />", File.ReadAllText(Ui.AppData + "/engines.xml"));
		}

		[Fact]
		public void UninstallRemovesTheDataAndTheMenus()
		{
			RunMain(typeof(SetupHelper.SetupHelper));
			RunMain(typeof(UnInstallHelper.UnInstallHelper));
			Assert.False(Directory.Exists(Ui.AppData));
			Assert.Null(Registry.CurrentUser.OpenSubKey(MenuExt + "Dalrotro検索\\"));
			Assert.Null(Registry.CurrentUser.OpenSubKey(MenuExt + "FormMaker\\"));
			// A second uninstall, with nothing left to remove, has to run without throwing.
			RunMain(typeof(UnInstallHelper.UnInstallHelper));
		}
	}
}
