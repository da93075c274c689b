/*
 * Holds the top level of a tree. Items keeps leaves and nodes in order, Nodes returns a new array
 * with only the TreeDataNode entries, and HasChildren reports whether that array is non-empty.
 */
using System;
using System.Collections;

namespace IxsaVan
{
	/// <summary>
	/// TreeViewのデータそのもの、Item(Parent または TreeDataLeaf)をコレクションの形式で持ちます。
	/// </summary>
	public class TreeData
	{
		#region メンバ変数
		/// <summary>
		/// Itemを格納するコレクション。
		/// </summary>
		private TreeDataItemsCollection m_Items = new TreeDataItemsCollection();
		#endregion

		/// <summary>
		/// TreeDataItemのコレクションオブジェクトを取得します。
		/// </summary>
		public TreeDataItemsCollection Items
		{
			get{ return m_Items; }
		}

		/// <summary>
		/// ノードからなる配列を取得します。
		/// </summary>
		public TreeDataNode[] Nodes
		{
			get
			{
				ArrayList tmp = new ArrayList();
				for( int i=0; i<Items.Count; i++ )
				{
					if( Items[i] is TreeDataNode )
					{
						tmp.Add( Items[i] );
					}
				}
				TreeDataNode[] nodes = new TreeDataNode[ tmp.Count ];
				tmp.CopyTo( nodes ); 
				return nodes;
			}
		}

		/// <summary>
		/// 子ノードを持っているかどうかを表す値を取得します。
		/// </summary>
		public bool HasChildren
		{
			get
			{
				// GetUpperBound(0) is -1 for an empty array, so any node among Items gives true;
				// leaves alone do not count.
				if( this.Nodes.GetUpperBound( 0 ) != -1 )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
	}
}
