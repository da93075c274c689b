/*
 * List entry that keeps a trimmed title and URL in step with its two columns, and checks them
 * against other entries' titles.
 */
using System.Text.RegularExpressions;

namespace IxsaVan.IEadbarEditor
{
	public class ListViewItemIEad : System.Windows.Forms.ListViewItem
	{
		string engineTitle = "" ;
		string engineURL = "";

		public ListViewItemIEad()
		{
			// SubItems already holds the item text at index 0; this adds index 1 so the URL setter
			// has a column to write.
			this.SubItems.Add("");
		}

		public string Title
		{
			get
			{
				return engineTitle;
			}
			set
			{
				engineTitle = value.Trim();
				this.Text = engineTitle;
				this.SubItems[0].Text = engineTitle;
			}
		}
		public string URL
		{
			get
			{
				return engineURL;
			}
			set
			{
				engineURL = value.Trim();
				this.SubItems[1].Text = engineURL;
			}
		}

		public IEadItemValid IEadItemValidator(string[] itemsTitles , string defTitle)
		{
			// Checks run in a fixed order, so an entry with both title and URL empty reports
			// titleEmpty.
			if (this.Title == "") {
				return IEadItemValid.titleEmpty;
			}
			if (this.URL == "") {
				return IEadItemValid.URLEmpty;
			}
			if (Regex.IsMatch(this.Title,@"\s")) {
				return IEadItemValid.titleHaveSpace;
			}

			for (int i=0; i < itemsTitles.GetUpperBound(0)+1; i++) {
				// defTitle exempts one title. With "" nothing is exempt, because the title is
				// non-empty by this point.
				if (itemsTitles[i] == this.Title && this.Title != defTitle ) {
					return IEadItemValid.titleOverlap;
				}
			}
			return IEadItemValid.valid;
		}
	}
}
