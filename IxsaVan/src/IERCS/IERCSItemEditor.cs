/*
 * A dialog that edits an engine's title and definition-file path. The constructor copies the
 * target's values into the two text boxes. Closing with OK checks the input on a throwaway engine.
 * Only a valid result is written back to the target. Otherwise the close is cancelled and the
 * error is marked on the field it concerns. The browse button fills both fields from a chosen
 * file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxsaVan.IERCS
{
	/// <summary>
	/// IERCSItemEditor の概要の説明です。
	/// </summary>
	public class IERCSItemEditor : System.Windows.Forms.Form
	{
		#region 変数

		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxTitle;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCansel;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.TextBox textBoxURLFirst;
		private System.Windows.Forms.Label labelURLFirst;
		private System.Windows.Forms.Button button_fileRef;
		private System.Windows.Forms.OpenFileDialog selectLpxFileDialog;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This placeholder is replaced by the target engine in the constructor.
		/// </summary>
		private IERCSEngine targetItemData = new IERCSEngine();

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 修正対象のDalrotroItemDataを指定してIERCSItemEditorのインスタンスを初期化する
		/// </summary>
		/// <param name="initTargetItemData">修正対象のDalrotroItemData</param>
		public IERCSItemEditor(IERCSEngine initTargetItemData)
		{
			InitializeComponent();
			// InitializeComponent must run first because it creates the file dialog and the text
			// boxes used below.
			targetItemData = initTargetItemData;
			selectLpxFileDialog.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + @"\IxsaVan\FormFiles" ;
			// 初期化
			text = targetItemData.Text;
			subtext = targetItemData.SubText;
		} 
		#endregion

		#region プロパティ
		#region text
		private string text
		{
			get
			{
				return textBoxTitle.Text;
			}
			set
			{
				textBoxTitle.Text = value;
			}
		}
		#endregion 

		#region subtext
		private string subtext
		{
			get
			{
				return textBoxURLFirst.Text;
			}
			set
			{
				textBoxURLFirst.Text = value;
			}
		} 
		#endregion 
		#endregion

		#region 公開メソッド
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

		#region InitializeComponent
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないようにしてください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IERCSItemEditor));
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCansel = new System.Windows.Forms.Button();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.textBoxURLFirst = new System.Windows.Forms.TextBox();
			this.labelURLFirst = new System.Windows.Forms.Label();
			this.button_fileRef = new System.Windows.Forms.Button();
			this.selectLpxFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(8, 20);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(56, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "タイトル：";
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.Location = new System.Drawing.Point(80, 16);
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.Size = new System.Drawing.Size(216, 19);
			this.textBoxTitle.TabIndex = 1;
			this.textBoxTitle.Text = "";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(88, 88);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 22);
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "OK";
			// 
			// buttonCansel
			// 
			this.buttonCansel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCansel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCansel.Location = new System.Drawing.Point(184, 88);
			this.buttonCansel.Name = "buttonCansel";
			this.buttonCansel.Size = new System.Drawing.Size(88, 22);
			this.buttonCansel.TabIndex = 14;
			this.buttonCansel.Text = "キャンセル";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// textBoxURLFirst
			// 
			this.textBoxURLFirst.Location = new System.Drawing.Point(80, 48);
			this.textBoxURLFirst.Name = "textBoxURLFirst";
			this.textBoxURLFirst.Size = new System.Drawing.Size(288, 19);
			this.textBoxURLFirst.TabIndex = 5;
			this.textBoxURLFirst.Text = "";
			// 
			// labelURLFirst
			// 
			this.labelURLFirst.Location = new System.Drawing.Point(8, 52);
			this.labelURLFirst.Name = "labelURLFirst";
			this.labelURLFirst.Size = new System.Drawing.Size(72, 16);
			this.labelURLFirst.TabIndex = 4;
			this.labelURLFirst.Text = "定義ファイル：";
			// 
			// button_fileRef
			// 
			this.button_fileRef.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_fileRef.Location = new System.Drawing.Point(280, 88);
			this.button_fileRef.Name = "button_fileRef";
			this.button_fileRef.Size = new System.Drawing.Size(88, 22);
			this.button_fileRef.TabIndex = 15;
			this.button_fileRef.Text = "参照(&R)...";
			this.button_fileRef.Click += new System.EventHandler(this.button_fileRef_Click);
			// 
			// selectLpxFileDialog
			// 
			this.selectLpxFileDialog.DefaultExt = "lpx";
			this.selectLpxFileDialog.Filter = "検索エンジン定義ファイル(*.lpx)|*.lpx";
			this.selectLpxFileDialog.Title = "検索エンジン定義ファイルを選択";
			// 
			// IERCSItemEditor
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCansel;
			this.ClientSize = new System.Drawing.Size(386, 120);
			this.Controls.Add(this.button_fileRef);
			this.Controls.Add(this.textBoxURLFirst);
			this.Controls.Add(this.textBoxTitle);
			this.Controls.Add(this.buttonCansel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelURLFirst);
			this.Controls.Add(this.labelTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IERCSItemEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "エンジンの編集";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.formClosing);
			this.ResumeLayout(false);

		}
		#endregion 
		#endregion

		#region Callback
		#region フォームクローズ時
		/// <summary>
		/// フォームクローズ時
		/// </summary>
		/// <param name="sender">EventHandlerに従う</param>
		/// <param name="e">EventHandlerに従う</param>
		private void formClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing by Cancel or any other means skips the checks and leaves the target
			// unchanged.
			if( this.DialogResult == DialogResult.OK )
			{
				// Errors of an earlier try are cleared, so only the field refused now is marked.
				errorProvider.Clear();
				// The checks run on a detached engine, so its setters reach no view, and the
				// target changes only after the input passes.
				IERCSEngine newItemData = new IERCSEngine();
				newItemData.Text = text;
				newItemData.SubText = subtext;
				// ItemValidator checks in order: empty title, empty path, then whether the file
				// exists. Only the first failure is reported.
				IERCSItemValid result = newItemData.ItemValidator();
				if ( result == IERCSItemValid.textEmpty )
				{
					errorProvider.SetError(textBoxTitle,"エンジンの名前を設定して下さい。");
					e.Cancel = true;
					return;
				}
				
				if ( result == IERCSItemValid.subTextEmpty )
				{
					errorProvider.SetError(textBoxURLFirst,"ファイルを指定してください。");
					e.Cancel = true;
					return;
				}

				if ( result == IERCSItemValid.FileNotFound )
				{
					errorProvider.SetError(textBoxURLFirst,"ファイルが見つかりません。");
					e.Cancel = true;
					return;
				}

				// The target's setters refresh its view entry, if it has one.
				targetItemData.Text = this.text;
				targetItemData.SubText = this.subtext;
				e.Cancel = false;
			}
		}
		#endregion
		#region 参照ボタンクリック時
		/// <summary>
		/// 参照ボタンクリック時
		/// </summary>
		/// <param name="sender">EventHandlerに従う</param>
		/// <param name="e">EventHandlerに従う</param>
		private void button_fileRef_Click(object sender, System.EventArgs e)
		{
			DialogResult result = selectLpxFileDialog.ShowDialog();
			if (result == DialogResult.OK )
			{
				// The title read from the chosen file fills the title box. The path is stored as
				// the full file name, not in the "formfiles:" form.
				LpxLoader loader = new LpxLoader(selectLpxFileDialog.FileName);
				this.text = loader.title;
				this.subtext = selectLpxFileDialog.FileName;
			}
		}
		#endregion
		#endregion
	}
}
