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
		
		//Event-Listener
		private void ChildForm_Deactivate(object f_pSender, System.EventArgs f_pE) 
			{			
			// Controls are disabled only when the scan module is active, but all four status
			// panels are blanked on every deactivation.
			if(Module.g_bScanModule)
				{				
					EnableOrDisable(false);
				}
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
            
			Module.SaveDibDoc(m_pDibDoc,jpgFileName,f_nFormat);            
			// The unmanaged copy is released only after SaveDibDoc returns, because the native
			// call reads it.
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)jpgFileName);
			// The window title becomes the saved path.
			m_bIsImageSaved=true;	
			this.Text=f_pStrFileName;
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
				// caller owns. Throws if the picture box has no image.
				System.Drawing.Image pImg=new System.Drawing.Bitmap(m_picDisplayImg.Image.Width,m_picDisplayImg.Image.Height);
                System.Drawing.Graphics pG = System.Drawing.Graphics.FromImage(pImg);
                pG.DrawImage(m_picDisplayImg.Image, 0, 0);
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
