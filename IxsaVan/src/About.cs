using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxsaVan
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About : Form
	{
        private Label titleLabel;
        private Label versionLabel;
        private Label revisionLabel;
        private PictureBox iconImg;
        private LinkLabel HPLabel;
        private LinkLabel MailLabel;
        private Label copyrightLabel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public About()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

            System.Reflection.AssemblyTitleAttribute titleInfo =
                (System.Reflection.AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(
                System.Reflection.Assembly.GetExecutingAssembly(),
                typeof(System.Reflection.AssemblyTitleAttribute));
            this.titleLabel.Text = titleInfo.Title;  
            System.Reflection.AssemblyCopyrightAttribute copyrightInfo =
                (System.Reflection.AssemblyCopyrightAttribute)System.Attribute.GetCustomAttribute(
                System.Reflection.Assembly.GetExecutingAssembly(),
                typeof(System.Reflection.AssemblyCopyrightAttribute));
            this.copyrightLabel.Text = copyrightInfo.Copyright;
            System.Reflection.Assembly myAssem = System.Reflection.Assembly.GetExecutingAssembly();
            this.versionLabel.Text = "version:"
                + myAssem.GetName().Version.Major + "." + myAssem.GetName().Version.Minor;
            this.revisionLabel.Text = "revision:" + myAssem.GetName().Version.Revision;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose, when disposing is
			// true, and not on the finalizer path.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(About));
            this.titleLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.revisionLabel = new System.Windows.Forms.Label();
            this.iconImg = new System.Windows.Forms.PictureBox();
            this.HPLabel = new System.Windows.Forms.LinkLabel();
            this.MailLabel = new System.Windows.Forms.LinkLabel();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleLabel.Location = new System.Drawing.Point(80, 24);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(120, 24);
            this.titleLabel.TabIndex = 0;
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(216, 16);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(88, 16);
            this.versionLabel.TabIndex = 1;
            this.versionLabel.Text = "version：";
            // 
            // revisionLabel
            // 
            this.revisionLabel.Location = new System.Drawing.Point(216, 32);
            this.revisionLabel.Name = "revisionLabel";
            this.revisionLabel.Size = new System.Drawing.Size(96, 16);
            this.revisionLabel.TabIndex = 4;
            this.revisionLabel.Text = "revision:";
            // 
            // iconImg
            // 
            this.iconImg.Image = ((System.Drawing.Image)(resources.GetObject("iconImg.Image")));
            this.iconImg.Location = new System.Drawing.Point(8, 24);
            this.iconImg.Name = "iconImg";
            this.iconImg.Size = new System.Drawing.Size(48, 48);
            this.iconImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.iconImg.TabIndex = 5;
            this.iconImg.TabStop = false;
            // 
            // HPLabel
            // 
            this.HPLabel.Location = new System.Drawing.Point(64, 80);
            this.HPLabel.Name = "HPLabel";
            this.HPLabel.Size = new System.Drawing.Size(272, 16);
            this.HPLabel.TabIndex = 6;
            this.HPLabel.TabStop = true;
            this.HPLabel.Text = "http://www.tools.example/Tools/Dalrotro.htm";
            this.HPLabel.Click += new System.EventHandler(this.HPLabelClick);
            // 
            // MailLabel
            // 
            this.MailLabel.Location = new System.Drawing.Point(64, 96);
            this.MailLabel.Name = "MailLabel";
            this.MailLabel.Size = new System.Drawing.Size(128, 16);
            this.MailLabel.TabIndex = 7;
            this.MailLabel.TabStop = true;
            this.MailLabel.Text = "author@mail.example";
            this.MailLabel.Click += new System.EventHandler(this.MailLabelClick);
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.Location = new System.Drawing.Point(80, 56);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(240, 16);
            this.copyrightLabel.TabIndex = 8;
            // 
            // About
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(330, 126);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.MailLabel);
            this.Controls.Add(this.HPLabel);
            this.Controls.Add(this.iconImg);
            this.Controls.Add(this.revisionLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "バージョン情報";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Process.Start with a URL opens it through the shell's default handler for that scheme.
        /// The same address is also the label text, so the two must be changed together.
        /// </summary>
        private void HPLabelClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(
                "http://www.tools.example/Tools/Dalrotro.htm");
        }

        /// <summary>
        /// The mailto: scheme makes the shell open the default mail client with this address filled
        /// in.
        /// </summary>
        private void MailLabelClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(
                "mailto:author@mail.example");
        }

	}
}
