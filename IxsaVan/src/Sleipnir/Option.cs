/*
 * Dialog for choosing the search-engine list INI file. The constructor seeds both the path label
 * and the open-file dialog. The browse button sets PathChanged when a file is picked, and closing
 * with OK is refused while the path is empty. Callers read IniFilePath and PathChanged after the
 * dialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxsaVan.Sleipnir{
	/// <summary>
	/// Option の概要の説明です。
	/// </summary>
	public class Option : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_cansel;
		private System.Windows.Forms.Label label_filePath;
		private System.Windows.Forms.Label label_list;
		private System.Windows.Forms.Button button_fileRef;
		private System.Windows.Forms.OpenFileDialog selectIniFileDialog;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ErrorProvider errorProvider;
	
		private bool pathChanged = false;

		public Option(string iniFilePath)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			IniFilePath = iniFilePath;		}

		/// <summary>
		/// 使用されているリソースを破棄する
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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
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
			this.label1.Size = new System.Drawing.Size(328, 16);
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
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "設定";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OptionClosing);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// .iniファイルのパス
		/// </summary>
		public string IniFilePath{
			// Reading the path first copies the dialog's FileName into the label, so the dialog,
			// not the label, holds the current value.
			get{
				label_filePath.Text = selectIniFileDialog.FileName;
				return label_filePath.Text;
			}
			set{
				label_filePath.Text = value;
				selectIniFileDialog.FileName = label_filePath.Text;
			}
		}
		
		/// <summary>
		/// Only the browse handler in this form sets this, and nothing here clears it, so callers
		/// reset it if they reuse the form.
		/// </summary>
		public bool PathChanged{
			get{
				return pathChanged;
			}
			set{
				pathChanged = value;
			}
		}
		
		private void button_fileRefClick(object sender, System.EventArgs e){
			DialogResult result = selectIniFileDialog.ShowDialog();
			// If the dialog is cancelled, its FileName keeps the previous path and PathChanged is
			// left as it was.
			label_filePath.Text = IniFilePath;
			if(result == DialogResult.OK)
				PathChanged = true;
		}
		
		private void OptionClosing(object sender, System.ComponentModel.CancelEventArgs e){
			
			if(this.DialogResult == DialogResult.OK){
				
				// An empty path blocks the close and puts an error mark on the label. Cancel still
				// closes because this check runs only for OK.
				if(IniFilePath == ""){
					errorProvider.SetError(label_filePath, ".iniファイルを設定してください。");
					e.Cancel = true;
				}
			}
		}
	}
}
