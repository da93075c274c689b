/*
 * A Windows Forms control that shows a folder tree on the left and, on the right, a details list
 * of whatever folder is current in ContextFolder; setting that property rebuilds the list. The
 * internal add, insert, update and remove methods let outside code mirror model changes into the
 * two views, with folders located by an index path through the tree nodes. Both views start drags
 * by wrapping the model item in a DragItemContainer; the drop handler adds a clone to the target
 * folder, and the drag source removes the original when the result includes Move. Label edits
 * write back to the model item's Text, and m_previousItem remembers which row carries the drawn
 * insertion marker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxsaVan.DalrotroView
{
	/// <summary>
	/// DalrotroView はDalrotro専用のビューです。
	/// </summary>
	public class DalrotroView : System.Windows.Forms.UserControl
	{
    /// <summary>
    /// Image indexes into engineImageList, which both views share; the separator's -1 leaves its
    /// row with no image.
    /// </summary>
    private const int imageIndex_Engine = 1;
    private const int imageIndex_Folder = 2;
    private const int imageIndex_Separator = -1;
    /// <summary>
    /// Texts shown in the URL column for folder and separator rows, where an engine would show its
    /// SubText.
    /// </summary>
    private const string subItem_Folder = "＜フォルダ＞";
    private const string subItem_Separator = "＜セパレータ＞";

    /// <summary>
    /// Signature of ItemEdit, which EngineView_ItemActivate raises with the activated engine's row
    /// index.
    /// </summary>
    public delegate void DalrotroViewEventHandler(object sender, DalrotroViewEventArgs e);

    /// <summary>
    /// Builds the tree panel, splitter and details list, sets their sizes and docking, loads the
    /// shared image list from resources and wires every drag, edit and selection handler below.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DalrotroView));
      this.leftPanel = new System.Windows.Forms.Panel();
      this.FolderView = new System.Windows.Forms.TreeView();
      this.engineImageList = new System.Windows.Forms.ImageList(this.components);
      this.editorSplitter = new System.Windows.Forms.Splitter();
      this.rightPanel = new System.Windows.Forms.Panel();
      this.EngineView = new System.Windows.Forms.ListView();
      this.CHeaderEngine = new System.Windows.Forms.ColumnHeader();
      this.CHeaderURL = new System.Windows.Forms.ColumnHeader();
      this.leftPanel.SuspendLayout();
      this.rightPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // leftPanel
      // 
      this.leftPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.leftPanel.Controls.Add(this.FolderView);
      this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
      this.leftPanel.Location = new System.Drawing.Point(0, 0);
      this.leftPanel.Name = "leftPanel";
      this.leftPanel.Size = new System.Drawing.Size(160, 264);
      this.leftPanel.TabIndex = 5;
      // 
      // FolderView
      // 
      this.FolderView.AllowDrop = true;
      this.FolderView.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.FolderView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.FolderView.FullRowSelect = true;
      this.FolderView.ImageList = this.engineImageList;
      this.FolderView.Location = new System.Drawing.Point(0, 0);
      this.FolderView.Name = "FolderView";
      this.FolderView.ShowLines = false;
      this.FolderView.ShowPlusMinus = false;
      this.FolderView.ShowRootLines = false;
      this.FolderView.Size = new System.Drawing.Size(156, 260);
      this.FolderView.TabIndex = 3;
      this.FolderView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FolderView_MouseDown);
      this.FolderView.DragOver += new System.Windows.Forms.DragEventHandler(this.FolderView_DragOver);
      this.FolderView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FolderView_AfterSelect);
      this.FolderView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.FolderView_AfterLabelEdit);
      this.FolderView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FolderView_ItemDrag);
      this.FolderView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FolderView_DragDrop);
      // 
      // engineImageList
      // 
      this.engineImageList.ImageSize = new System.Drawing.Size(16, 16);
      this.engineImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("engineImageList.ImageStream")));
      this.engineImageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // editorSplitter
      // 
      this.editorSplitter.Location = new System.Drawing.Point(160, 0);
      this.editorSplitter.Name = "editorSplitter";
      this.editorSplitter.Size = new System.Drawing.Size(8, 264);
      this.editorSplitter.TabIndex = 7;
      this.editorSplitter.TabStop = false;
      // 
      // rightPanel
      // 
      this.rightPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.rightPanel.Controls.Add(this.EngineView);
      this.rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rightPanel.Location = new System.Drawing.Point(168, 0);
      this.rightPanel.Name = "rightPanel";
      this.rightPanel.Size = new System.Drawing.Size(352, 264);
      this.rightPanel.TabIndex = 8;
      // 
      // EngineView
      // 
      this.EngineView.AllowDrop = true;
      this.EngineView.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.EngineView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                  this.CHeaderEngine,
                                                                                  this.CHeaderURL});
      this.EngineView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.EngineView.FullRowSelect = true;
      this.EngineView.HideSelection = false;
      this.EngineView.Location = new System.Drawing.Point(0, 0);
      this.EngineView.MultiSelect = false;
      this.EngineView.Name = "EngineView";
      this.EngineView.Size = new System.Drawing.Size(348, 260);
      this.EngineView.SmallImageList = this.engineImageList;
      this.EngineView.TabIndex = 0;
      this.EngineView.View = System.Windows.Forms.View.Details;
      this.EngineView.ItemActivate += new System.EventHandler(this.EngineView_ItemActivate);
      this.EngineView.DragOver += new System.Windows.Forms.DragEventHandler(this.EngineView_DragOver);
      this.EngineView.DragDrop += new System.Windows.Forms.DragEventHandler(this.EngineView_DragDrop);
      this.EngineView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.EngineView_AfterLabelEdit);
      this.EngineView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.EngineView_ItemDrag);
      this.EngineView.LostFocus += new System.EventHandler(this.EngineView_LostFocus);
      this.EngineView.DragLeave += new System.EventHandler(this.EngineView_DragLeave);
      // 
      // CHeaderEngine
      // 
      this.CHeaderEngine.Text = "エンジン";
      this.CHeaderEngine.Width = 120;
      // 
      // CHeaderURL
      // 
      this.CHeaderURL.Text = "URL";
      this.CHeaderURL.Width = 219;
      // 
      // DalrotroView
      // 
      this.Controls.Add(this.rightPanel);
      this.Controls.Add(this.editorSplitter);
      this.Controls.Add(this.leftPanel);
      this.Name = "DalrotroView";
      this.Size = new System.Drawing.Size(520, 264);
      this.leftPanel.ResumeLayout(false);
      this.rightPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Every list row is built here, so rows and model items always carry the same text, icon and
    /// Tag.
    /// </summary>
    private ListViewItem createNewListViewItem(DalrotroItem item)
    {
      ListViewItem viewitem = new ListViewItem();
      setproperty(viewitem, item);
      return viewitem;
    }

    /// <summary>
    /// Only folder children become child nodes, so a node's index among its siblings counts folders
    /// only. For example, items [engine, folder A, engine, folder B] give nodes [A, B], and B is
    /// node 1.
    /// </summary>
    private TreeNode createNewTreeNode(DalrotroFolder folder)
    {
      TreeNode viewnode = new TreeNode();
      setproperty(viewnode, folder);
      for (int i = 0; i < folder.Items.Count; i++)
      {
        if (folder.Items[i] is DalrotroFolder)
        {
          viewnode.Nodes.Add(createNewTreeNode((DalrotroFolder)folder.Items[i]));
        }
      }
      return viewnode;
    }
    /// <summary>
    /// Tag holds the model folder so that handlers can get from a node back to the model.
    /// </summary>
    private TreeNode setproperty(TreeNode node, DalrotroFolder folder)
    {
      node.Tag = folder;
      node.Text = folder.Text;
      node.ImageIndex = imageIndex_Folder;
      node.SelectedImageIndex = imageIndex_Folder;
      return node;
    }

    /// <summary>
    /// Fills column 0 with the name and column 1 with the URL or a marker text; an item that is
    /// neither an engine nor a folder is treated as a separator and keeps an empty name.
    /// </summary>
    private ListViewItem setproperty(ListViewItem item, DalrotroItem lapitem)
    {
      if (lapitem is DalrotroEngine)
      {
        item.Text = ((DalrotroEngine)lapitem).Text;
        item.SubItems.Add("");
        item.SubItems[0].Text = ((DalrotroEngine)lapitem).Text;
        item.SubItems[1].Text = ((DalrotroEngine)lapitem).SubText;
        item.ImageIndex = imageIndex_Engine;
        item.Tag = lapitem;
        return item;
      }
      else if (lapitem is DalrotroFolder)
      {
        item.Text = ((DalrotroFolder)lapitem).Text;
        item.SubItems.Add("");
        item.SubItems[0].Text = ((DalrotroFolder)lapitem).Text;
        item.SubItems[1].Text = subItem_Folder;
        item.ImageIndex = imageIndex_Folder;
        item.Tag = lapitem;
        return item;
      }
      else
      {
        item.SubItems.Add("");
        item.SubItems[1].Text = subItem_Separator;
        item.ImageIndex = imageIndex_Separator;
        item.Tag = lapitem;
        return item;
      }
    }

    /// <summary>
    /// Raised only when some handler is subscribed.
    /// </summary>
    protected virtual void OnItemEdit(DalrotroViewEventArgs e)
    {
      if (ItemEdit != null)
      {
        ItemEdit(this, e);
      }
    }

    #region パブリッククラス

    /// <summary>
    /// With a null ContextFolder the list is simply left empty.
    /// </summary>
    internal void updateEngineView()
    {
      EngineView.Items.Clear();
      if(ContextFolder != null)
      {
        addRangeEngineViewItem(ContextFolder.Items);
      }
    }

    internal void addEngineViewItem(DalrotroItem item)
    {
      EngineView.Items.Add(this.createNewListViewItem(item));
    }

    /// <summary>
    /// Builds every row first and adds them in one AddRange call.
    /// </summary>
    internal void addRangeEngineViewItem(DalrotroItemsCollection items)
    {
      ListViewItem[] viewitems = new ListViewItem[items.Count];
      for (int i = 0; i < items.Count; i++)
      {
        viewitems[i] = createNewListViewItem(items[i]);
      }
      EngineView.Items.AddRange(viewitems);
    }

    /// <summary>
    /// The index must match the item's position in ContextFolder.Items so that item.Index keeps
    /// addressing the right row.
    /// </summary>
    internal void insertEngineViewItem(int index, DalrotroItem item)
    {
      EngineView.Items.Insert(index, createNewListViewItem(item));
    }

    /// <summary>
    /// Finds the row by item.Index, which relies on the rows being in the same order as
    /// ContextFolder.Items.
    /// </summary>
    internal void updateEngineViewItem(DalrotroItem item)
    {
      setproperty(EngineView.Items[item.Index], item);
    }

    internal void removeEngineViewItem(DalrotroItem item)
    {
      EngineView.Items.RemoveAt(item.Index);
    }

    internal void removeAtEngineViewItem(int index)
    {
      EngineView.Items.RemoveAt(index);
    }

    /// <summary>
    /// Each path element is a node index at one depth, and an empty path means the root level. For
    /// example, path {1, 0} selects FolderView.Nodes[1].Nodes[0].Nodes. The new node's parent is
    /// then expanded so that it can be seen; root nodes have no parent.
    /// </summary>
    internal void addFolderViewNode(int[] path, DalrotroFolder folder)
    {
      TreeNodeCollection Nodes = FolderView.Nodes;
      for (int i = 0; i <= path.GetUpperBound(0); i++)
      {
        Nodes = Nodes[path[i]].Nodes;
      }
      TreeNode node = createNewTreeNode(folder);
      Nodes.Add(node);
      if (node.Parent != null)
      {
        node.Parent.Expand();
      }
    }

    /// <summary>
    /// Throws on the first non-folder, so callers must pass a collection of folders only.
    /// </summary>
    internal void addRangeFolderViewNode(int[] path, DalrotroItemsCollection folders)
    {
      TreeNodeCollection Nodes = FolderView.Nodes;
      for (int i = 0; i <= path.GetUpperBound(0); i++)
      {
        Nodes = Nodes[path[i]].Nodes;
      }
      TreeNode[] viewnodes = new TreeNode[folders.Count];
      for (int i = 0; i < folders.Count; i++)
      {
        if (!(folders[i] is DalrotroFolder))
        {
          throw new Exception("DalrotroFolder以外のインスタンスが含まれています。");
        }
        viewnodes[i] = createNewTreeNode((DalrotroFolder)folders[i]);
      }
      Nodes.AddRange(viewnodes);
    }

    /// <summary>
    /// index is the folder's position in its model collection, counting engines and separators too,
    /// and it is turned into a node position by counting the folders before it. For example, parent
    /// items [engine, folder, engine, folder] with index 3 give folderIndex 1.
    /// </summary>
    internal void insertFolderViewNode(int[] path, int index, DalrotroFolder folder)
    {
      TreeNodeCollection Nodes = FolderView.Nodes;
      for (int i = 0; i <= path.GetUpperBound(0); i++)
      {
        Nodes = Nodes[path[i]].Nodes;
      }
      int folderIndex = 0;
      DalrotroItemsCollection folders = null;
      // A top-level folder has no Parent, so its siblings come from the owning view's Items.
      if (folder.Parent != null)
      {
        folders = folder.Parent.Items;
      }
      else if (folder.DalrotroView != null)
      {
        folders = folder.DalrotroView.Items;
      }
      else
      {
        throw new Exception("親が見つかりません。");
      }
      for (int i = 0; i < index; i++)
      {
        if (folders[i] is DalrotroFolder)
        {
          folderIndex++;
        }
      }
      TreeNode node = createNewTreeNode(folder);
      Nodes.Insert(folderIndex, node);
      if (node.Parent != null)
      {
        node.Parent.Expand();
      }
    }

    /// <summary>
    /// Matches children by Tag equality; when nothing matches, no node changes.
    /// </summary>
    internal void updateFolderViewNode(int[] path, DalrotroFolder folder)
    {
      TreeNodeCollection Nodes = FolderView.Nodes;
      for (int i = 0; i <= path.GetUpperBound(0); i++)
      {
        Nodes = Nodes[path[i]].Nodes;
      }
      for(int i=0; i<Nodes.Count; i++)
      {
        if(Nodes[i].Tag.Equals(folder))
        {
          setproperty(Nodes[i], folder);
          break;
        }
      }
    }

    /// <summary>
    /// Refreshes the node at a known position from its own Tag.
    /// </summary>
    internal void updateAtFolderViewNode(int[] path, int index)
    {
      TreeNodeCollection Nodes = FolderView.Nodes;
      for (int i = 0; i <= path.GetUpperBound(0); i++)
      {
        Nodes = Nodes[path[i]].Nodes;
      }
      setproperty(Nodes[index], (DalrotroFolder)Nodes[index].Tag);
    }

    /// <summary>
    /// Removes only the first child whose Tag equals folder.
    /// </summary>
    internal void removeFolderViewNode(int[] path, DalrotroFolder folder)
    {
      TreeNodeCollection Nodes = FolderView.Nodes;
      for (int i = 0; i <= path.GetUpperBound(0); i++)
      {
        Nodes = Nodes[path[i]].Nodes;
      }
      for (int i = 0; i < Nodes.Count; i++)
      {
        if(Nodes[i].Tag.Equals(folder))
        {
          Nodes.RemoveAt(i);
          break;
        }
      }
    }

    internal void removeAtFolderViewNode(int[] path, int index)
    {
      TreeNodeCollection Nodes = FolderView.Nodes;
      for (int i = 0; i <= path.GetUpperBound(0); i++)
      {
        Nodes = Nodes[path[i]].Nodes;
      }
      Nodes.RemoveAt(index);
    }

    #endregion

    #region イベントドリブン

    /// <summary>
    /// Activation also fires on the row's edges, so the selection check confirms that a row was
    /// actually hit.
    /// </summary>
    private void EngineView_ItemActivate(object sender, System.EventArgs e)
    {
      //アイテムの右端・左端をクリックする、またはダブルクリックするとアクティベートされるので
      //ここでまずアイテムをクリックしたかどうかを判定
      if (this.EngineView.SelectedIndices.Count > 0)
      {
        //フォルダーの位置をチェック
        if (EngineView.SelectedItems[0].Tag is DalrotroFolder)
        {
          // FolderIndex is read before ContextFolder is set, because setting it clears and refills
          // the list.
          int folderIndex = ((DalrotroFolder)EngineView.SelectedItems[0].Tag).FolderIndex;
          ContextFolder = (DalrotroFolder)EngineView.SelectedItems[0].Tag;
          int[] path = ContextFolder.getPath();
          // The path leads to the collection that holds the folder's node, and each step expands
          // its node so that the selected node can be seen; selecting it fires
          // FolderView_AfterSelect.
          TreeNodeCollection Nodes = FolderView.Nodes;
          for (int i = 0; i <= path.GetUpperBound(0); i++)
          {
            Nodes[path[i]].Expand();
            Nodes = Nodes[path[i]].Nodes;
          }
          FolderView.SelectedNode = Nodes[folderIndex];
          FolderView.Focus();
        }
        else if (EngineView.SelectedItems[0].Tag is DalrotroEngine)
        {
          // Engines are not edited here; the row index is passed to ItemEdit subscribers.
          DalrotroViewEventArgs ev = new DalrotroViewEventArgs();
          ev.Item = EngineView.SelectedIndices[0];
          OnItemEdit(ev);
        }
      }
    }

    /// <summary>
    /// Setting ContextFolder also repopulates the list with the selected folder's contents.
    /// </summary>
    private void FolderView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
      ContextFolder = (DalrotroFolder)FolderView.SelectedNode.Tag;
    }

    /// <summary>
    /// An item in the current folder is edited in the list; otherwise a folder is edited through
    /// its tree node, and any other item is ignored. LabelEdit is turned on only for this edit and
    /// turned off again in the AfterLabelEdit handlers.
    /// </summary>
    internal void beginEditTitle(DalrotroItem item)
    {
      if (ContextFolder.Items.Contains(item))
      {
        EngineView.LabelEdit = true;
        EngineView.Items[item.Index].BeginEdit();
      }
      else if (item is DalrotroFolder)
      {
        int[] path = item.getPath();
        TreeNodeCollection Nodes = FolderView.Nodes;
        for (int i = 0; i <= path.GetUpperBound(0); i++)
        {
          Nodes = Nodes[path[i]].Nodes;
        }
        FolderView.LabelEdit = true;
        Nodes[((DalrotroFolder)item).FolderIndex].BeginEdit();
      }
    }

    /// <summary>
    /// A null Label means the edit was cancelled, so the model item keeps its text.
    /// </summary>
    private void EngineView_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
    {
      this.EngineView.LabelEdit = false;
      if (EngineView.Items[e.Item].Tag is DalrotroFolder)
      {
        if (e.Label != null)
        {
          ((DalrotroFolder)EngineView.Items[e.Item].Tag).Text = e.Label;
        }
        else
        {
          return;
        }
      }
      else if (EngineView.Items[e.Item].Tag is DalrotroEngine)
      {
        if (e.Label != null)
        {
          ((DalrotroEngine)EngineView.Items[e.Item].Tag).Text = e.Label;
        }
        else
        {
          return;
        }
      }
    }

    /// <summary>
    /// Colour of the insertion line and arrowheads drawn in EngineView_DragOver.
    /// </summary>
    [Category("Appearance")]
    public Color LineColor
    {
      get
      {
        return m_lineColor;
      }
      set
      {
        m_lineColor = value;
      }
    }

    /// <summary>
    /// DoDragDrop blocks until the drop has finished, so the drop target has already added its
    /// clone before the original is removed from its parent on a Move.
    /// </summary>
    private void EngineView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
    {
      DragItemContainer data = new DragItemContainer(((ListViewItem)e.Item).Tag);
       
      DragDropEffects result = EngineView.DoDragDrop(data, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Scroll);
      if ((DragDropEffects.Move == (result & DragDropEffects.Move)))
      { 
      ((DalrotroItem)((ListViewItem)e.Item).Tag).Parent.Items.Remove(((DalrotroItem)((ListViewItem)e.Item).Tag));
      }
      EngineView.Invalidate();
    }

    /// <summary>
    /// Sets the effect, refuses drops into the dragged item itself or its descendants, and draws an
    /// insertion marker straight onto the list with CreateGraphics; an Invalidate erases the
    /// marker.
    /// </summary>
    private void EngineView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof(DragItemContainer)))
      {
        // KeyState bit 8 is the Ctrl key, which turns the drag into a copy.
        if ((8 & e.KeyState) > 0)
        {
          e.Effect = DragDropEffects.Copy;
        }
        else
        {
          e.Effect = DragDropEffects.Move;
        }
        System.Drawing.Point pointToClient = EngineView.PointToClient(new System.Drawing.Point(e.X, e.Y));
        ListViewItem mouseItem = EngineView.GetItemAt(pointToClient.X, pointToClient.Y);
        DalrotroItem dragItem = (DalrotroItem)((DragItemContainer)e.Data.GetData(typeof(DragItemContainer))).Tag;
        if(mouseItem != null || ContextFolder != null)
        {
          // Below the rows the drop goes into the open folder, so the walk starts there.
          DalrotroItem mouseLapItem = mouseItem != null ? (DalrotroItem)mouseItem.Tag : ContextFolder;
          for(DalrotroItem item = mouseLapItem; item != null; item = item.Parent)
          {
            if(item.Equals(dragItem))
            {
              e.Effect = DragDropEffects.None;
              break;
            }
          }
        }
        // With reordering off or the drop refused, no marker is drawn; repainting only when the
        // hovered row changes avoids flicker on each DragOver.
        if (this.m_allowReorder == false || e.Effect == DragDropEffects.None)
        {
          if ((m_previousItem != null && m_previousItem != mouseItem) || m_previousItem == null)
          {
            EngineView.Invalidate();
          }
          m_previousItem = mouseItem;
        }
        else
        {
          // An empty list gets no marker, and the drop then appends at index 0.
          if (EngineView.Items.Count > 0)
          {
            System.Drawing.Graphics canvas = EngineView.CreateGraphics();
            if (mouseItem == null)
            {
              if (m_previousItem != null)
              {
                m_previousItem = null;
                EngineView.Invalidate();
              }
              // Below the last row, the marker goes under the last row to show an append.
              mouseItem = EngineView.Items[EngineView.Items.Count - 1];
              if (EngineView.View==View.Details || EngineView.View==View.List)
              {
                // Draws a 2-pixel line along the row's bottom edge, with 5-pixel triangles at each
                // end pointing inward. For example, a row with Y 40 and Height 17 gives a line at
                // y 57 and a left triangle at (X,52), (X+5,57), (X,62).
                canvas.DrawLine(new Pen(m_lineColor, 2), new System.Drawing.Point(mouseItem.Bounds.X, mouseItem.Bounds.Y + mouseItem.Bounds.Height),
                  new System.Drawing.Point(mouseItem.Bounds.X + this.Bounds.Width, mouseItem.Bounds.Y + mouseItem.Bounds.Height));
                Point[] verticalsmall = new Point[3];
                verticalsmall[0] = new Point(mouseItem.Bounds.X, mouseItem.Bounds.Y + mouseItem.Bounds.Height-5);
                verticalsmall[1] = new System.Drawing.Point(mouseItem.Bounds.X + 5, mouseItem.Bounds.Y + mouseItem.Bounds.Height);
                verticalsmall[2] = new System.Drawing.Point(mouseItem.Bounds.X, mouseItem.Bounds.Y + mouseItem.Bounds.Height + 5);

                canvas.FillPolygon(new SolidBrush(m_lineColor), verticalsmall);
                Point[] verticalbig = new Point[3];
                verticalbig[0] = new Point(EngineView.Bounds.Width, mouseItem.Bounds.Y + mouseItem.Bounds.Height - 5);
                verticalbig[1] = new System.Drawing.Point(EngineView.Bounds.Width - 5, mouseItem.Bounds.Y + mouseItem.Bounds.Height);
                verticalbig[2] = new System.Drawing.Point(EngineView.Bounds.Width, mouseItem.Bounds.Y + mouseItem.Bounds.Height + 5);
                canvas.FillPolygon(new SolidBrush(m_lineColor), verticalbig);
              }
              return;
            }
            else
            {
              if (mouseItem.Tag is DalrotroFolder)
              {
                // More than 5 pixels below a folder row's top means the drop goes into that
                // folder, the same test EngineView_DragDrop uses, so no marker is drawn. For
                // example, with the row top at 40, y 43 inserts before the folder and y 50 drops
                // into it.
                if (pointToClient.Y - mouseItem.Bounds.Y > 5)
                {
                  if (m_previousItem != null)
                  {
                    m_previousItem = null;
                    EngineView.Invalidate();
                  }
                  return;
                }
              }
            }
            // Otherwise the marker goes on the hovered row's top edge, meaning "insert before this
            // row".
            if ((m_previousItem != null && m_previousItem != mouseItem) || m_previousItem == null)
            {
              EngineView.Invalidate();
            }
            m_previousItem = mouseItem;
            if (EngineView.View == View.Details || EngineView.View == View.List)
            {
              canvas.DrawLine(new Pen(m_lineColor, 2), new System.Drawing.Point(mouseItem.Bounds.X, mouseItem.Bounds.Y),
                new System.Drawing.Point(mouseItem.Bounds.X + this.Bounds.Width, mouseItem.Bounds.Y));
              Point[] verticalsmall = new Point[3];
              verticalsmall[0] = new Point(mouseItem.Bounds.X, mouseItem.Bounds.Y - 5);
              verticalsmall[1] = new System.Drawing.Point(mouseItem.Bounds.X + 5, mouseItem.Bounds.Y);
              verticalsmall[2] = new System.Drawing.Point(mouseItem.Bounds.X, mouseItem.Bounds.Y + 5);
              canvas.FillPolygon(new SolidBrush(m_lineColor), verticalsmall);
              Point[] verticalbig = new Point[3];
              verticalbig[0] = new Point(EngineView.ClientSize.Width, mouseItem.Bounds.Y - 5);
              verticalbig[1] = new System.Drawing.Point(EngineView.ClientSize.Width - 5, mouseItem.Bounds.Y);
              verticalbig[2] = new System.Drawing.Point(EngineView.ClientSize.Width, mouseItem.Bounds.Y + 5);
              canvas.FillPolygon(new SolidBrush(m_lineColor), verticalbig);
            }
            // MultiSelect is off, so the selected row is the dragged one; dropping it before
            // itself is refused.
            foreach(ListViewItem item in EngineView.SelectedItems)
            {
              if (item.Index == mouseItem.Index)
              {
                e.Effect = DragDropEffects.None;
                mouseItem.EnsureVisible();
                return;
              }
            }
            mouseItem.EnsureVisible();
          }
        }
      }       
    }

    /// <summary>
    /// Inserts a clone of the dragged item; the list itself is not changed here. With no row under
    /// the pointer, targetIndex is the row count, so the clone is appended.
    /// </summary>
    private void EngineView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
    {
      if (m_previousItem != null)
      {
        m_previousItem = null;
      }
      if (e.Data.GetDataPresent(typeof(DragItemContainer)))
      {
        DalrotroItem dragItem = (DalrotroItem)((DragItemContainer)e.Data.GetData(typeof(DragItemContainer))).Tag;
        DalrotroItem item = (DalrotroItem)dragItem.Clone();
        System.Drawing.Point pointToClient = EngineView.PointToClient(new System.Drawing.Point(e.X, e.Y));
        ListViewItem mouseItem = EngineView.GetItemAt(pointToClient.X, pointToClient.Y);
        int targetIndex = EngineView.Items.IndexOf(mouseItem);
        if(targetIndex == -1)
        {
          targetIndex = EngineView.Items.Count;
        }
        // The list rows follow ContextFolder.Items, so the same index picks out the model folder
        // for a drop into it.
        if(mouseItem != null && mouseItem.Tag is DalrotroFolder)
        {
          if(pointToClient.Y - mouseItem.Bounds.Y > 5)
          {
            ((DalrotroFolder)ContextFolder.Items[targetIndex]).Items.Add(item);
            return;
          }
        }
        ContextFolder.Items.Insert(targetIndex, item);
      }
    }

    /// <summary>
    /// Clearing the state and repainting erases any marker left on the list.
    /// </summary>
    private void EngineView_DragLeave(object sender, System.EventArgs e)
    {
      ResetOutOfRange();
      EngineView.Invalidate();
    }

    private void EngineView_LostFocus(object sender, System.EventArgs e)
    {
      ResetOutOfRange();
      EngineView.Invalidate();
    }
    /// <summary>
    /// 範囲外に移動する場合にインジケーターをリセットする。
    /// </summary>
    private void ResetOutOfRange()
    {
      if (m_previousItem != null)
      {
        m_previousItem = null;
      }
    }

    /// <summary>
    /// Walks up from child through each Parent and returns true when parent is any ancestor; it
    /// returns false on reaching a root node.
    /// </summary>
    private static bool IsChildNode(TreeNode parent, TreeNode child)
    {
      if (child.Parent == parent) return true;
      if (child.Parent != null) return IsChildNode(parent, child.Parent);
      return false;
    }

    /// <summary>
    /// The dragged node is selected and focused first, so SelectedItem reports it while the drag
    /// runs.
    /// </summary>
    private void FolderView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
    {
      TreeView nodeView = (TreeView)sender;
      nodeView.SelectedNode = (TreeNode)e.Item;
      nodeView.Focus();

      DragItemContainer data = new DragItemContainer(((TreeNode)e.Item).Tag);

      DragDropEffects result = nodeView.DoDragDrop(data, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Scroll);

      if ((DragDropEffects.Move == (result & DragDropEffects.Move)))
      {
        ((DalrotroFolder)((TreeNode)e.Item).Tag).Remove();
      }
    }

    /// <summary>
    /// Ctrl copies when the source allows it, otherwise the drag moves. A drop off any node, or
    /// onto the dragged item or one of its descendants (found by walking Parent from the hovered
    /// node's item), is refused.
    /// </summary>
    private void FolderView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
    {

      if (e.Data.GetDataPresent(typeof(DragItemContainer)) && ((DragItemContainer)e.Data.GetData(typeof(DragItemContainer))).Tag is DalrotroItem)
      {
        if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
          e.Effect = DragDropEffects.Copy;
        else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
          e.Effect = DragDropEffects.Move;
        else
          e.Effect = DragDropEffects.None;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }

      if (e.Effect != DragDropEffects.None)
      {
        TreeView nodeView = (TreeView)sender;
        TreeNode mouseNode = nodeView.GetNodeAt(nodeView.PointToClient(new System.Drawing.Point(e.X, e.Y)));
        DalrotroItem dragItem = (DalrotroItem)((DragItemContainer)e.Data.GetData(typeof(DragItemContainer))).Tag;
        if(mouseNode != null)
        {
          DalrotroItem mouseLapItem = (DalrotroItem)mouseNode.Tag;
          for(DalrotroItem item = mouseLapItem; item != null; item = item.Parent)
          {
            if(item.Equals(dragItem))
            {
              e.Effect = DragDropEffects.None;
              return;
            }
          }
        }
        else
        {
          e.Effect = DragDropEffects.None;
        }
      }
    }

    /// <summary>
    /// The descendant check is repeated on drop, and e.Effect comes in as the last value DragOver
    /// set. An accepted drop adds a clone to the hovered node's folder.
    /// </summary>
    private void FolderView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof(DragItemContainer)) && ((DragItemContainer)e.Data.GetData(typeof(DragItemContainer))).Tag is DalrotroItem)
      {
        TreeView nodeView = (TreeView)sender;
        DalrotroItem dragItem = (DalrotroItem)((DragItemContainer)e.Data.GetData(typeof(DragItemContainer))).Tag;
        TreeNode mouseNode = nodeView.GetNodeAt(nodeView.PointToClient(new System.Drawing.Point(e.X, e.Y)));
        if(mouseNode != null)
        {
          DalrotroItem mouseLapItem = (DalrotroItem)mouseNode.Tag;
          for(DalrotroItem item = mouseLapItem; item != null; item = item.Parent)
          {
            if(item.Equals(dragItem))
            {
              e.Effect = DragDropEffects.None;
              break;
            }
          }
        }
        else
        {
          e.Effect = DragDropEffects.None;
        }
        if(e.Effect != DragDropEffects.None)
        {

          DalrotroItem item = (DalrotroItem)dragItem.Clone();
          ((DalrotroFolder)mouseNode.Tag).Items.Add(item);
          return;
        }
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// A right click selects the node under the pointer, so the context menu acts on that node; the
    /// selection also changes ContextFolder through AfterSelect.
    /// </summary>
    private void FolderView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      System.Drawing.Point mouseLocation = new System.Drawing.Point(e.X, e.Y);
      TreeNode targetNode = this.FolderView.GetNodeAt(mouseLocation);
      if (e.Button == MouseButtons.Right)
      {
        if (targetNode != null)
        {
          this.FolderView.SelectedNode = targetNode;
        }
      }
    }

    /// <summary>
    /// A null Label means the edit was cancelled, so the folder keeps its name.
    /// </summary>
    private void FolderView_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
    {
      this.FolderView.LabelEdit = false;
      if (e.Node.Tag is DalrotroFolder)
      {
        if (e.Label != null)
        {
          ((DalrotroFolder)e.Node.Tag).Text = e.Label;
        }
        else
        {
          return;
        }
      }
    }
    #endregion

		#region プロパティ
    /// <summary>
    /// Dalrotroの持つ要素をすべて集めたコレクションを取得します。
    /// </summary>
    public DalrotroItemsCollection Items
    {
      // Top-level collection, owned by this view and created in the constructor.
      get
      {
        return m_Items;
      }
    }

    /// <summary>
    /// 現在表示しているフォルダを取得または設定します。
    /// </summary>
    public DalrotroFolder ContextFolder
    {
      get
      {
        return m_ContextFolder;
      }
      // Every assignment rebuilds the list, even when the folder is the same.
      set
      {
        m_ContextFolder = value;
        updateEngineView();
      }
    }

    /// <summary>
    /// EngineViewの中の選択中の要素をすべて集めたコレクションを取得します。
    /// </summary>
    public System.Windows.Forms.ListView.SelectedIndexCollection EngineViewSelectedIndices
    {
      get
      {
        return this.EngineView.SelectedIndices;
      }
    }

    /// <summary>
    /// 選択中のFolderViewの要素を取得します。
    /// </summary>
    public DalrotroItem FolderViewSelectedItem
    {
      get
      {
        // Expects a node to be selected; the cast reads the selected node's Tag directly.
        return (DalrotroItem)this.FolderView.SelectedNode.Tag;
      }
    }

    /// <summary>
    /// FolderViewまたはEngineViewで選択している要素を取得します。
    /// </summary>
    public DalrotroItem SelectedItem
    {
      // The tree wins when it has focus; otherwise the first selected list row is used, and null
      // means nothing is selected.
      get
      {
        if(FolderView.Focused)
        {
          return (DalrotroItem)FolderView.SelectedNode.Tag;
        }
        else if(EngineView.SelectedIndices.Count > 0)
        {
          return (DalrotroItem)EngineView.SelectedItems[0].Tag;
        }
        return null;
      }
    }

    /// <summary>
    /// EngineViewのContextMenuを取得または設定します。
    /// </summary>
    public ContextMenu ListViewMenu
    {
      get
      {
        return this.EngineView.ContextMenu;
      }
      set
      {
        this.EngineView.ContextMenu = value;
      }
    }

    /// <summary>
    /// FolderViewのContextMenuを取得または設定します。
    /// </summary>
    public ContextMenu TreeViewMenu
    {
      get
      {
        return this.FolderView.ContextMenu;
      }
      set
      {
        this.FolderView.ContextMenu = value;
      }
    }

    #endregion

    private System.Windows.Forms.Panel leftPanel;
    private System.Windows.Forms.TreeView FolderView;
    private System.Windows.Forms.Splitter editorSplitter;
    private System.Windows.Forms.ImageList engineImageList;
    private System.Windows.Forms.Panel rightPanel;
    private System.Windows.Forms.ListView EngineView;
    private System.Windows.Forms.ColumnHeader CHeaderEngine;
    private System.Windows.Forms.ColumnHeader CHeaderURL;
    private System.ComponentModel.IContainer components;

    private DalrotroItemsCollection m_Items;
    private DalrotroFolder m_ContextFolder;

    /// <summary>
    /// The list row currently carrying the insertion marker, or null when none is drawn.
    /// </summary>
    private ListViewItem m_previousItem = null;
    private Color m_lineColor;
    /// <summary>
    /// When false, EngineView_DragOver only erases the marker and never draws one.
    /// </summary>
    private bool m_allowReorder = true;

    public event DalrotroViewEventHandler ItemEdit;
    public DalrotroView()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
      // The root collection is created with this view as its owner, which insertFolderViewNode
      // uses to find the siblings of top-level folders.
      m_Items = new DalrotroItemsCollection(this);
    }

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds engineImageList, so disposing it frees the image list.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	}

}
