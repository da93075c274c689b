/*
 * Drives the Sleipnir search bar editor on a Search.ini written fresh into a new folder for each
 * test, with its path stored in the configuration under sleipnirSearchIniFilePath. The editor
 * turns the flat numbered entries of the SearchEngine section into a tree of folders, separators
 * and engines, and saving writes them back with the same numbering. Tests act through the menu
 * items, dialogs and the view's handlers, then compare the tree or the file.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using IxsaVan.DalrotroView;
using IxsaVan.Sleipnir;
using Xunit;

namespace IxsaVan.Tests
{
	public class SleipnirTests : IDisposable
	{
		/// <summary>
		/// Eight entries, 0 to 7: a name starting with [ opens a folder, ] closes the latest one, a
		/// ─ name is a separator, and the rest are engines with First and Last URL parts. So Folder
		/// holds Inner (with Google), a separator and Yahoo, and Top follows at the root; the
		/// General and Other sections must survive a save.
		/// </summary>
		const string Ini =
			"[General]\r\nFoo=bar\r\n[SearchEngine]\r\nSearchEngineCount=8\r\n" +
			"SearchEngine0_Name=\"[Folder\"\r\nSearchEngine1_Name=\"[Inner\"\r\n" +
			"SearchEngine2_Name=\"Google\"\r\nSearchEngine2_First=\"http://google.example/?q=\"\r\nSearchEngine2_Last=\"&x=1\"\r\n" +
			"SearchEngine2_Lock=1\r\nSearchEngine2_Encode=2\r\nSearchEngine2_Shortcut=3\r\nSearchEngine2_Icon=0\r\n" +
			"SearchEngine3_Name=\"]\"\r\nSearchEngine4_Name=\"───\"\r\n" +
			"SearchEngine5_Name=\"Yahoo\"\r\nSearchEngine5_First=\"http://yahoo.example/?p=\"\r\nSearchEngine5_Last=\r\nSearchEngine5_Encode=5\r\n" +
			"SearchEngine6_Name=\"]\"\r\nSearchEngine7_Name=\"Top\"\r\nSearchEngine7_First=\"http://top.example/\"\r\n" +
			"[Other]\r\nKeep=1\r\n";

		readonly string folder = Ui.NewFolder();
		readonly string ini;
		SleipnirSBarEditor editor;

		public SleipnirTests()
		{
			ini = Path.Combine(folder, "Search.ini");
			File.WriteAllText(ini, Ini);
			// The scripts folder next to the ini is where the first run writes its script.
			Directory.CreateDirectory(Path.Combine(folder, "scripts"));
			new ConfigManager(Ui.ConfigXml)["sleipnirSearchIniFilePath"] = ini;
		}

		public void Dispose()
		{
			if (editor != null) editor.Dispose();
		}

		SleipnirSBarEditor Open()
		{
			editor = new SleipnirSBarEditor();
			editor.Show();
			return editor;
		}

		DalrotroView.DalrotroView View { get { return Ui.Get<DalrotroView.DalrotroView>(editor, "dalrotroView_Sleipnir"); } }

		SleipnirFolder Root { get { return (SleipnirFolder)View.Items[0]; } }

		[Fact]
		public void FirstRunAsksForSearchIniAndWritesTheScript()
		{
			// Without configuration the editor asks for the ini path first. An empty path is
			// refused; the real path loads the tree and writes a Shift_JIS script naming
			// IxsaVan.exe. The path is stored once the editor closes.
			File.Delete(Ui.ConfigXml);
			Ui.Answer(() => Open(),
				f => { ((Sleipnir.Option)f).IniFilePath = ""; f.DialogResult = DialogResult.OK; },
				Ui.Refused("label_filePath", ".iniファイルを設定してください。"),
				f => { ((Sleipnir.Option)f).IniFilePath = ini; f.DialogResult = DialogResult.OK; });
			Assert.Equal("[Folder:[Inner:Google,]-,Yahoo,]Top,", Ui.Shape(Root));
			byte[] script = File.ReadAllBytes(Path.Combine(folder, "scripts", "検索エンジンの整理.js"));
			Assert.Contains("IxsaVan.exe", Encoding.GetEncoding("shift_jis").GetString(script));
			editor.Close();
			Assert.Equal(ini, new ConfigManager(Ui.ConfigXml)["sleipnirSearchIniFilePath"]);
		}

		[Fact]
		public void CancelOnFirstRunClosesTheEditor()
		{
			File.Delete(Ui.ConfigXml);
			editor = new SleipnirSBarEditor();
			// Cancelling that first question disposes the editor.
			Ui.Answer(() => Application.Run(editor), Ui.Fill(DialogResult.Cancel));
			Assert.True(editor.IsDisposed);
		}

		[Fact]
		public void LoadReadsEveryFieldAndSaveWritesTheSameNumbering()
		{
			Open();
			Assert.Equal("[Folder:[Inner:Google,]-,Yahoo,]Top,", Ui.Shape(Root));
			SleipnirFolder outer = (SleipnirFolder)Root.Items[0];
			SleipnirEngine google = (SleipnirEngine)((SleipnirFolder)outer.Items[0]).Items[0];
			SleipnirEngine yahoo = (SleipnirEngine)outer.Items[2];
			// Google keeps every field: both URL parts, Lock 1 read as true, Encode 2 and Shortcut
			// 3.
			Assert.Equal(new object[] { "http://google.example/?q=", "&x=1", true, 2, 3 }, new object[] { google.SubText, google.URLLast, google.Lock, google.Encode, google.Shortcut });
			Assert.Equal(0, yahoo.Encode);   // _Encode 5 is outside 1..3
			string before = File.ReadAllText(ini);
			// Saving numbers the tree in order, so the count and every index match the input, and
			// Yahoo's Encode is written as 0; the sections before and after SearchEngine are kept.
			Ui.Click(editor, "saveItem");
			string saved = File.ReadAllText(ini);
			Assert.Contains("SearchEngineCount=8", saved);
			foreach (string entry in new[] { "0_Name=\"[Folder\"", "1_Name=\"[Inner\"", "2_Name=\"Google\"", "2_Lock=1", "2_Encode=2", "2_Shortcut=3", "3_Name=\"]\"", "4_Name=\"─", "5_Name=\"Yahoo\"", "5_Encode=0", "6_Name=\"]\"", "7_Name=\"Top\"" })
				Assert.Contains("SearchEngine" + entry, saved);
			Assert.StartsWith("[General]\r\nFoo=bar\r\n", saved);
			Assert.EndsWith("[Other]\r\nKeep=1\r\n", before);
			Assert.Contains("[Other]\r\nKeep=1\r\n", saved);
			// Clearing the root and reloading shows the tree comes back from the file.
			Root.Items.Clear();
			Ui.Click(editor, "reloadItem");
			Assert.Equal("[Folder:[Inner:Google,]-,Yahoo,]Top,", Ui.Shape(Root));
		}

		[Fact]
		public void AMissingEntryStopsTheLoad()
		{
			// The count says 3 but entry 1 is absent, so reading stops after A, and C at index 2
			// is never loaded.
			File.WriteAllText(ini, "[SearchEngine]\r\nSearchEngineCount=3\r\nSearchEngine0_Name=\"A\"\r\nSearchEngine0_First=\"http://a/\"\r\nSearchEngine2_Name=\"C\"\r\n");
			Open();
			Assert.Equal("A,", Ui.Shape(Root));
		}

		[Fact]
		public void CreateFolderItemAndSeparator()
		{
			Open();
			// New items go to the end of the root: the folder, then engine New after refusals for
			// an empty title and an empty first URL part. The cancelled dialog adds nothing, and
			// the separator comes last, which makes New item 3.
			Ui.Click(editor, "addFolderItem");
			Ui.Answer(() => Ui.Click(editor, "addItemItem"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", ""),
				Ui.Refused("textBoxTitle", "エンジンの名前を設定して下さい。"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "New", "textBoxURLFirst", ""),
				Ui.Refused("textBoxURLFirst", "エンジンのURLを設定して下さい。"),
				Ui.Fill(DialogResult.OK, "textBoxURLFirst", "http://new.example/?q="));
			Ui.Answer(() => Ui.Click(editor, "addItemItem"), Ui.Fill(DialogResult.Cancel));
			Ui.Click(editor, "addSeparatorItem");
			Assert.Equal("[Folder:[Inner:Google,]-,Yahoo,]Top,[新しいフォルダ:]New,-,", Ui.Shape(Root));
			Assert.Equal("http://new.example/?q=", ((SleipnirEngine)Root.Items[3]).SubText);
		}

		[Fact]
		public void CopyCutPasteAndDelete()
		{
			Open();
			Ui.Select(View, Root.Items[1]);
			Ui.Click(editor, "copyItemItem");
			// Trace: Top copied and pasted gives Folder, Top, Top; cutting Folder leaves Top, Top;
			// pasting appends Folder at the end; deleting the first Top leaves Top, then Folder.
			Ui.Click(editor, "pasteItemItem");
			Ui.Select(View, Root.Items[0]);
			Ui.Click(editor, "cutItemItem");
			Assert.Equal("Top,Top,", Ui.Shape(Root));
			Ui.Click(editor, "pasteItemItem");
			Assert.Equal("Top,Top,[Folder:[Inner:Google,]-,Yahoo,]", Ui.Shape(Root));
			Ui.Select(View, Root.Items[0]);
			Ui.Click(editor, "deleteItemItem");
			Assert.Equal("Top,[Folder:[Inner:Google,]-,Yahoo,]", Ui.Shape(Root));
			SleipnirEngine replacing = new SleipnirEngine();
			replacing.Text = "New";
			// Replacing an item by index updates the list row at once.
			Root.Items[0] = replacing;
			Assert.Equal("New", Ui.Get<ListView>(View, "EngineView").Items[0].Text);
			SleipnirFolder root = Root;
			// Removing the root empties both the item list and the folder tree; the root is added
			// back afterwards.
			root.Remove();
			Assert.Empty(View.Items);
			Assert.Empty(Ui.Get<TreeView>(View, "FolderView").Nodes);
			View.Items.Add(root);
		}

		[Fact]
		public void EditItemAndRename()
		{
			Open();
			SleipnirEngine top = (SleipnirEngine)Root.Items[1];
			Ui.Select(View, top);
			Ui.Answer(() => Ui.Click(editor, "editItemItem"), Ui.Fill(DialogResult.OK, "textBoxURLFirst", "http://edited.example/"));
			Assert.Equal("http://edited.example/", top.SubText);
			Ui.Click(editor, "editTitleItem");
			ListView list = Ui.Get<ListView>(View, "EngineView");
			Assert.True(list.LabelEdit);
			Ui.Call(View, "EngineView_AfterLabelEdit", list, new LabelEditEventArgs(1, "Renamed"));
			Assert.Equal("Renamed", top.Text);
			Assert.Equal("Renamed", list.Items[1].Text);
		}

		[Fact]
		public void DragAndDropInBothViews()
		{
			Open();
			ListView list = Ui.Get<ListView>(View, "EngineView");
			TreeView tree = Ui.Get<TreeView>(View, "FolderView");
			DataObject data = new DataObject(new DragItemContainer(Root.Items[1]));
			// DragEventArgs takes screen coordinates, so points inside a row or node go through
			// PointToScreen. Dropping Top on the Folder row adds it to Folder, and dropping it on
			// the Inner node adds it to Inner, while Top also stays at the root.
			System.Drawing.Rectangle folderRow = list.Items[0].Bounds;
			System.Drawing.Point onFolder = list.PointToScreen(new System.Drawing.Point(folderRow.X + 2, folderRow.Y + 8));
			Ui.Call(View, "EngineView_DragDrop", list, new DragEventArgs(data, 0, onFolder.X, onFolder.Y, DragDropEffects.All, DragDropEffects.Move));
			System.Drawing.Rectangle innerNode = tree.Nodes[0].Nodes[0].Nodes[0].Bounds;
			System.Drawing.Point onInner = tree.PointToScreen(new System.Drawing.Point(innerNode.X + 2, innerNode.Y + 2));
			Ui.Call(View, "FolderView_DragDrop", tree, new DragEventArgs(data, 0, onInner.X, onInner.Y, DragDropEffects.All, DragDropEffects.Move));
			Assert.Equal("[Folder:[Inner:Google,Top,]-,Yahoo,Top,]Top,", Ui.Shape(Root));
			View.ContextFolder = (SleipnirFolder)Root.Items[0];
			System.Drawing.Point belowRows = list.PointToScreen(new System.Drawing.Point(5, list.ClientSize.Height - 5));
			DragEventArgs intoItself = new DragEventArgs(new DataObject(new DragItemContainer(Root.Items[0])), 0, belowRows.X, belowRows.Y, DragDropEffects.All, DragDropEffects.Move);
			// Dragging Folder over the empty part of its own list would put it inside itself, so
			// the effect is None.
			Ui.Call(View, "EngineView_DragOver", list, intoItself);
			Assert.Equal(DragDropEffects.None, intoItself.Effect);
		}

		[Fact]
		public void AddFromSeveralLpxFiles()
		{
			string formFiles = Ui.AppData + "/FormFiles";
			Directory.CreateDirectory(formFiles);
			File.WriteAllText(formFiles + "/a.lpx", Lpx.Text("A検索", "get", "UTF-8", "a", "http://a.example/?q=%s"));
			File.WriteAllText(formFiles + "/b.lpx", Lpx.Text("B検索", "get", "UTF-8", "b", "http://b.example/?q=%s"));
			Open();
			// Two files chosen at once both become engines at the end of the root. The first URL
			// part points at the relay page with the lpx path, and its parts are joined by && with
			// an empty Stext.
			Ui.Answer(() => Ui.Click(editor, "addByLpxItemItem"), Ui.Open("\"a.lpx\" \"b.lpx\""));
			Assert.Equal("[Folder:[Inner:Google,]-,Yahoo,]Top,A検索,B検索,", Ui.Shape(Root));
			Assert.Equal("file:///" + formFiles + "/files/requestRelayCenter.htm?filepath=file:///" + formFiles + "/a.lpx&&target=_self&&Stext=", ((SleipnirEngine)Root.Items[2]).SubText);
		}

		[Fact]
		public void SaveAndExitRecordsThePathAndTheNextStartOpensIt()
		{
			string other = Path.Combine(folder, "Other.ini");
			File.WriteAllText(other, "[SearchEngine]\r\nSearchEngineCount=1\r\nSearchEngine0_Name=\"X\"\r\nSearchEngine0_First=\"http://x/\"\r\n");
			Open();
			// Pointing the option dialog at Other.ini reloads from it. Save and exit writes the
			// added separator as entry 1 and hides the editor, and the next start opens Other.ini
			// again.
			Ui.Answer(() => Ui.Click(editor, "initFilePathItem"), f => { ((Sleipnir.Option)f).IniFilePath = other; ((Sleipnir.Option)f).PathChanged = true; f.DialogResult = DialogResult.OK; });
			Assert.Equal("X,", Ui.Shape(Root));
			Ui.Click(editor, "addSeparatorItem");
			Ui.Click(editor, "saveExitItem");
			Assert.False(editor.Visible);
			Assert.Contains("SearchEngine1_Name=\"─", File.ReadAllText(other));
			editor.Dispose();
			Ui.Answer(() => Open());
			Assert.Equal("X,-,", Ui.Shape(Root));
		}

		[Fact]
		public void ForceExitSavesNothing()
		{
			editor = new SleipnirSBarEditor();
			// exitItem leaves the ini text exactly as written.
			Ui.Run(editor, () => { Ui.Click(editor, "addSeparatorItem"); Ui.Click(editor, "exitItem"); });
			Assert.Equal(Ini, File.ReadAllText(ini));
		}

		[Fact]
		public void HelpOpensTheHomepageAndTheVersionInfo()
		{
			Open();
			Ui.Click(editor, "hpItem");
			Ui.Answer(() => Ui.Click(editor, "verItem"), f => { Assert.IsType<About>(f); f.Close(); });
			Assert.Contains("http://homepage.example/tools/index.htm", Ui.OpenedUrls());
		}
	}
}
