namespace IxsaVan.Sleipnir
{
	/// <summary>
	/// 登録に追加する検索エンジンデータの有効チェック
	/// </summary>
	/// <remarks>OK以外の場合指定されたイベントハンドラにエラー内容を通知します。</remarks>
	public enum SleipnirItemValid
	{
		/// <summary>
		/// Like the other editor checks, valid is 0 and each other value names one empty field.
		/// </summary>
		valid,							//!<OK（例外なし）
		textEmpty,						//!<検索エンジン名が空である
		subTextEmpty,					//!<検索エンジン検索URLが空である
	}
}
