/*
 * Defines the common base for tree entries and the leaf type. An item keeps no link to its parent.
 * Parent scans every node in the static list kept by TreeDataItemsCollection and returns the first
 * whose Items contains this item, so items held directly by a TreeData get null. Index, NextItem
 * and PrevItem all build on Parent and repeat that scan on each call.
 */
using System;

namespace IxsaVan
{
	/// <summary>
	/// ツリーを構成する要素の共通クラス
	/// </summary>
	public abstract class TreeDataItem : System.ICloneable
	{
		#region  プロパティ
		/// <summary>
		/// 親ノードを返します。親がいない場合はnull
		/// </summary>
		/// <value></value>
		public TreeDataNode Parent
		{
			get
			{
				for( int i=0; i < TreeDataItemsCollection.AllParentNodes.Length; i++ )
				{
					for( int j=0; j < TreeDataItemsCollection.AllParentNodes[i].Items.Count; j++ )
					{
						if( TreeDataItemsCollection.AllParentNodes[i].Items[j].Equals(this) )
						{
							return TreeDataItemsCollection.AllParentNodes[i];
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// 親の TreeDataItemsCollection のメンバ用インデックスを取得します。
		/// </summary>
		public int Index
		{
			get
			{
				if( Parent == null )
				{
					// Without a parent the index is 0, so Index alone cannot tell a top-level item
					// from a first child.
					return 0;
				}
				return Parent.Items.IndexOf(this);
			}
		}

		/// <summary>
		/// 次の TreeDataItemを返します。もし、存在しない時は、nullを返します
		/// </summary>
		/// <value></value>
		public TreeDataItem NextItem
		{
			get
			{
				if( Parent == null )
				{
					return null;
				}
				// For the last of three siblings Index is 2, and 3 < 3 fails, so null is returned.
				if( Index+1 < Parent.Items.Count )
				{
					return Parent.Items[Index+1];
				}
				return null;
			}
		}

		/// <summary>
		/// 一つ前の TreeDataItem を返します。もし、存在しない時は、nullを返します
		/// </summary>
		public TreeDataItem PrevItem
		{
			get
			{
				if( Parent == null ) 
				{
					return null;
				}
				if( Index != 0 )
				{
					return Parent.Items[Index-1];
				}
				return null;
			}
		}
		#endregion

		/// <summary>
		/// インスタンスの複製を作成します。
		/// </summary>
		/// <returns>インスタンスの複製を表すObjectです。</returns>
		public virtual object Clone()
		{
			// MemberwiseClone is shallow: the copy shares every reference field with the original.
			return this.MemberwiseClone();
		}
	}

	/// <summary>
	/// ツリーを構成する要素のうち、葉に相当するクラス
	/// </summary>
	public class TreeDataLeaf : TreeDataItem, System.ICloneable
	{
		/// <summary>
		/// インスタンスの複製を作成します。
		/// </summary>
		/// <returns>インスタンスの複製を表すObjectです。</returns>
		public override object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
