/*
 * Modal dialog that edits one list entry's title and URL, and keeps itself open on OK until the
 * values pass validation. The constructor copies the entry's values into the text boxes. On OK,
 * the closing handler builds a throwaway item from the boxes and checks it against the title list
 * it was given. Only then does it write the values back, so the entry stays untouched on Cancel or
 * on a failed check.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxsaVan.IEadbarEditor
{
	public class EditEngineIEad : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelURL;
		private System.Windows.Forms.TextBox textBoxTitle;
		private System.Windows.Forms.TextBox textBoxURL;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCansel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ErrorProvider errorProvider;
		/// <summary>
		/// When true, the entry's current title is exempt from the duplicate check, so an existing
		/// entry can be saved under its own name.
		/// </summary>
		bool checkDefTitle = true;
		string[] itemsTitles = null;
		ListViewItemIEad targetItem = null;
		public EditEngineIEad(ListViewItemIEad initTargetItem,string[] initItemsTitles,bool initCheckDefTitle)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.targetItem = initTargetItem;
			this.checkDefTitle = initCheckDefTitle;
			this.itemsTitles = initItemsTitles;

			// InitializeComponent must run first, since these properties write straight into the
			// text boxes it creates.
			this.title =targetItem.Title;
			this.URL =targetItem.URL;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditEngineIEad));
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelURL = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.textBoxURL = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCansel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(8, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(56, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "タイトル：";
            // 
            // labelURL
            // 
            this.labelURL.Location = new System.Drawing.Point(8, 56);
            this.labelURL.Name = "labelURL";
            this.labelURL.Size = new System.Drawing.Size(56, 16);
            this.labelURL.TabIndex = 1;
            this.labelURL.Text = "URL：";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(72, 16);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(184, 19);
            this.textBoxTitle.TabIndex = 2;
            this.textBoxTitle.Text = "";
            // 
            // textBoxURL
            // 
            this.textBoxURL.Location = new System.Drawing.Point(72, 56);
            this.textBoxURL.Name = "textBoxURL";
            this.textBoxURL.Size = new System.Drawing.Size(280, 19);
            this.textBoxURL.TabIndex = 3;
            this.textBoxURL.Text = "";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(152, 88);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(88, 22);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            // 
            // buttonCansel
            // 
            this.buttonCansel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCansel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCansel.Location = new System.Drawing.Point(256, 88);
            this.buttonCansel.Name = "buttonCansel";
            this.buttonCansel.Size = new System.Drawing.Size(96, 22);
            this.buttonCansel.TabIndex = 5;
            this.buttonCansel.Text = "キャンセル";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // EditEngineIEad
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.buttonCansel;
            this.ClientSize = new System.Drawing.Size(368, 120);
            this.Controls.Add(this.buttonCansel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxURL);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.labelURL);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditEngineIEad";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "エンジンの編集";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.formClosing);
            this.ResumeLayout(false);

		}
		#endregion

		private void formClosing(object sender , System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK ) {
				this.errorProvider.Clear();
				
				// Setting the values through a fresh item trims them, so " abc " is checked as
				// "abc", and the real entry stays unchanged if the check fails.
				ListViewItemIEad input = new ListViewItemIEad();
				input.Title = this.title;
				input.URL = this.URL;

				string defTitle = this.targetItem.Title;

				IEadItemValid itemValid;
				if (checkDefTitle) {
					itemValid = input.IEadItemValidator(itemsTitles,defTitle);
				}else{
					itemValid = input.IEadItemValidator(itemsTitles,"");
				}
				switch (itemValid) {
					case IEadItemValid.titleEmpty :
						this.errorProvider.SetError(this.textBoxTitle,"エンジンの名前を設定して下さい。");
						// Cancelling the close keeps the dialog open with the error icon beside
						// the box, and the caller's ShowDialog has not returned yet.
						e.Cancel = true;
						return;
					case IEadItemValid.titleHaveSpace :
						this.errorProvider.SetError(this.textBoxTitle,"エンジンの名前に空白文字が含まれています。");
						e.Cancel = true;
						return;
					case IEadItemValid.URLEmpty :
						this.errorProvider.SetError(this.textBoxURL,"エンジンのURLを設定して下さい。");
						e.Cancel = true;
						return;
					case IEadItemValid.titleOverlap :
						this.errorProvider.SetError(this.textBoxTitle,"この名前はすでに使用されています。");
						e.Cancel = true;
						return;
					default :
						this.targetItem.Title = this.title;
						this.targetItem.URL = this.URL;
						e.Cancel = false;
						break;
				}
			}
		}

		public string title
		{
			get
			{
				return this.textBoxTitle.Text;
			}
			set
			{
				this.textBoxTitle.Text = value;
			}
		}

		public string URL
		{
			get
			{
				return this.textBoxURL.Text;
			}
			set
			{
				this.textBoxURL.Text = value;
			}
		}
	}
}
