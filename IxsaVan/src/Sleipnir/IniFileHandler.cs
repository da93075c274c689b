/*
 * Wraps the Windows kernel profile functions for reading and writing INI files through P/Invoke.
 * The private string import is reached through a static wrapper that allocates the buffer. The
 * byte-array, integer and write imports are public and are called directly.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace IxsaVan.Sleipnir{
	/// <summary>
	/// INIファイルを操作するためのユーティリティクラス
	/// </summary>
	class IniFileHandler {
		/// <summary>
		/// INIファイルの読み取りに使用するAPI関数GetPrivateProfileStringの宣言
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint="GetPrivateProfileString")]
		private static extern uint GetPrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			StringBuilder lpReturnedString,
			uint nSize,
			string lpFileName);
		
		/// <summary>
		/// Binds the ANSI entry point explicitly, so the returned bytes come back in the system
		/// code page rather than as UTF-16 text, and the caller decodes them.
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint="GetPrivateProfileStringA")]
		public static extern uint GetPrivateProfileStringByByteArray(
			string lpAppName,    
			string lpKeyName,   
			string lpDefault,   
			byte[] lpReturnedString,  
			uint nSize,     
			string lpFileName);
		
		/// <summary>
		/// INIファイルの読み取りに使用するAPI関数GetPrivateProfileIntの宣言
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint="GetPrivateProfileInt")]
		public static extern uint GetPrivateProfileInt(
			string lpAppName,
			string lpKeyName,
			int nDefault,
			string lpFileName);

		[DllImport("KERNEL32.DLL", EntryPoint="WritePrivateProfileString")]
		public static extern uint WritePrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpString,
			string lpFileName);
		
		/// <summary>
		/// GetPrivateProfileStringラッパーメソッド
		/// </summary>
		/// <param name="lpAppName">セクション名</param>
		/// <param name="lpKeyName">キー名</param>
		/// <param name="lpDefault">初期値</param>
		/// <param name="lpFileName">INIファイルのパス</param>
		/// <returns>キーの設定値</returns>
		public static string GetPrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			string lpFileName
			){
			// The capacity of 1024 is passed as nSize, so the API cuts a longer value short
			// instead of overflowing the buffer.
			StringBuilder buf = new StringBuilder(1024);
			GetPrivateProfileString(
				lpAppName,
				lpKeyName,
				lpDefault,
				buf,
				(uint)buf.Capacity,
				lpFileName);
			return buf.ToString();
		}
	}
}
