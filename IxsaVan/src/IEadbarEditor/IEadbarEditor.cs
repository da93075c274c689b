/*
 * Main window of an editor for the per-user search entries kept under the browser's SearchUrl
 * registry key. Menu and context-menu handlers only check the selection and hand off to the list
 * control. That control does all loading, validation, editing and registry writing. On load the
 * window first makes sure the local machine zone lockdown feature is off for iexplore.exe, asking
 * before changing it, and then fills the list from the registry. Edits stay in the list until a
 * save item writes them back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace IxsaVan.IEadbarEditor
{
	public class IEadbarEditor : System.Windows.Forms.Form
	{
		private ListViewIEad EListIEad;
		private System.Windows.Forms.ColumnHeader CHeaderEngine;
		private System.Windows.Forms.ColumnHeader CHeaderURL;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem FileItem;
		private System.Windows.Forms.MenuItem ItemItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem addItem;
		private System.Windows.Forms.MenuItem editItem;
		private System.Windows.Forms.MenuItem deleteItem;
		private System.Windows.Forms.OpenFileDialog addItemByFileDialog;
		private System.Windows.Forms.MenuItem addByLpxItem;
		private System.Windows.Forms.MenuItem reloadItem;
		private System.Windows.Forms.MenuItem SeparatorItem1;
		private System.Windows.Forms.ContextMenu EListIEadContextMenu;
		private System.Windows.Forms.MenuItem addByFileContextItem;
		private System.Windows.Forms.MenuItem SeparatorItem3;
		private System.Windows.Forms.MenuItem addContextItem;
		private System.Windows.Forms.MenuItem editContextItem;
		private System.Windows.Forms.MenuItem deleteContextItem;
		private System.Windows.Forms.MenuItem SeparatorItem2;
		private System.Windows.Forms.MenuItem saveItem;
		private System.Windows.Forms.MenuItem saveExitItem;
		private System.Windows.Forms.MenuItem SeparatorItem4;
		private System.Windows.Forms.MenuItem HelpItem;
		private System.Windows.Forms.MenuItem hpItem;
		private System.Windows.Forms.MenuItem aboutItem;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		public IEadbarEditor()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Files picked through the dialog start in a FormFiles folder below the user's roaming
			// application-data folder.
			this.addItemByFileDialog.InitialDirectory =
				Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\IxsaVan\FormFiles";
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// デザイナサポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IEadbarEditor));
			this.EListIEad = new IxsaVan.IEadbarEditor.ListViewIEad();
			this.CHeaderEngine = new System.Windows.Forms.ColumnHeader();
			this.CHeaderURL = new System.Windows.Forms.ColumnHeader();
			this.EListIEadContextMenu = new System.Windows.Forms.ContextMenu();
			this.addByFileContextItem = new System.Windows.Forms.MenuItem();
			this.SeparatorItem3 = new System.Windows.Forms.MenuItem();
			this.addContextItem = new System.Windows.Forms.MenuItem();
			this.editContextItem = new System.Windows.Forms.MenuItem();
			this.deleteContextItem = new System.Windows.Forms.MenuItem();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.FileItem = new System.Windows.Forms.MenuItem();
			this.reloadItem = new System.Windows.Forms.MenuItem();
			this.SeparatorItem1 = new System.Windows.Forms.MenuItem();
			this.saveItem = new System.Windows.Forms.MenuItem();
			this.SeparatorItem4 = new System.Windows.Forms.MenuItem();
			this.saveExitItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.ItemItem = new System.Windows.Forms.MenuItem();
			this.addByLpxItem = new System.Windows.Forms.MenuItem();
			this.SeparatorItem2 = new System.Windows.Forms.MenuItem();
			this.addItem = new System.Windows.Forms.MenuItem();
			this.editItem = new System.Windows.Forms.MenuItem();
			this.deleteItem = new System.Windows.Forms.MenuItem();
			this.HelpItem = new System.Windows.Forms.MenuItem();
			this.hpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.addItemByFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// EListIEad
			// 
			this.EListIEad.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.EListIEad.BackColor = System.Drawing.SystemColors.Window;
			this.EListIEad.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.CHeaderEngine,
																						 this.CHeaderURL});
			this.EListIEad.ContextMenu = this.EListIEadContextMenu;
			this.EListIEad.FullRowSelect = true;
			this.EListIEad.HideSelection = false;
			this.EListIEad.Location = new System.Drawing.Point(0, 0);
			this.EListIEad.MultiSelect = false;
			this.EListIEad.Name = "EListIEad";
			this.EListIEad.Size = new System.Drawing.Size(480, 268);
			this.EListIEad.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.EListIEad.TabIndex = 0;
			this.EListIEad.View = System.Windows.Forms.View.Details;
			this.EListIEad.DoubleClick += new System.EventHandler(this.editItemClick);
			// 
			// CHeaderEngine
			// 
			this.CHeaderEngine.Text = "エンジン";
			this.CHeaderEngine.Width = 124;
			// 
			// CHeaderURL
			// 
			this.CHeaderURL.Text = "URL";
			this.CHeaderURL.Width = 328;
			// 
			// EListIEadContextMenu
			// 
			this.EListIEadContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.addByFileContextItem,
																								  this.SeparatorItem3,
																								  this.addContextItem,
																								  this.editContextItem,
																								  this.deleteContextItem});
			// 
			// addByFileContextItem
			// 
			this.addByFileContextItem.Index = 0;
			this.addByFileContextItem.Text = "ファイルから追加";
			this.addByFileContextItem.Click += new System.EventHandler(this.addItemByFileClick);
			// 
			// SeparatorItem3
			// 
			this.SeparatorItem3.Index = 1;
			this.SeparatorItem3.Text = "-";
			// 
			// addContextItem
			// 
			this.addContextItem.Index = 2;
			this.addContextItem.Text = "追加";
			this.addContextItem.Click += new System.EventHandler(this.addItemClick);
			// 
			// editContextItem
			// 
			this.editContextItem.Index = 3;
			this.editContextItem.Text = "編集";
			this.editContextItem.Click += new System.EventHandler(this.editItemClick);
			// 
			// deleteContextItem
			// 
			this.deleteContextItem.Index = 4;
			this.deleteContextItem.Text = "削除";
			this.deleteContextItem.Click += new System.EventHandler(this.deleteItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.FileItem,
																					  this.ItemItem,
																					  this.HelpItem});
			// 
			// FileItem
			// 
			this.FileItem.Index = 0;
			this.FileItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.reloadItem,
																					  this.SeparatorItem1,
																					  this.saveItem,
																					  this.SeparatorItem4,
																					  this.saveExitItem,
																					  this.exitItem});
			this.FileItem.Text = "ファイル(&F)";
			// 
			// reloadItem
			// 
			this.reloadItem.Index = 0;
			this.reloadItem.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.reloadItem.Text = "再読み込み（&R）";
			this.reloadItem.Click += new System.EventHandler(this.reloadItemClick);
			// 
			// SeparatorItem1
			// 
			this.SeparatorItem1.Index = 1;
			this.SeparatorItem1.Text = "-";
			// 
			// saveItem
			// 
			this.saveItem.Index = 2;
			this.saveItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.saveItem.Text = "レジストリに反映(&S)";
			this.saveItem.Click += new System.EventHandler(this.saveItemClick);
			// 
			// SeparatorItem4
			// 
			this.SeparatorItem4.Index = 3;
			this.SeparatorItem4.Text = "-";
			// 
			// saveExitItem
			// 
			this.saveExitItem.Index = 4;
			this.saveExitItem.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			this.saveExitItem.Text = "反映して終了(&E)";
			this.saveExitItem.Click += new System.EventHandler(this.saveExitItemClick);
			// 
			// exitItem
			// 
			this.exitItem.Index = 5;
			this.exitItem.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.exitItem.Text = "終了(&X)";
			this.exitItem.Click += new System.EventHandler(this.exitItemClick);
			// 
			// ItemItem
			// 
			this.ItemItem.Index = 1;
			this.ItemItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.addByLpxItem,
																					  this.SeparatorItem2,
																					  this.addItem,
																					  this.editItem,
																					  this.deleteItem});
			this.ItemItem.Text = "アイテム(&I)";
			// 
			// addByLpxItem
			// 
			this.addByLpxItem.Index = 0;
			this.addByLpxItem.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.addByLpxItem.Text = "ファイルから追加(&L)";
			this.addByLpxItem.Click += new System.EventHandler(this.addItemByFileClick);
			// 
			// SeparatorItem2
			// 
			this.SeparatorItem2.Index = 1;
			this.SeparatorItem2.Text = "-";
			// 
			// addItem
			// 
			this.addItem.Index = 2;
			this.addItem.Shortcut = System.Windows.Forms.Shortcut.Ins;
			this.addItem.Text = "追加(&N)";
			this.addItem.Click += new System.EventHandler(this.addItemClick);
			// 
			// editItem
			// 
			this.editItem.Index = 3;
			this.editItem.Text = "編集(E)";
			this.editItem.Click += new System.EventHandler(this.editItemClick);
			// 
			// deleteItem
			// 
			this.deleteItem.Index = 4;
			this.deleteItem.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.deleteItem.Text = "削除(D)";
			this.deleteItem.Click += new System.EventHandler(this.deleteItemClick);
			// 
			// HelpItem
			// 
			this.HelpItem.Index = 2;
			this.HelpItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.hpItem,
																					  this.aboutItem});
			this.HelpItem.Text = "ヘルプ(&H)";
			// 
			// hpItem
			// 
			this.hpItem.Index = 0;
			this.hpItem.Text = "作者のホームページへ(&L)";
			this.hpItem.Click += new System.EventHandler(this.hpItemClick);
			// 
			// aboutItem
			// 
			this.aboutItem.Index = 1;
			this.aboutItem.Text = "バージョン情報(&A)";
			this.aboutItem.Click += new System.EventHandler(this.verItemClick);
			// 
			// addItemByFileDialog
			// 
			this.addItemByFileDialog.DefaultExt = "lpx";
			this.addItemByFileDialog.Filter = "検索エンジン定義ファイル(*.lpx)|*.lpx";
			this.addItemByFileDialog.Multiselect = true;
			this.addItemByFileDialog.Title = "ファイルから検索エンジンを追加";
			// 
			// IEadbarEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(480, 268);
			this.Controls.Add(this.EListIEad);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "IEadbarEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "IEアドレスバー検索の設定 -Dalrotro検索- (α版)";
			this.Load += new System.EventHandler(this.IEadbarEditor_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region 追加・編集・削除
		[STAThread]
		private void addItemClick(object sender, System.EventArgs e)
		{
			EListIEad.addEngine();
		}
		private void addItemByFileClick(object sender, System.EventArgs e)
		{
			DialogResult myResult = this.addItemByFileDialog.ShowDialog();
			if (myResult == DialogResult.OK) {
				EListIEad.addEngine(this.addItemByFileDialog.FileNames);
			}
		}
		private void editItemClick(object sender, System.EventArgs e)
		{
			// The list allows at most one selection, so index 0 is the selected entry, and with
			// nothing selected the edit is skipped. The true flag lets the entry keep its own
			// title; double-clicking the list also lands here.
			if (EListIEad.SelectedIndices.Count > 0) {
				EListIEad.editEngine(EListIEad.SelectedIndices[0],true);
			}
		}
		private void deleteItemClick(object sender, System.EventArgs e)
		{
			if (EListIEad.SelectedIndices.Count > 0) {
				EListIEad.deleteEngine(EListIEad.SelectedIndices[0]);
			}
		}
		#endregion

		#region ファイル
		private void reloadItemClick(object sender, System.EventArgs e)
		{
			// Clearing first drops unsaved changes, and it keeps reloaded titles from being
			// refused as duplicates of the ones already shown.
			EListIEad.Items.Clear();
			EListIEad.addEnginesByReg();
		}
		private void saveItemClick(object sender, System.EventArgs e)
		{
			// writeReg replaces the whole key, so entries deleted from the list also vanish from
			// the registry.
			EListIEad.writeReg();
		}
		private void exitItemClick(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void saveExitItemClick(object sender, System.EventArgs e)
		{
			EListIEad.writeReg();
			this.Close();
		}
		#endregion

		#region ヘルプ
		private void hpItemClick(object sender, System.EventArgs e)
		{
			Process.Start("http://www.toolauthor.example/Tools/index.htm");
		}
		private void verItemClick(object sender, System.EventArgs e)
		{
			About window = new About();
			window.ShowDialog(this.TopLevelControl);
			window.Dispose();
		}
		#endregion

		private void IEadbarEditor_Load(object sender, System.EventArgs e)
		{
			// CreateSubKey opens the key for writing and creates it if absent, so the SetValue
			// below works on a first run.
			RegistryKey subKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_LOCALMACHINE_LOCKDOWN");

			// A missing value, or any value other than the integer 0, counts as lockdown still on.
			// A string "0" does not equal the boxed integer 0, so it would also prompt.
			if ((subKey.GetValue("iexplore.exe") == null) || (subKey.GetValue("iexplore.exe").Equals(0) == false)) {
				
				DialogResult myResult = MessageBox.Show("この機能を有効にするにはスクリプトのローカルマシンゾーン ロックダウンを解除する必要があります。\n解除しますか？",this.Text , MessageBoxButtons.YesNo , MessageBoxIcon.Warning);
				// Declining closes the editor once it is shown, because the entries need the lockdown
				// lifted.
				if (myResult != DialogResult.Yes){
					subKey.Close();
					this.BeginInvoke(new MethodInvoker(this.Close));
					return;
				}
				// Writing an int stores a DWORD 0, which the check above accepts on later starts.
				subKey.SetValue("iexplore.exe",0);
			}
			subKey.Close();
			// The list is filled once the list has its handle, so only the last entry added stays selected.
			EListIEad.addEnginesByReg();
		}
	}
}
