using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
namespace IxsaVan
{
	/// <summary>
	/// Loader
	/// </summary>
	public class LpxLoader
	{
		///<summary>
		/// 当前选择的搜索源 标题
		/// </summary>
		private string formTitle="";
		
		///<summary>
		/// <strong>当前选择的搜索源 返回发送搜索到的 action 网址</strong> 
		/// </summary>
		/// <remarks>
		/// 直接可以用到的 url 意义的 action 网址 如 http://www.google.com/search
		/// </remarks>
		private string formAction="";

		///<summary>
		/// 当前选择的搜索源 发送搜索的 method
		/// </summary>
		/// <remarks>
		/// post
		/// </remarks>
		private string formMethod="";

		/// <summary>
		/// 当前选择的搜索源 发送搜索的 encoding
		/// </summary>
		/// <remarks>
		/// 如 application/x-www-form-urlencoded
		/// </remarks>
		private string formEncoding="";
		
		/// <summary>
		/// 当前选择的搜索源 编码方式 
		/// </summary>
		/// <remarks>
		/// 如 GB2312 UTF-8 等
		/// </remarks>
		private string formCharset="";

		/// <summary>
		/// 当前选择的搜索源 搜索关键词 
		/// </summary>
		/// <remarks>
		/// 例如：value 如 q/wd/text/word/key 等
		/// </remarks>
		private string formKeyword="";
		
		///<summary>
		/// 当前选择的搜索源 发送搜索 url 网址 
		/// </summary>
		/// <remarks>
		/// 其中 %s 替换为搜索关键词
		/// </remarks>
		private string formResulturl="";

		///<summary>
		/// 当前搜索源 stext 设置
		/// </summary>
		private string formStext="";

		///<summary>
		/// 当前搜索源 sbutton 设置
		/// </summary>
		private string formSbutton="";

		///<summary>
		/// 搜索源 <strong>Description</strong>
		/// </summary>
		private string formDescription="";

		/// <summary>
		/// Mycroft 属性 <strong>alsomatch</strong> 
		/// </summary>
		private string formAlsomatch="";

		///<summary>
		/// Mycroft 属性 <strong>update</strong>
		/// </summary>
		private string formUpdate="";
		///<summary>
		/// Mycroft 属性 <strong>updateIcon</strong> 
		/// </summary>
		private string formUpdateIcon="";
		///<summary>
		/// Mycroft 属性 <strong>updateCheckDays</strong> 
		/// </summary>
		private string formUpdateCheckDays="";
		///<summary>
		/// Mycroft 属性 <strong>bannerLink</strong>
		/// </summary>
		private string formBannerLink="";
		///<summary>
		/// Mycroft 属性 <strong>Interpret</strong>
		/// </summary>
		private Loader_interpret[] formInterprets=null;

		public class Loader_interpret
		{
			/// <summary>注解</summary>
			public string comment;
			/// <summary>browserResultType</summary>
			public string browserResultType;
			/// <summary>bannerStart</summary>
			public string bannerStart;
			/// <summary>bannerEnd</summary>
			public string bannerEnd;
			/// <summary>resultListStart</summary>
			public string resultListStart;
			/// <summary>resultListEnd</summary>
			public string resultListEnd;		
			/// <summary>resultItemStart</summary>
			public string resultItemStart;
			/// <summary>resultItemEnd</summary>
			public string resultItemEnd;		
			/// <summary>relevanceStart</summary>
			public string relevanceStart;
			/// <summary>relevanceEnd</summary>
			public string relevanceEnd;
			
			public string priceStart;
			
			public string priceEnd;
			
			public string availStart;
			
			public string availEnd;
			
			public string dateStart;
			
			public string dateEnd;
			
			public string nameStart;
			
			public string nameEnd;
			
			public bool skipLocal;
			
			public string resultEncoding;
			
			public string resultTranslationEncoding;
			
			public string resultTranslationFont;
			
			public string langauge;
			
			public string country;

			public Loader_interpret(XmlNode interpretNode)
            {

            }
		}
		/// <summary>
		/// Reads every setting of one search-source file into the properties below. Every attribute
		/// is required: a missing node makes SelectSingleNode return null, the .Value access
		/// throws, and the general catch shows that message, leaving the rest at their defaults.
		/// </summary>
		public LpxLoader(string filePath) {
			XmlTextReader reader = null;
			try {
				XmlDocument doc = new XmlDocument();
				reader = new XmlTextReader(filePath);
				// No resolver, so DTDs or entities referenced by the file are not fetched while
				// loading.
				reader.XmlResolver = null;
				doc.Load(reader);
				// The reader is closed here so the file handle is released before the XPath
				// lookups. The Close calls further down and in finally are then repeated calls.
				reader.Close();
				// The title sits on the root XSEIL element; the form and option values come from
				// its searchform and searchoption children.
				title = doc.SelectSingleNode("/XSEIL/@title").Value;
				//searchform节点
				action = doc.SelectSingleNode("/XSEIL/searchform/form/@action").Value;
				method = doc.SelectSingleNode("/XSEIL/searchform/form/@method").Value;
				encoding = doc.SelectSingleNode("/XSEIL/searchform/form/@encoding").Value;
				//searchoption/dalrotroconfig节点
				charset = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@charset").Value;
				keyword = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@keyword").Value;
				resulturl = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@resulturl").Value;
				stext = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@stext").Value;
				sbutton = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@sbutton").Value;
				//searchoption节点
				description = doc.SelectSingleNode("/XSEIL/searchoption/description").InnerXml;
				//searchoption/mycroftconfig节点
				alsomatch		= doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@alsomatch"		).Value;
				update			= doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@update"			).Value;
				updateIcon		= doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@updateIcon"		).Value;
				updateCheckDays	= doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@updateCheckDays"	).Value;
				bannerLink		= doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig/@bannerLink"		).Value;
				//searchoption/mycroftconfig/interpret节点
				int interpretsCount=doc.SelectNodes("/XSEIL/searchoption/mycroftconfig/interpret").Count;
				Loader_interpret[] interprets=new Loader_interpret[interpretsCount];
				for(int i=0;i<=interpretsCount-1;i++)
				{
					// The constructor receives the node but reads nothing from it yet, so every
					// field of each entry stays at its default.
					interprets[i]=new Loader_interpret(doc.SelectNodes("/XSEIL/searchoption/mycroftconfig/interpret")[i]);
				}
				this.interprets=interprets;
				reader.Close();
			} catch(System.IO.IOException) {
				string message = "ファイルが見つかりません。\n" + filePath;
				string title = "実行エラー";
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBox.Show(message, title, buttons, MessageBoxIcon.Stop);
			} catch(System.Xml.XmlException e) {
				string message = "XMLの解析エラーです。\n" + e.Message;
				string title = "実行エラー";
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBox.Show(message, title, buttons, MessageBoxIcon.Stop);
            } catch (Exception e) {
                string message = e.Message;
				string title = "実行エラー";
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBox.Show(message, title, buttons, MessageBoxIcon.Stop);
            } finally {
				if (reader != null) reader.Close();
			}
		}

		public string title
		{
			get{return formTitle;}
			set{formTitle=value;}
		}
		public string action
		{
			get{return formAction;}
			set{formAction=value;}
		}
		public string method
		{
			get{return formMethod;}
			set{formMethod=value;}
		}
		public string encoding
		{
			get{return formEncoding;}
			set{formEncoding=value;}
		}
		
		public string charset
		{
			get{return formCharset;}
			set{formCharset=value;}
		}
		public string keyword
		{
			get{return formKeyword;}
			set{formKeyword=value;}
		}
		public string resulturl
		{
			get{return formResulturl;}
			set{formResulturl=value;}
		}
		public string stext
		{
			get{return formStext;}
			set{formStext=value;}
		}
		public string sbutton
		{
			get{return formSbutton;}
			set{formSbutton=value;}
		}

		public string description
		{
			get{return formDescription;}
			set{formDescription=value;}
		}
		public string alsomatch
		{
			get{return formAlsomatch;}
			set{formAlsomatch=value;}
		}

		public string update
		{
			get{return formUpdate;}
			set{formUpdate=value;}
		}
		public string updateIcon
		{
			get{return formUpdateIcon;}
			set{formUpdateIcon=value;}
		}
		public string updateCheckDays
		{
			get{return formUpdateCheckDays;}
			set{formUpdateCheckDays=value;}
		}
		public string bannerLink
		{
			get{return formBannerLink;}
			set{formBannerLink=value;}
		}

		/// <summary>
		/// Stays null when loading failed before the array was built.
		/// </summary>
		public Loader_interpret[] interprets
		{
			get{return formInterprets;}
			set{formInterprets=value;}
		}
	}
}
