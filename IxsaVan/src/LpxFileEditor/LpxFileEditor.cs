using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace IxsaVan.LpxFileEditor{
	/// <summary>
	/// LpxFileEditor の概要の説明です。
	/// </summary>
	public class LpxFileEditor : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public LpxFileEditor(){
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ){
			if(disposing){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "LpxFileEditor";
		}
		#endregion


		/// <summary>
		/// Writes the title, action, method and charset as attributes of one search element, each
		/// quoted as given, into sherlockFolderPath as "title.src". The file is written as UTF-8 and
		/// fully overwritten, since the append flag is false.
		/// </summary>
		public void convert2Sherlock(LpxLoader lpx, string sherlockFolderPath) {

			System.IO.StreamWriter srcWriter = new StreamWriter(Path.Combine(sherlockFolderPath, lpx.title + ".src") , false , Encoding.UTF8);
			srcWriter.WriteLine("<search");
			srcWriter.WriteLine("name = \"" + lpx.title + "\"");
			srcWriter.WriteLine("action = \"" + lpx.action + "\"");
			srcWriter.WriteLine("method = \"" + lpx.method + "\"");
			srcWriter.WriteLine("querycharset = \"" + lpx.charset + "\"");
			srcWriter.WriteLine(">");
			srcWriter.WriteLine("</search>");
			srcWriter.Close();
			
		}
	}
}
