using System;
using System.Collections;

namespace IxsaVan.DalrotroView
{
	/// <summary>
	/// DalrotroItemsCollection の概要の説明です。
	/// </summary>

	#region DalrotroItemsCollection
	public class DalrotroItemsCollection : ICollection, System.Collections.IEnumerable ,System.ICloneable
	{
		#region 変数
		#region owner
		/// <summary>
		/// Exactly one of owner and ownerDalrotroView is set. A folder's child list uses owner; the
		/// view's top-level list uses ownerDalrotroView.
		/// </summary>
		private DalrotroFolder owner = null;
		#endregion
		#region ownerDalrotroView
		private DalrotroView ownerDalrotroView = null;
		#endregion
		#region DalrotroItemsCollection内のコレクションオブジェクト
		private ArrayList m_itemsCollection = new ArrayList(); 
		#endregion
		#endregion 
		#region コンストラクタ
		#region DalrotroItemsCollectionコンストラクタ
		internal DalrotroItemsCollection(DalrotroFolder initOwner ) 
		{
			this.owner = initOwner;
		}
		#endregion
		
		#region DalrotroItemsCollectionコンストラクタ
		internal DalrotroItemsCollection(DalrotroView initOwnerDalrotroView)
		{
			ownerDalrotroView = initOwnerDalrotroView;
		}
		#endregion
		#endregion 

		#region プロパティ
		#region this []
		public DalrotroItem this [int index]
		{
			get
			{
				return (DalrotroItem)m_itemsCollection[index];
			}
			set
			{
				// Goes through RemoveAt and Insert, so the replaced item is detached and the new one
				// attached with the same view updates as any removal and insertion.
				RemoveAt(index);
				Insert(index, value);
			}
		} 
		#endregion
		#region owner
		public DalrotroFolder Owner
		{
			get
			{
				return owner;
			}
		} 
		#endregion

		#region count
		public int Count
		{
			get
			{
				return m_itemsCollection.Count;
			}
		} 
		#endregion
		#endregion 

		#region 公開メソッド
		#region Add
		public DalrotroItem Add(DalrotroItem item )
		{
			item.setParent(this.Owner);
			item.setDalrotroView(ownerDalrotroView);

			// The engine list shows only the folder currently open in the view, so only changes to
			// that folder's list reach it.
			if( this.Owner != null && this.Owner.DalrotroView != null && this == this.Owner.DalrotroView.ContextFolder.Items )
			{
				this.Owner.DalrotroView.addEngineViewItem(item);
			}
			// The item must be in the list before getPath and FolderIndex run, because FolderIndex
			// throws for an item its parent does not contain.
			m_itemsCollection.Add(item);
			if ( item is DalrotroFolder )
			{
				if( this.Owner != null && this.Owner.DalrotroView != null )
				{
					// Both paths are the parent chain. The view resolves the folder's own position
					// from the folder itself.
					this.Owner.DalrotroView.addFolderViewNode(item.getPath(),(DalrotroFolder)item);
				}
				else if ( ownerDalrotroView != null )
				{
					ownerDalrotroView.addFolderViewNode(item.getPath(),(DalrotroFolder)item);
				}
			}
			return item;
		} 
		#endregion

		#region AddRange
		public void AddRange(DalrotroItemsCollection items)
		{
			for ( int i = 0; i < items.Count ; i ++ )
			{
				Add(items[i]);
			}
		} 
		#endregion

		#region Insert
		public DalrotroItem Insert(int index, DalrotroItem item)
		{
			item.setParent(this.Owner);
			item.setDalrotroView(ownerDalrotroView);

			// The engine list is updated before the item is in the list, so the view must not
			// depend on this collection yet.
			if ( this.Owner != null && this.Owner.DalrotroView != null && this == this.Owner.DalrotroView.ContextFolder.Items )
			{
				this.Owner.DalrotroView.insertEngineViewItem(index, item);
			}
			m_itemsCollection.Insert(index,item);
			if ( item is DalrotroFolder )
			{
				if ( this.Owner != null && this.Owner.DalrotroView != null )
				{
					// index is the position among all items, not among folders only. The view has
					// to work out the tree position itself.
					this.Owner.DalrotroView.insertFolderViewNode(item.getPath(),index,(DalrotroFolder)item);
				}
				else if ( ownerDalrotroView != null )
				{
					ownerDalrotroView.insertFolderViewNode(item.getPath(),index,(DalrotroFolder)item);
				}
			}
			return item;
		} 
		#endregion

		#region Remove
		public void Remove(DalrotroItem item)
		{
			if ( this.Owner != null && this.Owner.DalrotroView != null && this == this.Owner.DalrotroView.ContextFolder.Items )
			{
				this.Owner.DalrotroView.removeEngineViewItem(item);
			}
			m_itemsCollection.Remove(item);
			if ( item is DalrotroFolder )
			{
				if( this.Owner != null && this.Owner.DalrotroView != null )
				{
					// Runs after the item is taken out of the list, but while the parent is still
					// set, so getPath still gives the former parent's path.
					this.Owner.DalrotroView.removeFolderViewNode(item.getPath(),(DalrotroFolder)item);
				}
				else if ( ownerDalrotroView != null )
				{
					ownerDalrotroView.removeFolderViewNode(item.getPath(),(DalrotroFolder)item);
				}
			}
			// Detach last, since the view calls above still need the item's parent.
			item.setParent(null);
			item.setDalrotroView(null);
		} 
		#endregion

		#region RemoveAt
		public void RemoveAt(int index)
		{
			// Goes through Remove so the view updates and detach happen for index-based removal
			// too.
			Remove((DalrotroItem)m_itemsCollection[index]);
		} 
		#endregion

		#region ICollection メンバ
		#region CopyTo
		/// <summary>
		/// Collection の要素を Array にコピーします。
		/// </summary>
		/// <param name="array">コピー先のクラス</param>
		public void CopyTo(Array array)
		{
			m_itemsCollection.CopyTo(array);
		} 

		/// <summary>
		/// Collection の指定範囲の要素を Array にコピーします。
		/// </summary>
		/// <param name="index">IEnumerable 開始インデックス番号</param>
		/// <param name="array">コピー先のクラス</param>
		/// <param name="arrayIndex">コピー開始先Index</param>
		/// <param name="count">コピー個数</param>
		public void CopyTo(Int32 index,Array array,Int32 arrayIndex, Int32 count)
		{
			m_itemsCollection.CopyTo(index,array,arrayIndex,count);
		} 

		/// <summary>
		/// 指定した Array のインデックス Collectionで、Collection の要素を Array にコピーします。 
		/// Collection の要素を、Clone メソッドで作成したシャロー コピーの操作によりコピーします。
		/// </summary>
		/// <param name="array">コピー先</param>
		/// <param name="arrayIndex">コピー開始位置</param>
		public void CopyTo(Array array,Int32 arrayIndex)
		{
			m_itemsCollection.CopyTo(array,arrayIndex);
		} 
		#endregion

		#region GetEnumerator
		/// <summary>
		/// GetEnumeratorは以下の IEnumerable メソッドを呼び出し、列挙子を返します。
		/// </summary>
		/// <returns>IEnumeratorインターフェイス</returns>
		public IEnumerator GetEnumerator()
		{
			return m_itemsCollection.GetEnumerator();
		} 

		/// <summary>
		/// GetEnumeratorは以下の IEnumerable メソッドを呼び出し、列挙子を返します。
		/// </summary>
		/// <param name="index">コレクションの列挙子の初期位置であるインデックス。</param>
		/// <param name="count">コレクションの列挙子の初期位置から最後の要素を選択するカウント。 </param>
		/// <returns>IEnumeratorインターフェイス</returns>
		public IEnumerator GetEnumerator(Int32 index,Int32 count)
		{
			return m_itemsCollection.GetEnumerator(index,count);
		}

		#endregion
		#region IsSynchronized
		/// <summary>
		/// IsSynchronized は以下 IList 又は IEnumerable プロパティを返します。
		/// </summary>
		public Boolean IsSynchronized
		{
			get
			{
				return m_itemsCollection.IsSynchronized;
			}
		} 
		#endregion
		#region SyncRoot
		/// <summary>
		/// SyncRoot は以下 IList 又は IEnumerable プロパティを返します。
		/// </summary>
		public Object SyncRoot
		{
			get
			{
				return m_itemsCollection.SyncRoot;
			}
		} 
		#endregion
		#endregion 

		#region IListメソッド
		#region Clear
		/// <summary>
		/// Clearは、以下の IList メソッドを呼び出し、すべての要素を削除します。
		/// </summary>
		public void Clear()
		{
			// Removing one item at a time keeps each view update and detach per item, instead of a
			// bulk clear.
			while ( m_itemsCollection.Count > 0 )
			{
				RemoveAt(0);
			}
		} 
		#endregion

		#region Contains
		/// <summary>
		/// 以下 IList Collection メソッドをCollectionに置き換
		/// </summary>
		/// <param name="item">Collectionの要素</param>
		/// <returns>要素がCollection内に存在するかどうか</returns>
		public Boolean Contains(DalrotroItem item)
		{
			return m_itemsCollection.Contains(item);
		} 
		#endregion

		#region IndexOf
		/// <summary>
		/// IndexOf は以下の IList メソッドを呼び出し、整数値を返します。
		/// </summary>
		/// <param name="item">検出されるオブジェクト</param>
		/// <returns>ベース リストに存在する場合は value のインデックス。</returns>
		public Int32 IndexOf(DalrotroItem item)
		{
			return m_itemsCollection.IndexOf(item);
		}
		#endregion
		#endregion


		#region Cloneメソッド
		/// <summary>
		/// 各要素を複製した新しいコレクションを返します。
		/// </summary>
		public virtual object Clone()
		{
			DalrotroItemsCollection neoItemsCollection 
				= (DalrotroItemsCollection)this.MemberwiseClone();
			// The clone is detached from any folder or view, so adding copies here triggers no
			// view updates.
			neoItemsCollection.owner = null;
			neoItemsCollection.ownerDalrotroView = null;
			// Replace the shared list from MemberwiseClone, so the copy does not alias the
			// source's items.
			neoItemsCollection.m_itemsCollection = new ArrayList();
			for( int i = 0; i < Count; i ++)
			{
				neoItemsCollection.Add((DalrotroItem)this[i].Clone());
			}
			return neoItemsCollection;
		} 
		#endregion
		#endregion 
	} 
	#endregion
}
