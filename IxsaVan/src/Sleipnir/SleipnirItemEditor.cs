/*
 * Modal editor for one Sleipnir search-engine entry. The constructor loads the given
 * SleipnirEngine into the controls through private properties that map each field to a text box, a
 * check box or a combo index. On closing with OK, the control values are copied into a new
 * SleipnirEngine and checked by ItemValidator. Only a valid edit is written back into the object
 * passed in, and Cancel leaves that object unchanged.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxsaVan.Sleipnir{
	/// <summary>
	/// Sleipnirの検索エンジンアイテムを編集するためのエディタフォーム
	/// </summary>
	public class SleipnirItemEditor : System.Windows.Forms.Form
	{
		/// <summary>
		/// The constructor replaces this with its argument, so edits land in the caller's object
		/// rather than in a copy.
		/// </summary>
		private SleipnirEngine targetItemData = new SleipnirEngine();	// 編集対象のデータ
		private System.Windows.Forms.Label labelTitle;                  // タイトル用ラベル
		private System.Windows.Forms.TextBox textBoxTitle;				// タイトルテキストボックス
		private System.Windows.Forms.Button buttonOK;					// 決定ボタン
		private System.Windows.Forms.Button buttonCansel;				// キャンセルボタン
		private System.Windows.Forms.ErrorProvider errorProvider;		// エラーメッセージ表示オブジェクト
		private System.Windows.Forms.Label label1;						// エンコードのラベル
		private System.Windows.Forms.Label labelURLFirst;				// URLのラベル
		private System.Windows.Forms.TextBox textBoxURLFirst;			// URLのテキストボックス
		private System.Windows.Forms.Label labelURLLast;				// URLのラベル
		private System.Windows.Forms.TextBox textBoxURLLast;			// URLのテキストボックス
		private System.Windows.Forms.ComboBox comboBoxEncoding;			// エンコードのコンボボックス
		private System.Windows.Forms.CheckBox checkBoxLock;				// ロックのチェックボックス
		private System.Windows.Forms.Label labelShortcut;				// ショートカットのラベル
		private System.Windows.Forms.ComboBox comboBoxShortcut;			// ショートカットのコンボボックス
		/// <summary>
		/// This combo is hidden along with its label, yet its index is still loaded and saved.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxIcon;				// アイコンのコンボボックス
		private System.Windows.Forms.Label labelIcon;					// アイコンのラベル
		
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		// クラス構築子
		public SleipnirItemEditor(SleipnirEngine initTargetItemData){
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			
			// These defaults are overwritten below from the target item. Index 0 picks the first
			// entry of each list.
			navigateLock = false;
			encode = 0;
			shortcut = 0;
			comboIcon = 0;
			
			targetItemData = initTargetItemData;
			text = targetItemData.Text;
			subtext = targetItemData.SubText;
			URLLast = targetItemData.URLLast;
			// Setting SelectedIndex outside the list, such as 4 for the four-entry encoding list,
			// throws ArgumentOutOfRangeException, and -1 clears the selection.
			encode = targetItemData.Encode;
			navigateLock = targetItemData.Lock;
			// Shortcut is the list index: 0 selects the first entry, 1 selects a, 3 selects c, and
			// so on up to 26 for z.
			shortcut = targetItemData.Shortcut;
			comboIcon = targetItemData.ComboIcon;
		}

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
		/// このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SleipnirItemEditor));
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelURLFirst = new System.Windows.Forms.Label();
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.textBoxURLFirst = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCansel = new System.Windows.Forms.Button();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.label1 = new System.Windows.Forms.Label();
			this.labelURLLast = new System.Windows.Forms.Label();
			this.textBoxURLLast = new System.Windows.Forms.TextBox();
			this.comboBoxEncoding = new System.Windows.Forms.ComboBox();
			this.checkBoxLock = new System.Windows.Forms.CheckBox();
			this.labelShortcut = new System.Windows.Forms.Label();
			this.comboBoxShortcut = new System.Windows.Forms.ComboBox();
			this.comboBoxIcon = new System.Windows.Forms.ComboBox();
			this.labelIcon = new System.Windows.Forms.Label();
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
			// labelURLFirst
			// 
			this.labelURLFirst.Location = new System.Drawing.Point(8, 52);
			this.labelURLFirst.Name = "labelURLFirst";
			this.labelURLFirst.Size = new System.Drawing.Size(72, 16);
			this.labelURLFirst.TabIndex = 4;
			this.labelURLFirst.Text = "URL（先頭）：";
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.Location = new System.Drawing.Point(80, 16);
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.Size = new System.Drawing.Size(160, 19);
			this.textBoxTitle.TabIndex = 1;
			this.textBoxTitle.Text = "";
			// 
			// textBoxURLFirst
			// 
			this.textBoxURLFirst.Location = new System.Drawing.Point(80, 48);
			this.textBoxURLFirst.Name = "textBoxURLFirst";
			this.textBoxURLFirst.Size = new System.Drawing.Size(320, 19);
			this.textBoxURLFirst.TabIndex = 5;
			this.textBoxURLFirst.Text = "";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(184, 144);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(104, 22);
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "OK";
			// 
			// buttonCansel
			// 
			this.buttonCansel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCansel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCansel.Location = new System.Drawing.Point(296, 144);
			this.buttonCansel.Name = "buttonCansel";
			this.buttonCansel.Size = new System.Drawing.Size(104, 22);
			this.buttonCansel.TabIndex = 14;
			this.buttonCansel.Text = "キャンセル";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 116);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "文字コード：";
			// 
			// labelURLLast
			// 
			this.labelURLLast.Location = new System.Drawing.Point(8, 84);
			this.labelURLLast.Name = "labelURLLast";
			this.labelURLLast.Size = new System.Drawing.Size(72, 16);
			this.labelURLLast.TabIndex = 6;
			this.labelURLLast.Text = "URL(最後)：";
			// 
			// textBoxURLLast
			// 
			this.textBoxURLLast.Location = new System.Drawing.Point(80, 80);
			this.textBoxURLLast.Name = "textBoxURLLast";
			this.textBoxURLLast.Size = new System.Drawing.Size(168, 19);
			this.textBoxURLLast.TabIndex = 7;
			this.textBoxURLLast.Text = "";
			// 
			// comboBoxEncoding
			// 
			this.comboBoxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEncoding.Items.AddRange(new object[] {
																  "なし",
																  "URLエンコード",
																  "UTF-8",
																  "EUC"});
			this.comboBoxEncoding.Location = new System.Drawing.Point(80, 112);
			this.comboBoxEncoding.Name = "comboBoxEncoding";
			this.comboBoxEncoding.Size = new System.Drawing.Size(168, 20);
			this.comboBoxEncoding.TabIndex = 11;
			// 
			// checkBoxLock
			// 
			this.checkBoxLock.Location = new System.Drawing.Point(280, 112);
			this.checkBoxLock.Name = "checkBoxLock";
			this.checkBoxLock.Size = new System.Drawing.Size(120, 24);
			this.checkBoxLock.TabIndex = 12;
			this.checkBoxLock.Text = "ナビゲートロックする";
			// 
			// labelShortcut
			// 
			this.labelShortcut.Location = new System.Drawing.Point(264, 20);
			this.labelShortcut.Name = "labelShortcut";
			this.labelShortcut.Size = new System.Drawing.Size(72, 16);
			this.labelShortcut.TabIndex = 2;
			this.labelShortcut.Text = "ショートカット：";
			// 
			// comboBoxShortcut
			// 
			this.comboBoxShortcut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxShortcut.Items.AddRange(new object[] {
																  "なし",
																  "a",
																  "b",
																  "c",
																  "d",
																  "e",
																  "f",
																  "g",
																  "h",
																  "i",
																  "j",
																  "k",
																  "l",
																  "m",
																  "n",
																  "o",
																  "p",
																  "q",
																  "r",
																  "s",
																  "t",
																  "u",
																  "v",
																  "w",
																  "x",
																  "y",
																  "z"});
			this.comboBoxShortcut.Location = new System.Drawing.Point(344, 16);
			this.comboBoxShortcut.MaxDropDownItems = 27;
			this.comboBoxShortcut.Name = "comboBoxShortcut";
			this.comboBoxShortcut.Size = new System.Drawing.Size(56, 20);
			this.comboBoxShortcut.TabIndex = 3;
			// 
			// comboBoxIcon
			// 
			this.comboBoxIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxIcon.Items.AddRange(new object[] {
															  "0",
															  "1",
															  "2",
															  "3",
															  "4",
															  "5",
															  "6",
															  "7",
															  "8",
															  "9",
															  "10",
															  "11",
															  "12",
															  "13",
															  "14",
															  "15",
															  "16",
															  "17",
															  "18",
															  "19",
															  "20",
															  "21",
															  "22",
															  "23"});
			this.comboBoxIcon.Location = new System.Drawing.Point(344, 80);
			this.comboBoxIcon.MaxDropDownItems = 16;
			this.comboBoxIcon.Name = "comboBoxIcon";
			this.comboBoxIcon.Size = new System.Drawing.Size(56, 20);
			this.comboBoxIcon.TabIndex = 9;
			this.comboBoxIcon.Visible = false;
			// 
			// labelIcon
			// 
			this.labelIcon.Location = new System.Drawing.Point(280, 84);
			this.labelIcon.Name = "labelIcon";
			this.labelIcon.Size = new System.Drawing.Size(56, 16);
			this.labelIcon.TabIndex = 8;
			this.labelIcon.Text = "アイコン：";
			this.labelIcon.Visible = false;
			// 
			// SleipnirItemEditor
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCansel;
			this.ClientSize = new System.Drawing.Size(426, 179);
			this.Controls.Add(this.labelIcon);
			this.Controls.Add(this.comboBoxIcon);
			this.Controls.Add(this.comboBoxShortcut);
			this.Controls.Add(this.labelShortcut);
			this.Controls.Add(this.checkBoxLock);
			this.Controls.Add(this.comboBoxEncoding);
			this.Controls.Add(this.textBoxURLLast);
			this.Controls.Add(this.textBoxURLFirst);
			this.Controls.Add(this.textBoxTitle);
			this.Controls.Add(this.labelURLLast);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonCansel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelURLFirst);
			this.Controls.Add(this.labelTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SleipnirItemEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "エンジンの編集";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.formClosing);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// SleipnirItemエディタが閉じるときのイベントハンドラ
		/// </summary>
		private void formClosing(object sender, System.ComponentModel.CancelEventArgs e){
			// OKボタンを押されたとき
			if(this.DialogResult == DialogResult.OK){
				// Clears any earlier error mark so that a corrected field no longer shows it.
				errorProvider.Clear();
				
				// 編集対象のアイテムデータを作る
				SleipnirEngine itemData = new SleipnirEngine();
				// Validation runs on a scratch object so that a rejected edit never touches
				// targetItemData.
				itemData.Text = text;
				itemData.SubText = subtext;
				itemData.URLLast = URLLast;
				itemData.Encode = encode;
				itemData.Lock = navigateLock;
				itemData.Shortcut = shortcut;
				itemData.ComboIcon = comboIcon;
				
				// 入力不備がある場合はエラーメッセージを表示
				switch(itemData.ItemValidator()){
						
					// アイテムデータのタイトルが空なら
					case SleipnirItemValid.textEmpty:
						errorProvider.SetError(textBoxTitle, "エンジンの名前を設定して下さい。");
						e.Cancel = true;	// エディタ終了をキャンセルしてもう一度編集させる
						break;
						
					// アイテムのサブテキストが空なら
					case SleipnirItemValid.subTextEmpty:
						errorProvider.SetError(textBoxURLFirst, "エンジンのURLを設定して下さい。");
						e.Cancel = true;	// エディタ終了をキャンセルしてもう一度編集させる
						break;
					
					// 正しいデータのとき
					default:
						// 編集対象のアイテムデータに編集結果を反映させる
						targetItemData.Text = text;
						// The edit is written field by field into the caller's object, so the
						// caller sees it through its own reference once the dialog closes.
						targetItemData.SubText = subtext;
						targetItemData.URLLast = URLLast;
						targetItemData.Encode = encode;
						targetItemData.Lock = navigateLock;
						targetItemData.Shortcut = shortcut;
						targetItemData.ComboIcon = comboIcon;
						e.Cancel = false;
						
						break;
				}
			}
		}

		///==================================
		/// エディタ画面からアイテムデータ形式に変換
		///==================================
		
		/// <summary>
		/// タイトルテキストボックスプロパティ
		/// </summary>
		private string text{
			get{ return textBoxTitle.Text; }
			set{ textBoxTitle.Text = value; }
		}

		/// <summary>
		/// URL先頭テキストボックスプロパティ
		/// </summary>
		private string subtext{
			get{ return textBoxURLFirst.Text; }
			set{ textBoxURLFirst.Text = value; }
		}

		/// <summary>
		/// URL最後テキストボックスプロパティ
		/// </summary>
		private string URLLast{
			get{ return textBoxURLLast.Text; }
			set{ textBoxURLLast.Text = value; }
		}

		/// <summary>
		/// エンコードコンボボックスプロパティ
		/// </summary>
		private int encode{
			// Returns -1 when nothing is selected, and that -1 is then stored as the Encode value.
			get{ return comboBoxEncoding.SelectedIndex; }
			set{ comboBoxEncoding.SelectedIndex = value; }
		}

		/// <summary>
		/// ナビゲートロックチェックボックスプロパティ
		/// </summary>
		private bool navigateLock{
			get{ return checkBoxLock.Checked; }
			set{ checkBoxLock.Checked = value; }
		}

		/// <summary>
		/// ショートカットコンボボックスプロパティ
		/// </summary>
		private int shortcut{
			get{ return comboBoxShortcut.SelectedIndex; }
			set{ comboBoxShortcut.SelectedIndex = value; }
		}
		
		/// <summary>
		/// ICONコンボボックスプロパティ
		/// </summary>
		private int comboIcon{
			// Because the control is hidden, this index changes only in the constructor, so the
			// loaded value is saved back unchanged.
			get{ return comboBoxIcon.SelectedIndex; }
			set{ comboBoxIcon.SelectedIndex = value; }
		}
	}
}
