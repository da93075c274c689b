namespace IxsaVan
{
	/// <summary>
	/// 開始画面で選択された作業の列挙型
	/// </summary>
	public enum selectedFunction
	{
		/// <summary>
		/// Order is Sleipnir, IEadBar, IERClickSearch, None; Start.Main switches on these names,
		/// not on their values.
		/// </summary>
		Sleipnir,						//!<Sleipnirの検索エンジンリスト
		IEadBar,						//!<IEアドレスバーの検索エンジンリスト
		IERClickSearch,					//!<IE右クリックメニュー検索
		None,							//!<未選択
	}
}
