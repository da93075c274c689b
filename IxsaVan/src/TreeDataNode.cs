/*
 * Represents a tree node that owns its own TreeDataItemsCollection of children, which may mix
 * leaves and nodes. Nodes filters the children down to nodes only. NodeIndex, NextNode and
 * PrevNode move among sibling nodes and skip any leaves between them. Clone copies the node and,
 * through the collection's Clone, each child in turn. Because those children are added back with
 * Add, cloned nodes are registered in the shared static list.
 */
using System;
using System.Collections;

namespace IxsaVan
{
	/// <summary>
	/// ツリーを構成する要素のうち、ノードに相当するクラス
	/// </summary>
	public class TreeDataNode : TreeDataItem, System.ICloneable
	{
		#region メンバ変数
		/// <summary>
		/// 配下のTreeDataItemを保持するコレクションオブジェクト。
		/// </summary>
		private TreeDataItemsCollection m_Items = new TreeDataItemsCollection();
		#endregion

		#region プロパティ
		/// <summary>
		/// 配下のTreeDataItemのコレクションオブジェクトを取得します。
		/// </summary>
		public TreeDataItemsCollection Items
		{
			get{ return m_Items; }
		}

		/// <summary>
		/// 子のノードが配列になったものを返します。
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
		public bool HasChildNode
		{
			get
			{
				// An empty array has upper bound -1, so only child nodes, not leaves, make this
				// true.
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

		/// <summary>
		/// 自分（このインスタンス）の次のノードを返します。もし存在しない時はnullを返します。
		/// </summary>
		public TreeDataNode NextNode
		{
			get
			{
				if( Parent == null )
				{
					return null;
				}
				else
				{
					// Positions count sibling nodes only. With children A, a leaf, then B, A has
					// NodeIndex 0 and NextNode returns B, not the leaf.
					if( this.NodeIndex + 1 < this.Parent.Nodes.Length )
					{
						return Parent.Nodes[this.NodeIndex + 1];
					}
					else
					{
						return null;
					}
				}
			}
		}

		/// <summary>
		/// 自分（このインスタンス）の一つ前のノードを返します。もし存在しない時はnullを返します。
		/// </summary>
		public TreeDataNode PrevNode
		{
			get
			{
				if( Parent == null )
				{
					return null;
				}
				else
				{
					if( this.NodeIndex != 0 )
					{
						return Parent.Nodes[this.NodeIndex - 1];
					}
					else
					{
						return null;
					}
				}
			}
		}

		/// <summary>
		/// 親の TreeDataNodesコレクションのメンバ用インデックスを取得します。
		/// </summary>
		public int NodeIndex
		{
			get
			{
				if( Parent == null )
				{
					// Nodes with no Parent, such as top-level ones, report 0.
					return 0;
				}
				for( int i = 0; i < Parent.Nodes.Length ; i++ )
				{
					if( this.Parent.Nodes[i].Equals(this) )
					{
						return i;
					}
				}
				throw new System.Exception("親のNodesコレクションに自らのインスタンスが見つかりませんでした。");
			}
		}
		#endregion

		/// <summary>
		/// インスタンスの複製を作成します。
		/// </summary>
		/// <returns>インスタンスの複製を表すObjectです。</returns>
		public override object Clone()
		{
			TreeDataNode clone = (TreeDataNode)this.MemberwiseClone();
			// Without this, the copy would share the original's child collection, and adding to
			// one would change both.
			clone.m_Items = (TreeDataItemsCollection)m_Items.Clone();
			return clone;
		}
	}
}
