/*
 * A folder type that adds nothing; its constructor just runs the base one, which creates the child
 * list.
 */
using IxsaVan.DalrotroView;

namespace IxsaVan.IERCS
{
	/// <summary>
	/// IERCSFolder の概要の説明です。
	/// </summary>

	#region IERCSFolder
	public class IERCSFolder : DalrotroFolder
	{
	
		#region コンストラクタ
		public IERCSFolder():base()
		{
		}
		#endregion
	}
	#endregion
}
