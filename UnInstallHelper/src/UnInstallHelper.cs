/*
 * Removes per-user leftovers on uninstall: the IxsaVan folder under roaming application data, then
 * two Internet Explorer context-menu keys under the current user's registry hive. The first
 * exception stops the remaining steps and is reported.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace IxsaVan.UnInstallHelper
{
	public class UnInstallHelper
	{

		public UnInstallHelper()
		{
		}


		private static void Main()
		{
			try {

				//**** レジストリ削除
				if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan")) {
					// The true argument also deletes all subfolders and files.
					Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan", true);
				}
				// A null result means the key is absent, so deletion runs only when it exists.
				if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\MenuExt\Dalrotro検索\") != null) {
					Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Internet Explorer\MenuExt\Dalrotro検索\");
				}
				if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\MenuExt\FormMaker\") != null) {
					Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Internet Explorer\MenuExt\FormMaker\");
				}

				return;
			} catch (Exception err) {
				MessageBox.Show(err.Message, "実行エラー", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
		}

	}
}
