/*
 * A settings dialog for choosing the path of a list file. The path lives in both the label and the
 * file dialog's FileName. The IniFilePath getter copies FileName into the label and returns it,
 * and the setter writes both. PathChanged becomes true only when the browse dialog ends with OK.
 * Closing with OK while the path is empty is refused.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace IxsaVan.IERCS
{
	/// <summary>
	/// IERCSOption の概要の説明です。
	/// </summary>

	#region IERCSOption
	public class Option : System.Windows.Forms.Form
	{
		#region 変数
		#region button_OK
		private System.Windows.Forms.Button button_OK;
		#endregion
		#region button_cansel
		private System.Windows.Forms.Button button_cansel;
		#endregion
		#region label_filePath
		private System.Windows.Forms.Label label_filePath;
		#endregion
		#region label_list
		private System.Windows.Forms.Label label_list;
		#endregion
		#region button_fileRef
		private System.Windows.Forms.Button button_fileRef;
		#endregion
		#region selectIniFileDialog
		private System.Windows.Forms.OpenFileDialog selectIniFileDialog;
		#endregion
		#region label1
		private System.Windows.Forms.Label label1;
		#endregion
		#region errorProvider
		private System.Windows.Forms.ErrorProvider errorProvider;
		#endregion

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only the browse handler sets this to true; the public setter lets a caller reset it.
		/// </summary>
		private bool pathChanged = false;

		#endregion

		#region コンストラクタ
		/// <summary>
		/// IERCSOptionのインスタンスを作成
		/// </summary>
		public Option(string iniFilePath)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			IniFilePath = iniFilePath;
		} 
		#endregion

		#region プロパティ

		#region iniFilePath
		public string IniFilePath
		{
			get
			{
				// The getter changes state as well: it overwrites the label with the dialog's
				// current FileName.
				label_filePath.Text = selectIniFileDialog.FileName;
				return label_filePath.Text;
			}
			set
			{
				label_filePath.Text = value;
				selectIniFileDialog.FileName = label_filePath.Text;
			}
		} 
		#endregion

		#region pathChanged
		public bool PathChanged
		{
			get
			{
				return this.pathChanged;
			}
			set
			{
				this.pathChanged = value;
			}
		}
		#endregion

		#endregion

		#region 非公開メソッド
		#region Dispose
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
		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないようにしてください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Option));
			this.button_OK = new System.Windows.Forms.Button();
			this.button_cansel = new System.Windows.Forms.Button();
			this.label_filePath = new System.Windows.Forms.Label();
			this.label_list = new System.Windows.Forms.Label();
			this.button_fileRef = new System.Windows.Forms.Button();
			this.selectIniFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(80, 88);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(96, 22);
			this.button_OK.TabIndex = 0;
			this.button_OK.Text = "OK";
			// 
			// button_cansel
			// 
			this.button_cansel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_cansel.Location = new System.Drawing.Point(184, 88);
			this.button_cansel.Name = "button_cansel";
			this.button_cansel.Size = new System.Drawing.Size(96, 22);
			this.button_cansel.TabIndex = 1;
			this.button_cansel.Text = "キャンセル";
			// 
			// label_filePath
			// 
			this.label_filePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_filePath.Location = new System.Drawing.Point(80, 48);
			this.label_filePath.Name = "label_filePath";
			this.label_filePath.Size = new System.Drawing.Size(304, 24);
			this.label_filePath.TabIndex = 2;
			// 
			// label_list
			// 
			this.label_list.Location = new System.Drawing.Point(8, 52);
			this.label_list.Name = "label_list";
			this.label_list.Size = new System.Drawing.Size(72, 16);
			this.label_list.TabIndex = 3;
			this.label_list.Text = "リストファイル：";
			// 
			// button_fileRef
			// 
			this.button_fileRef.Location = new System.Drawing.Point(288, 88);
			this.button_fileRef.Name = "button_fileRef";
			this.button_fileRef.Size = new System.Drawing.Size(96, 22);
			this.button_fileRef.TabIndex = 4;
			this.button_fileRef.Text = "参照(&R)...";
			this.button_fileRef.Click += new System.EventHandler(this.button_fileRefClick);
			// 
			// selectIniFileDialog
			// 
			this.selectIniFileDialog.Filter = "Search.ini|Search.ini";
			this.selectIniFileDialog.Title = "Search.iniの選択";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "検索エンジンのリストのファイルを指定してください。";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// Option
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button_cansel;
			this.ClientSize = new System.Drawing.Size(400, 126);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_fileRef);
			this.Controls.Add(this.label_list);
			this.Controls.Add(this.label_filePath);
			this.Controls.Add(this.button_cansel);
			this.Controls.Add(this.button_OK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Option";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "設定";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OptionClosing);
			this.ResumeLayout(false);

		} 
		#endregion
		#endregion

		#region Callback

		#region 参照ボタンクリック時
		/// <summary>
		/// 参照ボタンがクリックされた時に呼び出される
		/// </summary>
		/// <param name="sender">EventHandlerに従う</param>
		/// <param name="e">EventHandlerに従う</param>
		private void button_fileRefClick(object sender, System.EventArgs e)
		{
			// After a cancel, FileName keeps its previous value and the path is not flagged as
			// changed.
			DialogResult result = selectIniFileDialog.ShowDialog();
			// Reading IniFilePath copies the dialog's FileName into the label, so the label shows
			// the chosen file.
			this.label_filePath.Text = this.IniFilePath;
			if ( result == DialogResult.OK )
				PathChanged = true;
		}
		#endregion

		#region オプションクローズ
		/// <summary>
		/// フォームがクローズされた時に呼び出される
		/// </summary>
		/// <param name="sender">EventHandlerに従う</param>
		/// <param name="e">EventHandlerに従う</param>
		private void OptionClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The path is read through IniFilePath, which takes it from the dialog's FileName.
			// Closing by Cancel skips this check.
			if ( DialogResult == DialogResult.OK &&
				this.IniFilePath == "" )
			{
				errorProvider.SetError(label_filePath,@".iniファイルを設定してください。");
				// Cancelling the close keeps the dialog open until a path is set or the user
				// cancels.
				e.Cancel = true;
			}
		}

		#endregion
		#endregion
	} 
	#endregion
}
