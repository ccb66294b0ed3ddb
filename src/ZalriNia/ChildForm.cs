using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using XtendedMenu;
using System.Runtime.InteropServices;

namespace ZalriNia
{
	public partial class ChildForm : Form
	{
		#region Private Member Definition
		private Menu.MenuItemCollection m_MenuItems;
        //Attach controls collection to form
        private Control.ControlCollection m_CtrlCollection;
        private ToolBar m_ToolBar;
        //Attach toolbar button collection to toolbar control
        private ToolBar.ToolBarButtonCollection m_TBCollection;
        //Declare the toolbar buttons
        private ToolBarButton m_btnTBZoomIn, m_btnTBZoomOut, m_btnTBZoomSEP;
        private System.Windows.Forms.StatusBar m_StatusBar;
        //Attach panels to status bar collection
        private StatusBar.StatusBarPanelCollection m_Panel;
        //Declare status bar panels
        private StatusBarPanel m_Panel0, m_Panel1, m_Panel2, m_Panel3;
        private System.ComponentModel.Container m_Components = null;
        public System.CodeDom.Compiler.TempFileCollection m_pTempFileCollection;
		#endregion 

		#region Public-Member-Variable
        private Bitmap m_tempbitmap;
		#endregion
       

		#region ChildForm-Constructor
		/// <summary>
		/// Only this overload attaches the form to an MDI parent. The form starts with no native
		/// document and the image counted as saved.
		/// </summary>
		public unsafe ChildForm(String f_absolutePath, Form f_oParent)
			{
			InitializeComponent();
			m_strFilePath=f_absolutePath;
			m_MouseLeave=true;
			MdiParent=f_oParent;
			m_pDibDoc=null;
			m_bIsImageSaved=true;
			m_bIsOpenFromDevice=false;
			m_bIsOpenFromImaging=false;
            m_pTempFileCollection = new System.CodeDom.Compiler.TempFileCollection();
            
		}


        /// <summary>
        /// Only this overload sets m_docType. The others leave it at the enum's zero value, which
        /// is BARCODE.
        /// </summary>
        public unsafe ChildForm(string f_absolutePath, DOCTYPE f_docType)
		{
			
			InitializeComponent();
			m_strFilePath=f_absolutePath;			
			m_MouseLeave=true;
			m_pDibDoc=(CDibDoc *)null;
			m_bIsImageSaved=true;
			m_bIsOpenFromDevice=false;
			m_docType=f_docType;
            m_pTempFileCollection = new System.CodeDom.Compiler.TempFileCollection();
            
			m_bIsOpenFromImaging=false;
		}

		/// <summary>
		/// Only this overload sets m_IsBarCode. The others leave it false.
		/// </summary>
		public unsafe ChildForm(String f_absolutePath, bool f_IsBarCode)
		{
			InitializeComponent();
			m_strFilePath=f_absolutePath;
			m_IsBarCode=f_IsBarCode;
			m_MouseLeave=true;
			m_pDibDoc=null;
			m_bIsImageSaved=true;
			m_bIsOpenFromDevice=false;
            m_pTempFileCollection = new System.CodeDom.Compiler.TempFileCollection();
            
			m_bIsOpenFromImaging=false;
		}

		public unsafe ChildForm(String f_absolutePath)
		{
			InitializeComponent();
			m_strFilePath=f_absolutePath;			
			m_MouseLeave=true;
			m_pDibDoc=null;
			m_bIsImageSaved=true;
			m_bIsOpenFromDevice=false;
            m_pTempFileCollection = new System.CodeDom.Compiler.TempFileCollection();
            
			m_bIsOpenFromImaging=false;
		}

		/// <summary>
		/// Only this overload creates m_RGBTracker, and only this one starts with the image marked
		/// unsaved. m_strFilePath stays null and m_MouseLeave stays false.
		/// </summary>
		public unsafe ChildForm()
		{
			InitializeComponent();	
			m_RGBTracker=new CImageTracker();
			
			m_pDibDoc=null;
			m_bIsImageSaved=false;
			m_bIsOpenFromDevice=false;
            m_pTempFileCollection = new System.CodeDom.Compiler.TempFileCollection();
            
			m_bIsOpenFromImaging=false;
			
		}
		#endregion
		#region Dispose-Form resources clean up.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_Components != null)	
					m_Components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Form-Designer generated code
		private void InitializeComponent() 
			{
			this.m_picDisplayImg = new System.Windows.Forms.PictureBox();
			this.m_pDlgSave = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// m_picDisplayImg
			// 
			this.m_picDisplayImg.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_picDisplayImg.Location = new System.Drawing.Point(0, 0);
			this.m_picDisplayImg.Name = "m_picDisplayImg";
			this.m_picDisplayImg.Size = new System.Drawing.Size(80, 48);
			this.m_picDisplayImg.TabIndex = 1;
			this.m_picDisplayImg.TabStop = false;
			this.m_picDisplayImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Img_MouseUp);
			this.m_picDisplayImg.MouseLeave += new System.EventHandler(this.m_picDisplayImg_MouseLeave);
			this.m_picDisplayImg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Image_MouseMove);
			this.m_picDisplayImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Image_MouseDown);
			// 
			// ChildForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ClientSize = new System.Drawing.Size(115, 70);
			this.Controls.Add(this.m_picDisplayImg);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.Name = "ChildForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Imaging - Auxiliary";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChildForm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChildForm_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ChildForm_MouseUp);
			this.MouseEnter += new System.EventHandler(this.ChildForm_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.ChildForm_MouseLeave);
			this.Activated += new System.EventHandler(this.ChildForm_Activated);
			this.Closed += new System.EventHandler(this.ChildForm_Closed);
			this.Deactivate += new System.EventHandler(this.ChildForm_Deactivate);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ChildForm_Closing);
			this.Load += new System.EventHandler(this.ChildForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
				
		#region Mouse-Event Handlers
		//Implement Mouse-Pointer
		private void ChildForm_MouseMove(object f_pSender,System.Windows.Forms.MouseEventArgs f_pE)
		{	
			System.Windows.Forms.Cursor.Current=Cursors.Default;			
		}

		//Activate the MDI child window
		private void My_Click(System.Object f_sender, System.EventArgs f_e) 
			{
			Activate();
			}
		
		//Display Image
		public void Image_Paint(System.Object __unnamed000,System.Windows.Forms.PaintEventArgs f_pE) 
			{
			
			Graphics g=f_pE.Graphics;            
			// Nearest-neighbour keeps each source pixel a sharp block when zoomed in, instead of
			// smoothing between pixels.
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;          
			// Resizing the picture box to the zoomed size makes the form's AutoScroll range follow
			// the zoomed image. m_Img must be set before the first paint.
			m_picDisplayImg.Width=m_nZoomWd;            
			m_picDisplayImg.Height=m_nZoomHt;
			g.DrawImage(m_Img,0,0,m_nZoomWd,m_nZoomHt);
		}
		
		/// <summary>
		/// Takes the main window's File and Edit items, its toolbar buttons and its four status
		/// panels by position (as BarCodeWindow_Load does), adds this window's entry to the Window
		/// menu and shows the image at its own size. m_Img must be set before the window is shown.
		/// </summary>
		private void ChildForm_Load(object sender, System.EventArgs e)
		{
			m_pFrmParent = MdiParent;
			m_MenuItems = m_pFrmParent.Menu.MenuItems;
			m_mnuFileSubItems = m_MenuItems[0];
			m_mnuSave = m_mnuFileSubItems.MenuItems[1];
			m_mnuSaveAs = m_mnuFileSubItems.MenuItems[2];
			m_mnuPrintSetup = m_mnuFileSubItems.MenuItems[4];
			m_mnuprintPriview = m_mnuFileSubItems.MenuItems[5];
			m_mnuPrint = m_mnuFileSubItems.MenuItems[6];
			m_mnuEditSubItems = m_MenuItems[1];
			m_mnuMainWndCut = m_mnuEditSubItems.MenuItems[1];
			m_mnuMainWndCopy = m_mnuEditSubItems.MenuItems[2];
			m_mnuMainWndPaste = m_mnuEditSubItems.MenuItems[3];

			m_CtrlCollection = m_pFrmParent.Controls;
			for (int i = 0; i < m_CtrlCollection.Count; i++)
			{
				if (m_CtrlCollection[i].GetType().Equals(typeof(System.Windows.Forms.StatusBar)))
					m_StatusBar = (System.Windows.Forms.StatusBar)m_CtrlCollection[i];
				if (m_CtrlCollection[i].GetType().Equals(typeof(System.Windows.Forms.ToolBar)))
					m_ToolBar = (System.Windows.Forms.ToolBar)m_CtrlCollection[i];
			}
			m_Panel = m_StatusBar.Panels;
			m_Panel0 = m_Panel[0];
			m_Panel1 = m_Panel[1];
			m_Panel2 = m_Panel[2];
			m_Panel3 = m_Panel[3];
			m_TBCollection = m_ToolBar.Buttons;
			m_btnTBSave = m_TBCollection[1];
			m_btnTBPrint = m_TBCollection[2];
			m_btnTBZoomIn = m_TBCollection[4];
			m_btnTBZoomOut = m_TBCollection[5];
			m_btnTBZoomSEP = m_TBCollection[6];

			m_NewMenuItem = new XtendedMenuItem(this.Text, new System.EventHandler(this.My_Click));
			m_mnuTemp = m_NewMenuItem;
			m_MenuItems[5].MenuItems.Add(m_mnuTemp);

			m_picDisplayImg.Paint += new System.Windows.Forms.PaintEventHandler(this.Image_Paint);
			m_zoomFactor = 1;
			m_zoomPer = 100;
			m_nZoomWd = m_Img.Width;
			m_nZoomHt = m_Img.Height;
			m_picDisplayImg.Size = m_Img.Size;
			ClientSize = new Size(Math.Min(m_Img.Width, m_pFrmParent.ClientSize.Width * 3 / 4), Math.Min(m_Img.Height, m_pFrmParent.ClientSize.Height * 3 / 4));
		}

		//Event-Listener
		private void ChildForm_Activated(object sender, System.EventArgs e)
		{
			EnableOrDisable(true);
		}

		/// <summary>
		/// Switches the main window's items for this image on or off: its Window entry's check,
		/// File Save, Save As and printing with their toolbar buttons, and the zoom items and
		/// buttons. An image has nothing to cut, copy or paste, and no pages.
		/// </summary>
		public void EnableOrDisable(bool f_enable)
		{
			m_NewMenuItem.Checked = f_enable;

			m_mnuSave.Enabled = f_enable;
			m_mnuSaveAs.Enabled = f_enable;
			m_mnuPrintSetup.Enabled = f_enable;
			m_mnuprintPriview.Enabled = f_enable;
			m_mnuPrint.Enabled = f_enable;
			m_mnuMainWndCut.Enabled = false;
			m_mnuMainWndCopy.Enabled = false;
			m_mnuMainWndPaste.Enabled = false;
			m_btnTBSave.Enabled = f_enable;
			m_btnTBPrint.Enabled = f_enable;

			Menu.MenuItemCollection pViewItems = m_MenuItems[2].MenuItems;
			for (int i = 3; i <= 6; i++)
				pViewItems[i].Visible = f_enable;
			m_btnTBZoomIn.Enabled = f_enable;
			m_btnTBZoomOut.Enabled = f_enable;
			pViewItems[8].Enabled = false;
			pViewItems[9].Enabled = false;
		}

		/// <summary>
		/// An image not saved yet is offered for saving first; Cancel, or no file chosen to save
		/// it to, keeps the window open.
		/// </summary>
		private void ChildForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_bIsImageSaved)
				return;
			DialogResult nResult = MessageBox.Show(this, GetStringLiteral("IDS_IMAGE_SAVE_CHANGES"), Text,
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (nResult == DialogResult.Cancel || (nResult == DialogResult.Yes && !SaveImage(true)))
				e.Cancel = true;
		}

		/// <summary>
		/// Removes this window's Window entry and deletes its temporary files and its image
		/// document.
		/// </summary>
		private unsafe void ChildForm_Closed(object sender, System.EventArgs e)
		{
			if (m_mnuTemp != null && m_mnuTemp.Parent != null)
				m_mnuTemp.Parent.MenuItems.Remove(m_mnuTemp);
			m_pTempFileCollection.Delete();
			if (m_pDibDoc != null)
				Module.delete(m_pDibDoc);
			m_pDibDoc = null;
		}

		//Event-Listener
		private void ChildForm_Deactivate(object f_pSender, System.EventArgs f_pE) 
			{			
			// Controls are disabled only when the scan module is active, but all four status
			// panels are blanked on every deactivation.
			if(Module.g_bScanModule)
				{				
					EnableOrDisable(false);
				}
			m_NewMenuItem.Checked = false;
			m_Panel0.Text =" ";
			m_Panel1.Text = " ";
			m_Panel2.Text = " ";
			m_Panel3.Text = " ";
			}		
		
		//Event-Listener
		private void Image_MouseDown(System.Object f_pSender,System.Windows.Forms.MouseEventArgs e) 
			{
			// Records where a drag starts, in picture-box coordinates.
			m_xDownPoint=e.X;
			m_yDownPoint=e.Y;            
			m_picDisplayImg.Invalidate();
			m_bDragging=true;            
			}

		/// <summary>
		/// Shows the image pixel under the pointer: its position in image pixels, whatever the
		/// zoom, in status panel 1 ("( x,y )") and its value, read from the image itself, in
		/// panel 2.
		/// </summary>
		private void Image_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_MouseLeave = false;
			int nX = (int)(e.X / m_zoomFactor), nY = (int)(e.Y / m_zoomFactor);
			if (m_Bitmap == null || nX < 0 || nY < 0 || nX >= m_Bitmap.Width || nY >= m_Bitmap.Height)
				return;
			m_Color = m_Bitmap.GetPixel(nX, nY);
			m_Panel1.Text = string.Format("( {0},{1} )", nX, nY);
			m_Panel2.Text = string.Format("RGB( {0},{1},{2} )", m_Color.R, m_Color.G, m_Color.B);
		}

		/// <summary>
		/// A click on the image zooms it as a click beside it does; a drag moves the image in the
		/// window instead.
		/// </summary>
		private void Img_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bool bDragged = m_bDragging && (Math.Abs(e.X - m_xDownPoint) > 2 || Math.Abs(e.Y - m_yDownPoint) > 2);
			m_bDragging = false;
			if (bDragged)
				AutoScrollPosition = new Point(-AutoScrollPosition.X - (e.X - m_xDownPoint), -AutoScrollPosition.Y - (e.Y - m_yDownPoint));
			else
				ChildForm_MouseDown(sender, e);
		}
		
		//Enable Zoom Operation-Listener
		private void ChildForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) 
			{            
			// Left button zooms in and right button zooms out. Other buttons do nothing.
			switch(e. Button) 
			{
				case(MouseButtons.Left):
					UpdateZoomWindow(ZOOMTYPE.ZOOMIN);
					break;
				case(MouseButtons.Right):
					UpdateZoomWindow(ZOOMTYPE.ZOOMOUT);
					break;
			}			
			}

		/// <summary>
		/// One zoom step in or out: the image is shown at 25 % to 800 % of its size, doubling or
		/// halving (m_nZoomCount -2 to 3); the window scrolls over a larger image.
		/// </summary>
		public void UpdateZoomWindow(ZOOMTYPE f_zoomType)
		{
			if (f_zoomType == ZOOMTYPE.ZOOMIN && m_nZoomCount < 3)
				m_nZoomCount++;
			else if (f_zoomType == ZOOMTYPE.ZOOMOUT && m_nZoomCount > -2)
				m_nZoomCount--;
			m_zoomFactor = Math.Pow(2, m_nZoomCount);
			m_zoomPer = (int)(m_zoomFactor * 100);
			m_nZoomWd = (int)(m_Img.Width * m_zoomFactor);
			m_nZoomHt = (int)(m_Img.Height * m_zoomFactor);
			m_picDisplayImg.Size = new Size(m_nZoomWd, m_nZoomHt);
			m_picDisplayImg.Invalidate();
		}

		//Event-Listener-Not used
		private void ChildForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) 
			{
			}

		//Event-Listener
		private void Img_DragLeave( object sender, System.EventArgs e) 
			{
                m_MouseLeave=true;
			}
		
		//Event-Listener
		private void ChildForm_MouseLeave( object sender, System.EventArgs e) 
			{
			m_Panel1.Text =" ";
			m_Panel2.Text=" ";
			}
		
		//Event-Listener
		private void ChildForm_MouseEnter(object sender, System.EventArgs e)
		{
            

		}

		//Event-Listener
		private void m_picDisplayImg_MouseLeave(object sender, System.EventArgs e) 
			{
                m_MouseLeave=true;                  
				m_Panel1.Text =" ";
				m_Panel2.Text=" ";
			}
		#endregion 

	
		#region Image-Functions

		//Save image
		public unsafe void SaveImageToDisk(String f_pStrFileName,Int32 f_nFormat)
			 
			{
			sbyte * jpgFileName;		
			IntPtr jpgName;
            // The native saver takes an ANSI string, so characters outside the current code page
            // do not reach it unchanged.
            jpgName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(f_pStrFileName);
			jpgFileName=(sbyte *)jpgName.ToPointer();		
            
			Module.SaveDibImage(m_pDibDoc,jpgFileName,f_nFormat);            
			// The unmanaged copy is released only after SaveDibImage returns, because the native
			// call reads it.
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)jpgFileName);
			// The window title becomes the saved path.
			m_bIsImageSaved=true;	
			this.Text=f_pStrFileName;
			}

		/// <summary>
		/// Save writes the file the image was last saved to; Save As, or an image not saved to a
		/// file yet, asks for the file. The name's extension picks KIM, JPEG or BMP. False when no
		/// file was chosen.
		/// </summary>
		public bool SaveImage(bool f_bSaveAs)
		{
			if (f_bSaveAs || m_strFileName == null)
			{
				m_pDlgSave.Filter = GetStringLiteral("IDS_IMAGE_FILE_FILTER");
				m_pDlgSave.FileName = "";
				if (m_pDlgSave.ShowDialog(this) != DialogResult.OK)
					return false;
				m_strFileName = m_pDlgSave.FileName;
			}
			SaveImageToDisk(m_strFileName, GetImageFormat(m_strFileName));
			return true;
		}

		/// <summary>The image format SaveImageToDisk writes for a file name: KIM (0), JPEG (6), else BMP (8).</summary>
		public static int GetImageFormat(string f_pStrFileName)
		{
			string strExtension = System.IO.Path.GetExtension(f_pStrFileName).ToLowerInvariant();
			return strExtension == ".kim" ? 0 : strExtension == ".jpg" || strExtension == ".jpeg" ? 6 : 8;
		}


		/// <summary>
		/// Puts cmd into the first control of exactly type ComboBox among the direct children of
		/// m_commandcenter. Nested controls and ComboBox subclasses are not matched. Returns false
		/// when none is found. m_commandcenter must be set.
		/// </summary>
		public bool SearchForComboCtrlInCommandCenter(String cmd)
			{
			bool rs=false;
			Control.ControlCollection pCntrlCollection=m_commandcenter.Controls;						
			Type tCombo=typeof(System.Windows.Forms.ComboBox);		
			for(int i=0;i<(int)pCntrlCollection.Count;i++)
				{if(pCntrlCollection[i].GetType().Equals(tCombo))
					{
					System.Windows.Forms.ComboBox pControl=pCntrlCollection[i] as ComboBox;
					rs=true;
					pControl.Text=cmd;
					break;
					}
				}
			return rs;
			}
		#endregion
		#region Attributes

		public System.Drawing.Image CurrentImage
		{
			get
			{
				
				// Returns a new bitmap at the image's own size, not the zoomed size, which the
				// caller owns. Throws if the window has no image.
				System.Drawing.Image pImg=new System.Drawing.Bitmap(m_Img.Width,m_Img.Height);
                System.Drawing.Graphics pG = System.Drawing.Graphics.FromImage(pImg);
                pG.DrawImage(m_Img, 0, 0);
				return pImg;

			}
		}
		#endregion
		#region Private Functions
	
		private string GetStringLiteral(string f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}
		#endregion
		#region Private Enum
		/// <summary>
		/// BARCODE is 0, so the values run BARCODE=0, KIM=1, BITMAP=2, CLIPBOARD=3.
		/// </summary>
		public enum DOCTYPE{KIM=1,BITMAP,CLIPBOARD,BARCODE=0};
		public enum ZOOMTYPE{ZOOMOUT=0,ZOOMIN=1};

		#endregion

		#region Public Varaibles
		////////////////////Menu Items///////////////////////		
		
		public string m_strFileName;
		public string m_strFilePath;
        
        public MenuItem m_mnuTemp;
		private System.Windows.Forms.MenuItem m_mnuSave;
		private System.Windows.Forms.MenuItem m_mnuSaveAs;
		private System.Windows.Forms.MenuItem m_mnuPrintSetup;
		private System.Windows.Forms.MenuItem m_mnuprintPriview;
		private System.Windows.Forms.MenuItem m_mnuPrint;
		private System.Windows.Forms.MenuItem m_mnuFileSubItems;

		private System.Windows.Forms.MenuItem m_mnuMainWndCut;
		private System.Windows.Forms.MenuItem m_mnuMainWndCopy;
		private System.Windows.Forms.MenuItem m_mnuMainWndPaste;
		private System.Windows.Forms.MenuItem m_mnuEditSubItems;

		private System.Windows.Forms.MenuItem m_mnuDeviceSubItems;
		private System.Windows.Forms.MenuItem m_mnuImageToSerialPort;
		private System.Windows.Forms.MenuItem m_mnuImageShiping;

		//// End ////

		//Child window picturebox		
		public PictureBox m_picDisplayImg;		
		//Parent
		public Form m_pFrmParent;
		//Child window Bitmap
		public Bitmap m_Bitmap;
		//Child window Image
		public Image m_Img;
		public Color m_Color;
		//Display Window Width And Height
		public int m_nZoomHt,m_nZoomWd,m_nZoomCount;
		/// <summary>
		/// Static, so the value is shared by every child window.
		/// </summary>
		public static int m_ChildWndSequence;
		
		//To Show this Image window in Window Manager
		public XtendedMenu.XtendedMenuItem m_NewMenuItem;		
        //Mouse Opeation implementation
		public bool m_MouseLeave,m_IsBarCode,m_bIsImageSaved,m_bIsOpenFromDevice;
		
        public unsafe CDC* m_dc;
		//Mouse operation implementaion variables
		public int m_xprevPoint,m_yprevPoint,m_xDownPoint,m_yDownPoint;		
		//Implementing Zoom operation zoomFactor variable
		public double m_zoomFactor;		
		//Enable or Disable Mouse opeation
		public System.Boolean m_bDragging;
		public uint m_HandleDC;
		public System.Windows.Forms.Form m_commandcenter;
		
		//Image-tracking
		public CImageTracker m_RGBTracker;
		//Implement CDibDoc Class Object
        public unsafe CDibDoc*m_pDibDoc;
		//Implement Graphic-Object To Display Image
		public Graphics m_picGraphicsDC;
		//Tab-page specific Doc-type
		public DOCTYPE m_docType;
		public bool m_bIsOpenFromImaging;
		public FormWindowState m_WindowState;
		//Set Cursor to Default
		public Cursor m_SCN_Cursor;
		public int m_zoomPer;

		#endregion		
		private System.Windows.Forms.ToolBarButton m_btnTBSave;
        private System.Windows.Forms.ToolBarButton m_btnTBPrint;
		private System.Windows.Forms.SaveFileDialog m_pDlgSave;		
		
	}
}
