/*
 * Copies per-user setup files from the executable's folder into an IxsaVan folder under the
 * roaming application data folder, then registers two Internet Explorer context menu entries in
 * the current user's registry hive. Files and folders are copied only when the destination is
 * missing, so a user's existing copies survive a rerun, while the registry values are rewritten
 * each time. The first exception stops the remaining steps and is shown in a message box.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Microsoft.Win32;


namespace IxsaVan.SetupHelper
{
	public class SetupHelper
	{
		public SetupHelper()
		{
		}

		/// <summary>
		/// Walks the source tree depth-first, overwriting existing destination files; attributes
		/// are copied only for folders it creates itself.
		/// </summary>
		private static void CopyDirectory(string sourceDirName, string destDirName)
		{
			if (Directory.Exists(destDirName) == false)
			{
				Directory.CreateDirectory(destDirName);
				File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
			}

			// The trailing separator lets child paths be built by plain concatenation, e.g. "C:\A"
			// becomes "C:\A\", so "x.txt" lands at "C:\A\x.txt".
			if (destDirName[destDirName.Length -1] != Path.DirectorySeparatorChar)
				destDirName = destDirName + Path.DirectorySeparatorChar;

			string[] files = Directory.GetFiles(sourceDirName);

			foreach (string file in files)
			{
				File.Copy(file, destDirName + Path.GetFileName(file), true);
			}

			string[] dirs = Directory.GetDirectories(sourceDirName);
            
			foreach (string dir in dirs)
			{
				CopyDirectory(dir, destDirName + Path.GetFileName(dir));
			}
		}

		[STAThread]
		static void Main()
		{
			try
			{
				Assembly myAssembly = Assembly.GetExecutingAssembly();
				// The running assembly's location gives the install folder, and the trailing
				// backslash lets file names below be appended directly.
				string lszExecDirectory = Path.GetDirectoryName(myAssembly.Location) + "\\";

				//アプリケーション設定用のXMLファイルをコピー
				if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan") == false)
				{
					Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\");
				}
				if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\" + "engines.xml") == false)
				{
					FileInfo fi = new FileInfo(lszExecDirectory + "engines.xml");
					fi.CopyTo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\" + "engines.xml", true);
				}

				//FormFilesディレクトリをごっそりコピー
				if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\FormFiles") == false)
				{
					// FormFiles is copied only when the destination folder is absent, so a partly
					// filled folder is never topped up.
					CopyDirectory(lszExecDirectory + "FormFiles",
								  Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\FormFiles");
				}

				//WBSの場合は、XML WBSの入口となるファイルをコピー
				if (Directory.Exists(lszExecDirectory + "WBS") == true)
				{
					// These two files are copied only when the install folder has a WBS subfolder.
					if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\" + "\\IxsaVan.htm") == false)
					{
						FileInfo fi = new FileInfo(lszExecDirectory + "WBS\\IxsaVan.htm");
						fi.CopyTo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\" + "IxsaVan.htm", true);
					}

					if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\" + "\\env.js") == false)
					{
						FileInfo fi = new FileInfo(lszExecDirectory + "WBS\\env.js");
						fi.CopyTo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IxsaVan\\" + "env.js", true);
					}
				}

				//IEのメニュー拡張をレジストリに手動登録
				RegistryKey rkIxsaVan = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\MenuExt\\Dalrotro検索\\");
				// CreateSubKey also opens an existing key, so a rerun overwrites these values.
				rkIxsaVan.SetValue("", lszExecDirectory + "IERCS\\RCSearch.htm");
				rkIxsaVan.SetValue("contexts", 0x11);
				rkIxsaVan.SetValue("Flags", 0x00000001);

				RegistryKey rkFormMaker = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\MenuExt\\FormMaker\\");
				rkFormMaker.SetValue("", lszExecDirectory + "FormMaker2\\FormMaker2.htm");
				rkFormMaker.SetValue("contexts", 0x04);
				rkFormMaker.SetValue("Flags", 0x00000001);
			}
			catch (Exception e)
			{
				// Steps finished before the failure are not undone.
				MessageBox.Show(e.Message, "実行エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
