/*
 * Builds the text of a search definition file from the five values the tests vary; the form
 * action, the description and the mycroftconfig values stay fixed. Title and resulturl pass
 * through SecurityElement.Escape, since a resulturl such as ?q=%s&x=1 holds an ampersand.
 */
using System.Security;

namespace IxsaVan.Tests
{
	/// <summary>Search definition files (.lpx) in the XSEIL layout, with every attribute LpxLoader requires.</summary>
	static class Lpx
	{
		public static string Text(string title, string method, string charset, string keyword, string resulturl)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<XSEIL title=\"" + SecurityElement.Escape(title) + "\">" +
				"<searchform><form action=\"http://post.example/search\" method=\"" + method + "\" encoding=\"application/x-www-form-urlencoded\" /></searchform>" +
				"<searchoption><dalrotroconfig charset=\"" + charset + "\" keyword=\"" + keyword + "\" resulturl=\"" + SecurityElement.Escape(resulturl) + "\" stext=\"q\" sbutton=\"検索\" />" +
				"<description>about <b>it</b></description>" +
				"<mycroftconfig alsomatch=\"http://also.example/\" update=\"http://up.example/a.src\" updateIcon=\"http://up.example/a.gif\" updateCheckDays=\"7\" bannerLink=\"http://banner.example/\" /></searchoption></XSEIL>\n";
		}
	}
}
