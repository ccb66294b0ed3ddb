using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace ZalriNia
{
	/// <summary>
	/// Summary description for frmLeftDockBar.
	/// </summary>
	public class frmLeftDockBar : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TreeView trvAppItem;
		private System.Windows.Forms.TreeView m_pTrvPassed;
		private ArrayList m_ArrListCurrentLevel;
		private ArrayList m_ArrListNextLevel;
		private string m_pStrSelectedItem;
		private bool m_bIsNodeSelected;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Keeps only a reference to the source tree. Its nodes are copied later in Load, so
		/// changes made before the form loads still show up.
		/// </summary>
		public frmLeftDockBar(TreeView f_pElement, string f_pStrSelectedItem)
		{
			m_pTrvPassed = f_pElement;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_ArrListCurrentLevel = new ArrayList();
			m_ArrListNextLevel = new ArrayList();
			m_pStrSelectedItem = f_pStrSelectedItem;
			m_bIsNodeSelected = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.trvAppItem = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            this.trvAppItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvAppItem.ImageIndex = -1;
            System.Drawing.Point location3 = new System.Drawing.Point(0, 0);
            this.trvAppItem.Location = location3;
            this.trvAppItem.Name = "trvAppItem";
            this.trvAppItem.SelectedImageIndex = -1;
            System.Drawing.Size size11 = new System.Drawing.Size(168, 437);
            this.trvAppItem.Size = size11;
            this.trvAppItem.TabIndex = 0;
            this.trvAppItem.AfterSelect += new TreeViewEventHandler(this.trvAppItem_AfterSelect);
            System.Drawing.Size size10 = new System.Drawing.Size(5, 13);
            this.AutoScaleBaseSize = size10;
            System.Drawing.Size size9 = new System.Drawing.Size(168, 437);
            this.ClientSize = size9;
            this.Controls.Add(this.trvAppItem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLeftDockBar";
            this.Text = "frmLeftDockBar";
            this.Load += new System.EventHandler(this.frmLeftDockBar_Load);
            this.LocationChanged += new System.EventHandler(this.frmLeftDockBar_LocationChanged);
            this.ResumeLayout(false);
        }
		#endregion

		///<summary>
		///Handles the AfterSelect event of the trvAppItem control
		///</summary>
		public void trvAppItem_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The parent's Click event receives the TreeViewEventArgs, so its handler can cast the
			// args to get the node.
			InvokeOnClick(this.MdiParent, e);
		}

		private void frmLeftDockBar_LocationChanged(object sender, System.EventArgs e)
		{
			// The form can move before it is attached to an MDI parent.
			if(MdiParent != null)
				InvokeOnClick(MdiParent, e); 
		}

		///<summary>
		/// Populates the array list passed with the child treenodeand copies
		/// all the nodes passed from the parent tree view to left dockbar tree view
		///</summary>
		///<param name="f_ArrListNextLevel">Arraylist passed containing child nodes</param>
		///<returns>void</returns>
		private void InitializeArrayList(ArrayList f_ArrListCurrentLevel,
			ArrayList f_ArrListNextLevel)
		{
			TreeNode[] pTreeNode = new TreeNode[m_pTrvPassed.Nodes.Count];
			// Clearing first keeps a repeated load from duplicating the roots.
			trvAppItem.Nodes.Clear();  
			//Clone top parent tree so that they can not be copied to other locations
			TreeNode[] pTreeNodeClone = new TreeNode[m_pTrvPassed.Nodes.Count]; 
			m_pTrvPassed.Nodes.CopyTo(pTreeNode, 0);

			// Each root is cloned with its subtree because a TreeNode can belong to only one
			// TreeView. Adding the source nodes directly would throw.
			for(int iCount = 0; iCount<m_pTrvPassed.Nodes.Count; iCount++)
				pTreeNodeClone[iCount] = pTreeNode[iCount].Clone() as TreeNode;
			trvAppItem.Nodes.AddRange(pTreeNodeClone);

			for(int iCount = 0; iCount < trvAppItem.Nodes.Count; iCount++)
			{   //Add the childnodes to the arraylist passed
				f_ArrListNextLevel.Add(trvAppItem.Nodes[iCount].Nodes);
				// Only top-level nodes are compared, using an exact case-sensitive match. If
				// several match, the last one stays selected.
				if(m_pStrSelectedItem == trvAppItem.Nodes[iCount].Text.ToString())
				{
					// Setting SelectedNode raises AfterSelect, so the parent is notified of the
					// preselection as well.
					trvAppItem.SelectedNode = trvAppItem.Nodes[iCount];
					trvAppItem.Select();
					m_bIsNodeSelected = true;
				}
			}
		}

		
		private void frmLeftDockBar_Load(object sender, System.EventArgs e)
		{
			InitializeArrayList(m_ArrListCurrentLevel, m_ArrListNextLevel); 
		}
	}
}
