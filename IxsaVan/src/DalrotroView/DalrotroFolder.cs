/*
 * A folder item that owns a child list; anything added to that list gets this folder as its
 * parent. Clone makes a deep copy: the copy gets a fresh list owned by itself and a clone of each
 * child. Setting Text tells the view to update the folder node at the path from getPath.
 * FolderIndex gives this folder's position counting only the folders among its siblings.
 */
using System;

namespace IxsaVan.DalrotroView
{
	#region DalrotroFolder
	/// <summary>
	/// DalrotroFolder の概要の説明です。
	/// </summary>
	public class DalrotroFolder : DalrotroItem , ICloneable
	{
		#region 変数
		#region m_Items
		private DalrotroItemsCollection m_Items = null;
		#endregion

		#region m_Text
		private string m_Text = "";
		#endregion
		#endregion
		#region コンストラクタ
		#region DalrotroFolderDataコンストラクタ
		public DalrotroFolder()
		{
			m_Items = new DalrotroItemsCollection(this);
		}
		#endregion
		#endregion

		#region 公開メソッド
		#region CloneFolderData
		public override object Clone()
		{
			DalrotroFolder neoFolder = (DalrotroFolder)base.Clone();
			neoFolder.m_Text = m_Text;
			// The base clone is a MemberwiseClone, so without this line the copy would share the
			// original's child list.
			neoFolder.m_Items = new DalrotroItemsCollection(neoFolder);
			for ( int i = 0; i < Items.Count; i ++)
			{
				// Items is the original's list. Adding to neoFolder.Items sets each cloned child's
				// parent to neoFolder.
				neoFolder.Items.Add((DalrotroItem)Items[i].Clone());
			}
			return neoFolder;
		} 
		#endregion
		#region BeginEditTitle
		public void BeginEditTitle()
		{
			if( DalrotroView != null)
			{
				DalrotroView.beginEditTitle(this);
			}
		} 
		#endregion
		#endregion
		#region プロパティ
		#region タイトル
		public string Text
		{
			get
			{
				return m_Text;
			}
			set
			{
				m_Text = value;
				if( DalrotroView != null)
				{
					DalrotroView.updateFolderViewNode(this.getPath(),this);
				}
			}
		} 
		#endregion
		#region Items
		public DalrotroItemsCollection Items
		{
			get
			{
				return m_Items;
			}
		} 
		#endregion

		#region FolderIndex
		/// <summary>
		/// Non-folder siblings are skipped in the count. For example, with siblings [engine,
		/// folderA, separator, this], only folderA is counted, so the result is 1.
		/// </summary>
		public int FolderIndex
		{
			get
			{
				int folderIndex = 0;
				DalrotroItemsCollection parentItems;
				// A folder with no parent and no view returns 0.
				if ( Parent != null )
					parentItems = Parent.Items;
				else if ( DalrotroView != null )
					parentItems = DalrotroView.Items;
				else
					return 0;

				for( int i = 0; i < parentItems.Count; i ++)
				{
					if (parentItems[i] == this)
					{
						return folderIndex;
					}
					else if ( parentItems[i] is DalrotroFolder )
					{
						folderIndex ++;
					}
				}

				// This is reached only when the folder is missing from the list it claims to
				// belong to.
				throw new Exception("親とデータが不整合です");
			}
		} 
		#endregion
		#endregion
	} 
	#endregion
}
