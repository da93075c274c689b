namespace IxsaVan.IERCS
{
	public enum IERCSItemValid
	{
		/// <summary>
		/// Only valid counts as success; every other value names one failed check.
		/// </summary>
		valid,		//!<OK（例外なし）
		textEmpty,		//!<メニュー名が空である
		subTextEmpty,		//!<サブメニュー名が空である
		/// <summary>
		/// The check targets a file path, not text content.
		/// </summary>
		FileNotFound,		//!<指定ファイル不存在
	}
}
