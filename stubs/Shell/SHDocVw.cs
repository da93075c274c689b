// Stand-in for the COM library SHDocVw (Internet Explorer is not here): only what SearchHelper
// calls. A stand-in browser window writes each navigation to standard output: the URL, and for
// a post also the body (the bytes it was given, as text) and the headers.
using System;
using System.Collections;

namespace SHDocVw
{
	public class ShellWindows
	{
		internal static ArrayList open = new ArrayList();

		public int Count
		{
			get { return open.Count; }
		}

		public object Item(object index)
		{
			return open[(int)index];
		}
	}

	public class InternetExplorer
	{
		private string locationURL = "about:blank";
		private bool visible = false;

		public InternetExplorer()
		{
			ShellWindows.open.Add(this);
		}

		public string LocationURL
		{
			get { return locationURL; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			locationURL = URL;
			Console.WriteLine(URL);
			if (PostData != null)
			{
				Console.WriteLine(System.Text.Encoding.ASCII.GetString((byte[])PostData));
			}
			if (Headers != null)
			{
				Console.WriteLine(Headers);
			}
		}
	}
}
