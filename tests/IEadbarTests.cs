/*
 * Drives the address bar search editor, whose list mirrors the subkeys of the current user's
 * Internet Explorer SearchUrl key, each holding its URL as the default value. Every test starts
 * from keys g, bad title and y, with the lockdown feature value set to 0. It then opens the
 * editor, acts through its menu items and dialogs, and checks the list or the registry after a
 * write.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IxsaVan.IEadbarEditor;
using Microsoft.Win32;
using Xunit;

namespace IxsaVan.Tests
{
	public class IEadbarTests : IDisposable
	{
		const string SearchUrl = @"Software\Microsoft\Internet Explorer\SearchUrl";
		const string Lockdown = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_LOCALMACHINE_LOCKDOWN";
		IEadbarEditor.IEadbarEditor editor;

		public IEadbarTests()
		{
			// The key is rebuilt for each test; bad title contains a space, so the list is
			// expected to leave it out.
			Registry.CurrentUser.DeleteSubKeyTree(SearchUrl, false);
			foreach (string[] entry in new[] { new[] { "g", "http://g.example/?q=%s" }, new[] { "bad title", "http://bad.example/" }, new[] { "y", "http://y.example/?p=%s" } })
				Registry.CurrentUser.CreateSubKey(SearchUrl + "\\" + entry[0]).SetValue("", entry[1]);
			Registry.CurrentUser.CreateSubKey(Lockdown).SetValue("iexplore.exe", 0);
		}

		public void Dispose()
		{
			if (editor != null) editor.Dispose();
		}

		IEadbarEditor.IEadbarEditor Open()
		{
			editor = new IEadbarEditor.IEadbarEditor();
			editor.Show();
			return editor;
		}

		ListViewIEad List { get { return Ui.Get<ListViewIEad>(editor, "EListIEad"); } }

		string Titles { get { return string.Join(",", List.itemsTitles); } }

		static string Registered()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(SearchUrl);
			return string.Join(",", key.GetSubKeyNames().OrderBy(n => n).Select(n => n + "=" + key.OpenSubKey(n).GetValue("")));
		}

		[Fact]
		public void TheLockdownIsAskedForUntilItIsLifted()
		{
			// Without the value the editor asks on start: No leaves the value absent and disposes
			// the form, Yes writes 0, and after that it opens with nothing to answer.
			Registry.CurrentUser.CreateSubKey(Lockdown).DeleteValue("iexplore.exe", false);
			editor = new IEadbarEditor.IEadbarEditor();
			Ui.Answer(() => Application.Run(editor), Ui.Fill(DialogResult.No));
			Assert.True(editor.IsDisposed);
			Assert.Null(Registry.CurrentUser.OpenSubKey(Lockdown).GetValue("iexplore.exe"));
			Ui.Answer(() => Open(), Ui.Fill(DialogResult.Yes));
			Assert.Equal(0, Registry.CurrentUser.OpenSubKey(Lockdown).GetValue("iexplore.exe"));
			editor.Dispose();
			Ui.Answer(() => Open());
			Assert.True(editor.Visible);
		}

		[Fact]
		public void TheListComesFromTheRegistryWithoutInvalidEntries()
		{
			// A subkey with no URL and the name with a space are both left out of the list.
			Registry.CurrentUser.CreateSubKey(SearchUrl + "\\nourl").Close();
			Open();
			Assert.Equal("g,y", Titles);
			Assert.Equal("http://g.example/?q=%s", ((ListViewItemIEad)List.Items[0]).URL);
		}

		[Fact]
		public void AddAndEditRefuseWhatTheValidatorRefuses()
		{
			Open();
			// The refusals come in the validator's order: empty name, empty URL, a name with a
			// blank, a name already used. n is then accepted and listed between g and y.
			Ui.Answer(() => Ui.Click(editor, "addItem"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "", "textBoxURL", ""),
				Ui.Refused("textBoxTitle", "エンジンの名前を設定して下さい。"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "n"),
				Ui.Refused("textBoxURL", "エンジンのURLを設定して下さい。"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "n n", "textBoxURL", "http://n.example/%s"),
				Ui.Refused("textBoxTitle", "エンジンの名前に空白文字が含まれています。"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "g"),
				Ui.Refused("textBoxTitle", "この名前はすでに使用されています。"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "n"));
			Assert.Equal("g,n,y", Titles);
			List.Items[0].Selected = true;
			// Editing g may not take y's name, but it may keep its own name while its URL changes.
			Ui.Answer(() => Ui.Click(editor, "editItem"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "y"),
				Ui.Refused("textBoxTitle", "この名前はすでに使用されています。"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "g", "textBoxURL", "http://g2.example/%s"));
			Assert.Equal("http://g2.example/%s", ((ListViewItemIEad)List.Items[0]).URL);
		}

		[Fact]
		public void DeleteMovesTheSelectionAndWritingDeletesInTheRegistry()
		{
			Open();
			Ui.Answer(() => Ui.Click(editor, "addItem"), Ui.Fill(DialogResult.OK, "textBoxTitle", "n", "textBoxURL", "http://n.example/%s"));
			// Deleting n at row 1 selects y, which took its place; deleting y, the last row,
			// selects row 0.
			List.Items[1].Selected = true;
			Ui.Click(editor, "deleteItem");
			Assert.Equal("g,y", Titles);
			Assert.True(List.Items[1].Selected);
			Ui.Click(editor, "deleteItem");
			Assert.True(List.Items[0].Selected);
			// Writing removes every key no longer listed, bad title included, so only g remains;
			// reloading then drops the unwritten z.
			Ui.Click(editor, "saveItem");
			Assert.Equal("g=http://g.example/?q=%s", Registered());
			Ui.Answer(() => Ui.Click(editor, "addItem"), Ui.Fill(DialogResult.OK, "textBoxTitle", "z", "textBoxURL", "http://z.example/%s"));
			Ui.Click(editor, "reloadItem");
			Assert.Equal("g", Titles);
		}

		[Fact]
		public void AfterAStartTheClickedEntryIsTheOneDeleted()
		{
			Registry.CurrentUser.CreateSubKey(SearchUrl + "\\m").SetValue("", "http://m.example/%s");
			editor = new IEadbarEditor.IEadbarEditor();
			// With m added the list runs g, m, y, so row 1 is m; saving after the delete leaves g
			// and y.
			Ui.Run(editor, () => { List.Items[1].Selected = true; Ui.Click(editor, "deleteItem"); Ui.Click(editor, "saveExitItem"); });
			Assert.Equal("g=http://g.example/?q=%s,y=http://y.example/?p=%s", Registered());
		}

		[Fact]
		public void AddFromLpxOffersTheKeywordEntry()
		{
			string formFiles = Ui.AppData + "/FormFiles";
			System.IO.Directory.CreateDirectory(formFiles);
			System.IO.File.WriteAllText(formFiles + "/a.lpx", Lpx.Text("A検索", "get", "UTF-8", "ak", "http://a.example/?q=%s"));
			Open();
			// With Yes to the question, adding from a.lpx adds two entries, the keyword ak and the
			// title, both sorted into the list. The title's URL goes through the relay page in
			// FormFiles and ends in Stext=%s.
			Ui.Answer(() => Ui.Click(editor, "addByLpxItem"), Ui.Open("a.lpx"), Ui.Fill(DialogResult.Yes));
			Assert.Equal("ak,A検索,g,y", Titles);
			Assert.Equal("file:///" + formFiles + "/files/requestRelayCenter.htm?filepath=file:///" + formFiles + "/a.lpx&target=_self&Stext=%s",
				((ListViewItemIEad)List.Items[1]).URL);
		}

		[Fact]
		public void WriteAndExitWritesAndExitDoesNot()
		{
			editor = new IEadbarEditor.IEadbarEditor();
			Ui.Run(editor, () => { List.Items.RemoveAt(0); Ui.Click(editor, "exitItem"); });
			// exitItem writes nothing, so bad title is still registered and is cut from the string
			// before comparing; saveExitItem writes the removal of g.
			Assert.Equal("g=http://g.example/?q=%s,y=http://y.example/?p=%s", Registered().Replace("bad title=http://bad.example/,", ""));
			editor = new IEadbarEditor.IEadbarEditor();
			Ui.Run(editor, () => { List.Items.RemoveAt(0); Ui.Click(editor, "saveExitItem"); });
			Assert.Equal("y=http://y.example/?p=%s", Registered());
		}

		[Fact]
		public void HelpOpensTheHomepageAndTheVersionInfo()
		{
			Open();
			Ui.Click(editor, "hpItem");
			Ui.Answer(() => Ui.Click(editor, "aboutItem"), f => { Assert.IsType<About>(f); f.Close(); });
			Assert.Contains("http://www.toolauthor.example/Tools/index.htm", Ui.OpenedUrls());
		}

		[Fact]
		public void ItemValidatorRules()
		{
			ListViewItemIEad item = new ListViewItemIEad();
			string[] titles = { "g", "y" };
			item.Title = "";
			Assert.Equal(IEadItemValid.titleEmpty, item.IEadItemValidator(titles, ""));
			item.Title = " n ";
			Assert.Equal(IEadItemValid.URLEmpty, item.IEadItemValidator(titles, ""));
			item.URL = "http://n.example/%s";
			Assert.Equal(IEadItemValid.valid, item.IEadItemValidator(titles, ""));
			item.Title = "n\tn";
			Assert.Equal(IEadItemValid.titleHaveSpace, item.IEadItemValidator(titles, ""));
			item.Title = "g";
			Assert.Equal(IEadItemValid.titleOverlap, item.IEadItemValidator(titles, ""));
			Assert.Equal(IEadItemValid.valid, item.IEadItemValidator(titles, "g"));
		}
	}
}
