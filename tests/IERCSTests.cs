/*
 * Drives the right-click search editor against a fixture written fresh for each test: engines.xml
 * with folder F1 holding engine A and an empty folder F2, plus a.lpx in FormFiles. Tests open the
 * editor, act through its menu items, view and dialogs, and then read the root folder's tree or
 * the saved engines.xml. Dispose disposes any editor a test left open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using IxsaVan.IERCS;
using Xunit;

namespace IxsaVan.Tests
{
	public class IERCSTests : IDisposable
	{
		readonly string xml = Ui.AppData + "/engines.xml";
		readonly string lpx = Ui.AppData + "/FormFiles/a.lpx";
		IERCSEditor editor;

		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts from this file pair, with
		/// rcsconfig newwindow False and outsideIE True.
		/// </summary>
		public IERCSTests()
		{
			Directory.CreateDirectory(Ui.AppData + "/FormFiles");
			File.WriteAllText(lpx, Lpx.Text("A検索", "get", "UTF-8", "a", "http://a.example/?q=%s"));
			File.WriteAllText(xml, "<enginelist><engines><folder name=\"F1\"><engine name=\"A\" url=\"formfiles:a.lpx\" /></folder><folder name=\"F2\" /></engines>" +
				"<rcsconfig newwindow=\"False\" outsideIE=\"True\" /></enginelist>");
		}

		public void Dispose()
		{
			if (editor != null) editor.Dispose();
		}

		IERCSEditor Open()
		{
			editor = new IERCSEditor();
			editor.Show();
			return editor;
		}

		DalrotroView.DalrotroView View { get { return Ui.Get<DalrotroView.DalrotroView>(editor, "dalrotroView_IERCS"); } }

		IERCSFolder Root { get { return (IERCSFolder)View.Items[0]; } }

		bool Checked(string item) { return Ui.Get<MenuItem>(editor, item).Checked; }

		[Fact]
		public void LoadsFoldersAndEnginesAndKeepsTheToggles()
		{
			Open();
			Assert.Equal("[F1:A,][F2:]", Ui.Shape(Root));
			Assert.Equal("formfiles:a.lpx", ((IERCSEngine)((IERCSFolder)Root.Items[0]).Items[0]).SubText);
			Assert.False(Checked("newWinItem"));
			Assert.True(Checked("outsideIEItem"));
			// Both toggles are flipped and written to rcsconfig when the editor closes; the second
			// Open reads them back.
			Ui.Click(editor, "newWinItem");
			Ui.Click(editor, "outsideIEItem");
			editor.Close();
			Assert.Contains("<rcsconfig newwindow=\"True\" outsideIE=\"False\" />", File.ReadAllText(xml));
			Open();
			Assert.True(Checked("newWinItem"));
			Assert.False(Checked("outsideIEItem"));
		}

		/// <summary>
		/// Three unusable files: none at all, XML cut off after two tags, and a root other than
		/// enginelist. Each gives an empty root, and saving writes a new enginelist/engines tree
		/// holding the added folder.
		/// </summary>
		[Theory]
		[InlineData(null)]
		[InlineData("<enginelist><engines>")]
		[InlineData("<other><engines><folder name=\"F\" /></engines></other>")]
		public void AMissingBrokenOrForeignFileGivesAnEmptyListAndIsRebuiltOnSave(string content)
		{
			if (content == null) File.Delete(xml); else File.WriteAllText(xml, content);
			Open();
			Assert.Equal("", Ui.Shape(Root));
			Ui.Click(editor, "addFolderItem");
			editor.Close();
			XmlDocument saved = new XmlDocument();
			saved.Load(xml);
			Assert.Equal("新しいフォルダ", saved.SelectSingleNode("/enginelist/engines/folder/@name").Value);
		}

		[Fact]
		public void FoldersAtTheRootAndEnginesInsideThem()
		{
			Open();
			// The popups decide what can be created: with the root as context only a folder can be
			// added, and with F2 as context only an engine, so engines live one level below
			// folders.
			Ui.Call(editor, "ItemItem_Popup", Ui.Get<MenuItem>(editor, "ItemItem"), EventArgs.Empty);
			Assert.True(Ui.Get<MenuItem>(editor, "addFolderItem").Enabled);
			Assert.False(Ui.Get<MenuItem>(editor, "addItemItem").Enabled);
			View.ContextFolder = (IERCSFolder)Root.Items[1];
			Ui.Call(editor, "DalrotroViewMenu_Popup", Ui.Get<ContextMenu>(editor, "DalrotroViewMenu"), EventArgs.Empty);
			Assert.False(Ui.Get<MenuItem>(editor, "addFolderItemL").Enabled);
			Assert.True(Ui.Get<MenuItem>(editor, "addItemItemL").Enabled);
			// The add dialog is refused three times in order: empty title, then empty file, then
			// formfiles:none.lpx, which does not exist. Only formfiles:a.lpx is accepted, and
			// engine B lands in F2, the context folder.
			Ui.Answer(() => Ui.Click(editor, "addItemItem"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "", "textBoxURLFirst", ""),
				Ui.Refused("textBoxTitle", "エンジンの名前を設定して下さい。"),
				Ui.Fill(DialogResult.OK, "textBoxTitle", "B"),
				Ui.Refused("textBoxURLFirst", "ファイルを指定してください。"),
				Ui.Fill(DialogResult.OK, "textBoxURLFirst", "formfiles:none.lpx"),
				Ui.Refused("textBoxURLFirst", "ファイルが見つかりません。"),
				Ui.Fill(DialogResult.OK, "textBoxURLFirst", "formfiles:a.lpx"));
			Assert.Equal("[F1:A,][F2:B,]", Ui.Shape(Root));
		}

		[Fact]
		public void AddFromLpxCopyCutPasteDeleteAndRename()
		{
			Open();
			IERCSFolder f2 = (IERCSFolder)Root.Items[1];
			View.ContextFolder = f2;
			// Adding from a.lpx names the engine after the file's title and stores the full path;
			// the separators are made forward slashes before comparing.
			Ui.Answer(() => Ui.Click(editor, "addByLpxItemItem"), Ui.Open("a.lpx"));
			Assert.Equal(lpx, ((IERCSEngine)f2.Items[0]).SubText.Replace('\\', '/'));
			Ui.Select(View, Root.Items[0]);
			Ui.Click(editor, "copyItemItem");
			Ui.Click(editor, "pasteItemItem");
			Ui.Select(View, f2.Items[0]);
			Ui.Click(editor, "cutItemItem");
			View.ContextFolder = (IERCSFolder)Root.Items[0];
			Ui.Click(editor, "pasteItemItem");
			// Trace: the copy of F1 is pasted at the end of the root, and A検索, cut from F2, is
			// pasted into F1. This gives F1 with A and A検索, an empty F2, then the copy of F1.
			Assert.Equal("[F1:A,A検索,][F2:][F1:A,]", Ui.Shape(Root));
			Ui.Select(View, Root.Items[2]);
			Ui.Click(editor, "deleteItemItem");
			Ui.Select(View, Root.Items[1]);
			Ui.Click(editor, "editTitleItem");
			// The label edit on row 1 renames F2 to G; the edit dialog below renames F1's second
			// engine to A2.
			Ui.Call(View, "EngineView_AfterLabelEdit", Ui.Get<ListView>(View, "EngineView"), new LabelEditEventArgs(1, "G"));
			Ui.Select(View, ((IERCSFolder)Root.Items[0]).Items[1]);
			Ui.Answer(() => Ui.Click(editor, "editItemItem"), Ui.Fill(DialogResult.OK, "textBoxTitle", "A2"));
			Assert.Equal("[F1:A,A2,][G:]", Ui.Shape(Root));
		}

		[Fact]
		public void PasteShortcutsAndDropsKeepTheTwoLevelLayout()
		{
			Open();
			IERCSFolder f1 = (IERCSFolder)Root.Items[0];
			Ui.Select(View, Root.Items[1]);
			Ui.Click(editor, "copyItemItem");
			View.ContextFolder = f1;
			Ui.Click(editor, "pasteItemItem");
			// the create items are clicked without their menu's popup, as a shortcut does
			Ui.Click(editor, "addFolderItem");
			Ui.Select(View, f1.Items[0]);
			Ui.Click(editor, "copyItemItem");
			View.ContextFolder = Root;
			// With the root as context, pasting engine A, adding an engine and adding from an lpx
			// all leave the tree unchanged, just as pasting F2 into F1 and adding a folder inside
			// F1 did.
			Ui.Answer(() => { Ui.Click(editor, "pasteItemItem"); Ui.Click(editor, "addItemItem"); Ui.Click(editor, "addByLpxItemItem"); });
			Assert.Equal("[F1:A,][F2:]", Ui.Shape(Root));
			IERCSFolder dropped = new IERCSFolder();
			dropped.Text = "F3";
			((IERCSFolder)Root.Items[1]).Items.Add(dropped);
			// Folder F3, put straight into F2 as a drop would put it, is left out of the save, so
			// the file ends with the original engines and settings.
			editor.Close();
			Assert.EndsWith("<enginelist><engines><folder name=\"F1\"><engine name=\"A\" url=\"formfiles:a.lpx\" /></folder><folder name=\"F2\" /></engines>" +
				"<rcsconfig newwindow=\"False\" outsideIE=\"True\" /></enginelist>", File.ReadAllText(xml));
		}

		[Fact]
		public void SaveAndExitSavesAndForceExitDoesNot()
		{
			// exitItem closes without saving the new folder, while saveExitItem writes it.
			editor = new IERCSEditor();
			Ui.Run(editor, () => { Ui.Click(editor, "addFolderItem"); Ui.Click(editor, "exitItem"); });
			Assert.DoesNotContain("新しいフォルダ", File.ReadAllText(xml));
			editor = new IERCSEditor();
			Ui.Run(editor, () => { Ui.Click(editor, "addFolderItem"); Ui.Click(editor, "saveExitItem"); });
			Assert.Contains("<folder name=\"新しいフォルダ\" />", File.ReadAllText(xml));
		}

		[Fact]
		public void HelpOpensTheHomepageAndTheVersionInfo()
		{
			Open();
			Ui.Click(editor, "hpItem");
			Ui.Answer(() => Ui.Click(editor, "verItem"), f => { Assert.IsType<About>(f); f.Close(); });
			Assert.Contains("http://www.author-site.example/tools/search.htm", Ui.OpenedUrls());
		}

		[Fact]
		public void ItemValidatorRules()
		{
			// The validator checks in this order: empty name, empty file, a file that does not
			// exist. A full path, or a formfiles: name for a file in FormFiles, is valid.
			IERCSEngine engine = new IERCSEngine();
			Assert.Equal(IERCSItemValid.textEmpty, engine.ItemValidator());
			engine.Text = "A";
			Assert.Equal(IERCSItemValid.subTextEmpty, engine.ItemValidator());
			engine.SubText = lpx + ".missing";
			Assert.Equal(IERCSItemValid.FileNotFound, engine.ItemValidator());
			engine.SubText = lpx;
			Assert.Equal(IERCSItemValid.valid, engine.ItemValidator());
			engine.SubText = "formfiles:a.lpx";
			Assert.Equal(IERCSItemValid.valid, engine.ItemValidator());
		}
	}
}
