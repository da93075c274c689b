/*
 * Keeps an engine entry's title and sub-title strings and asks the owning view to redraw the entry
 * whenever either one changes. An entry that is attached to no view just stores the value. Clone
 * copies both strings onto the base copy, which has been detached.
 */
using System;

namespace IxsaVan.DalrotroView
{
	/// <summary>
	/// DalrotroEngine の概要の説明です。
	/// </summary>
	public class DalrotroEngine : DalrotroItem , ICloneable
	{
		#region 変数
		#region engineName
		private string m_Text = "";
		#endregion

		#region engineSubName
		private string m_SubText = "";
		#endregion
		#endregion 

		#region プロパティ
		#region Text
		public string Text
		{
			get
			{
				return m_Text;
			}
			set
			{
				m_Text = value;
				// The view is found through the chain of parents and is null for a detached entry,
				// so a detached entry skips the redraw.
				if(DalrotroView != null)
				{
					DalrotroView.updateEngineViewItem(this);
				}
			}
		} 
		#endregion
		#region SubText
		public string SubText
		{
			get
			{
				return m_SubText;
			}
			set
			{
				m_SubText = value;
				if(DalrotroView != null)
				{
					DalrotroView.updateEngineViewItem(this);
				}				
			}
		} 
		#endregion
		#endregion
		#region 公開メソッド
		#region CloneEngine
		public override object Clone()
		{
			// The base Clone clears the parent and the view, so the copy starts detached and its
			// own setters will not redraw anything.
			DalrotroEngine neoEngine = (DalrotroEngine)base.Clone();
			neoEngine.m_Text = m_Text;
			neoEngine.m_SubText = m_SubText;
			return neoEngine;
		} 
		#endregion
		#region BeginEditTitle
		public void BeginEditTitle()
		{
			if( DalrotroView != null )
			{
				DalrotroView.beginEditTitle(this);
			}
		} 
		#endregion
		#endregion
	}
}
