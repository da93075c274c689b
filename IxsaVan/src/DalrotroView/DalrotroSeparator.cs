/*
 * A marker item with no data of its own; Clone returns a detached copy made by the base clone.
 */
using System;

namespace IxsaVan.DalrotroView
{
	/// <summary>
	/// DalrotroSeparator の概要の説明です。
	/// </summary>
	public class DalrotroSeparator : DalrotroItem , ICloneable
	{

		#region コンストラクタ
		#region seperatorDataコンストラクタ
		public DalrotroSeparator()
		{
		} 
		#endregion
		#endregion
		#region Cloneメソッド
		public override object Clone()
		{
			return base.Clone();
		}
		#endregion
	}
}
