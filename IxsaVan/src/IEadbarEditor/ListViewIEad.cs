/*
 * List control that holds the search entries and owns the load, add, edit, delete and save steps.
 * Entries come from the registry, from .lpx definition files, or from a blank item. Each of these
 * routes ends in addEngine(ListViewItemIEad), which adds a valid entry at once and otherwise opens
 * the edit dialog, adding the entry only on OK. Titles are checked against a snapshot of the
 * current items.
 */
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using System;
using System.IO;

namespace IxsaVan.IEadbarEditor
{
	public class ListViewIEad : ListView
	{
		public ListViewIEad():base(){}

		/// <summary>
		/// Builds a fresh array of titles in list order on each read, so callers get a snapshot
		/// that later adds do not change. Every item must be a ListViewItemIEad or the cast throws.
		/// </summary>
		public string[] itemsTitles
		{
			get
			{
				ArrayList itemsTitles = new ArrayList();
				for (int i=0;i<this.Items.Count;i++) {
					itemsTitles.Add(((ListViewItemIEad)this.Items[i]).Title);
				}

				string[] titles = new string[itemsTitles.Count];
				for (int i=0;i<itemsTitles.Count ;i++) {
					titles[i] = (string)itemsTitles[i];
				}

				return titles;
			}
		}

		public void addEngine()
		{
			ListViewItemIEad newItem = new ListViewItemIEad();
			addEngine(newItem);
		}
		/// <summary>
		/// A blank item always fails with titleEmpty, so addEngine() always opens the dialog.
		/// </summary>
		public void addEngine(ListViewItemIEad newItem)
		{
			if (newItem.IEadItemValidator(this.itemsTitles,"") == IEadItemValid.valid) {
				this.Items.Add(newItem);
				newItem.Selected = true;
			}else{
				bool makerResult = this.editEngine(newItem,false);
				if ( makerResult) {
					this.Items.Add(newItem);
					newItem.Selected = true;
				}
			}
		}

		public void addEnginesByReg()
		{
			RegistryKey regKey;
			string[] subKeys;

			string subKeyName = @"Software\Microsoft\Internet Explorer\SearchUrl";
			
			regKey = Registry.CurrentUser.OpenSubKey(subKeyName);
			if (regKey == null) {
				return;
			}
			subKeys = regKey.GetSubKeyNames();

			// Subkey names become titles. Entries that fail the check, such as names with spaces
			// or titles already listed, are skipped without a prompt.
			for (int i=0;i < subKeys.GetUpperBound(0)+1 ; i++) {
				// A subkey without a default value gives an empty URL, which the validator refuses.
				RegistryKey engineKey = regKey.OpenSubKey(subKeys[i]);
				string url = (string)engineKey.GetValue("", "");
				engineKey.Close();
				ListViewItemIEad newItem = new ListViewItemIEad();
				newItem.Title = subKeys[i];
				newItem.URL = url;

				IEadItemValid itemValid = newItem.IEadItemValidator(itemsTitles,"");
				if (itemValid == IEadItemValid.valid) {
					this.addEngine(newItem);
				}
 			}
			regKey.Close();
		}

		public void addEngine(string lpxFilePath)
		{
			LpxLoader lpx = new LpxLoader(lpxFilePath);
			ListViewItemIEad newItem = new ListViewItemIEad();

			FileInfo fi = new FileInfo(lpxFilePath);
			string requestCenterPath = "file:///"+fi.Directory.FullName.Replace(@"\" , "/")+"/files/requestRelayCenter.htm";
			string lpxFileURL = "file:///" + lpxFilePath.Replace(@"\","/");

			newItem.Title = lpx.title;
			newItem.URL = requestCenterPath + "?filepath=" + lpxFileURL + "&target=_self&Stext=%s";
			newItem.IEadItemValidator(itemsTitles,"");
			this.addEngine(newItem);

			if (lpx.keyword != "") {
				string Message = "このファイルにはエンジンのキーワードも指定されています。\nキーワードを利用した項目も設定しますか？\nファイル名："+lpx.title+"\nファイルパス："+lpxFilePath+"\nキーワード："+lpx.keyword;
				string Title =  "検索エンジンの追加";
				MessageBoxButtons Button = MessageBoxButtons.YesNo;
				DialogResult myResult = MessageBox.Show(this,Message,Title,Button,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if (myResult == DialogResult.Yes) {
					ListViewItemIEad keywordItem = new ListViewItemIEad();
					keywordItem.Title = lpx.keyword;
					keywordItem.URL = requestCenterPath + "?filepath=" + lpxFileURL + "&&target=_self&&Stext=%s";
					keywordItem.IEadItemValidator(itemsTitles,"");
					this.addEngine(keywordItem);
				}
			}
		}

		public void addEngine(string[] lpxFilePaths)
		{
			for (int i=0; i<lpxFilePaths.GetUpperBound(0)+1; i++) {
				this.addEngine(lpxFilePaths[i]);
			}
		}

		public bool editEngine(ListViewItemIEad targetItem , bool checkDefTitle)
		{
			EditEngineIEad windowEditEngineIEad = new EditEngineIEad(targetItem,itemsTitles,checkDefTitle);
			// The dialog changes the caller's item in place only on OK, and the return value tells
			// whether it was accepted.
			DialogResult windowResult = windowEditEngineIEad.ShowDialog(this.TopLevelControl);
			windowEditEngineIEad.Dispose();
			if (windowResult == DialogResult.OK) {
				return true;
			}else{
				return false;
			}
		}

		public bool editEngine(ListViewItemIEad targetItem)
		{
			return this.editEngine(targetItem, false);
		}

		public bool editEngine(int itemIndex,bool checkDefTitle)
		{
			ListViewItemIEad listViewItem = (ListViewItemIEad)this.Items[itemIndex];
			return this.editEngine(listViewItem,checkDefTitle);
		}

		public bool editEngine(int itemIndex)
		{
			return editEngine(itemIndex,false);
		}

		public void deleteEngine(int itemIndex)
		{
			ListViewItemIEad listViewItem = (ListViewItemIEad)this.Items[itemIndex];
			listViewItem.Remove();
			// After Remove, the same index holds the next entry. Removing the last entry selects
			// the new last one: deleting index 2 of 3 selects index 1. Emptying the list selects
			// nothing.
			if (itemIndex != this.Items.Count) {
				this.Items[itemIndex].Selected = true;
			}else{
				if (itemIndex != 0) {
					this.Items[itemIndex-1].Selected = true;
				}
			}
		}

		public void writeReg()
		{
			String subKeyName = @"Software\Microsoft\Internet Explorer\SearchUrl\";
			// Passing false makes a missing key no error. Removing and recreating the key makes
			// entries deleted from the list disappear from the registry as well.
			Registry.CurrentUser.DeleteSubKeyTree(subKeyName, false);
			Registry.CurrentUser.CreateSubKey(subKeyName).Close();
			for(int i=0 ; i < this.Items.Count ; i++){
					// Each title becomes a subkey name with the URL as its default value.
					// Validation on adding kept titles non-empty, space-free and unique.
					RegistryKey subKey = Registry.CurrentUser.CreateSubKey(subKeyName + ((ListViewItemIEad)this.Items[i]).Title);
					subKey.SetValue("",((ListViewItemIEad)this.Items[i]).URL);
					subKey.Close();
			}
		}
	}
}
