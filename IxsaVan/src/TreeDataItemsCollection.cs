using System;
using System.Collections;

namespace IxsaVan
{
	/// <summary>
	/// TreeDataItemのコレクションクラスです。
	/// </summary>
	public class TreeDataItemsCollection : ICollection, System.ICloneable
	{
		#region  メンバ変数
		/// <summary>
		/// TreeDataItemを格納するArrayList
		/// </summary>
		private ArrayList itemsCollection = new ArrayList();
		/// <summary>
		/// すべてのTreeDataNodeのリスト
		/// </summary>
		static private ArrayList allParentNodes = new ArrayList();
		#endregion

		/// <summary>
		/// 指定したTreeDataItemのコレクションのプロパティです
		/// </summary>
		public TreeDataItem this[int index]
		{
			get
			{
				return (TreeDataItem) itemsCollection[index];
			}
			set
			{
				itemsCollection[index] = value;
			}
		}

		/// <summary>
		/// TreeDataNodeオブジェクトが保持するすべてのTreeDataNodeを配列にして返します。
		/// </summary>
		static public TreeDataNode[] AllParentNodes
		{
			get
			{
				// Builds a fresh copy on each call; callers that index it in a loop rebuild it
				// every time.
				TreeDataNode[] items = new TreeDataNode[allParentNodes.Count];
				for( int i = 0; i < allParentNodes.Count; i++ )
				{
					items[i] = (TreeDataNode)allParentNodes[i];
				}
				return items;
			}
		}

		/// <summary>
		/// このコレクションが保持しているTreeDataItemの数を返します。
		/// </summary>
		public int Count
		{
			get{ return itemsCollection.Count; }
		}

		/// <summary>
		/// TreeDataItemを追加します
		/// </summary>
		/// <param name="item"></param>
		public TreeDataItem Add( TreeDataItem item )
		{
			// Routes through Insert so nodes are also recorded in the shared node list.
			this.Insert( itemsCollection.Count, item );
			return item;
		}

		/// <summary>
		/// 指定した位置にTreeDataItemを格納します
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		public TreeDataItem Insert( int index, TreeDataItem item )
		{
			itemsCollection.Insert( index, item );
			// Keeps each node in the shared list at most once, even if it is inserted in several
			// places.
			if( item is TreeDataNode && !(allParentNodes.Contains( item )) )
			{
				allParentNodes.Add( item );
			}
			return item;
		}

		/// <summary>
		/// TreeDataItemを削除します
		/// </summary>
		/// <param name="item"></param>
		public void Remove( TreeDataItem item )
		{
			itemsCollection.Remove(item);
			// A removed node leaves the shared list once it holds no items; one that still holds
			// items stays listed, so they keep it as their Parent.
			if( item is TreeDataNode && ((TreeDataNode)item).Items.Count == 0 )
			{
				allParentNodes.Remove(item);
			}
		}

		/// <summary>
		/// 指定した位置にあるTreeDataItemを削除します
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt( int index )
		{
			// Removes the first equal item, which is the one at index unless the same item appears
			// earlier too.
			itemsCollection.Remove( itemsCollection[index] );
		}
		
		/// <summary>
		/// 指定した配列にTreeDataItemの全部のコレクションをコピーします。
		/// </summary>
		/// <param name="array"></param>
		public void CopyTo( Array array )
		{itemsCollection.CopyTo( array );}

		/// <summary>
		/// 指定した位置から、TreeDataItemをコピーして、
		/// 指定した配列に指定のアイテム数だけコピーします
		/// </summary>
		/// <param name="index"></param>
		/// <param name="array"></param>
		/// <param name="arrayIndex"></param>
		/// <param name="count"></param>
		public void CopyTo( int index, Array array,	int arrayIndex,	int count )
		{itemsCollection.CopyTo( index, array, arrayIndex, count);}

		/// <summary>
		/// 指定した配列に指定の位置にTreeDataItemの全部のコレクションをコピーします
		/// </summary>
		/// <param name="array"></param>
		/// <param name="arrayIndex"></param>
		public void CopyTo( Array array, int arrayIndex  )
		{itemsCollection.CopyTo( array, arrayIndex );}

		/// <summary>
		/// TreeDataItemのコレクションのためにIEnumeratorを返します
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{ return itemsCollection.GetEnumerator();}

		/// <summary>
		/// TreeDataItemの部分コレクションのためにIEnumeratorを返します
		/// </summary>
		/// <param name="index"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public IEnumerator GetEnumerator( int index,  int count )
		{ return itemsCollection.GetEnumerator( index, count );}

		/// <summary>
		/// TreeDataItemコレクションがスレッドセーフかどうかを示す値を取得します
		/// </summary>
		public bool IsSynchronized
		{
			get{ return itemsCollection.IsSynchronized;}
		}

		/// <summary>
		/// このTreeDataItemのコレクションへのアクセスを同期させるために使用できるオブジェクトを取得します。
		/// </summary>
		public object SyncRoot
		{
			get{ return itemsCollection.SyncRoot; }
		}

		/// <summary>
		/// すべてのアイテムをこのTreeDataItemのコレクションから削除します
		/// </summary>
		public void Clear()
		{
			// Goes through RemoveAt, so the shared node list is not touched when clearing.
			while( itemsCollection.Count >0 )
			{
				this.RemoveAt(0);
			}
		}

		/// <summary>
		/// TreeDataItemのコレクションに、指定した要素が含まれているかどうかを判断します
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool Contains( TreeDataItem item )
		{
			return ( itemsCollection.Contains(item) );
		}

		/// <summary>
		/// TreeDataItemのコレクションにおいて、指定したTreeDataItemが最初に現れる箇所のインデックスを検索します。
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public int	IndexOf( TreeDataItem item)
		{
			return itemsCollection.IndexOf(item);
		}

		/// <summary>
		/// インスタンスの複製を作成します。
		/// </summary>
		/// <returns>インスタンスの複製を表すObjectです。</returns>
		public virtual object Clone()
		{
			// MemberwiseClone would share the source ArrayList, so the clone gets its own list
			// before items are added.
			TreeDataItemsCollection clone = (TreeDataItemsCollection)this.MemberwiseClone();
			clone.itemsCollection = new ArrayList();
			for( int i = 0; i < this.Count ; i++ )
			{
				// Each item is cloned, so a node's children are copied deeply through
				// TreeDataNode.Clone.
				clone.Add( (TreeDataItem)this[i].Clone() );
			}
			return clone;
		}
	}
}
