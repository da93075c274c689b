/*
 * Reads a search engine definition file into plain string properties and an array of parsing
 * targets in a single pass, without keeping the XML. Each setting is fetched by an absolute XPath
 * and read through .Value in a fixed order. The first absent node raises an exception, which the
 * constructor catches and reports in a message box. The object is still created, holding the
 * values read up to that point and "" or null for the rest. Nothing is written back to the file.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace IxsaVan
{
	public class LpxLoader
	{
        /// <summary>
        /// 検索エンジンのタイトル
        /// </summary>
        public  string title
        {
            get { return this.formTitle;  }
            set {  this.formTitle = value; }
        }
        /// <summary>
        /// The backing fields start as "", so a setting the constructor never reached reads as
        /// empty rather than null.
        /// </summary>
        private string  formTitle = "";

        /// <summary>
        /// 検索エンジンのURIスキーム
        /// </summary>
        public  string action
        {
            get { return this.formAction;  }
            set {  this.formAction = value; }
        }
        private string  formAction = "";
        
        /// <summary>
        /// 検索エンジンのメソッド
        /// </summary>
        public  string method
        {
            get { return this.formMethod;  }
            set {  this.formMethod = value; }
        }
        /// <summary>
        /// The method text is kept as written. For example, "POST" stays "POST", and no case
        /// folding or default to get happens here.
        /// </summary>
        private string  formMethod = "";

        /// <summary>
        /// 検索エンジンのエンコード
        /// </summary>
        public  string encoding
        {
            get { return this.formEncoding;  }
            set {  this.formEncoding = value; }
        }
        private string  formEncoding = "";

        /// <summary>
        /// 検索エンジンのチャセット
        /// </summary>
        public  string charset
        {
            get { return this.formCharset;  }
            set {  this.formCharset = value; }
        }
        private string  formCharset = "";

        /// <summary>
        /// 検索エンジンのキーワード
        /// </summary>
        public  string keyword
        {
            get { return this.formKeyword;  }
            set {  this.formKeyword = value; }
        }
        private string  formKeyword = "";

        /// <summary>
        /// 検索エンジンのURL
        /// </summary>
        public  string resulturl
        {
            get { return this.formResulturl;  }
            set {  this.formResulturl = value; }
        }
        private string  formResulturl = "";

        /// <summary>
        /// 検索エンジンの文字列
        /// </summary>
        public  string stext
        {
            get { return this.formStext; }
            set { this.formStext = value; }
        }
        private string  formStext = "";

        /// <summary>
        /// 検索エンジンの検索ボタン名
        /// </summary>
        public string sbutton
        {
            get { return this.formSbutton; }
            set { this.formSbutton = value; }
        }
        private string formSbutton = "";

        /// <summary>
        /// 検索エンジンの概要文
        /// </summary>
        public  string description
        {
            get { return this.formDescription;  }
            set {  this.formDescription = value; }
        }
        private string  formDescription = "";

        /// <summary>
        /// 検索エンジンのファイル名
        /// </summary>
        public  string alsomatch
        {
            get { return this.formAlsomatch;  }
            set {  this.formAlsomatch = value; }
        }
        private string  formAlsomatch = "";

        /// <summary>
        /// 検索エンジンのアップデートURL
        /// </summary>
        public  string update
        {
            get { return this.formUpdate;  }
            set {  this.formUpdate = value; }
        }
        private string  formUpdate = "";

        /// <summary>
        /// 検索エンジンのアップデートベースURL
        /// </summary>
        public  string updateIcon
        {
            get { return this.formUpdateIcon;  }
            set {  this.formUpdateIcon = value; }
        }
        private string  formUpdateIcon = "";

        /// <summary>
        /// 検索エンジンのアップデートチェック間隔
        /// </summary>
        public string updateCheckDays
        {
            get { return this.formUpdateCheckDays; }
            set { this.formUpdateCheckDays = value; }
        }
        private string formUpdateCheckDays = "";

        /// <summary>
        /// 検索エンジンのバナークリック時
        /// ブラウザを開くURL
        /// </summary>
        public  string bannerLink
        {
            get { return this.formBannerLink;  }
            set {  this.formBannerLink = value; }
        }
        private string  formBannerLink = "";

        /// <summary>
        /// 検索エンジンの結果の解析パターン
        /// </summary>
        public Loader_interpret[] interprets
        {
            get { return this.formInterprets;  }
            set {  this.formInterprets = value; }
        }
        /// <summary>
        /// This stays null if loading fails before the interpret loop. Once the loop completes it
        /// is an array, empty when the file has no interpret element.
        /// </summary>
        private Loader_interpret[] formInterprets = null;

        /// <summary>
        /// LSXファイルを読込み、クラスに格納する。
        /// </summary>
        /// <param name="filePath">LSXファイルパス</param>
		public LpxLoader(string filePath)
		{
			XmlTextReader xtr = null;
			try
			{
                // XMLファイルの読み込み
                XmlDocument doc = new XmlDocument();

                // A null XmlResolver stops the reader from fetching external resources the file
                // refers to.
                xtr = new XmlTextReader(filePath);
                xtr.XmlResolver = null;
                doc.Load(xtr);
                xtr.Close();

                // Every node in this run must exist. SelectSingleNode returns null for an absent
                // one, .Value then throws NullReferenceException, and the last catch handles it.
                // For example, a file without updateCheckDays keeps title through updateIcon but
                // leaves updateCheckDays, bannerLink and interprets unset.
                this.title = doc.SelectSingleNode("/XSEIL/@title").Value;
                this.action = doc.SelectSingleNode("/XSEIL/searchform/form/@action").Value;
                this.method = doc.SelectSingleNode("/XSEIL/searchform/form/@method").Value;
                this.encoding = doc.SelectSingleNode("/XSEIL/searchform/form/@encoding").Value;
                // The charset comes from dalrotroconfig, not from the form element, and the name
                // is not checked against known encodings here.
                this.charset = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@charset").Value;
                this.keyword = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@keyword").Value;
                this.resulturl = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@resulturl").Value;
                this.stext = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@stext").Value;
                this.sbutton = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@sbutton").Value;
                // InnerXml keeps any markup inside description as text.
                this.description = doc.SelectSingleNode("/XSEIL/searchoption/description").InnerXml;
                this.alsomatch = doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@alsomatch").Value;
                this.update = doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@update").Value;
                this.updateIcon = doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@updateIcon").Value;
                this.updateCheckDays = doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@updateCheckDays").Value;
                this.bannerLink = doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@bannerLink").Value;

                // interpretターゲットの数を数える
                int interpretCount = doc.SelectNodes("/XSEIL/searchoption/mycroftconfig/interpret").Count;
                // The array is sized by the count, and then each slot is filled from the interpret
                // element at the same position in document order.
                Loader_interpret[] aryInterpret = new Loader_interpret[interpretCount];
                for(int i = 0; i < interpretCount; i++)
                {
                    aryInterpret[i] = new Loader_interpret(doc.SelectNodes("/XSEIL/searchoption/mycroftconfig/interpret")[i]);
                }
                this.interprets = aryInterpret;
            
                // ファイルを閉じる
                xtr.Close();
            }

            catch(System.IO.IOException oe)
            {
                // FileNotFoundException and DirectoryNotFoundException both derive from
                // IOException, so a missing file or folder lands here. Any other I/O error gets
                // the same not-found message.
                string mess = "ファイルが見つかりません。\n" + filePath;
                string capt = "実行エラー";
                MessageBoxButtons btn = MessageBoxButtons.OK;
                MessageBox.Show(mess, capt, btn, MessageBoxIcon.Error);
            }
            catch(XmlException xe)
            {
                // Malformed XML is reported with the parser's own message, which usually gives the
                // line and position.
                string mess = "XMLの解析エラーです。\n" + xe.Message;
                string capt = "実行エラー";
                MessageBoxButtons btn = MessageBoxButtons.OK;
                MessageBox.Show(mess, capt, btn, MessageBoxIcon.Error);
            }
            catch(Exception ex)
            {
                // Catch-all for everything else, including the NullReferenceException from a
                // missing node. The message does not say which node was missing. It must stay
                // after the more specific catches, as C# requires.
                string mess = "XMLの読み込みに失敗しました。";
                string capt = "実行エラー";
                MessageBoxButtons btn = MessageBoxButtons.OK;
                MessageBox.Show(mess, capt, btn, MessageBoxIcon.Error);
            }
            finally
            {
                // Closes the reader when Load or a later step throws before the Close inside the
                // try.
                if(xtr != null)
                    xtr.Close();
            }
		}

        /// <summary>
        /// ネストした解析ターゲットのクラス
        /// </summary>
        public class Loader_interpret
        {
            public string comment;

            // ブラウザーの結果ページのタイプ
            public string browserResultType;
            
            // 広告の開始タグ
            public string bannerStart;
            // 広告の終了タグ
            public string bannerEnd;
            
            // 検索エンジン結果一覧の開始タグ
            public string resultListStart;
            // 検索エンジン結果一覧の終了タグ
            public string resultListEnd;
            // 検索エンジン結果の開始タグ
            public string resultItemStart;
            // 検索エンジン結果の終了タグ
            public string resultItemEnd;
            // 検索エンジン結果の関連度の開始タグ
            public string relevanceStart;
            // 検索エンジン結果の関連度の終了タグ
            public string relevanceEnd;
            // 検索エンジン結果の価格の開始タグ
            public string priceStart;
            // 検索エンジン結果の価格の終了タグ
            public string priceEnd;
            // 検索エンジン結果の有無の開始タグ
            public string availStart;
            // 検索エンジン結果の有無の終了タグ
            public string availEnd;
            // 検索エンジン結果の日付の開始タグ
            public string dateStart;
            // 検索エンジン結果の日付の終了タグ
            public string dateEnd;
            // 検索エンジン結果の名前の開始タグ
            public string nameStart;
            // 検索エンジン結果の名前の終了タグ
            public string nameEnd;
            // ペアレント（ローカル）を表示しない
            public bool skipLocal;
            // エンジンのドキュメント形式
            public string resultEncoding;
            // 翻訳検索エンジンの場合の日本語蘭の開始タグ
            public string resultTranslationEncoding;
            // 翻訳検索エンジンの場合の日本語フォント名
            public string resultTranslationFont;
            // 言語文字列
            public string langauge;
            // 国（地域）文字列
            public string country;

            public Loader_interpret(XmlNode interpretNode)
            {

            }


        }



	}
}
