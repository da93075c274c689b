using System;
using IxsaVan.DalrotroView;

namespace IxsaVan.IERCS
{
	#region IERCSEngine
	/// <summary>
	/// IERCSEngine の概要の説明です。
	/// </summary>

	public class IERCSEngine:DalrotroEngine
	{
		#region 公開メソッド
		#region ItemValidater
		/// <summary>
		/// itemDataの妥当性を判断します。
		/// </summary>
		/// <returns>妥当性の判定結果</returns>
		public IERCSItemValid ItemValidator()
		{
			// Checks run in a fixed order and only the first failure is reported, so the editor
			// marks one field at a time.
			if ( Text == "" )
				return IERCSItemValid.textEmpty;

			if ( SubText == "" )
				return IERCSItemValid.subTextEmpty;

			string filePath = SubText;

			// "formfiles:" is 10 characters. It is replaced by the per-user FormFiles folder, so
			// "formfiles:a.lpx" resolves to ...\IxsaVan\FormFiles\a.lpx.
			if ( filePath.StartsWith(@"formfiles:") )
			{
				filePath = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + @"\IxsaVan\FormFiles\" + filePath.Remove(0,10);
			}

			// A missing file, or a path that cannot be checked, counts as FileNotFound.
			if ( System.IO.File.Exists(filePath) == false )
			{
				return IERCSItemValid.FileNotFound;
			}

			return IERCSItemValid.valid;
		}
		#endregion
		#endregion
	}
	#endregion
}
