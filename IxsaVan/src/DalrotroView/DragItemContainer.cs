/*
 * Wraps any object in a container that serializes itself. GetObjectData writes the wrapped object
 * under the key "tag", and the serialization constructor reads it back with the same key, so the
 * two must stay in step. The wrapped object must itself be serializable for the container to
 * serialize.
 */
using System;
using System.Runtime.Serialization ;

namespace IxsaVan.DalrotroView
{
	#region DragItemContainer
	/// <summary>
	/// DragItemContainer の概要の説明です。
	/// </summary>
	[Serializable]
	public class DragItemContainer : System.Runtime.Serialization.ISerializable
	{
		#region 変数
		private object tag = null;
		#endregion

		#region プロパティ
		#region Tag
		public object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		} 
		#endregion
		#endregion
		#region 公開メソッド

		#region GetObjectData
		public void GetObjectData(SerializationInfo info,StreamingContext context)  
		{
			// The key must match the one read in the serialization constructor.
			info.AddValue("tag",tag);
		} 
		#endregion
		#endregion
		#region コンストラクタ

		#region DragItemContainerコンストラクタ
		/// <summary>
		/// dataプロパティ値を指定してDragItemContainerインスタンスを初期化する
		/// </summary>
		/// <param name="data">objectとして取得したいデータ</param>
		public DragItemContainer(object data )
		{
			this.Tag = data;
		} 
		#endregion

		#region DragItemContainerコンストラクタ
		public DragItemContainer(SerializationInfo info,StreamingContext ctxt) 
		{
			// GetValue returns null if the stored tag was null.
			Tag = info.GetValue("tag",typeof(object));
		}
		#endregion

		#endregion
	} 
	#endregion
}
