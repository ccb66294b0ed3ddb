/*
 * An MDI child that shows the bitmap m_Img at one to five times its size, zooming in whole steps
 * on mouse clicks. Load takes the parent's status bar and toolbar by exact type from its controls
 * and adds an entry for this window to the parent's sixth top-level menu. It also shows items 3 to
 * 6 of the third top-level menu. Activated and Deactivate then switch those items, the zoom
 * buttons and the entry's check mark. Closed removes the entry again. Paint draws the picture and
 * resizes the picture box and the form to the zoomed size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriNia
{
	public partial class BarCodeWindow : System.Windows.Forms.Form
	{
		public System.Windows.Forms.PictureBox m_picBarCode;
		public System.Windows.Forms.MenuItem m_mnuTemp;
		public System.Windows.Forms.Form m_pFrmParent;
		public System.Windows.Forms.ToolBar.ToolBarButtonCollection m_TBCollection;
		public System.Drawing.Color m_Color;

		/// <summary>
		/// The bar code picture: UpdateZoomWindow takes its sizes from it, and Paint draws it.
		/// </summary>
		public System.Drawing.Bitmap m_Img;
		public System.Drawing.Bitmap m_Bitmap;

		/// <summary>
		/// The zoomed picture size. It stays 0 until UpdateZoomWindow first runs, so Paint draws
		/// nothing before then.
		/// </summary>
		public int m_nZoomHt;
		public int m_nZoomWd;

		/// <summary>
		/// Zoom step from 0 to 4, meaning 1 to 5 times the image size.
		/// </summary>
		public int m_nZoomCount;

		private System.Windows.Forms.Menu.MenuItemCollection m_MenuItems;
		private System.Windows.Forms.Control.ControlCollection m_CtrlCollection;

		private System.Windows.Forms.StatusBar m_StatusBar;
		private System.Windows.Forms.StatusBar.StatusBarPanelCollection m_Panel;
		private System.Windows.Forms.StatusBarPanel m_Panel0, m_Panel1, m_Panel2, m_Panel3;
		private System.Windows.Forms.ToolBarButton m_btnTBZoomIn;
		private System.Windows.Forms.ToolBarButton m_btnTBZoomOut;
		private System.Windows.Forms.ToolBarButton m_btnTBZoomSEP;
		private System.Windows.Forms.ToolBar m_ToolBar;

		private System.ComponentModel.Container components;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.m_picBarCode = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// m_picBarCode
			// 
			this.m_picBarCode.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_picBarCode.Location = new System.Drawing.Point(0, 0);
			this.m_picBarCode.Name = "m_picBarCode";
			this.m_picBarCode.TabIndex = 0;
			this.m_picBarCode.TabStop = false;
			this.m_picBarCode.Paint += new System.Windows.Forms.PaintEventHandler(this.m_picBarCode_Paint);
			this.m_picBarCode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_picBarCode_MouseMove);
			this.m_picBarCode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_picBarCode_MouseDown);
			// 
			// BarCodeWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ClientSize = new System.Drawing.Size(216, 165);
			this.Controls.Add(this.m_picBarCode);
			this.Name = "BarCodeWindow";
			this.Text = "BarCodeWindow";
			this.SizeChanged += new System.EventHandler(this.BarCodeWindow_SizeChanged);
			this.Load += new System.EventHandler(this.BarCodeWindow_Load);
			this.Activated += new System.EventHandler(this.BarCodeWindow_Activated);
			this.Deactivate += new System.EventHandler(this.BarCodeWindow_Deactivate);
			this.Closed += new System.EventHandler(this.BarCodeWindow_Closed);
			this.ResumeLayout(false);

		}
		#endregion


		public BarCodeWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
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
		private void BarCodeWindow_SizeChanged(object f_pSender, System.EventArgs f_pE)
		{
			// THIS WILL UPDATE THE BARCODE SIZE WHEN USER DOES ZOOMIN/OUT USING THE TOOLBAR BUTTONS
			this.m_picBarCode.Height = this.Height;
			// The picture box takes the whole outer form size here; the next Paint sets it back to
			// the zoomed size.
			this.m_picBarCode.Width = this.Width;
		}

		private void BarCodeWindow_Load(object sender, System.EventArgs f_pE)
		{
			// The form must be an MDI child of a form with a main menu, since everything below is
			// looked up on the parent.
			this.m_pFrmParent = this.MdiParent;
			
			this.m_MenuItems	= this.m_pFrmParent.Menu.MenuItems;
			this.m_CtrlCollection = this.m_pFrmParent.Controls;
			
			System.Type l_pTypeStatusBar = typeof(System.Windows.Forms.StatusBar);
			System.Type l_pToolBar = typeof(System.Windows.Forms.ToolBar);

			int i;
			// Exact type match, so a control derived from StatusBar is not found; if there are
			// several, the last one wins.
			for (i = 0; i < this.m_CtrlCollection.Count;i++)
			{
				if (this.m_CtrlCollection[i].GetType().Equals(l_pTypeStatusBar))
				{
					this.m_StatusBar =(System.Windows.Forms.StatusBar) this.m_CtrlCollection[i];
				}
			}

			/* status bar */
			this.m_Panel = this.m_StatusBar.Panels;
			// The parent status bar must have at least four panels; MouseMove writes the cursor
			// position to panel 1.
			this.m_Panel0 = this.m_Panel[0];
			this.m_Panel1 = this.m_Panel[1];
			this.m_Panel2 = this.m_Panel[2];
			this.m_Panel3 = this.m_Panel[3];

			// Enable zoom options in VIEW 
			System.Windows.Forms.Menu.MenuItemCollection menuItemsEditUI = this.m_MenuItems[2].MenuItems;
			// These four items are the ones that Activated and Deactivate show and hide.
			menuItemsEditUI[3].Visible = true;
			menuItemsEditUI[4].Visible = true;
			menuItemsEditUI[5].Visible = true;
			menuItemsEditUI[6].Visible = true;

			// Add an item for this window to the WINDOW menu of the parent form
			System.Windows.Forms.MenuItem menuWindow = this.MdiParent.Menu.MenuItems[5];
			
			// The entry is titled with the window text at load time and brings this window forward
			// when chosen.
			this.m_mnuTemp = new System.Windows.Forms.MenuItem(this.Text,new System.EventHandler(this.My_Click));
			menuWindow.MenuItems.Add(this.m_mnuTemp);

			/* toolbar */
			this.m_CtrlCollection = this.MdiParent.Controls;

			for( i = 0; i < this.m_CtrlCollection.Count; i++ )
			{
				if (this.m_CtrlCollection[i].GetType().Equals( l_pToolBar ) )
				{
					this.m_ToolBar = (System.Windows.Forms.ToolBar)this.m_CtrlCollection[i];
				}
			}
			
			this.m_TBCollection = this.m_ToolBar.Buttons;

			// Buttons 4 and 5 are enabled only while this window is active; the separator at 6 is
			// kept but not changed.
			this.m_btnTBZoomIn  = this.m_TBCollection[4];
			this.m_btnTBZoomOut = this.m_TBCollection[5];
			this.m_btnTBZoomSEP = this.m_TBCollection[6];
		}
		private void My_Click(object f_sender, System.EventArgs f_e)
		{
			this.Activate();
		}
		/// <summary>
		/// Removes the entry from whichever menu holds it, so the window menu keeps no item for a
		/// closed window.
		/// </summary>
		private void BarCodeWindow_Closed(object f_sender, System.EventArgs f_e)
		{
			// Removes this window's entry from the WINDOW menu.
			this.m_mnuTemp.Parent.MenuItems.Remove(this.m_mnuTemp);
		}
		private void m_picBarCode_MouseDown(object sender, System.Windows.Forms.MouseEventArgs f_pE)
		{
			switch (f_pE.Button)
			{
				// A left click zooms in one step and a right click zooms out; other buttons do
				// nothing.
				case MouseButtons.Left:
					UpdateZoomWindow(true);
					break;
				case MouseButtons.Right:
					UpdateZoomWindow(false);
					break;
			}
		}
		/// <summary>
		/// One zoom step in or out: the bar code is shown at 1 to 5 times its size (m_nZoomCount 0
		/// to 4), so its modules stay whole pixels.
		/// </summary>
		public void UpdateZoomWindow(bool f_bZoomIn)
		{
			// At the limits the step stays put but the sizes are still recomputed, so zooming out
			// at step 0 sets the 1x size. Example: a 100 by 40 image at step 2 becomes 300 by 120.
			if (f_bZoomIn && this.m_nZoomCount < 4)
				this.m_nZoomCount++;
			else if (!f_bZoomIn && this.m_nZoomCount > 0)
				this.m_nZoomCount--;
			this.m_nZoomWd = this.m_Img.Width * (this.m_nZoomCount + 1);
			this.m_nZoomHt = this.m_Img.Height * (this.m_nZoomCount + 1);
			this.m_picBarCode.Invalidate();
		}
	private	void m_picBarCode_Paint(object sender, System.Windows.Forms.PaintEventArgs f_pE)
	{		

		Graphics		graph		= f_pE.Graphics;		
		Rectangle		rec			= new Rectangle();
		Rectangle		newrec		= new Rectangle(0,0,m_nZoomWd,m_nZoomHt);
		rec = newrec;
		// The picture box and then the form follow the zoomed size: for 300 by 120 the form
		// becomes 310 by 145.
		this.m_picBarCode.Width     = this.m_nZoomWd;
		this.m_picBarCode.Height    = this.m_nZoomHt;
		graph.DrawImage( m_Img, rec );
			
		this.Width  = this.m_picBarCode.Width  + 10;
		this.Height = this.m_picBarCode.Height + 25;
	}


	private void m_picBarCode_MouseMove(object sender
		, System.Windows.Forms.MouseEventArgs f_pE)
	{
		int l_iYPos = f_pE.Y, l_iXPos = f_pE.X;
		// The position is in zoomed picture-box pixels: at step 2, which is 3x, the point (30, 12)
		// is image pixel (10, 4).
		m_Panel1.Text = string.Format("( {0},{1} )", l_iXPos, l_iYPos);
	}
		private void BarCodeWindow_Activated(object sender, System.EventArgs f_pE)
		{
			// The reverse of Deactivate: checks this window's entry in the window menu and shows
			// the zoom items and buttons.
			m_mnuTemp.Checked = true;
			// Same menu as in Load, the parent's third top-level menu.
			Menu.MenuItemCollection menuItemsEditUI = ((Menu)this.m_MenuItems[2]).MenuItems ;
			menuItemsEditUI[3].Visible = (true);
			menuItemsEditUI[4].Visible = (true);
			menuItemsEditUI[5].Visible = (true);
			menuItemsEditUI[6].Visible = (true);
			this.m_btnTBZoomIn.Enabled = true;
			this.m_btnTBZoomOut.Enabled = true;
		}
		/////////////////////////////////////////////////////////////////////
		// Name   : private void BarCodeWindow_Deactivate(object sender, System.EventArgs f_pE)
		// Returns: None
		// Notes  : Hides some menu items in the Edit UI popup menu
		//          when the form is deactivated
		////////////////////////////////////////////////////////////////////
		private void BarCodeWindow_Deactivate(object sender, System.EventArgs f_pE)
		{

			m_mnuTemp.Checked = false;
			Menu.MenuItemCollection menuItemsEditUI = ((Menu)this.m_MenuItems[2]).MenuItems ;


			menuItemsEditUI[3].Visible = (false);
			menuItemsEditUI[4].Visible = (false);
			menuItemsEditUI[5].Visible = (false);
			menuItemsEditUI[6].Visible = (false);
			this.m_btnTBZoomIn.Enabled = false;
			this.m_btnTBZoomOut.Enabled = false;

			
		}

		private string GetStringLiteral(string f_pStrLiteralId)
		{
			// Looks the id up in the program's string table and returns the id itself when there
			// is no text for it.
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}

	}
}
