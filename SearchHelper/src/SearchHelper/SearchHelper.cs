/*
 * Runs a search from one command-line argument. The argument names an LPX file and a search word.
 * It reuses a blank Internet Explorer window, or opens a new one, for the search. LpxLoader reads
 * the file and supplies the charset, method, result URL, action and encoding. The word is
 * converted to bytes in the file's charset, URL-encoded, put in place of "%s", and sent as a GET
 * URL or a POST body.
 */
using System;
using Microsoft.Win32;
using Shell32;
using SHDocVw;
using System.Web;
using System.Text;
using System.Windows.Forms;
namespace IxsaVan.SearchHelper
{
	public class SearchHelper
	{

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
		static void Main()
		{
            try
            {
                string[] commandLine = Environment.GetCommandLineArgs();
                if (commandLine.Length >= 2)
                {
                    InternetExplorer searchIE = null;
                    // The first 13 characters are dropped and the rest is split at the first "|":
                    // for example, a remainder of "a.lpx|foo bar" gives searchword "foo bar" and
                    // lpxFile "a.lpx".
                    string searchword = commandLine[1].Remove(0, 13);
                    searchword = searchword.Remove(0, searchword.IndexOf("|") + 1);
                    string lpxFile = commandLine[1].Remove(0, 13);
                    lpxFile = lpxFile.Substring(0, lpxFile.IndexOf("|"));
                    Shell32.Shell shell = new Shell32.ShellClass();
                    SHDocVw.ShellWindows shellWindows = (ShellWindows)shell.Windows();

                    #region 在當前開啟的IE中選擇一個空白頁作為搜索用的IE
                    for (int i = 0; i < shellWindows.Count; i++)
                    {
                        // The loop does not break, so if several windows show about:blank, the
                        // last one in enumeration order is used.
                        if (((InternetExplorer)shellWindows.Item(i)).LocationURL.IndexOf("about:blank") == 0)
                        {
                            searchIE = (InternetExplorer)shellWindows.Item(i);
                        }
                    }

                    if (searchIE == null)
                    {
                        searchIE = new InternetExplorer();
                        searchIE.Visible = true;
                    }
                    #endregion

                    object Empty = null;

                    LpxLoader lpx = new LpxLoader(lpxFile);

                    byte[] searchwordBuffer = Encoding.GetEncoding(lpx.charset).GetBytes(searchword);
                    string urlSearch = HttpUtility.UrlEncode(searchwordBuffer);
                    // Any method other than "post", in any case, is sent as GET.
                    if (lpx.method.ToLower() != "post")
                    {
                        string url;
                        url = lpx.resulturl.Replace("%s", urlSearch);
                        searchIE.Navigate(url, ref Empty, ref Empty, ref Empty, ref Empty);
                    }
                    else
                    {
                        // The POST body is the part of resulturl after its first "?", or the whole
                        // string if there is none. ASCII is enough here because the word is
                        // already percent-encoded.
                        string postData = lpx.resulturl.Remove(0, lpx.resulturl.IndexOf("?") + 1);
                        postData = postData.Replace("%s", urlSearch);
                        object buffer = System.Text.Encoding.ASCII.GetBytes(postData);
                        object head = "Content-type:" + lpx.encoding + " ";
                        searchIE.Navigate(lpx.action, ref Empty, ref Empty, ref buffer, ref head);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "実行エラー", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            } 
        }
    }
}
