/*
 * A Windows Forms editor for the SearchEngine section of an ini file, shown as a folder tree in a
 * DalrotroView under one root folder. On load, loadEngines reads the numbered entries into that
 * tree. A leading "[" opens a folder, "]" closes it, and a leading "─" marks a separator. The menu
 * and context-menu handlers then add, cut, copy, paste, delete and edit nodes in place. When the
 * form closes, saveEngines flattens the tree back into numbered entries, and the ini path is
 * stored in config.xml. The ini path and the clipboard item are the state the handlers share.
 */
namespace IxsaVan.Sleipnir
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
  using System.IO;
  using System.Reflection;
  using System.Diagnostics;
  using IxsaVan.DalrotroView;

	public class SleipnirSBarEditor : System.Windows.Forms.Form
	{
    /// <summary>
    /// The tree view that holds every entry; its Items[0] must stay the SleipnirFolder built in the
    /// constructor, because load and save both cast it.
    /// </summary>
    private IxsaVan.DalrotroView.DalrotroView dalrotroView_Sleipnir;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem FileItem;
    private System.Windows.Forms.MenuItem reloadItem;
    private System.Windows.Forms.MenuItem SeparatorItem1;
    private System.Windows.Forms.MenuItem saveItem;
    private System.Windows.Forms.MenuItem SeparatorItem3;
    private System.Windows.Forms.MenuItem saveExitItem;
    private System.Windows.Forms.MenuItem exitItem;
    private System.Windows.Forms.MenuItem ItemItem;
    private System.Windows.Forms.MenuItem addByLpxItemItem;
    private System.Windows.Forms.MenuItem SeparatorItem2;
    private System.Windows.Forms.MenuItem addFolderItem;
    private System.Windows.Forms.MenuItem addItemItem;
    private System.Windows.Forms.MenuItem addSeparatorItem;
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
    /// <summary>
    /// The L-suffixed items form the context menu; each is wired to the same Click handler as its
    /// main-menu twin, so both menus behave identically.
    /// </summary>
    private System.Windows.Forms.MenuItem addByLpxItemItemL;
    private System.Windows.Forms.MenuItem SeparatorItem6;
    private System.Windows.Forms.MenuItem addFolderItemL;
    private System.Windows.Forms.MenuItem addItemItemL;
    private System.Windows.Forms.MenuItem addSeparatorItemL;
    private System.Windows.Forms.MenuItem SeparatorItem7;
    private System.Windows.Forms.MenuItem copyItemItemL;
    private System.Windows.Forms.MenuItem cutItemItemL;
    private System.Windows.Forms.MenuItem pasteItemItemL;
    private System.Windows.Forms.MenuItem deleteItemItemL;
    private System.Windows.Forms.MenuItem SeparatorItem8;
    private System.Windows.Forms.MenuItem editItemItemL;
    private System.Windows.Forms.MenuItem editTitleItemL;
    private System.Windows.Forms.OpenFileDialog addItemByFileDialog;
    private System.Windows.Forms.MenuItem ToolItem;
    private System.Windows.Forms.MenuItem initFilePathItem;
    private System.Windows.Forms.ContextMenu DalrotroViewMenu;

    /// <summary>
    /// Settings store; the ini path is read from it in the constructor and written back to it in
    /// the Closing handler.
    /// </summary>
    private ConfigManager config;

    /// <summary>
    /// The ini file that reload, save, the option dialog and Closing all use; it can change at run
    /// time through the option dialog.
    /// </summary>
    private string iniFilePath = "";
    /// <summary>
    /// A private clone of the last copied or cut node; it is never inserted directly, only cloned
    /// again on paste, and stays null until the first copy or cut.
    /// </summary>
    private DalrotroItem clipItem = null;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the root folder before anything loads, because loadEngines and saveEngines expect
		/// a SleipnirFolder at Items[0].
		/// </summary>
		public SleipnirSBarEditor()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

      // Dalrotro View のデータ初期化 *(1)
      SleipnirFolder topFolder = new SleipnirFolder();
      topFolder.Text = "検索エンジン";
      // New folders, engines, separators and pastes go into ContextFolder, so it starts at the
      // root.
      this.dalrotroView_Sleipnir.ContextFolder = topFolder;
      this.dalrotroView_Sleipnir.Items.Add( topFolder );

      // config.xml 読み込み
      config = new ConfigManager( Environment.GetFolderPath( System.Environment.SpecialFolder.LocalApplicationData ) + "\\IxsaVan\\config.xml" );
      // Whatever path was last saved; if that file no longer exists, the Load handler asks for a
      // new one.
      iniFilePath = config["sleipnirSearchIniFilePath"];

      // The .lpx picker opens in the roaming ApplicationData folder, while config.xml lives under
      // LocalApplicationData.
      addItemByFileDialog.InitialDirectory = Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData ) + "\\IxsaVan\\FormFiles";

		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The standard designer Dispose pattern: the managed components are released only when
			// called from Dispose(), not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SleipnirSBarEditor));
      this.dalrotroView_Sleipnir = new IxsaVan.DalrotroView.DalrotroView();
      this.DalrotroViewMenu = new System.Windows.Forms.ContextMenu();
      this.addByLpxItemItemL = new System.Windows.Forms.MenuItem();
      this.SeparatorItem6 = new System.Windows.Forms.MenuItem();
      this.addFolderItemL = new System.Windows.Forms.MenuItem();
      this.addItemItemL = new System.Windows.Forms.MenuItem();
      this.addSeparatorItemL = new System.Windows.Forms.MenuItem();
      this.SeparatorItem7 = new System.Windows.Forms.MenuItem();
      this.cutItemItemL = new System.Windows.Forms.MenuItem();
      this.copyItemItemL = new System.Windows.Forms.MenuItem();
      this.pasteItemItemL = new System.Windows.Forms.MenuItem();
      this.deleteItemItemL = new System.Windows.Forms.MenuItem();
      this.SeparatorItem8 = new System.Windows.Forms.MenuItem();
      this.editItemItemL = new System.Windows.Forms.MenuItem();
      this.editTitleItemL = new System.Windows.Forms.MenuItem();
      this.mainMenu = new System.Windows.Forms.MainMenu();
      this.FileItem = new System.Windows.Forms.MenuItem();
      this.reloadItem = new System.Windows.Forms.MenuItem();
      this.SeparatorItem1 = new System.Windows.Forms.MenuItem();
      this.saveItem = new System.Windows.Forms.MenuItem();
      this.SeparatorItem3 = new System.Windows.Forms.MenuItem();
      this.saveExitItem = new System.Windows.Forms.MenuItem();
      this.exitItem = new System.Windows.Forms.MenuItem();
      this.ItemItem = new System.Windows.Forms.MenuItem();
      this.addByLpxItemItem = new System.Windows.Forms.MenuItem();
      this.SeparatorItem2 = new System.Windows.Forms.MenuItem();
      this.addFolderItem = new System.Windows.Forms.MenuItem();
      this.addItemItem = new System.Windows.Forms.MenuItem();
      this.addSeparatorItem = new System.Windows.Forms.MenuItem();
      this.SeparatorItem4 = new System.Windows.Forms.MenuItem();
      this.cutItemItem = new System.Windows.Forms.MenuItem();
      this.copyItemItem = new System.Windows.Forms.MenuItem();
      this.pasteItemItem = new System.Windows.Forms.MenuItem();
      this.deleteItemItem = new System.Windows.Forms.MenuItem();
      this.SeparatorItem5 = new System.Windows.Forms.MenuItem();
      this.editItemItem = new System.Windows.Forms.MenuItem();
      this.editTitleItem = new System.Windows.Forms.MenuItem();
      this.ToolItem = new System.Windows.Forms.MenuItem();
      this.initFilePathItem = new System.Windows.Forms.MenuItem();
      this.HelpItem = new System.Windows.Forms.MenuItem();
      this.hpItem = new System.Windows.Forms.MenuItem();
      this.verItem = new System.Windows.Forms.MenuItem();
      this.addItemByFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.SuspendLayout();
      // 
      // dalrotroView_Sleipnir
      // 
      this.dalrotroView_Sleipnir.ContextFolder = null;
      this.dalrotroView_Sleipnir.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dalrotroView_Sleipnir.LineColor = System.Drawing.SystemColors.ControlText;
      this.dalrotroView_Sleipnir.ListViewMenu = this.DalrotroViewMenu;
      this.dalrotroView_Sleipnir.Location = new System.Drawing.Point(0, 0);
      this.dalrotroView_Sleipnir.Name = "dalrotroView_Sleipnir";
      this.dalrotroView_Sleipnir.Size = new System.Drawing.Size(536, 265);
      this.dalrotroView_Sleipnir.TabIndex = 0;
      this.dalrotroView_Sleipnir.TreeViewMenu = this.DalrotroViewMenu;
      this.dalrotroView_Sleipnir.ItemEdit += new IxsaVan.DalrotroView.DalrotroView.DalrotroViewEventHandler(this.dalrotroView_Sleipnir_ItemEdit);
      // 
      // DalrotroViewMenu
      // 
      this.DalrotroViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.addByLpxItemItemL,
            this.SeparatorItem6,
            this.addFolderItemL,
            this.addItemItemL,
            this.addSeparatorItemL,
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
      this.addByLpxItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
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
      this.addFolderItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
      this.addFolderItemL.Text = "フォルダの作成（&E）";
      this.addFolderItemL.Click += new System.EventHandler(this.addFolderItem_Click);
      // 
      // addItemItemL
      // 
      this.addItemItemL.Index = 3;
      this.addItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
      this.addItemItemL.Text = "アイテムの作成(&N)";
      this.addItemItemL.Click += new System.EventHandler(this.addItemItem_Click);
      // 
      // addSeparatorItemL
      // 
      this.addSeparatorItemL.Index = 4;
      this.addSeparatorItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
      this.addSeparatorItemL.Text = "セパレータの作成(&S)";
      this.addSeparatorItemL.Click += new System.EventHandler(this.addSeparatorItem_Click);
      // 
      // SeparatorItem7
      // 
      this.SeparatorItem7.Index = 5;
      this.SeparatorItem7.Text = "-";
      // 
      // cutItemItemL
      // 
      this.cutItemItemL.Index = 6;
      this.cutItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
      this.cutItemItemL.Text = "切り取り(&T)";
      this.cutItemItemL.Click += new System.EventHandler(this.cutItemItem_Click);
      // 
      // copyItemItemL
      // 
      this.copyItemItemL.Index = 7;
      this.copyItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
      this.copyItemItemL.Text = "コピー(&C)";
      this.copyItemItemL.Click += new System.EventHandler(this.copyItemItem_Click);
      // 
      // pasteItemItemL
      // 
      this.pasteItemItemL.Index = 8;
      this.pasteItemItemL.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
      this.pasteItemItemL.Text = "貼り付け(&P)";
      this.pasteItemItemL.Click += new System.EventHandler(this.pasteItemItem_Click);
      // 
      // deleteItemItemL
      // 
      this.deleteItemItemL.Index = 9;
      this.deleteItemItemL.Shortcut = System.Windows.Forms.Shortcut.Del;
      this.deleteItemItemL.Text = "削除(&D)";
      this.deleteItemItemL.Click += new System.EventHandler(this.deleteItemItem_Click);
      // 
      // SeparatorItem8
      // 
      this.SeparatorItem8.Index = 10;
      this.SeparatorItem8.Text = "-";
      // 
      // editItemItemL
      // 
      this.editItemItemL.Index = 11;
      this.editItemItemL.Text = "アイテムの編集(&E)";
      this.editItemItemL.Click += new System.EventHandler(this.editItemItem_Click);
      // 
      // editTitleItemL
      // 
      this.editTitleItemL.Index = 12;
      this.editTitleItemL.Shortcut = System.Windows.Forms.Shortcut.F2;
      this.editTitleItemL.Text = "タイトルの編集(&M)";
      this.editTitleItemL.Click += new System.EventHandler(this.editTitleItem_Click);
      // 
      // mainMenu
      // 
      this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.FileItem,
            this.ItemItem,
            this.ToolItem,
            this.HelpItem});
      // 
      // FileItem
      // 
      this.FileItem.Index = 0;
      this.FileItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.reloadItem,
            this.SeparatorItem1,
            this.saveItem,
            this.SeparatorItem3,
            this.saveExitItem,
            this.exitItem});
      this.FileItem.Text = "ファイル(&F)";
      // 
      // reloadItem
      // 
      this.reloadItem.Index = 0;
      this.reloadItem.Text = "再読み込み(&R)";
      this.reloadItem.Click += new System.EventHandler(this.reloadItem_Click);
      // 
      // SeparatorItem1
      // 
      this.SeparatorItem1.Index = 1;
      this.SeparatorItem1.Text = "-";
      // 
      // saveItem
      // 
      this.saveItem.Index = 2;
      this.saveItem.Text = ".iniファイルに保存(&S)";
      this.saveItem.Click += new System.EventHandler(this.saveItem_Click);
      // 
      // SeparatorItem3
      // 
      this.SeparatorItem3.Index = 3;
      this.SeparatorItem3.Text = "-";
      // 
      // saveExitItem
      // 
      this.saveExitItem.Index = 4;
      this.saveExitItem.Text = "保存して終了(&E)";
      this.saveExitItem.Click += new System.EventHandler(this.saveExitItem_Click);
      // 
      // exitItem
      // 
      this.exitItem.Index = 5;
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
            this.addSeparatorItem,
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
      this.addByLpxItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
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
      this.addFolderItem.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
      this.addFolderItem.Text = "フォルダの作成(&F)";
      this.addFolderItem.Click += new System.EventHandler(this.addFolderItem_Click);
      // 
      // addItemItem
      // 
      this.addItemItem.Index = 3;
      this.addItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
      this.addItemItem.Text = "アイテムの作成(&N)";
      this.addItemItem.Click += new System.EventHandler(this.addItemItem_Click);
      // 
      // addSeparatorItem
      // 
      this.addSeparatorItem.Index = 4;
      this.addSeparatorItem.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
      this.addSeparatorItem.Text = "セパレータの作成(&S)";
      this.addSeparatorItem.Click += new System.EventHandler(this.addSeparatorItem_Click);
      // 
      // SeparatorItem4
      // 
      this.SeparatorItem4.Index = 5;
      this.SeparatorItem4.Text = "-";
      // 
      // cutItemItem
      // 
      this.cutItemItem.Index = 6;
      this.cutItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
      this.cutItemItem.Text = "切り取り(&T)";
      this.cutItemItem.Click += new System.EventHandler(this.cutItemItem_Click);
      // 
      // copyItemItem
      // 
      this.copyItemItem.Index = 7;
      this.copyItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
      this.copyItemItem.Text = "コピー(&C)";
      this.copyItemItem.Click += new System.EventHandler(this.copyItemItem_Click);
      // 
      // pasteItemItem
      // 
      this.pasteItemItem.Index = 8;
      this.pasteItemItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
      this.pasteItemItem.Text = "貼り付け(&P)";
      this.pasteItemItem.Click += new System.EventHandler(this.pasteItemItem_Click);
      // 
      // deleteItemItem
      // 
      this.deleteItemItem.Index = 9;
      this.deleteItemItem.Shortcut = System.Windows.Forms.Shortcut.Del;
      this.deleteItemItem.Text = "削除(&D)";
      this.deleteItemItem.Click += new System.EventHandler(this.deleteItemItem_Click);
      // 
      // SeparatorItem5
      // 
      this.SeparatorItem5.Index = 10;
      this.SeparatorItem5.Text = "-";
      // 
      // editItemItem
      // 
      this.editItemItem.Index = 11;
      this.editItemItem.Text = "アイテムの編集(&E)";
      this.editItemItem.Click += new System.EventHandler(this.editItemItem_Click);
      // 
      // editTitleItem
      // 
      this.editTitleItem.Index = 12;
      this.editTitleItem.Shortcut = System.Windows.Forms.Shortcut.F2;
      this.editTitleItem.Text = "タイトルの編集(&M)";
      this.editTitleItem.Click += new System.EventHandler(this.editTitleItem_Click);
      // 
      // ToolItem
      // 
      this.ToolItem.Index = 2;
      this.ToolItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.initFilePathItem});
      this.ToolItem.Text = "ツール(&T)";
      // 
      // initFilePathItem
      // 
      this.initFilePathItem.Index = 0;
      this.initFilePathItem.Text = "定義ファイルの設定(&O)";
      this.initFilePathItem.Click += new System.EventHandler(this.initFilePathItem_Click);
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
      // SleipnirSBarEditor
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
      this.ClientSize = new System.Drawing.Size(536, 265);
      this.Controls.Add(this.dalrotroView_Sleipnir);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Menu = this.mainMenu;
      this.Name = "SleipnirSBarEditor";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Dalrotro検索 for Sleipnir";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.SleipnirSBarEditor_Closing);
      this.Load += new System.EventHandler(this.SleipnirSBarEditor_Load);
      this.ResumeLayout(false);

		}
		#endregion

    /// <summary>
    /// Rebuilds the tree from the flat numbered list, using sleipnirFolder as a cursor for the
    /// current nesting level, so a folder's children are the entries between its "[" and its
    /// matching "]".
    /// </summary>
    private void loadEngines( string iniFilePath )
    {
      ((DalrotroFolder)this.dalrotroView_Sleipnir.Items[0]).Items.Clear();
      // The cursor starts at the root; the Clear above drops any unsaved edits, which is also how
      // reload discards them.
      SleipnirFolder sleipnirFolder = (SleipnirFolder)(this.dalrotroView_Sleipnir.Items[0]);

      // ここからiniファイルから検索エンジンを取得
      uint nEngines = IniFileHandler.GetPrivateProfileInt( "SearchEngine", "SearchEngineCount", 0, iniFilePath );

      // A missing file or key reads as a count of 0, leaving the root empty rather than failing.
      for ( uint i = 0 ; i < nEngines ; i++ )
      {
        string engineName = IniFileHandler.GetPrivateProfileString( "SearchEngine", "SearchEngine" + i.ToString() + "_Name", "default", iniFilePath );

        // An entry starting with "[" opens a folder; for example "[News" creates a folder titled
        // "News", and the cursor moves into it.
        if ( engineName.IndexOf( "[" ) == 0 ) 
        {
          // フォルダエントリ
          string folderName = engineName.Remove( 0, 1 );
          SleipnirFolder newFolder = new SleipnirFolder();
          newFolder.Text = folderName;

          sleipnirFolder.Items.Add( newFolder );
          // Every following entry now lands in newFolder until a "]" entry moves the cursor back
          // up.
          sleipnirFolder = newFolder;
        }
        else if ( engineName.IndexOf( "─" ) == 0 )
        {
          // セパレータエントリ
          SleipnirSeparator newSeparator = new SleipnirSeparator();
          // Separators carry no data beyond their position, so only the name key is checked.
          sleipnirFolder.Items.Add( newSeparator );
        }      
        else if ( engineName == "]" ) 
        {
          // フォルダ終了エントリ
          if ( sleipnirFolder.Parent != null )
            sleipnirFolder = (SleipnirFolder)sleipnirFolder.Parent;
        }
        else    // 検索エンジンエントリ
        {
          // Only the name, First, Last, Lock, Shortcut, Icon and Encode keys are read; First
          // becomes SubText.
          SleipnirEngine engine = new SleipnirEngine();
          engine.Text = engineName;
          engine.SubText = IniFileHandler.GetPrivateProfileString( "SearchEngine", "SearchEngine" + i.ToString() + "_First", "default", iniFilePath );
          engine.URLLast = IniFileHandler.GetPrivateProfileString( "SearchEngine", "SearchEngine" + i.ToString() + "_Last" , "default", iniFilePath );
          
          // Any nonzero Lock value, not just 1, reads as locked.
          uint Locked= IniFileHandler.GetPrivateProfileInt( "SearchEngine", "SearchEngine" + i.ToString() + "_Lock", 0,  iniFilePath );
          if ( Locked == 0 )
            engine.Lock = false;
          else
            engine.Lock = true;

          uint Shortcut = IniFileHandler.GetPrivateProfileInt( "SearchEngine", "SearchEngine" + i.ToString() + "_Shortcut", 0, iniFilePath );
          engine.Shortcut = (int)Shortcut;

          uint Icon = IniFileHandler.GetPrivateProfileInt( "SearchEngine", "SearchEngine" + i.ToString() + "_Icon", 0, iniFilePath );
          engine.ComboIcon = (int)Icon;

          uint encode = IniFileHandler.GetPrivateProfileInt( "SearchEngine", "SearchEngine" + i.ToString() + "_Encode", 0, iniFilePath );
          // Only 1, 2 and 3 are kept; 0, a missing key or a value such as 5 all become 0.
          if ( encode > 3 || encode <= 0 )
            engine.Encode = 0;
          else
            engine.Encode = (int)encode;

          // 検索エンジン不正エントリ
          // とはいえ、GetPrivateProfileStringのデフォルト値で作った
          // エントリなので、いまいち精度がない（^^;
          if ( engine.Text == "default" && engine.SubText == "default" && engine.URLLast == "default" ) 
          {
            // This ends the whole load rather than skipping one entry, so entries after it at any
            // index are not read.
            return;
          }
          sleipnirFolder.Items.Add( engine );
        }
      }
    }

    /// <summary>
    /// Writes the tree back as a flat, zero-based numbered list and then records how many entries
    /// were written.
    /// </summary>
    private void saveEngines( string iniFilePath )
    {
      // A null key and value ask the profile writer to drop the whole section, so numbered entries
      // beyond the new count do not linger.
      IniFileHandler.WritePrivateProfileString("SearchEngine", null, null, iniFilePath );
      // The count is written as 0 before the entries, so the final count is only stored after
      // every entry has been written.
      IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngineCount", "0", iniFilePath );

      int engineCount = 0;
      // ここからiniファイルに保存
      
      // まずはエンジンの数を取得するためにツリーを再帰 再帰 再帰さーーーーん！！
      saveEnginesItems( iniFilePath, ref engineCount, ((SleipnirFolder)this.dalrotroView_Sleipnir.Items[0]).Items );

      // それからiniファイルに書き込む
      IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngineCount", engineCount.ToString(), iniFilePath );
    }

    /// <summary>
    /// Depth-first walk that gives each node the next index in engineCount; a folder uses two
    /// indices, one for its opening and one for its closing. For example, a root holding folder A
    /// (with engine X) followed by a separator writes 0 "[A", 1 X, 2 "]", 3 separator, leaving the
    /// count at 4.
    /// </summary>
    private void saveEnginesItems( string iniFilePath, ref int engineCount, DalrotroItemsCollection workItems )
    {
      for( int i = 0; i < workItems.Count; i++ )
      {
        if( workItems[i] is SleipnirFolder ) 
        {
          // フォルダエントリ
          // フォルダ開始エントリ 終了エントリ"]"の作成

          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Name", "\"[" + ((SleipnirFolder)workItems[i]).Text + "\"", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_First", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Last", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Lock", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Encode", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Shortcut", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Icon", "", iniFilePath );

          engineCount = engineCount + 1;

          // The children are written before the closing entry, and the shared ref counter keeps
          // the indices consecutive across nesting levels.
          saveEnginesItems( iniFilePath, ref engineCount, ((SleipnirFolder)workItems[i]).Items );
          
          // The closing "]" entry takes the next index after the folder's last descendant.
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Name", "\"]\"", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_First", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Last", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Lock", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Encode", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Shortcut", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Icon", "", iniFilePath );

          engineCount = engineCount + 1;
        }
        else if( workItems[i] is SleipnirEngine ) 
        {
          // Name and First are always quoted, so spaces at either end survive the round trip.
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Name", "\"" + ((SleipnirEngine)workItems[i]).Text + "\"", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_First", "\"" + ((SleipnirEngine)workItems[i]).SubText + "\"", iniFilePath );

          // An empty URLLast is written as an empty value instead of a pair of quotes.
          if ( ((SleipnirEngine)workItems[i]).URLLast != "" ) 
          {
            IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Last", "\"" + ((SleipnirEngine)workItems[i]).URLLast + "\"", iniFilePath );
          } 
          else 
          {
            IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Last", "", iniFilePath );
          }
          
          // Lock goes out as "0" or "1", which loadEngines reads back as false or true.
          if ( ((SleipnirEngine)workItems[i]).Lock == false )
          {
            IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Lock", "0", iniFilePath );
          } 
          else 
          {
            IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Lock", "1", iniFilePath );
          }

          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Encode", ((SleipnirEngine)workItems[i]).Encode.ToString(), iniFilePath );
          
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Shortcut", ((SleipnirEngine)workItems[i]).Shortcut.ToString(), iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Icon", ((SleipnirEngine)workItems[i]).ComboIcon.ToString(), iniFilePath );
          engineCount = engineCount + 1;
        }
        else if( workItems[i] is SleipnirSeparator ) 
        {
          // The separator name is written as one fixed string whose leading character is the "─"
          // loadEngines tests for.
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Name", "\"───────────────────────\"", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_First", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Last", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Lock", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Encode", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Shortcut", "", iniFilePath );
          IniFileHandler.WritePrivateProfileString( "SearchEngine", "SearchEngine" + engineCount.ToString() + "_Icon", "", iniFilePath );

          engineCount = engineCount + 1;
        }
      }
    }

   

    #region メニュー
    #region ファイル
    #region 再読み込み
    /// <summary>
    /// Rereads the current ini path and replaces the tree, losing edits made since the last save.
    /// </summary>
    private void reloadItem_Click( object sender, System.EventArgs e )
    {
      loadEngines( iniFilePath );
    }
    #endregion
    #region .iniファイルに保存
    /// <summary>
    /// Writes the tree without closing the form; the path is not stored in the config here.
    /// </summary>
    private void saveItem_Click( object sender, System.EventArgs e )
    {
      saveEngines( iniFilePath );
    }
    #endregion
    #region .iniファイルに保存して終了
    /// <summary>
    /// Walks the Owner chain to the topmost form and closes it. When this form has no owner, that
    /// form is this one, and its Closing handler performs the save.
    /// </summary>
    private void saveExitItem_Click( object sender, System.EventArgs e )
    {
      Form topForm = this;
      while ( topForm.Owner != null ) topForm = topForm.Owner;
      topForm.Close();
    }
    #endregion
    #region 定義ファイルの設定
    /// <summary>
    /// The tree is reloaded only if the user confirmed and the path actually changed; the new path
    /// reaches config.xml only in the Closing handler.
    /// </summary>
    private void initFilePathItem_Click( object sender, System.EventArgs e )
    {
      Option optionDlg = new Option( iniFilePath );
      optionDlg.ShowDialog();
      if ( optionDlg.DialogResult == DialogResult.OK && optionDlg.PathChanged == true ) 
      {
        iniFilePath = optionDlg.IniFilePath;
        loadEngines( iniFilePath );
      }
      // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is disposed
      // here explicitly.
      optionDlg.Dispose();

    }
    #endregion

    #region 強制終了
    private void exitItem_Click( object sender, System.EventArgs e )
    {
      // The Closing handler is taken off first, so this path ends without the save done in
      // SleipnirSBarEditor_Closing.
      this.Closing -= new System.ComponentModel.CancelEventHandler(this.SleipnirSBarEditor_Closing);
      // Ends the application's message loop, which also closes any other forms it has open.
      Application.Exit();
    }
    #endregion
    #endregion

    #region アイテム
    #region ファイルから追加
    /// <summary>
    /// The dialog allows multiple selection, so FileNames may hold several .lpx files; each becomes
    /// one engine.
    /// </summary>
    private void addByLpxItemItem_Click( object sender, System.EventArgs e )
    {
      DialogResult result = this.addItemByFileDialog.ShowDialog();
      if ( result == DialogResult.OK )
      {
        addItemByLpx( this.addItemByFileDialog.FileNames );
      }
    }
    #endregion

    #region フォルダの作成
    private void addFolderItem_Click( object sender, System.EventArgs e )
    {
      SleipnirFolder newFolder = new SleipnirFolder(); 
      newFolder.Text = "新しいフォルダ";
      // The folder goes into the current ContextFolder, and in-place title editing starts at once
      // so the user can rename it.
      this.dalrotroView_Sleipnir.ContextFolder.Items.Add( newFolder );
      newFolder.BeginEditTitle();
    }
    #endregion
    #region アイテムの作成
    private void addItemItem_Click( object sender, System.EventArgs e )
    {
      SleipnirEngine newEngine = new SleipnirEngine();
      newEngine.Text = "新しいアイテム";
      // The engine is added before the editor opens so the dialog edits the live node; if the
      // dialog returns anything but OK, the node is removed again.
      this.dalrotroView_Sleipnir.ContextFolder.Items.Add( newEngine );
      SleipnirItemEditor itemEditor = new SleipnirItemEditor( newEngine );
      DialogResult result = itemEditor.ShowDialog();
      itemEditor.Dispose();
      if ( result != DialogResult.OK )
      {
        newEngine.Remove();
      }
    }
    #endregion
    #region セパレータの作成
    private void addSeparatorItem_Click(object sender, System.EventArgs e)
    {
      this.dalrotroView_Sleipnir.ContextFolder.Items.Add( new SleipnirSeparator() );
    }
    #endregion
    #region コピー
    private void copyItemItem_Click(object sender, System.EventArgs e)
    {
      if ( this.dalrotroView_Sleipnir.SelectedItem != null ) 
      {
        // Stores a clone so later edits to the original do not change what will be pasted.
        clipItem = (DalrotroItem)this.dalrotroView_Sleipnir.SelectedItem.Clone();
      }
    }
    #endregion
    #region 切り取り
    private void cutItemItem_Click(object sender, System.EventArgs e)
    {
      if ( this.dalrotroView_Sleipnir.SelectedItem != null ) 
      {
      
        // The clone is taken before Remove so the clipboard keeps a detached copy of the removed
        // node.
        clipItem = (DalrotroItem)this.dalrotroView_Sleipnir.SelectedItem.Clone();
        this.dalrotroView_Sleipnir.SelectedItem.Remove();
      }
    }
    #endregion
    #region 貼り付け
    private void pasteItemItem_Click( object sender, System.EventArgs e )
    {
      // A null clipItem fails all three type tests, so pasting before any copy does nothing.
      if ( this.clipItem is SleipnirEngine || this.clipItem is SleipnirFolder || this.clipItem is SleipnirSeparator )
      {
        // Each paste inserts a fresh clone, so pasting twice gives two independent nodes.
        this.dalrotroView_Sleipnir.ContextFolder.Items.Add( (DalrotroItem)this.clipItem.Clone() );
      }
    }
    #endregion
    #region 削除
    private void deleteItemItem_Click(object sender, System.EventArgs e)
    {
      if ( this.dalrotroView_Sleipnir.SelectedItem != null ) 
      {
        this.dalrotroView_Sleipnir.SelectedItem.Remove();
      }
    }
    #endregion
    #region アイテムの編集
    /// <summary>
    /// Folders have no editor dialog, so editing a folder falls back to renaming it in place;
    /// engines open SleipnirItemEditor on the selected node.
    /// </summary>
    private void editItemItem_Click(object sender, System.EventArgs e)
    {
      if ( this.dalrotroView_Sleipnir.SelectedItem != null ) 
      {
        if( this.dalrotroView_Sleipnir.SelectedItem is DalrotroFolder ) 
        {
          ((DalrotroFolder)this.dalrotroView_Sleipnir.SelectedItem).BeginEditTitle();
        }
        else if( this.dalrotroView_Sleipnir.SelectedItem is DalrotroEngine ) 
        {
          SleipnirItemEditor itemEditor = new SleipnirItemEditor( (SleipnirEngine)this.dalrotroView_Sleipnir.SelectedItem );
          itemEditor.ShowDialog();
          itemEditor.Dispose();
        }
      }
    }
    #endregion
    #region タイトルの編集
    /// <summary>
    /// Renames in place for either folders or engines; separators are selected but left unchanged.
    /// </summary>
    private void editTitleItem_Click(object sender, System.EventArgs e)
    {
      if ( this.dalrotroView_Sleipnir.SelectedItem != null ) 
      {
        if( this.dalrotroView_Sleipnir.SelectedItem is DalrotroFolder ) 
        {
          ((DalrotroFolder)this.dalrotroView_Sleipnir.SelectedItem).BeginEditTitle();
        }
        else if( this.dalrotroView_Sleipnir.SelectedItem is DalrotroEngine ) 
        {
          ((DalrotroEngine)this.dalrotroView_Sleipnir.SelectedItem).BeginEditTitle();
        }
      }
    }

    #endregion
    #endregion

    #region ヘルプ
    #region ホームページ
    /// <summary>
    /// Hands a web address to the shell so the default handler opens it.
    /// </summary>
    private void hpItem_Click(object sender, System.EventArgs e)
    {
      Process.Start( "http://homepage.example/tools/index.htm" );
    }
    #endregion
    #region バージョン情報
    private void verItem_Click(object sender, System.EventArgs e)
    {
      About aboutForm = new About();
      // The About box is owned by the top-level control, so it stays above the editor while modal.
      aboutForm.ShowDialog( this.TopLevelControl );
      aboutForm.Dispose();
    }
    #endregion
    #endregion
    #endregion

    #region Popup
    #region アイテム
    /// <summary>
    /// Hides "edit item" for a folder, because editItemItem_Click can only rename it; the
    /// visibility is recomputed each time the menu opens.
    /// </summary>
    private void ItemItem_Popup(object sender, System.EventArgs e)
    {
      if( this.dalrotroView_Sleipnir.SelectedItem is SleipnirFolder ) 
      {
        editItemItem.Visible = false;
      } 
      else 
      {
        editItemItem.Visible = true;
      }
    }
    #endregion
    #region コンテキストメニュー
    /// <summary>
    /// Same rule as ItemItem_Popup, applied to the context menu's copy of the item.
    /// </summary>
    private void DalrotroViewMenu_Popup(object sender, System.EventArgs e)
    {
      if( this.dalrotroView_Sleipnir.SelectedItem is SleipnirFolder ) 
      {
        editItemItemL.Visible = false;
      } 
      else 
      {
        editItemItemL.Visible = true;
      }
    }
    #endregion
    #endregion

    #region イベント処理
    /// <summary>
    /// Whether to rename or open the editor is decided from SelectedItem, but the node acted on is
    /// the one at index e.Item in ContextFolder.
    /// </summary>
    private void dalrotroView_Sleipnir_ItemEdit(object sender, DalrotroViewEventArgs e)
    {
      if( this.dalrotroView_Sleipnir.SelectedItem is DalrotroFolder ) 
      {
        ((DalrotroFolder)(this.dalrotroView_Sleipnir.ContextFolder.Items[e.Item])).BeginEditTitle();
      }
      else if( this.dalrotroView_Sleipnir.SelectedItem is DalrotroEngine ) 
      {
        // The editor changes the engine in place; its dialog result is not checked here.
        SleipnirItemEditor itemEditor = new SleipnirItemEditor( (SleipnirEngine)this.dalrotroView_Sleipnir.ContextFolder.Items[e.Item] );
        itemEditor.ShowDialog();
        itemEditor.Dispose();
      }
    }

    /// <summary>
    /// When the saved ini path is missing, asks for one first. On OK, it copies the embedded loader
    /// script into a scripts folder beside the ini file. Either way, it then loads the tree.
    /// </summary>
    private void SleipnirSBarEditor_Load(object sender, System.EventArgs e)
    {
      // iniのパスが存在しなかったらオプションダイアログを呼ぶぜ
      if (!File.Exists(iniFilePath)) 
      {
        Option optionDlg = new Option( iniFilePath );
        optionDlg.ShowDialog();
        if( optionDlg.DialogResult == DialogResult.OK ) 
        {
          iniFilePath = optionDlg.IniFilePath;
          // The dialog's path is taken before Dispose, and the new path is used without checking
          // that the file exists.
          optionDlg.Dispose();

          StreamWriter sw = null;
          StreamReader sr = null;
          try
          {
            Assembly ass = Assembly.GetExecutingAssembly();
            
            FileInfo file = new FileInfo( iniFilePath );
          
            // Writes in Shift-JIS and replaces any existing script of the same name (append is
            // false); if the scripts folder is missing, the constructor throws and the copy is
            // skipped.
            sw = new StreamWriter( file.Directory.FullName + @"\scripts\検索エンジンの整理.js", false, System.Text.Encoding.GetEncoding("shift-jis") );
            // The resource name must match the embedded resource exactly; if no such resource
            // exists, strm is null and the StreamReader throws.
            Stream strm = ass.GetManifestResourceStream( "IxsaVan.Sleipnir.DalrotroLoader.js" );
            sr = new StreamReader( strm, System.Text.Encoding.GetEncoding("shift-jis") );
            sw.Write( sr.ReadToEnd() );
            sw.Flush();
          }
          catch {}
          finally 
          {
            // Both streams are closed whether or not the copy succeeded; exceptions from the copy
            // itself are dropped by the empty catch so the form still opens.
            if ( sw != null ) 
            {
              sw.Close();
            }
            if ( sr != null )
            {
              sr.Close();
            }
          }
        }
        else
        {
          // Cancelling closes the form once it is shown, without the save of the Closing handler,
          // so the list read below from the missing path is neither written nor recorded.
          optionDlg.Dispose();
          // The handler is detached before the close is queued; BeginInvoke defers Close until
          // Load has returned.
          this.Closing -= new System.ComponentModel.CancelEventHandler(this.SleipnirSBarEditor_Closing);
          this.BeginInvoke( new MethodInvoker( this.Close ) );      // 閉じる
        }
      }

      // Runs on every path through Load, including after a cancel.
      loadEngines( this.iniFilePath );
    }

    /// <summary>
    /// Every close saves, except the two paths that detach this handler first; a failed save throws
    /// out of the handler before the path is recorded.
    /// </summary>
    private void SleipnirSBarEditor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      saveEngines( iniFilePath );
      config["sleipnirSearchIniFilePath"] = iniFilePath;
    }
    #endregion

    #region その他のメソッド
    private void addItemByLpx( string lpxFilePath )
    {
      LpxLoader lpxLoader = new LpxLoader( lpxFilePath );
      SleipnirEngine newEngine = new SleipnirEngine();
      FileInfo file = new FileInfo( lpxFilePath );
      string requestCenter = @"file:///" + file.Directory.FullName.Replace(@"\","/") + @"/files/requestRelayCenter.htm";
      string lpxPath = @"file:///" + lpxFilePath.Replace(@"\","/");

      // The title comes from the file via LpxLoader; URLLast and ComboIcon are not set here.
      newEngine.Text = lpxLoader.title;
      newEngine.SubText =  requestCenter + @"?filepath=" + lpxPath + @"&&target=_self&&Stext=";
      newEngine.Encode = 0;
      newEngine.Lock = false;
      newEngine.Shortcut = 0;

      // Each engine lands in the current ContextFolder with no editor dialog shown.
      this.dalrotroView_Sleipnir.ContextFolder.Items.Add( newEngine );
    }

    /// <summary>
    /// Walks indices 0 through GetUpperBound(0); for an empty array that bound is -1, so nothing is
    /// added.
    /// </summary>
    private void addItemByLpx( string[] lpxFilePath )
    {
      for( int i = 0; i <= lpxFilePath.GetUpperBound(0); i++ )
      {
        addItemByLpx( lpxFilePath[i] );
      }
    }
    #endregion
  }
}
