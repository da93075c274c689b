/*
 * Loads a search engine definition file with an XSEIL root, exposes its settings as editable
 * properties and writes them back into the same DOM on Save. The constructor first builds
 * searchForm from the raw document. It then adds any missing searchoption, dalrotroconfig,
 * mycroftconfig and description nodes in memory, so the attribute reads and a later Save find
 * them. Settings are copied into string fields once. Save pushes the fields and the form values
 * into their nodes and writes the entire document, so untouched parts of the file survive a round
 * trip.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;

namespace IxsaVan.LpxDocument
{
    public class LpxDocument
    {
        /// <summary>
        /// This document is kept for the object's lifetime, and Save modifies and writes this same
        /// DOM.
        /// </summary>
        XmlDocument doc = new XmlDocument();

        /// <summary>
        /// Each setting defaults to "", so a missing attribute reads as empty. Save then writes it
        /// back as an empty attribute, for example alsomatch="".
        /// </summary>
        string title = "";
        string keyword = "";
        string resulturl = "";
        string stext = "";
        string sbutton = "";
        string description = "";
        string alsomatch = "";
        string update = "";
        string updateIcon = "";
        string updateCheckDays = "";
        string bannerLink = "";

        /// <summary>
        /// This form is built from doc in the constructor, and Save reads its properties for the
        /// form attributes and the charset.
        /// </summary>
        searchForm form = null;
        /// <summary>
        /// The constructor leaves this null. It holds only what is assigned through Interprets, and
        /// Save does not write it.
        /// </summary>
        InterpretsCollection interprets = null;
    

        public LpxDocument(string filePath)
        {
            // A null XmlResolver keeps the reader from resolving external resources the file
            // refers to, such as a DTD.
            XmlTextReader xtr = new XmlTextReader(filePath);
            xtr.XmlResolver = null;

            try
            {
                doc.Load(xtr);
            }
            catch(XmlException ex)
            {
                throw ex;
            }
            finally
            {
                // The reader is closed on both success and parse failure, so a bad file is not
                // left open.
                xtr.Close();
            }

            // A well-formed file with another root, such as config, is rejected before any node is
            // read or added.
            if(doc.DocumentElement.Name != "XSEIL")
                throw new ApplicationException("検索エンジンの定義ファイルではありません。");

            // The form is read before the missing nodes are added. Its own field defaults cover an
            // absent form element or an absent charset.
            form = new searchForm(doc);

            // ノードを取得
            XmlNode xseil = doc.SelectSingleNode("/XSEIL");
            // SelectSingleNode returns null for an absent element. The blocks below create
            // searchoption first and then its children, so the attribute reads never dereference
            // null. xseil cannot be null, because the root name was checked.
            XmlNode searchoption = doc.SelectSingleNode("/XSEIL/searchoption");
            XmlNode dalrotroconfig = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig");
            XmlNode mycroftconfig = doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig");
            XmlNode descriptionXmlNode = doc.SelectSingleNode("/XSEIL/searchoption/description");

            // searchoptionがなかったら追加作成
            if(searchoption == null)
                searchoption = xseil.AppendChild(doc.CreateElement("searchoption"));

            // dalrotroconfigがなかったら追加作成
            if(dalrotroconfig == null)
                dalrotroconfig = searchoption.AppendChild(doc.CreateElement("dalrotroconfig"));

            // mycroftconfigがなかったら追加作成
            if(mycroftconfig == null)
                mycroftconfig = searchoption.AppendChild(doc.CreateElement("mycroftconfig"));

            // descriptionがなかったら追加作成
            if(descriptionXmlNode == null)
                descriptionXmlNode = searchoption.AppendChild(doc.CreateElement("description"));

            // 属性を得る
            XmlNode titleAttr = xseil.Attributes.GetNamedItem("title");
            if(titleAttr != null)
                this.title = titleAttr.Value;

            XmlNode keywordAttr = dalrotroconfig.Attributes.GetNamedItem("keyword");
            if(keywordAttr != null)
                this.keyword = keywordAttr.Value;

            XmlNode resulturlAttr = dalrotroconfig.Attributes.GetNamedItem("resulturl");
            if(resulturlAttr != null)
                this.resulturl = resulturlAttr.Value;

            XmlNode stextAttr = dalrotroconfig.Attributes.GetNamedItem("stext");
            if(stextAttr != null)
                this.stext = stextAttr.Value;

            XmlNode sbuttonAttr = dalrotroconfig.Attributes.GetNamedItem("sbutton");
            if(sbuttonAttr != null)
                this.sbutton = sbuttonAttr.Value;

            // InnerXml keeps markup inside description as text, so a description holding <b>x</b>
            // comes back with its tags.
            this.description = descriptionXmlNode.InnerXml;

            XmlNode alsomatchAttr = mycroftconfig.Attributes.GetNamedItem("alsomatch");
            if(alsomatchAttr != null)
                this.alsomatch = alsomatchAttr.Value;

            XmlNode updateAttr = mycroftconfig.Attributes.GetNamedItem("update");
            if(updateAttr != null)
                this.update = updateAttr.Value;

            XmlNode updateIconAttr = mycroftconfig.Attributes.GetNamedItem("updateIcon");
            if(updateIconAttr != null)
                this.updateIcon = updateIconAttr.Value;

            XmlNode updateCheckDaysAttr = mycroftconfig.Attributes.GetNamedItem("updateCheckDays");
            if (updateCheckDaysAttr != null)
                this.updateCheckDays = updateCheckDaysAttr.Value;

            XmlNode bannerLinkAttr = mycroftconfig.Attributes.GetNamedItem("bannerLink");
            if(bannerLinkAttr != null)
                this.bannerLink = bannerLinkAttr.Value;
        }

        /// <summary>
        /// filePathパスにLSXファイルとして上書き保存します
        /// </summary>
        /// <param name="filePath">保存するファイルへのパス</param>
        public void Save(string filePath)
        {
            // The properties are written back to the nodes they were read from; every other node
            // of the loaded document is saved as it was.
            XmlElement xseil = (XmlElement)doc.SelectSingleNode("/XSEIL");
            // Save needs a /XSEIL/searchform/form element. The constructor does not create one,
            // and SetAttribute on the null result would throw.
            XmlElement formNode = (XmlElement)doc.SelectSingleNode("/XSEIL/searchform/form");
            XmlElement dalrotroconfig = (XmlElement)doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig");
            XmlElement mycroftconfig = (XmlElement)doc.SelectSingleNode("/XSEIL/searchoption/mycroftconfig");
            xseil.SetAttribute("title", this.title);
            formNode.SetAttribute("action", form.Action);
            // Only Method.Post is written as "post"; any other value is written as "get".
            formNode.SetAttribute("method", form.Method == Method.Post ? "post" : "get");
            formNode.SetAttribute("encoding", form.Enctype);
            // WebName gives the lower-case registered name. For example, Shift_JIS in the file is
            // written back as shift_jis, and the default UTF-8 encoding as utf-8. The charset is
            // written here even if the file had none.
            dalrotroconfig.SetAttribute("charset", form.Charset.WebName);
            dalrotroconfig.SetAttribute("keyword", this.keyword);
            dalrotroconfig.SetAttribute("resulturl", this.resulturl);
            dalrotroconfig.SetAttribute("stext", this.stext);
            dalrotroconfig.SetAttribute("sbutton", this.sbutton);
            // Setting InnerXml parses the text again as XML, so a Description that is not a
            // well-formed fragment makes Save throw XmlException before any file is written.
            doc.SelectSingleNode("/XSEIL/searchoption/description").InnerXml = this.description;
            mycroftconfig.SetAttribute("alsomatch", this.alsomatch);
            mycroftconfig.SetAttribute("update", this.update);
            mycroftconfig.SetAttribute("updateIcon", this.updateIcon);
            mycroftconfig.SetAttribute("updateCheckDays", this.updateCheckDays);
            mycroftconfig.SetAttribute("bannerLink", this.bannerLink);

            // The writer creates or overwrites filePath. This path need not be the loaded file, so
            // Save can also produce an edited copy.
            XmlTextWriter xtw = new XmlTextWriter(filePath, Encoding.UTF8);
            doc.Save(xtw);
            xtw.Close();
        }

        /// <summary>
        /// 検索用フォームクラス
        /// </summary>
        public searchForm Form
        {
            // The property has no setter, but the searchForm it returns is mutable and is the same
            // instance Save reads.
            get { return this.form; }
        }

        /// <summary>
        /// エンジンのタイトル
        /// </summary>
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        /// <summary>
        /// The setters store values without checking them, and nothing reaches the file until Save.
        /// </summary>
        public string Keyword
        {
            get { return this.keyword; }
            set { this.keyword = value; }
        }

        public string Resulturl    
        {   
            get { return this.resulturl; }
            set { this.resulturl = value;}
        }

        public string Stext    
        {   
            get { return this.stext; }
            set { this.stext = value;}
        }

        public string Sbutton
        {
            get { return this.sbutton; }
            set { this.sbutton = value; }
        }

        public string Description
        {  
            get { return this.description; }
            set { this.description = value;}
        }

        public string Alsomatch    
        {   
            get { return this.alsomatch; }
            set { this.alsomatch = value;}
        }

        public string Update    
        {   
            get { return this.update; }
            set { this.update = value;}
        }

        public string UpdateIcon    
        {   
            get { return this.updateIcon; }
            set { this.updateIcon = value;}
        }

        public string UpdateCheckDays
        {
            get { return this.updateCheckDays; }
            set { this.updateCheckDays = value; }
        }

        public string BannerLink    
        {   
            get { return this.bannerLink; }
            set { this.bannerLink = value;}
        }

        /// <summary>
        /// 解析ターゲットの配列
        /// </summary>
        public InterpretsCollection Interprets
        {
            get { return this.interprets; }
            set { this.interprets = value; }
        }
    }

    /// <summary>
    /// Holds the same public fields as LpxLoader.Loader_interpret. The constructor is internal, so
    /// only this assembly creates instances.
    /// </summary>
    public class Interpret
    {
        public string comment;
        public string browserResultType;
        public string bannerStart;
        public string bannerEnd;
        public string resultListStart;
        public string resultListEnd;
        public string resultItemStart;
        public string resultItemEnd;
        public string relevanceStart;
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

         internal Interpret(XmlNode interpretNode)
        {

        }
    }
    
    /// <summary>
    /// Form settings start as get, application/x-www-form-urlencoded and UTF-8. A file without a
    /// form element therefore still yields a usable object.
    /// </summary>
    public class searchForm
    {
        string action = "";
        Method method = Method.Get;
        string enctype = "application/x-www-form-urlencoded";
        System.Text.Encoding charset = Encoding.UTF8;
        FormElementsCollection elements = new FormElementsCollection();

        internal searchForm(System.Xml.XmlDocument doc)
        {
            // A missing action, method, encoding or charset leaves the field's default; the
            // charset is optional, as the document class creates a missing dalrotroconfig.
            XmlNode actionAttr = doc.SelectSingleNode("/XSEIL/searchform/form/@action");
            if(actionAttr != null)
                this.Action = actionAttr.Value;

            XmlNode methodAttr = doc.SelectSingleNode("/XSEIL/searchform/form/@method");
            string method = methodAttr != null ? methodAttr.Value.ToLower() : "get";
            // The method is matched in any case, as HTML allows; anything other than "post" becomes Get.
            if(method == "get")
                this.Method = Method.Get;
            else if(method == "post")
                this.Method = Method.Post;
            else
                this.Method = Method.Get;

            XmlNode encodingAttr = doc.SelectSingleNode("/XSEIL/searchform/form/@encoding");
            if(encodingAttr != null)
                this.Enctype = encodingAttr.Value;
            XmlNode charsetAttr = doc.SelectSingleNode("/XSEIL/searchoption/dalrotroconfig/@charset");
            // Encoding.GetEncoding throws ArgumentException for a name the platform does not know,
            // and that exception leaves the LpxDocument constructor.
            if(charsetAttr != null)
                this.Charset = Encoding.GetEncoding(charsetAttr.Value);
        }

        /// <summary>
        /// The collection starts empty, and this class adds nothing to it. Callers change its
        /// contents through the returned instance.
        /// </summary>
        public FormElementsCollection Elements
        {
            get { return this.elements; }
        }

        /// <summary>
        /// 提示先
        /// </summary>
        public string Action
        {
            get { return this.action; }
            set { this.action = value; }
        }

        /// <summary>
        /// GET/POST
        /// </summary>
        public Method Method
        {
            get { return this.method; }
            set { this.method = value; }
        }

        /// <summary>
        /// データの種類。multipart/form-data 指定は非推奨です。
        /// </summary>
        public string Enctype
        {
            get { return this.enctype; }
            set { this.enctype = value; }
        }

        /// <summary>
        /// The constructor reads this only from dalrotroconfig's charset attribute, and
        /// LpxDocument.Save writes it back there, not onto the form element.
        /// </summary>
        public Encoding Charset
        {
            get { return this.charset; }
            set { this.charset = value; }
        }
    }

    /// <summary>
    /// Typed wrapper over an ArrayList. The indexer casts on read and has no setter, so an entry
    /// can be replaced only by RemoveAt followed by Insert.
    /// </summary>
    public class InterpretsCollection : ICollection
    {
        private ArrayList m_InterpretsCollection = new ArrayList();

        public Interpret this[int index]
        {
            get { return (Interpret)m_InterpretsCollection[index];}
        }

        /// <summary>
        /// Returns its argument, so an item can be added and used in one expression.
        /// </summary>
        public Interpret Add(Interpret interpret)
        {
            m_InterpretsCollection.Add(interpret);
            return interpret;
        }

        public void AddRange(InterpretsCollection interprets)
        {
            // ArrayList.AddRange accepts any ICollection, so another InterpretsCollection is
            // copied in order through its CopyTo.
            m_InterpretsCollection.AddRange(interprets);
        }

        public Interpret Insert(int index, Interpret interpret)
        {
            m_InterpretsCollection.Insert(index, interpret);
            return interpret;
        }

        /// <summary>
        /// Removes the first matching entry. Interpret does not override Equals, so matching is by
        /// reference. An item that is not in the list is ignored.
        /// </summary>
        public void Remove(Interpret interpret)
        {
            m_InterpretsCollection.Remove(interpret);
        }

        /// <summary>
        /// RemoveAt and the indexer throw ArgumentOutOfRangeException for an index outside 0 to
        /// Count-1.
        /// </summary>
        public void RemoveAt(int index)
        {
            m_InterpretsCollection.RemoveAt(index);
        }

        public void Clear()
        {
            m_InterpretsCollection.Clear();
        }

        public int Count
        {
            get { return m_InterpretsCollection.Count; }
        }

        public void CopyTo(Array array, int arrayIndex)
        {
            m_InterpretsCollection.CopyTo(array, arrayIndex);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_InterpretsCollection.GetEnumerator();
        }

        /// <summary>
        /// Enumerates count items starting at index. ArrayList throws if that range runs past the
        /// end.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator(int index, int count)
        {
            return m_InterpretsCollection.GetEnumerator(index, count);
        }

        /// <summary>
        /// A plain ArrayList reports false here. Callers that share the list across threads must
        /// lock on SyncRoot themselves.
        /// </summary>
        public bool IsSynchronized
        {
            get { return m_InterpretsCollection.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return m_InterpretsCollection.SyncRoot; }
        }
    }

    /// <summary>
    /// Same ArrayList wrapper as InterpretsCollection, for FormElement items, with the same cast,
    /// range and removal rules.
    /// </summary>
    public class FormElementsCollection : ICollection
    {
        private ArrayList m_FormElementsCollection = new ArrayList();

        public FormElement this[int index]
        {
            get { return (FormElement)m_FormElementsCollection[index];}
        }

        public FormElement Add(FormElement elem)
        {
            m_FormElementsCollection.Add(elem);
            return elem;
        }

        public void AddRange(FormElementsCollection elements)
        {
            m_FormElementsCollection.AddRange(elements);
        }

        public FormElement Insert(int index, FormElement elem)
        {
            m_FormElementsCollection.Insert(index, elem);
            return elem;
        }

        public void Remove(FormElement elem)
        {
            m_FormElementsCollection.Remove(elem);
        }

        public void RemoveAt(int index)
        {
            m_FormElementsCollection.RemoveAt(index);
        }

        public void Clear()
        {
            m_FormElementsCollection.Clear();
        }

        public int Count
        {
            get { return m_FormElementsCollection.Count; }
        }

        public void CopyTo(Array array, int arrayIndex)
        {
            m_FormElementsCollection.CopyTo(array, arrayIndex);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_FormElementsCollection.GetEnumerator();
        }

        public System.Collections.IEnumerator GetEnumerator(int index, int count)
        {
            return m_FormElementsCollection.GetEnumerator(index, count);
        }

        public bool IsSynchronized
        {
            get { return m_FormElementsCollection.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return m_FormElementsCollection.SyncRoot;}
        }
    }

    /// <summary>
    /// One form field. Name and value start as "", both flags start as false, and the type keeps
    /// its type's default until it is set.
    /// </summary>
    public class FormElement
    {
        Type type;
        string name = "";
        string elementValue = "";
        bool readOnly = false;
        bool disabled = false;

        public FormElement()
        {
        }

        public Type Type
        {
            get { return this.type;}
            set { this.type = value;}
        }

        public string Name
        {
            get { return this.name;}
            set { this.name = value;}
        }

        public string Value
        {
            get { return this.elementValue;}
            set { this.elementValue = value;}
        }

        public bool ReadOnly
        {
            get { return this.readOnly;}
            set { this.readOnly = value;}
        }

        public bool Disabled
        {
            get { return this.disabled;}
            set { this.disabled = value;}
        }
    }
}
