/*
 * Shows a start dialog whose three links each record a chosen editor in selectedFunction and then
 * close it. Main shows this dialog modally, reads the choice afterwards and runs the matching
 * editor as the application's main form. Before that, it launches SetupHelper.exe when engines.xml
 * sits beside the assembly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxsaVan {
	/// <summary>
	/// Start の概要の説明です。
	/// </summary>
	public class Start : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel_select;
		private System.Windows.Forms.Label label_startMessage;
		private System.Windows.Forms.Label label_header;
		private System.Windows.Forms.PictureBox pictureBox_img;
		private System.Windows.Forms.LinkLabel linkLabel_menu1;
		private System.Windows.Forms.LinkLabel linkLabel_menu2;
		private System.Windows.Forms.Button button_cansel;
		private System.Windows.Forms.LinkLabel linkLabel_menu3;
		/// <summary>
		/// Starts as None. Only the three link handlers change it, so closing by the cancel button
		/// or the title bar leaves None and Main runs no editor.
		/// </summary>
		public IxsaVan.selectedFunction selectedFunction = IxsaVan.selectedFunction.None;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Start()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Start));
			this.panel_select = new System.Windows.Forms.Panel();
			this.linkLabel_menu3 = new System.Windows.Forms.LinkLabel();
			this.linkLabel_menu2 = new System.Windows.Forms.LinkLabel();
			this.linkLabel_menu1 = new System.Windows.Forms.LinkLabel();
			this.label_startMessage = new System.Windows.Forms.Label();
			this.label_header = new System.Windows.Forms.Label();
			this.pictureBox_img = new System.Windows.Forms.PictureBox();
			this.button_cansel = new System.Windows.Forms.Button();
			this.panel_select.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_select
			// 
			this.panel_select.AutoScroll = true;
			this.panel_select.AutoScrollMinSize = new System.Drawing.Size(0, 97);
			this.panel_select.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel_select.Controls.Add(this.linkLabel_menu3);
			this.panel_select.Controls.Add(this.linkLabel_menu2);
			this.panel_select.Controls.Add(this.linkLabel_menu1);
			this.panel_select.Location = new System.Drawing.Point(32, 80);
			this.panel_select.Name = "panel_select";
			this.panel_select.Size = new System.Drawing.Size(296, 96);
			this.panel_select.TabIndex = 1;
			// 
			// linkLabel_menu3
			// 
			this.linkLabel_menu3.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.linkLabel_menu3.Image = ((System.Drawing.Image)(resources.GetObject("linkLabel_menu3.Image")));
			this.linkLabel_menu3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel_menu3.Location = new System.Drawing.Point(8, 64);
			this.linkLabel_menu3.Name = "linkLabel_menu3";
			this.linkLabel_menu3.Size = new System.Drawing.Size(240, 24);
			this.linkLabel_menu3.TabIndex = 2;
			this.linkLabel_menu3.TabStop = true;
			this.linkLabel_menu3.Text = "IE右クリックメニュー検索の編集(&R)";
			this.linkLabel_menu3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.linkLabel_menu3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_menu3_LinkClicked);
			// 
			// linkLabel_menu2
			// 
			this.linkLabel_menu2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.linkLabel_menu2.Image = ((System.Drawing.Image)(resources.GetObject("linkLabel_menu2.Image")));
			this.linkLabel_menu2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel_menu2.Location = new System.Drawing.Point(7, 36);
			this.linkLabel_menu2.Name = "linkLabel_menu2";
			this.linkLabel_menu2.Size = new System.Drawing.Size(265, 24);
			this.linkLabel_menu2.TabIndex = 1;
			this.linkLabel_menu2.TabStop = true;
			this.linkLabel_menu2.Text = "IEアドレスバーの検索エンジンリスト(&A)";
			this.linkLabel_menu2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.linkLabel_menu2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_menu2_LinkClicked);
			// 
			// linkLabel_menu1
			// 
			this.linkLabel_menu1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.linkLabel_menu1.Image = ((System.Drawing.Image)(resources.GetObject("linkLabel_menu1.Image")));
			this.linkLabel_menu1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel_menu1.Location = new System.Drawing.Point(8, 8);
			this.linkLabel_menu1.Name = "linkLabel_menu1";
			this.linkLabel_menu1.Size = new System.Drawing.Size(264, 24);
			this.linkLabel_menu1.TabIndex = 0;
			this.linkLabel_menu1.TabStop = true;
			this.linkLabel_menu1.Text = "Sleipnirの検索エンジンリストの編集(&S)";
			this.linkLabel_menu1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.linkLabel_menu1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_menu1_LinkClicked);
			// 
			// label_startMessage
			// 
			this.label_startMessage.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label_startMessage.Location = new System.Drawing.Point(40, 62);
			this.label_startMessage.Name = "label_startMessage";
			this.label_startMessage.Size = new System.Drawing.Size(192, 24);
			this.label_startMessage.TabIndex = 2;
			this.label_startMessage.Text = "開始する作業を選択してください：";
			// 
			// label_header
			// 
			this.label_header.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label_header.Location = new System.Drawing.Point(8, 16);
			this.label_header.Name = "label_header";
			this.label_header.Size = new System.Drawing.Size(240, 32);
			this.label_header.TabIndex = 4;
			this.label_header.Text = "このツールでは検索エンジンのリストの編集、作成をサポートします。";
			// 
			// pictureBox_img
			// 
			this.pictureBox_img.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_img.Image")));
			this.pictureBox_img.Location = new System.Drawing.Point(280, 16);
			this.pictureBox_img.Name = "pictureBox_img";
			this.pictureBox_img.Size = new System.Drawing.Size(48, 48);
			this.pictureBox_img.TabIndex = 5;
			this.pictureBox_img.TabStop = false;
			// 
			// button_cansel
			// 
			this.button_cansel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_cansel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_cansel.Location = new System.Drawing.Point(208, 192);
			this.button_cansel.Name = "button_cansel";
			this.button_cansel.Size = new System.Drawing.Size(104, 22);
			this.button_cansel.TabIndex = 6;
			this.button_cansel.Text = "キャンセル(&C)";
			// 
			// Start
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.button_cansel;
			this.ClientSize = new System.Drawing.Size(338, 224);
			this.Controls.Add(this.button_cansel);
			this.Controls.Add(this.pictureBox_img);
			this.Controls.Add(this.label_header);
			this.Controls.Add(this.panel_select);
			this.Controls.Add(this.label_startMessage);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Start";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Dalrotro検索 - 作業の開始";
			this.panel_select.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			System.Reflection.Assembly myAssm = System.Reflection.Assembly.GetExecutingAssembly();
			// Directory of the running assembly with a trailing backslash, so file names can be
			// appended directly.
			string path = System.IO.Path.GetDirectoryName(myAssm.Location) + "\\";
			if(System.IO.File.Exists(path+"engines.xml"))
			{
				// Process.Start returns without waiting, so the helper runs alongside the start
				// dialog.
				System.Diagnostics.Process.Start(path+"SetupHelper.exe");
			}
			IxsaVan.Start start = new Start();
			// Blocks until a link handler or the cancel button closes the form. selectedFunction
			// is a plain field, so it can still be read after Dispose.
			start.ShowDialog();
			start.Dispose();
			// None matches no case, so Main simply returns and the application ends without
			// opening an editor.
			switch( start.selectedFunction )
			{
				case IxsaVan.selectedFunction.Sleipnir :
					Application.Run( new IxsaVan.Sleipnir.SleipnirSBarEditor() );
					break;
				case IxsaVan.selectedFunction.IEadBar :
					Application.Run( new IxsaVan.IEadbarEditor.IEadbarEditor() );
					break;
				case IxsaVan.selectedFunction.IERClickSearch :
					Application.Run( new IxsaVan.IERCS.IERCSEditor() );
					break;
			}
		}

		private void linkLabel_menu1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Set before Close so the value is in place when ShowDialog returns in Main.
			this.selectedFunction = IxsaVan.selectedFunction.Sleipnir;
			this.Close();
		}

		private void linkLabel_menu2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.selectedFunction = IxsaVan.selectedFunction.IEadBar;
			this.Close();
		}

		private void linkLabel_menu3_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.selectedFunction = IxsaVan.selectedFunction.IERClickSearch;
			this.Close();
		}
	}
}
