/*
 * Stores string settings in an XML file as key elements under a config root, each key holding name
 * and value attributes. The constructor only makes sure the file exists. Each read and each write
 * through the indexer reloads the whole file into the shared doc, so values written by others
 * between calls are seen. Each write saves the whole document back.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace IxsaVan
{
    public class ConfigManager
    {
        private string configFilePath;
        /// <summary>
        /// Every indexer call reuses this document; each successful Load replaces its whole
        /// contents.
        /// </summary>
        private XmlDocument doc = new XmlDocument();

        public ConfigManager(string filePath)
        {
            this.configFilePath = filePath;

            // 設定ファイルが存在しなかったら作成する
            if (!System.IO.File.Exists(this.configFilePath))
            {
                // GetFullPath first resolves a bare file name against the current directory, so a
                // directory part always exists. CreateDirectory also creates missing parents and
                // does nothing when the folder already exists.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(this.configFilePath)));
                // The new file is empty, and the stream is closed at once so later reads can open
                // it. An empty file is not valid XML, so the getter returns null until the setter
                // first writes the file.
                System.IO.File.Create(this.configFilePath).Close();
            }
        }

        public string this[string name]
        {
            /// <summary>
            /// 設定値を取得する
            /// </summary>
            get
            {
                // The getter returns null for a file that does not parse, for a root other than
                // config, and for an absent name. When several keys share a name, the first one in
                // document order wins.
                XmlTextReader xtr = new XmlTextReader(this.configFilePath);
                xtr.XmlResolver = null;

                // xmlが読み込めなかったら null を返す
                try
                {   this.doc.Load(xtr);   }
                catch (XmlException ex)
                {   return null;    }
                finally
                {   xtr.Close();    }

                // root要素名が違ったら null を返す
                if (this.doc.DocumentElement.Name != "config")
                    return null;

                XmlNodeList nodeList = this.doc.SelectNodes("/config/key");
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // Every key element needs a name attribute, and a matching key needs a value
                    // attribute. Otherwise GetNamedItem returns null and .Value throws.
                    if (nodeList[i].Attributes.GetNamedItem("name").Value == name)
                        return nodeList[i].Attributes.GetNamedItem("value").Value;
                }

                return null;

            }
            /// <summary>
            /// 設定値を書き込む
            /// </summary>
            set
            {
                XmlTextReader xtr = new XmlTextReader(this.configFilePath);
                xtr.XmlResolver = null;
                
                // エラーが出たらルート要素から作り直す
                try
                {   this.doc.Load(xtr);   }
                catch (XmlException ex)
                {
                    // After a failed load the document is rebuilt as a declaration plus an empty
                    // config root. The save below then overwrites the unreadable file and drops
                    // whatever it held.
                    this.doc.RemoveAll();
                    XmlDeclaration xd = this.doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                    this.doc.AppendChild(xd);

                    XmlElement root = this.doc.CreateElement("config");
                    this.doc.AppendChild(root);
                }
                finally
                {   xtr.Close();    }

                Console.WriteLine(xtr.ReadState);
                
                // root要素名が違ったらルート要素から作り直す
                if (this.doc.DocumentElement.Name != "config")
                {
                    // A well-formed file with another root is discarded the same way. For example,
                    // a file with a settings root ends up as a config root holding only the new
                    // key.
                    this.doc.RemoveAll();
                    XmlDeclaration xd = this.doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                    this.doc.AppendChild(xd);

                    XmlElement root = this.doc.CreateElement("config");
                    this.doc.AppendChild(root);
                }

                XmlNodeList nodeList = this.doc.SelectNodes("/config/key");
                bool found = false;
                // The loop does not stop at the first match, so every key with this name gets the
                // new value.
                for (int i = 0; i < nodeList.Count; i++)
                {
                    if (nodeList[i].Attributes.GetNamedItem("name").Value == name)
                    {
                        nodeList[i].Attributes.GetNamedItem("value").Value = value;
                        found = true;
                    }
                }

                // nameがみつからなかったらkey要素を記述
                if (!found)
                {
                    // New keys are appended at the end of config. A first write to an empty file
                    // therefore produces a config root holding a single key element.
                    XmlElement key = this.doc.CreateElement("key");
                    key.SetAttribute("name", name);
                    key.SetAttribute("value", value);
                    ((XmlElement)doc.SelectSingleNode("/config")).AppendChild(key);
                }
                
                // The whole document is written over the file, even when only one value changed.
                XmlTextWriter xtw = new XmlTextWriter(this.configFilePath, Encoding.UTF8);
                doc.Save(xtw);
                xtw.Close();

            }
        }
    }
}
