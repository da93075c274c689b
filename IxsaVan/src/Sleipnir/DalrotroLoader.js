// 検索エンジンの整理 - Dalrotro検索 (IxsaVan.exe) を起動します。
// インストール先は SetupHelper が登録した IE メニューのキーから求めます。
// その既定値は <インストール先>\IERCS\RCSearch.htm です。
var shell = new ActiveXObject("WScript.Shell");
var page = shell.RegRead("HKCU\\Software\\Microsoft\\Internet Explorer\\MenuExt\\Dalrotro検索\\");
var folder = page.substring(0, page.lastIndexOf("\\IERCS\\") + 1);
shell.Run("\"" + folder + "IxsaVan.exe\"");
