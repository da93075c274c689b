using System;
using System.Collections;

namespace IxsaVan.DalrotroView
{
	#region DalrotroItem
	/// <summary>
	/// DalrotroItem の概要の説明です。
	/// </summary>
	public abstract class DalrotroItem : ICloneable
	{
		#region 変数
		/// <summary>
		/// Null for a top-level item, whose view is then held in dalrotroView instead.
		/// </summary>
		private DalrotroFolder parent = null;
		private DalrotroView dalrotroView = null;
		#endregion

		#region プロパティ
		#region Parent
		public DalrotroFolder Parent
		{
			get
			{
				return parent;
			}
		}
		#endregion
		#region DalrotroView
		public DalrotroView DalrotroView
		{
			get
			{
				// Items held directly by a view keep their own reference; nested items find the
				// view by walking up through their parents.
				if ( dalrotroView != null )
				{
					return dalrotroView;
				}
				else if ( parent != null )
				{
					return Parent.DalrotroView;
				}
				else
				{
					return null;
				}
			}
		}
		#endregion
		#region 次のアイテム
		public DalrotroItem NextItem
		{
			get
			{
				if( Siblings == null)
				{
					return null;
				}
				else if ( Index + 1 < Siblings.Count )
				{
					return Siblings[Index+1];
				}
				else
				{
					return null;
				}
			}
		}
		#endregion 
		#region 前のアイテム
		public DalrotroItem PrevItem
		{
			get
			{
				if( Siblings == null)
				{
					return null;
				}
				else if ( Index != 0 )
				{
					return Siblings[Index-1];
				}
				else
				{
					return null;
				}
			}
		} 
		#endregion
		#region Index
		/// <summary>
		/// 親が持つ該当オブジェクトのインデックスを返す。
		/// </summary>
		public int Index
		{
			get
			{
				if( Siblings == null)
				{
					// A detached item gives 0, so Index cannot tell it from the first child.
					return 0;
				}
				else
				{
					return Siblings.IndexOf(this);
				}
			}
		} 
		#endregion
		#region Siblings
		/// <summary>
		/// The list that holds this item: the parent's, or the view's own list for a top-level
		/// item. Null for a detached item.
		/// </summary>
		private DalrotroItemsCollection Siblings
		{
			get
			{
				if ( Parent != null )
				{
					return Parent.Items;
				}
				else if ( DalrotroView != null )
				{
					return DalrotroView.Items;
				}
				else
				{
					return null;
				}
			}
		}
		#endregion
		#endregion
		#region 公開メソッド

		#region Remove
		public void Remove()
		{
			if ( Siblings != null )
			{
				Siblings.Remove(this);
			}
		} 
		#endregion
		#endregion
		#region 非公開メソッド
		#region setParent
		internal void setParent(DalrotroFolder initParent )
		{
			parent = initParent;
		} 
		#endregion
		#region setDalrotroView
		internal void setDalrotroView(DalrotroView initDalrotroView)
		{
			dalrotroView = initDalrotroView;
		} 
		#endregion
		#region getPath
		internal int[] getPath()
		{
			ArrayList tmpList = new ArrayList();
			// Builds a path of folder-only positions from the top down, starting from this item's
			// parent. For example, an item inside the second folder of the third top-level folder
			// gives {2, 1}. The item's own position is not included.
			for( DalrotroFolder tmpParent = this.Parent; tmpParent != null; tmpParent = tmpParent.Parent )
			{
				tmpList.Insert(0,tmpParent.FolderIndex);
			}
			int[] returnValue = new int[tmpList.Count];
			tmpList.CopyTo(returnValue);
			return returnValue;
		} 
		#endregion
		#region CloneItem
		public virtual object Clone()
		{
			DalrotroItem neoItem = (DalrotroItem)this.MemberwiseClone();
			// The copy starts unattached; adding it to a collection sets its parent and view
			// again.
			neoItem.parent = null;
			neoItem.dalrotroView = null;
			return neoItem;
		} 
		#endregion
		#endregion
	} 
	#endregion
}
