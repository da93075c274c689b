namespace IxsaVan.LpxDocument
{
	/// <summary>
	/// 入力要素の有るのメソッド型
	/// </summary>
	public enum Method
	{
		/// <summary>
		/// Get is the first member, value 0, so it is the default.
		/// </summary>
		Get,							//!<Get
		Post,							//!<Post
	}
}
