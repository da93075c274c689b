/*
 * Edits a two-level tree of search entries: a root folder holds named folders, and each folder
 * holds engines with a title and a URL or file path. The tree is shown in a DalrotroView and
 * stored in engines.xml under the user's application data folder. On Load, loadEngines fills the
 * shared enginelist document from the file and rebuilds the tree under the root created in the
 * constructor. On Closing, saveEngines writes the tree and two checkbox settings back into that
 * document and saves it. The main menu and the context menu share one set of click handlers, and
 * two popup handlers enable each group's items by where the view is.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using IxsaVan.DalrotroView;

namespace IxsaVan.IERCS
{
    /// <summary>
    /// Closing saves by default; exitItem_Click detaches that handler to quit without saving.
    /// </summary>
    public class IERCSEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// The code here treats Items[0] of this view as the root folder added in the constructor,
        /// and compares ContextFolder with it to tell root level from folder level.
        /// </summary>
        private IxsaVan.DalrotroView.DalrotroView dalrotroView_IERCS;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem FileItem;
        private System.Windows.Forms.MenuItem saveExitItem;
        private System.Windows.Forms.MenuItem exitItem;
        private System.Windows.Forms.MenuItem ItemItem;
        private System.Windows.Forms.MenuItem addByLpxItemItem;
        private System.Windows.Forms.MenuItem SeparatorItem2;
        private System.Windows.Forms.MenuItem addFolderItem;
        private System.Windows.Forms.MenuItem addItemItem;
        private System.Windows.Forms.MenuItem SeparatorItem4;
        private System.Windows.Forms.MenuItem copyItemItem;
        private System.Windows.Forms.MenuItem cutItemItem;
        private System.Windows.Forms.MenuItem pasteItemItem;
        private System.Windows.Forms.MenuItem deleteItemItem;
        private System.Windows.Forms.MenuItem SeparatorItem5;
        private System.Windows.Forms.MenuItem editItemItem;
        private System.Windows.Forms.MenuItem editTitleItem;
        private System.Windows.Forms.MenuItem HelpItem;
        private System.Windows.Forms.MenuItem hpItem;
        private System.Windows.Forms.MenuItem verItem;
        private System.Windows.Forms.MenuItem addByLpxItemItemL;
        private System.Windows.Forms.MenuItem addItemItemL;
        private System.Windows.Forms.MenuItem SeparatorItem7;
        private System.Windows.Forms.MenuItem copyItemItemL;
        private System.Windows.Forms.MenuItem cutItemItemL;
        private System.Windows.Forms.MenuItem pasteItemItemL;
        private System.Windows.Forms.MenuItem deleteItemItemL;
        private System.Windows.Forms.MenuItem SeparatorItem8;
        private System.Windows.Forms.MenuItem editItemItemL;
        private System.Windows.Forms.MenuItem editTitleItemL;
        private System.Windows.Forms.OpenFileDialog addItemByFileDialog;
        /// <summary>
        /// One ContextMenu instance serves as both the tree and list menus of the view, so one
        /// popup handler covers both.
        /// </summary>
        private System.Windows.Forms.ContextMenu DalrotroViewMenu;
        private System.Windows.Forms.MenuItem addFolderItemL;
        private System.Windows.Forms.MenuItem SeparatorItem6;
        /// <summary>
        /// Checked by default, so a file with no rcsconfig element leaves this setting on.
        /// </summary>
        private System.Windows.Forms.MenuItem newWinItem;
        private System.Windows.Forms.MenuItem outsideIEItem;
        private System.Windows.Forms.MenuItem ConfigItem;

        /// <summary>
        /// Built with backslashes, so this path is Windows-specific; saveEngines creates the
        /// IxsaVan directory if it is missing.
        /// </summary>
        private string XmlFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\" + "engines.xml";
        private char DirectorySeparatorChar = char.Parse("\\");
        /// <summary>
        /// Holds a clone made by copy or cut; it stays null until the first copy or cut, and paste
        /// does nothing while it is null because the `is` tests fail on null.
        /// </summary>
        private DalrotroItem clipItem = null;
        /// <summary>
        /// Kept between load and save, so child elements of the root other than engines and
        /// rcsconfig are carried through a save unchanged.
        /// </summary>
        private XmlDocument enginelist = new XmlDocument();

        /// <summary>
        /// 必要なデザイナコードです、
        /// </summary>
        private System.ComponentModel.Container components = null;

        public IERCSEditor()
        {
            //
            // Windows フォーム デザイナ サポートに必要です
            //
            InitializeComponent();

            // This root is both the first item and the initial context folder; folders can be
            // created only while it is the context folder.
            IERCSFolder IERCSRoot = new IERCSFolder();
            IERCSRoot.Text = "検索エンジン";
            dalrotroView_IERCS.ContextFolder = IERCSRoot;
            dalrotroView_IERCS.Items.Add(IERCSRoot);

            // The lpx dialog opens in a FormFiles folder next to engines.xml.
            addItemByFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\IxsaVan\\FormFiles";
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します、
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != components)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです、
        /// このメソッドの内容を
        /// コード エディタで変更しないでください、
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IERCSEditor));
            this.dalrotroView_IERCS = new IxsaVan.DalrotroView.DalrotroView();
            this.DalrotroViewMenu = new System.Windows.Forms.ContextMenu();
            this.addByLpxItemItemL = new System.Windows.Forms.MenuItem();
            this.SeparatorItem6 = new System.Windows.Forms.MenuItem();
            this.addFolderItemL = new System.Windows.Forms.MenuItem();
            this.addItemItemL = new System.Windows.Forms.MenuItem();
            this.SeparatorItem7 = new System.Windows.Forms.MenuItem();
            this.copyItemItemL = new System.Windows.Forms.MenuItem();
            this.cutItemItemL = new System.Windows.Forms.MenuItem();
            this.pasteItemItemL = new System.Windows.Forms.MenuItem();
            this.deleteItemItemL = new System.Windows.Forms.MenuItem();
            this.SeparatorItem8 = new System.Windows.Forms.MenuItem();
            this.editItemItemL = new System.Windows.Forms.MenuItem();
            this.editTitleItemL = new System.Windows.Forms.MenuItem();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.FileItem = new System.Windows.Forms.MenuItem();
            this.saveExitItem = new System.Windows.Forms.MenuItem();
            this.exitItem = new System.Windows.Forms.MenuItem();
            this.ItemItem = new System.Windows.Forms.MenuItem();
            this.addByLpxItemItem = new System.Windows.Forms.MenuItem();
            this.SeparatorItem2 = new System.Windows.Forms.MenuItem();
            this.addFolderItem = new System.Windows.Forms.MenuItem();
            this.addItemItem = new System.Windows.Forms.MenuItem();
            this.SeparatorItem4 = new System.Windows.Forms.MenuItem();
            this.copyItemItem = new System.Windows.Forms.MenuItem();
            this.cutItemItem = new System.Windows.Forms.MenuItem();
            this.pasteItemItem = new System.Windows.Forms.MenuItem();
            this.deleteItemItem = new System.Windows.Forms.MenuItem();
            this.SeparatorItem5 = new System.Windows.Forms.MenuItem();
            this.editItemItem = new System.Windows.Forms.MenuItem();
            this.editTitleItem = new System.Windows.Forms.MenuItem();
            this.ConfigItem = new System.Windows.Forms.MenuItem();
            this.newWinItem = new System.Windows.Forms.MenuItem();
            this.outsideIEItem = new System.Windows.Forms.MenuItem();
            this.HelpItem = new System.Windows.Forms.MenuItem();
            this.hpItem = new System.Windows.Forms.MenuItem();
            this.verItem = new System.Windows.Forms.MenuItem();
            this.addItemByFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // dalrotroView_IERCS
            // 
            this.dalrotroView_IERCS.ContextFolder = null;
            this.dalrotroView_IERCS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dalrotroView_IERCS.LineColor = System.Drawing.SystemColors.ControlText;
            this.dalrotroView_IERCS.ListViewMenu = this.DalrotroViewMenu;
            this.dalrotroView_IERCS.Location = new System.Drawing.Point(0, 0);
            this.dalrotroView_IERCS.Name = "dalrotroView_IERCS";
            this.dalrotroView_IERCS.Size = new System.Drawing.Size(536, 257);
            this.dalrotroView_IERCS.TabIndex = 0;
            this.dalrotroView_IERCS.TreeViewMenu = this.DalrotroViewMenu;
            this.dalrotroView_IERCS.ItemEdit += new IxsaVan.DalrotroView.DalrotroView.DalrotroViewEventHandler(this.dalrotroView_IERCS_ItemEdit);
            // 
            // DalrotroViewMenu
            // 
            this.DalrotroViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                            this.addByLpxItemItemL,
                                                                                            this.SeparatorItem6,
                                                                                            this.addFolderItemL,
                                                                                            this.addItemItemL,
                                                                                            this.SeparatorItem7,
                                                                                            this.cutItemItemL,
                                                                                            this.copyItemItemL,
                                                                                            this.pasteItemItemL,
                                                                                            this.deleteItemItemL,
                                                                                            this.SeparatorItem8,
                                                                                            this.editItemItemL,
                                                                                            this.editTitleItemL});
            this.DalrotroViewMenu.Popup += new System.EventHandler(this.DalrotroViewMenu_Popup);
            // 
            // addByLpxItemItemL
            // 
            this.addByLpxItemItemL.Index = 0;
            this.addByLpxItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            this.addByLpxItemItemL.Text = "ファイルから追加(&L)";
            this.addByLpxItemItemL.Click += new System.EventHandler(this.addByLpxItemItem_Click);
            // 
            // SeparatorItem6
            // 
            this.SeparatorItem6.Index = 1;
            this.SeparatorItem6.Text = "-";
            // 
            // addFolderItemL
            // 
            this.addFolderItemL.Index = 2;
            this.addFolderItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.addFolderItemL.Text = "フォルダの作成(&F)";
            this.addFolderItemL.Click += new System.EventHandler(this.addFolderItem_Click);
            // 
            // addItemItemL
            // 
            this.addItemItemL.Index = 3;
            this.addItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.addItemItemL.Text = "アイテムの作成(&N)";
            this.addItemItemL.Click += new System.EventHandler(this.addItemItem_Click);
            // 
            // SeparatorItem7
            // 
            this.SeparatorItem7.Index = 4;
            this.SeparatorItem7.Text = "-";
            // 
            // copyItemItemL
            // 
            this.copyItemItemL.Index = 6;
            this.copyItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.copyItemItemL.Text = "コピー(&C)";
            this.copyItemItemL.Click += new System.EventHandler(this.copyItemItem_Click);
            // 
            // cutItemItemL
            // 
            this.cutItemItemL.Index = 5;
            this.cutItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.cutItemItemL.Text = "切り取り(&T)";
            this.cutItemItemL.Click += new System.EventHandler(this.cutItemItem_Click);
            // 
            // pasteItemItemL
            // 
            this.pasteItemItemL.Index = 7;
            this.pasteItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.pasteItemItemL.Text = "貼り付け(&P)";
            this.pasteItemItemL.Click += new System.EventHandler(this.pasteItemItem_Click);
            // 
            // deleteItemItemL
            // 
            this.deleteItemItemL.Index = 8;
            this.deleteItemItemL.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.deleteItemItemL.Text = "削除(&D)";
            this.deleteItemItemL.Click += new System.EventHandler(this.deleteItemItem_Click);
            // 
            // SeparatorItem8
            // 
            this.SeparatorItem8.Index = 9;
            this.SeparatorItem8.Text = "-";
            // 
            // editItemItemL
            // 
            this.editItemItemL.Index = 10;
            this.editItemItemL.Text = "アイテムの編集(&E)";
            this.editItemItemL.Click += new System.EventHandler(this.editItemItem_Click);
            // 
            // editTitleItemL
            // 
            this.editTitleItemL.Index = 11;
            this.editTitleItemL.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.editTitleItemL.Text = "タイトルの編集(&M)";
            this.editTitleItemL.Click += new System.EventHandler(this.editTitleItem_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.FileItem,
                                                                                     this.ItemItem,
                                                                                     this.ConfigItem,
                                                                                     this.HelpItem});
            // 
            // FileItem
            // 
            this.FileItem.Index = 0;
            this.FileItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.saveExitItem,
                                                                                     this.exitItem});
            this.FileItem.Text = "ファイル(&F)";
            // 
            // saveExitItem
            // 
            this.saveExitItem.Index = 0;
            this.saveExitItem.Text = "保存して終了(&E)";
            this.saveExitItem.Click += new System.EventHandler(this.saveExitItem_Click);
            // 
            // exitItem
            // 
            this.exitItem.Index = 1;
            this.exitItem.Text = "強制終了(&S)";
            this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
            // 
            // ItemItem
            // 
            this.ItemItem.Index = 1;
            this.ItemItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.addByLpxItemItem,
                                                                                     this.SeparatorItem2,
                                                                                     this.addFolderItem,
                                                                                     this.addItemItem,
                                                                                     this.SeparatorItem4,
                                                                                     this.cutItemItem,
                                                                                     this.copyItemItem,
                                                                                     this.pasteItemItem,
                                                                                     this.deleteItemItem,
                                                                                     this.SeparatorItem5,
                                                                                     this.editItemItem,
                                                                                     this.editTitleItem});
            this.ItemItem.Text = "アイテム(&I)";
            this.ItemItem.Popup += new System.EventHandler(this.ItemItem_Popup);
            // 
            // addByLpxItemItem
            // 
            this.addByLpxItemItem.Index = 0;
            this.addByLpxItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            this.addByLpxItemItem.Text = "ファイルから追加(&L)";
            this.addByLpxItemItem.Click += new System.EventHandler(this.addByLpxItemItem_Click);
            // 
            // SeparatorItem2
            // 
            this.SeparatorItem2.Index = 1;
            this.SeparatorItem2.Text = "-";
            // 
            // addFolderItem
            // 
            this.addFolderItem.Index = 2;
            this.addFolderItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.addFolderItem.Text = "フォルダの作成(&F)";
            this.addFolderItem.Click += new System.EventHandler(this.addFolderItem_Click);
            // 
            // addItemItem
            // 
            this.addItemItem.Index = 3;
            this.addItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.addItemItem.Text = "アイテムの作成(&N)";
            this.addItemItem.Click += new System.EventHandler(this.addItemItem_Click);
            // 
            // SeparatorItem4
            // 
            this.SeparatorItem4.Index = 4;
            this.SeparatorItem4.Text = "-";
            // 
            // copyItemItem
            // 
            this.copyItemItem.Index = 6;
            this.copyItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.copyItemItem.Text = "コピー(&C)";
            this.copyItemItem.Click += new System.EventHandler(this.copyItemItem_Click);
            // 
            // cutItemItem
            // 
            this.cutItemItem.Index = 5;
            this.cutItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.cutItemItem.Text = "切り取り(&T)";
            this.cutItemItem.Click += new System.EventHandler(this.cutItemItem_Click);
            // 
            // pasteItemItem
            // 
            this.pasteItemItem.Index = 7;
            this.pasteItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.pasteItemItem.Text = "貼り付け(&P)";
            this.pasteItemItem.Click += new System.EventHandler(this.pasteItemItem_Click);
            // 
            // deleteItemItem
            // 
            this.deleteItemItem.Index = 8;
            this.deleteItemItem.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.deleteItemItem.Text = "削除(&D)";
            this.deleteItemItem.Click += new System.EventHandler(this.deleteItemItem_Click);
            // 
            // SeparatorItem5
            // 
            this.SeparatorItem5.Index = 9;
            this.SeparatorItem5.Text = "-";
            // 
            // editItemItem
            // 
            this.editItemItem.Index = 10;
            this.editItemItem.Text = "アイテムの編集(&E)";
            this.editItemItem.Click += new System.EventHandler(this.editItemItem_Click);
            // 
            // editTitleItem
            // 
            this.editTitleItem.Index = 11;
            this.editTitleItem.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.editTitleItem.Text = "タイトルの編集(&M)";
            this.editTitleItem.Click += new System.EventHandler(this.editTitleItem_Click);
            // 
            // ConfigItem
            // 
            this.ConfigItem.Index = 2;
            this.ConfigItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.newWinItem,
                                                                                       this.outsideIEItem});
            this.ConfigItem.Text = "設定(&C)";
            // 
            // newWinItem
            // 
            this.newWinItem.Checked = true;
            this.newWinItem.Index = 0;
            this.newWinItem.Text = "新しい窓で開く(&N)";
            this.newWinItem.Click += new System.EventHandler(this.newWinItem_Click);
            // 
            // outsideIEItem
            // 
            this.outsideIEItem.Index = 1;
            this.outsideIEItem.Text = "外部IE固定(O)";
            this.outsideIEItem.Click += new System.EventHandler(this.outsideIEItem_Click);
            // 
            // HelpItem
            // 
            this.HelpItem.Index = 3;
            this.HelpItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.hpItem,
                                                                                     this.verItem});
            this.HelpItem.Text = "ヘルプ(&H)";
            // 
            // hpItem
            // 
            this.hpItem.Index = 0;
            this.hpItem.Text = "作者のホームページへ(&L)";
            this.hpItem.Click += new System.EventHandler(this.hpItem_Click);
            // 
            // verItem
            // 
            this.verItem.Index = 1;
            this.verItem.Text = "バージョン情報(&A)";
            this.verItem.Click += new System.EventHandler(this.verItem_Click);
            // 
            // addItemByFileDialog
            // 
            this.addItemByFileDialog.DefaultExt = "lpx";
            this.addItemByFileDialog.Filter = "検索エンジン定義ファイル(*.lpx)|*.lpx";
            this.addItemByFileDialog.Multiselect = true;
            this.addItemByFileDialog.Title = "ファイルから検索エンジンを追加";
            // 
            // IERCSEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(536, 257);
            this.Controls.Add(this.dalrotroView_IERCS);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.Name = "IERCSEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dalrotro検索 for IERCS";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.IERCSEditor_Closing);
            this.Load += new System.EventHandler(this.IERCSEditor_Load);
            this.ResumeLayout(false);

        }
        #endregion
        // enginesファイル読み込みを行う
        private void loadEngines(string xmlFilePath) {
            // 外部エンティティは解決しない
            enginelist.XmlResolver = null;
            // A missing directory, a missing file or malformed XML each leave the document as an
            // empty enginelist with one engines child. Other exceptions from Load are not caught
            // here and propagate out of the Load handler.
            try {
                // enginesファイルの読み込み
                enginelist.Load(xmlFilePath);
            } catch (DirectoryNotFoundException dnfe) {
                // 指定したディレクトリが見つからないとき
                // 読み込みに失敗しているかもしれないので, enginelistは空にしておく
                enginelist.RemoveAll();

                // リスト作成のためにエレメントを作成しておく
                XmlElement enginelistNode =
                    enginelist.CreateElement("enginelist");
                XmlElement enginesNode =
                    enginelist.CreateElement("engines");
                // The engines node is attached before the root, and the root is attached to the
                // document last.
                enginelistNode.AppendChild(enginesNode);
                enginelist.AppendChild(enginelistNode);
            }catch (FileNotFoundException fnfe) {
                // 指定したファイルが見つからないとき
                // 読み込みに失敗しているかもしれないので, enginelistは空にしておく
                enginelist.RemoveAll();

                // リスト作成のためにエレメントを作成しておく
                XmlElement enginelistNode =
                    enginelist.CreateElement("enginelist");
                XmlElement enginesNode =
                    enginelist.CreateElement("engines");
                enginelistNode.AppendChild(enginesNode);
                enginelist.AppendChild(enginelistNode);
            }catch (XmlException xe) {
                // Xmlのフォーマットが不正なとき
                // 読み込みに失敗しているかもしれないので, enginelistは空にしておく
                enginelist.RemoveAll();

                // リスト作成のためにエレメントを作成しておく
                XmlElement enginelistNode =
                    enginelist.CreateElement("enginelist");
                XmlElement enginesNode =
                    enginelist.CreateElement("engines");
                enginelistNode.AppendChild(enginesNode);
                enginelist.AppendChild(enginelistNode);
            }

            // 読み込んだフォーマットが違う場合
            if (enginelist.DocumentElement.Name != "enginelist") {
                // とりあえず、読み込んだものは削除。
                enginelist.RemoveChild(enginelist.DocumentElement);

                // リスト作成のためにエレメントを作成しておく
                XmlElement enginelistNode =
                    enginelist.CreateElement("enginelist");
                // A well-formed file with a different root element is replaced by the same empty
                // skeleton the catch blocks build.
                XmlElement enginesNode =
                    enginelist.CreateElement("engines");
                enginelistNode.AppendChild(enginesNode);
                enginelist.AppendChild(enginelistNode);
            }

            // Document のルートエレメントを取得
            // ルートエレメントは　Document.DocumentElement
            XmlNode root = enginelist.DocumentElement;

            // engines エレメントを探す
            XmlNode engineNodes = enginelist.SelectSingleNode("/enginelist/engines");
            // Ensures the engines node exists; the save path also checks for it.
            if (engineNodes == null) { // みつからなかったら、つくる。
                engineNodes = enginelist.CreateElement("engines");
                root.AppendChild(engineNodes);
            }

            // rcsconfig エレメントを探す
            XmlElement rcsconfigNode = (XmlElement)enginelist.SelectSingleNode("/enginelist/rcsconfig");
            // Without rcsconfig both menu items keep their designer defaults. With it, newwindow
            // counts as off only when it is exactly "False", and outsideIE as on only when it is
            // exactly "True". These are the strings bool.ToString() produces in saveEngines; any
            // other value, such as "false", gives on and off respectively.
            if (rcsconfigNode != null) {
                // newWindowItemStat
                if (rcsconfigNode.Attributes.GetNamedItem("newwindow") != null &&
                    rcsconfigNode.Attributes.GetNamedItem("newwindow").Value == "False") {
                    newWinItem.Checked = false;
                } else {
                    newWinItem.Checked = true;
                }

                // outsideIEItemStat
                if (rcsconfigNode.Attributes.GetNamedItem("outsideIE") != null &&
                    rcsconfigNode.Attributes.GetNamedItem("outsideIE").Value == "True" ) {
                    outsideIEItem.Checked = true;
                } else {
                    outsideIEItem.Checked = false;
                }
            }

            // dalrotroView_IERCSのフォルダをクリアしてから開始
            IERCSFolder IERCSRoot = (IERCSFolder)dalrotroView_IERCS.Items[0];
            // The root is emptied before rebuilding, so a second load would not duplicate folders.
            IERCSRoot.Items.Clear();

            // The XPath is absolute, so it is evaluated from the document root whatever
            // engineNodes is; folders come in document order.
            XmlNodeList folderList = engineNodes.SelectNodes("/enginelist/engines/folder");
            for ( int fi = 0; fi < folderList.Count; fi++ ) {
                IERCSFolder IERCSNewFolder = new IERCSFolder();
                XmlNode folderItem = folderList.Item(fi);
                // A folder element without a name attribute is not read, as a bad engine is not.
                if ( folderItem.Attributes.GetNamedItem("name") == null ) {
                    continue;
                }
                // The folder keeps its name attribute as its title.
                IERCSNewFolder.Text = folderItem.Attributes.GetNamedItem("name").Value;

                // This relative path matches only direct engine children of the current folder.
                XmlNodeList engineList = folderItem.SelectNodes("engine");
                for ( int ei = 0; ei < engineList.Count; ei++ ) {
                    IERCSEngine engine = new IERCSEngine();
                    XmlNode engineItem = engineList.Item(ei);

                    // An engine missing name or url is skipped.
                    if ( engineItem.Attributes.GetNamedItem("name") == null || engineItem.Attributes.GetNamedItem("url") == null ) {
                        continue;
                    }
                    try {
                        engine.Text = engineItem.Attributes.GetNamedItem("name").Value;
                        engine.SubText = engineItem.Attributes.GetNamedItem("url").Value;
                        // The url attribute becomes SubText, which saveEngines writes back as url.
                        IERCSNewFolder.Items.Add(engine);
                    } catch (XmlException xe) {
                        // 正しく書かれていないデータならば読み込まない
                    }
                }
                // A folder is added even when none of its engines could be read, so empty folders
                // survive a load-save round trip.
                IERCSRoot.Items.Add(IERCSNewFolder);
            }
        }

        // エディタの内容をenginesファイルに保存する
        private void saveEngines(string xmlFilePath) {
            // Document のルートエレメントを取得
            // ルートエレメントは　Document.DocumentElement
            XmlNode root = enginelist.DocumentElement;

            // engines エレメントを探す
            XmlNode engineNodes = enginelist.SelectSingleNode("/enginelist/engines");
            // Both nodes are looked up before any is created, so an existing rcsconfig keeps its
            // place in the document.
            XmlElement rcsconfigNode = (XmlElement)enginelist.SelectSingleNode("/enginelist/rcsconfig");

            // engines がなかったら、作る。
            if ( engineNodes == null ) {
                engineNodes = enginelist.CreateElement("engines");
                root.AppendChild(engineNodes);
            }

            // rcsconfig がなかったら、作る。
            if ( rcsconfigNode == null ) {
                // A new rcsconfig is appended after the engines element.
                rcsconfigNode = enginelist.CreateElement("rcsconfig");
                root.AppendChild(rcsconfigNode);
            }

            // newWindowItemStatを書き込み
            rcsconfigNode.SetAttribute("newwindow",newWinItem.Checked.ToString());

            // outsideIEItemStatを書き込み
            rcsconfigNode.SetAttribute("outsideIE",outsideIEItem.Checked.ToString());

            // リストにあるfolderとengineを記録する。
            engineNodes.RemoveAll();
            // Only IERCSFolder items directly under the root are written; any other item at root
            // level is not saved.
            IERCSFolder IERCSRoot = (IERCSFolder)dalrotroView_IERCS.Items[0];
            for (int i = 0; i < IERCSRoot.Items.Count; i++) {
                if ( IERCSRoot.Items[i] is IERCSFolder ) {
                    // Folderならば
                    IERCSFolder folderItem = (IERCSFolder)IERCSRoot.Items[i];
                    XmlElement folder = enginelist.CreateElement("folder");
                    // Each folder becomes a folder element with its title as the name attribute
                    // and its engines as engine children, the shape loadEngines reads.
                    folder.SetAttribute("name",folderItem.Text);

                    for ( int j = 0; j < folderItem.Items.Count; j++ ) {
                        // Only engines inside a folder are saved. A folder that a drop put inside
                        // a folder is left out.
                        if ( !(folderItem.Items[j] is IERCSEngine) ) {
                            continue;
                        }
                        XmlElement engine = enginelist.CreateElement("engine");
                        IERCSEngine engineItem = (IERCSEngine)folderItem.Items[j];
                        engine.SetAttribute("name",engineItem.Text);
                        // For an engine added from an lpx file, SubText holds that file path, so
                        // the path is stored as the url attribute.
                        engine.SetAttribute("url",engineItem.SubText);

                        folder.AppendChild(engine);
                    }

                    // Folders are appended in tree order, so the saved order matches the view.
                    engineNodes.AppendChild(folder);
                }
            }

            // The IxsaVan folder may not exist on first run. Without it, creating the file or the
            // writer would fail.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(xmlFilePath)));

            // ファイルがなかったら、作る。
            if ( !File.Exists(Path.GetFullPath(xmlFilePath)) ) {
                // The FileStream from File.Create is closed at once, so the file is not held open
                // when the writer opens it.
                File.Create(xmlFilePath).Close();
            }

            // The writer writes the whole document to the path in UTF-8, replacing any earlier
            // contents.
            XmlTextWriter writer = new XmlTextWriter(xmlFilePath, System.Text.Encoding.UTF8);
            enginelist.Save(writer);
            writer.Close();
        }

        private void IERCSEditor_Load(object sender, System.EventArgs e)
        {
            // Loading runs in Load, after the constructor has added the root folder that
            // loadEngines casts and clears.
            loadEngines(XmlFilePath);
        }

        /// <summary>
        /// Every close that reaches this handler rewrites engines.xml, whether or not anything was
        /// changed.
        /// </summary>
        private void IERCSEditor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 設定を保存
            saveEngines(XmlFilePath);

            editAppconfigFile();
        }

        private void addByLpxItemItem_Click(object sender, System.EventArgs e)
        {
            // Engines go inside a folder only. A shortcut reaches this without the menu's popup.
            if ( dalrotroView_IERCS.ContextFolder == dalrotroView_IERCS.Items[0] ) {
                return;
            }
            // The dialog allows multiple selection, so FileNames may hold several paths; each
            // becomes one engine.
            DialogResult result = addItemByFileDialog.ShowDialog();

            if ( result == DialogResult.OK ) {
                addItemByLpx(addItemByFileDialog.FileNames);
            }
        }

        /// <summary>
        /// The folder is created before the root check, but it is only added to the view when the
        /// check passes.
        /// </summary>
        private void addFolderItem_Click(object sender, System.EventArgs e) {
            IERCSFolder newFolder = new IERCSFolder();
            newFolder.Text = "新しいフォルダ";

            // A folder can be added only while the root is the context folder. The popup handlers
            // disable this item elsewhere, and the Ctrl+F shortcut, which reaches it without them,
            // adds nothing there.
            if ( dalrotroView_IERCS.ContextFolder != dalrotroView_IERCS.Items[0] ) {
                return;
            }
            dalrotroView_IERCS.ContextFolder.Items.Add(newFolder);
            // Starts in-place renaming so the default title can be replaced at once.
            newFolder.BeginEditTitle();
        }

        private void addItemItem_Click(object sender, System.EventArgs e) {
            // Engines go inside a folder only. A shortcut reaches this without the menu's popup.
            if ( dalrotroView_IERCS.ContextFolder == dalrotroView_IERCS.Items[0] ) {
                return;
            }
            IERCSEngine newItem = new IERCSEngine();
            newItem.Text = "新しいアイテム";

            // The engine is added before the editor opens, so the dialog edits the live item; any
            // result other than OK removes it again.
            dalrotroView_IERCS.ContextFolder.Items.Add(newItem);

            IERCSItemEditor itemEditor = new IERCSItemEditor(newItem);
            DialogResult result = itemEditor.ShowDialog();
            // The dialog is disposed right after ShowDialog returns, because a form shown modally
            // is not disposed when it closes.
            itemEditor.Dispose();
            if ( result !=  DialogResult.OK ) {
                newItem.Remove();
            }
        }

        private void copyItemItem_Click(object sender, System.EventArgs e) {
            if (dalrotroView_IERCS.SelectedItem != null) {
                // Storing a clone means later edits to the selected item do not change what will
                // be pasted.
                clipItem = (DalrotroItem)dalrotroView_IERCS.SelectedItem.Clone();
            }
        }

        private void cutItemItem_Click(object sender, System.EventArgs e) {
            if (dalrotroView_IERCS.SelectedItem != null) {
                clipItem = (DalrotroItem)dalrotroView_IERCS.SelectedItem.Clone();
                // The clone is taken before Remove, so the clipboard keeps a copy after the
                // original leaves the tree.
                dalrotroView_IERCS.SelectedItem.Remove();
            }
        }

        private void pasteItemItem_Click(object sender, System.EventArgs e) {
            // Example: with an engine clipped and a folder open, atRoot is false and the paste
            // goes through; with the same clip at root level, nothing happens.
            bool atRoot = dalrotroView_IERCS.ContextFolder == dalrotroView_IERCS.Items[0];
            if ( (clipItem is IERCSEngine && !atRoot) ||
                    (clipItem is IERCSFolder && atRoot) ) {
                // A fresh clone is added on each paste, so the same clip can be pasted many times
                // without sharing one instance. Folders are pasted at the root only and engines
                // inside a folder only, the two-level layout that saveEngines writes.
                dalrotroView_IERCS.ContextFolder.Items.Add(((DalrotroItem)clipItem.Clone()));
            }
        }

        /// <summary>
        /// Remove is called on the item itself, so a selected folder goes with its engines.
        /// </summary>
        private void deleteItemItem_Click(object sender, System.EventArgs e) {
            if ( dalrotroView_IERCS.SelectedItem != null ) {
                dalrotroView_IERCS.SelectedItem.Remove();
            }
        }

        /// <summary>
        /// Folders get a title edit; engines open the full editor dialog, which takes the item as
        /// an IERCSEngine.
        /// </summary>
        private void editItemItem_Click(object sender, System.EventArgs e) {
            if ( dalrotroView_IERCS.SelectedItem != null ) {
                if ( dalrotroView_IERCS.SelectedItem is DalrotroFolder ) {
                    ((DalrotroFolder)dalrotroView_IERCS.SelectedItem).BeginEditTitle();
                } else if ( dalrotroView_IERCS.SelectedItem is DalrotroEngine ) {
                    // The cast to IERCSEngine assumes that engines in this view are IERCSEngine
                    // instances, as every engine created in this class is.
                    IERCSItemEditor iie = new IERCSItemEditor((IERCSEngine)dalrotroView_IERCS.SelectedItem);
                    iie.ShowDialog();
                    iie.Dispose();
                }
            }
        }

        /// <summary>
        /// Unlike editItemItem_Click, engines are renamed in place here instead of in the dialog.
        /// </summary>
        private void editTitleItem_Click(object sender, System.EventArgs e) {
            if ( dalrotroView_IERCS.SelectedItem != null ) {
                if ( dalrotroView_IERCS.SelectedItem is DalrotroFolder ) {
                    ((DalrotroFolder)dalrotroView_IERCS.SelectedItem).BeginEditTitle();
                } else if ( dalrotroView_IERCS.SelectedItem is DalrotroEngine ) {
                    ((DalrotroEngine)dalrotroView_IERCS.SelectedItem).BeginEditTitle();
                }
            }
        }

        /// <summary>
        /// The kind of edit is chosen from SelectedItem, while the item edited is looked up by the
        /// index e.Item in the context folder's items.
        /// </summary>
        private void dalrotroView_IERCS_ItemEdit(object sender, DalrotroViewEventArgs e) {
            if ( dalrotroView_IERCS.SelectedItem is DalrotroFolder ) {
                ((DalrotroFolder)dalrotroView_IERCS.ContextFolder.Items[e.Item]).BeginEditTitle();
            } else if ( dalrotroView_IERCS.SelectedItem is DalrotroEngine ) {
                IERCSItemEditor iie = new IERCSItemEditor((IERCSEngine)dalrotroView_IERCS.ContextFolder.Items[e.Item]);
                iie.ShowDialog();
                iie.Dispose();
            }
        }

        // lpxからアイテムを追加する
        private void addItemByLpx(string lpxFilePath) {
            // LpxLoader reads the file, and its title field names the new engine.
            LpxLoader ll = new LpxLoader(lpxFilePath);

            IERCSEngine newItem = new IERCSEngine();
            newItem.Text = ll.title;
            // The engine stores the lpx file path in SubText instead of a URL.
            newItem.SubText = lpxFilePath;

            // The engine goes into whatever folder is current; the callers stop the add when the
            // root is current.
            dalrotroView_IERCS.ContextFolder.Items.Add(newItem);
        }

        private void addItemByLpx(string[] lpxFilePath) {
            // GetUpperBound(0) is the last index, so for three selected files i runs 0, 1, 2.
            for ( int i=0; i<=lpxFilePath.GetUpperBound(0); i++) {
                addItemByLpx(lpxFilePath[i]);
            }
        }

        private void editAppconfigFile () {
        }

        /// <summary>
        /// Closing the form at the top of the Owner chain starts the save; if this editor has no
        /// owner, now_win is this form and its own Closing handler saves the file.
        /// </summary>
        private void saveExitItem_Click(object sender, System.EventArgs e)
        {
            Form now_win = this;
            // Ownerをたどって最上位のFormを探す
            while (now_win.Owner != null) {
                now_win = now_win.Owner;
            }
            // 閉じる
            now_win.Close();
        }

        private void newWinItem_Click(object sender, System.EventArgs e)
        {
            // Only the menu check mark changes here; the value reaches the file when saveEngines
            // runs on close.
            newWinItem.Checked =! newWinItem.Checked;
        }

        private void outsideIEItem_Click(object sender, System.EventArgs e)
        {
            outsideIEItem.Checked =! outsideIEItem.Checked;
        }

        /// <summary>
        /// The Closing handler is taken off first, so this exits without writing the file, matching
        /// the menu text.
        /// </summary>
        private void exitItem_Click(object sender, System.EventArgs e)
        {
            // Removing with a new delegate works because delegates to the same method on the same
            // instance compare equal.
            this.Closing -= new System.ComponentModel.CancelEventHandler(this.IERCSEditor_Closing);
            Application.Exit();
        }

        private void hpItem_Click(object sender, System.EventArgs e)
        {
            // Process.Start with an http address passes it to the shell, which opens the default
            // browser.
            System.Diagnostics.Process.Start("http://www.author-site.example/tools/search.htm");
        }

        private void verItem_Click(object sender, System.EventArgs e)
        {
            About about = new About();
            // Passing TopLevelControl as owner keeps the dialog over the top-level window of this
            // form.
            about.ShowDialog(TopLevelControl);
            about.Dispose();
        }

        private void ItemItem_Popup(object sender, System.EventArgs e)
        {
            // At root level only folder creation is enabled; inside a folder only engine creation
            // and lpx import are. Cut, copy, paste and delete are not touched here.
            if ( dalrotroView_IERCS.ContextFolder == dalrotroView_IERCS.Items[0] ) {
                addFolderItem.Enabled = true;

                addItemItem.Enabled = false;
                addByLpxItemItem.Enabled = false;
            } else {
                addFolderItem.Enabled = false;

                addItemItem.Enabled = true;
                addByLpxItemItem.Enabled = true;
            }

            // The Edit item is disabled for a selected folder and enabled for anything else,
            // including no selection, where the click handler does nothing.
            if ( dalrotroView_IERCS.SelectedItem is IERCSFolder ) {
                editItemItem.Enabled = false;
            } else {
                editItemItem.Enabled = true;
            }
        }

        private void DalrotroViewMenu_Popup(object sender, System.EventArgs e)
        {
            // Same rules as ItemItem_Popup, applied to the context-menu copies of the items so the
            // two menus stay in step.
            if ( dalrotroView_IERCS.ContextFolder == dalrotroView_IERCS.Items[0] ) {
                addFolderItemL.Enabled = true;

                addItemItemL.Enabled = false;
                addByLpxItemItemL.Enabled = false;
            } else {
                addFolderItemL.Enabled = false;

                addItemItemL.Enabled = true;
                addByLpxItemItemL.Enabled = true;
            }

            if ( dalrotroView_IERCS.SelectedItem is IERCSFolder ) {
                editItemItemL.Enabled = false;
            } else {
                editItemItemL.Enabled = true;
            }
        }
    }
}
