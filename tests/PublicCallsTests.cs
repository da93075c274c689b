/*
 * Calls the shared libraries directly, without the editors' windows: the .lpx reader LpxLoader,
 * the editable LpxDocument, the Sherlock export of LpxFileEditor, the TreeData item tree and
 * ConfigManager. Files are written into a new folder made for each test instance. Each test reads
 * the values back through the same classes.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using IxsaVan.LpxDocument;
using Xunit;

namespace IxsaVan.Tests
{
	public class PublicCallsTests
	{
		readonly string folder = Ui.NewFolder();

		string Write(string name, string text)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void LpxLoaderReadsEveryField()
		{
			// All fifteen fields come back as written; description keeps its inner markup as text,
			// and this file has no interpret entries.
			LpxLoader lpx = new LpxLoader(Write("a.lpx", Lpx.Text("A検索", "post", "Shift_JIS", "ak", "http://a.example/?q=%s&x=1")));
			Assert.Equal(new[] { "A検索", "http://post.example/search", "post", "application/x-www-form-urlencoded", "Shift_JIS", "ak", "http://a.example/?q=%s&x=1", "q", "検索",
				"about <b>it</b>", "http://also.example/", "http://up.example/a.src", "http://up.example/a.gif", "7", "http://banner.example/" },
				new[] { lpx.title, lpx.action, lpx.method, lpx.encoding, lpx.charset, lpx.keyword, lpx.resulturl, lpx.stext, lpx.sbutton,
				lpx.description, lpx.alsomatch, lpx.update, lpx.updateIcon, lpx.updateCheckDays, lpx.bannerLink });
			Assert.Empty(lpx.interprets);
		}

		[Fact]
		public void LpxLoaderReportsAMissingFileBrokenXmlAndAMissingAttribute()
		{
			string missingAttribute = Write("m.lpx", Lpx.Text("M", "get", "UTF-8", "m", "http://m/").Replace(" sbutton=\"検索\"", ""));
			// A missing file, XML that stops inside its first tag, and a dalrotroconfig without
			// sbutton each raise a dialog titled 実行エラー.
			foreach (string path in new[] { folder + "/none.lpx", Write("b.lpx", "<XSEIL"), missingAttribute })
				Ui.Answer(() => new LpxLoader(path), f => { Assert.Equal("実行エラー", f.Text); f.DialogResult = DialogResult.OK; });
			LpxLoader partly = null;
			// After the dialog the loader still holds what it read: keyword is set, while
			// description, which comes after sbutton in the file, stays empty.
			Ui.Answer(() => partly = new LpxLoader(missingAttribute), Ui.Fill(DialogResult.OK));
			Assert.Equal("m", partly.keyword);
			Assert.Equal("", partly.description);
		}

		[Fact]
		public void LpxDocumentOpensEditsAndSaves()
		{
			string path = Write("d.lpx", Lpx.Text("D検索", "get", "UTF-8", "dk", "http://d.example/?q=%s"));
			LpxDocument.LpxDocument doc = new LpxDocument.LpxDocument(path);
			Assert.Equal(new[] { "D検索", "dk", "http://d.example/?q=%s", "q", "about <b>it</b>", "7" }, new[] { doc.Title, doc.Keyword, doc.Resulturl, doc.Stext, doc.Description, doc.UpdateCheckDays });
			Assert.Equal(Method.Get, doc.Form.Method);
			doc.Title = "E検索";
			doc.Keyword = "ek";
			doc.Resulturl = "http://e.example/?q=%s";
			doc.Stext = "s";
			doc.Sbutton = "go";
			doc.Description = "new <i>text</i>";
			doc.Alsomatch = "http://also.e/";
			doc.Update = "http://up.e/e.src";
			doc.UpdateIcon = "http://up.e/e.gif";
			doc.UpdateCheckDays = "3";
			doc.BannerLink = "http://banner.e/";
			doc.Form.Action = "http://e.example/post";
			doc.Form.Method = Method.Post;
			doc.Form.Enctype = "multipart/form-data";
			doc.Form.Charset = Encoding.GetEncoding("shift_jis");
			// The saved file is read back with LpxLoader, so each property must reach its
			// attribute; the charset comes back as shift_jis.
			doc.Save(path);
			LpxLoader saved = new LpxLoader(path);
			Assert.Equal(new[] { "E検索", "http://e.example/post", "post", "multipart/form-data", "shift_jis", "ek", "http://e.example/?q=%s", "s", "go",
				"new <i>text</i>", "http://also.e/", "http://up.e/e.src", "http://up.e/e.gif", "3", "http://banner.e/" },
				new[] { saved.title, saved.action, saved.method, saved.encoding, saved.charset, saved.keyword, saved.resulturl, saved.stext, saved.sbutton,
				saved.description, saved.alsomatch, saved.update, saved.updateIcon, saved.updateCheckDays, saved.bannerLink });
			// Without a charset attribute the form's charset falls back to UTF-8, and a root other
			// than XSEIL throws ApplicationException.
			string noCharset = Write("n.lpx", Lpx.Text("N", "get", "UTF-8", "n", "http://n/").Replace(" charset=\"UTF-8\"", ""));
			Assert.Equal(Encoding.UTF8, new LpxDocument.LpxDocument(noCharset).Form.Charset);
			string other = Write("o.lpx", Lpx.Text("O", "get", "UTF-8", "o", "http://o/").Replace("XSEIL", "notxseil"));
			Assert.Equal("検索エンジンの定義ファイルではありません。", Assert.Throws<System.ApplicationException>(() => new LpxDocument.LpxDocument(other)).Message);
		}

		[Fact]
		public void Convert2SherlockWritesTheTitleSrcIntoTheFolder()
		{
			LpxLoader lpx = new LpxLoader(Write("s.lpx", Lpx.Text("S検索", "get", "EUC-JP", "s", "http://s/?q=%s")));
			string sherlock = Ui.NewFolder();
			using (LpxFileEditor.LpxFileEditor editor = new LpxFileEditor.LpxFileEditor())
				editor.convert2Sherlock(lpx, sherlock);
			// The file is named after the title plus .src; line ends are made CRLF so the
			// comparison holds on any platform.
			Assert.Equal("<search\r\nname = \"S検索\"\r\naction = \"http://post.example/search\"\r\nmethod = \"get\"\r\nquerycharset = \"EUC-JP\"\r\n>\r\n</search>\r\n",
				File.ReadAllText(Path.Combine(sherlock, "S検索.src")).Replace(System.Environment.NewLine, "\r\n"));
		}

		[Fact]
		public void TreeDataKnowsParentsPositionsAndNeighboursAndClonesDeeply()
		{
			TreeData tree = new TreeData();
			TreeDataNode a = (TreeDataNode)tree.Items.Add(new TreeDataNode());
			TreeDataLeaf leaf1 = (TreeDataLeaf)a.Items.Add(new TreeDataLeaf());
			TreeDataNode b = (TreeDataNode)a.Items.Add(new TreeDataNode());
			TreeDataLeaf leaf2 = (TreeDataLeaf)a.Items.Add(new TreeDataLeaf());
			TreeDataNode c = (TreeDataNode)a.Items.Add(new TreeDataNode());
			TreeDataLeaf inB = (TreeDataLeaf)b.Items.Add(new TreeDataLeaf());
			Assert.Equal(new TreeDataNode[] { a }, tree.Nodes);
			Assert.True(tree.HasChildren);
			Assert.Same(a, leaf1.Parent);
			Assert.Same(b, inB.Parent);
			// Index counts every item under the parent, leaves included, while NodeIndex counts
			// folders only: b and c are items 1 and 3 but nodes 0 and 1.
			Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { leaf1.Index, b.Index, leaf2.Index, c.Index });
			Assert.Same(b, leaf1.NextItem);
			Assert.Same(leaf2, c.PrevItem);
			Assert.Null(c.NextItem);
			Assert.Null(leaf1.PrevItem);
			Assert.Equal(new[] { 0, 1 }, new[] { b.NodeIndex, c.NodeIndex });
			Assert.Same(c, b.NextNode);
			Assert.Same(b, c.PrevNode);
			Assert.Null(c.NextNode);
			Assert.Equal(new[] { b, c }, a.Nodes);
			Assert.True(a.HasChildNode);
			Assert.False(b.HasChildNode);
			// Clone copies the whole subtree: adding to the copy of b and removing from the copy
			// leave b with one item and a with four.
			TreeDataNode copy = (TreeDataNode)a.Clone();
			TreeDataNode copyOfB = (TreeDataNode)copy.Items[1];
			Assert.NotSame(b, copyOfB);
			Assert.NotSame(inB, copyOfB.Items[0]);
			copyOfB.Items.Add(new TreeDataLeaf());
			copy.Items.RemoveAt(0);
			Assert.Single(b.Items);
			Assert.Equal(4, a.Items.Count);
			Assert.Equal(3, copy.Items.Count);
		}

		[Fact]
		public void ConfigManagerSetsGetsAndUpdatesOnANewABrokenAndAForeignFile()
		{
			// Each case starts in a new folder: no file, in a sub folder not yet made; a cut-off
			// element; and a foreign root. In all three, unset keys read null, and set values
			// reach the file, as the second ConfigManager reading b shows.
			foreach (string content in new[] { null, "<config><key", "<other />" })
			{
				string path = Path.Combine(Ui.NewFolder(), "sub/config.xml");
				if (content != null) { Directory.CreateDirectory(Path.GetDirectoryName(path)); File.WriteAllText(path, content); }
				ConfigManager config = new ConfigManager(path);
				Assert.Null(config["a"]);
				config["a"] = "1";
				config["b"] = "2";
				config["a"] = "3";
				Assert.Equal("3", config["a"]);
				Assert.Equal("2", new ConfigManager(path)["b"]);
				Assert.Null(config["c"]);
			}
		}
	}
}
