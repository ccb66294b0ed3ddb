/*
 * Shows one image in an MDI child window and saves it. SetImage hands over the image, a native DIB
 * document and an optional temporary file; Load hooks the window into the parent's menus and
 * toolbar, activation toggles them, and Closed removes its menu entry, deletes the temporary files
 * and frees the document.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.CodeDom.Compiler;

namespace ZalriNia
{
	public class FormImageAux : System.Windows.Forms.Form
	{
		private unsafe CDibDoc *m_pDibDoc;
		/// <summary>
		/// LeftButton is 0, so ZoomInZoomOut compares it by equality and tests RightButton as a
		/// bit; MiddleButton matches neither and zooms nothing.
		/// </summary>
		public enum MouseButton
		{
			RightButton=0x02, MiddleButton=0x01, LeftButton=0x00,
		}
		public MouseButton  m_MouseButton;
		public bool m_bIsImageSaved;
		public bool m_bIsOpenFromDevice;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel m_pPnlAuxImage;
		private System.Windows.Forms.PictureBox m_pPicAuxImage;
		/// <summary>
		/// Files added by SetImage with keepFile false, so Delete on close removes them.
		/// </summary>
		private System.CodeDom.Compiler.TempFileCollection m_pTempFileCollection;
		/// <summary>
		/// Captured from the MDI parent in Load; EnableOrDisable indexes into these and m_ToolBar.
		/// </summary>
		private System.Windows.Forms.Menu.MenuItemCollection m_MenuItems;
		private System.Windows.Forms.ToolBar m_ToolBar;
		private XtendedMenu.XtendedMenuItem m_NewMenuItem;
		public unsafe FormImageAux()
		{
			InitializeComponent();
			m_pDibDoc = null;
			m_bIsImageSaved = false;
			m_bIsOpenFromDevice = false;
			m_pTempFileCollection = new TempFileCollection();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_pPnlAuxImage = new System.Windows.Forms.Panel();
			this.m_pPicAuxImage = new System.Windows.Forms.PictureBox();
			this.m_pPnlAuxImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pPnlAuxImage
			// 
			this.m_pPnlAuxImage.AutoScroll = true;
			this.m_pPnlAuxImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_pPnlAuxImage.Controls.Add(this.m_pPicAuxImage);
			this.m_pPnlAuxImage.Location = new System.Drawing.Point(8, 8);
			this.m_pPnlAuxImage.Name = "m_pPnlAuxImage";
			this.m_pPnlAuxImage.Size = new System.Drawing.Size(656, 496);
			this.m_pPnlAuxImage.TabIndex = 0;
			// 
			// m_pPicAuxImage
			// 
			this.m_pPicAuxImage.Location = new System.Drawing.Point(0, 0);
			this.m_pPicAuxImage.Name = "m_pPicAuxImage";
			this.m_pPicAuxImage.Size = new System.Drawing.Size(640, 480);
			this.m_pPicAuxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_pPicAuxImage.TabIndex = 1;
			this.m_pPicAuxImage.TabStop = false;
			this.m_pPicAuxImage.Click += new System.EventHandler(this.m_pPicAuxImage_Click);
			this.m_pPicAuxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_pPicAuxImage_MouseDown);
			// 
			// FormImageAux
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(664, 509);
			this.Controls.Add(this.m_pPnlAuxImage);
			this.Name = "FormImageAux";
			this.Text = "Aux Image";
			this.Load += new System.EventHandler(this.FormImageAux_Load);
			this.Activated += new System.EventHandler(this.FormImageAux_Activated);
			this.Deactivate += new System.EventHandler(this.FormImageAux_Deactivate);
			this.Closed += new System.EventHandler(this.FormImageAux_Closed);
			this.m_pPnlAuxImage.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		/// <summary>
		/// Gives the window the image it shows, at its own size, and the document it saves. The
		/// window deletes the document and the temporary file f_pStrTempFile (when not null) as it
		/// closes.
		/// </summary>
		public unsafe void SetImage(Image f_pImage, CDibDoc* f_pDibDoc, string f_pStrTempFile)
		{
			m_pPicAuxImage.Image = f_pImage;
			// The box starts at the image's own size inside the scrolling panel, and each zoom
			// scales from the box's current size.
			m_pPicAuxImage.Size = f_pImage.Size;
			m_pDibDoc = f_pDibDoc;
			if (f_pStrTempFile != null)
				m_pTempFileCollection.AddFile(f_pStrTempFile, false);
		}

		/// <summary>
		/// Takes the main window's menus and toolbar (File is menu 0, View 2, Window 5; toolbar
		/// buttons 1 Save, 2 Print, 4 and 5 the zooms) and adds this window's entry to the Window
		/// menu.
		/// </summary>
		private void FormImageAux_Load(object sender, EventArgs e)
		{
			m_MenuItems = MdiParent.Menu.MenuItems;
			foreach (Control pControl in MdiParent.Controls)
				if (pControl is ToolBar)
					m_ToolBar = (ToolBar)pControl;
			m_NewMenuItem = new XtendedMenu.XtendedMenuItem(Text, new EventHandler(this.WindowEntry_Click));
			m_MenuItems[5].MenuItems.Add(m_NewMenuItem);
		}

		private void WindowEntry_Click(object sender, EventArgs e)
		{
			Activate();
		}

		/// <summary>While this window is active, the main window's Save, print and zoom items act on it.</summary>
		private void FormImageAux_Activated(object sender, EventArgs e)
		{
			EnableOrDisable(true);
		}

		private void FormImageAux_Deactivate(object sender, EventArgs e)
		{
			EnableOrDisable(false);
		}

		private void EnableOrDisable(bool f_enable)
		{
			m_NewMenuItem.Checked = f_enable;
			foreach (int i in new int[] { 1, 2, 4, 5, 6 })
				m_MenuItems[0].MenuItems[i].Enabled = f_enable;
			for (int i = 3; i <= 6; i++)
				m_MenuItems[2].MenuItems[i].Visible = f_enable;
			foreach (int i in new int[] { 1, 2, 4, 5 })
				m_ToolBar.Buttons[i].Enabled = f_enable;
		}

		private unsafe void FormImageAux_Closed(object sender, EventArgs e)
		{
			if (m_NewMenuItem != null && m_NewMenuItem.Parent != null)
				m_NewMenuItem.Parent.MenuItems.Remove(m_NewMenuItem);
			m_pTempFileCollection.Delete();
			// The pointer is cleared after the native delete so it is not freed again.
			if (m_pDibDoc != null)
				Module.delete(m_pDibDoc);
			m_pDibDoc = null;
		}

		public Image CurrentImage
		{
			// A copy, so the caller can change or dispose it without touching the shown image.
			get { return m_pPicAuxImage.Image.Clone() as Image; }
		}
	
		private void ZoomInZoomOut()
		{
			// Left scales by 1.25, right by 0.8, truncated to int: 640x480 becomes 800x600 and
			// back, but 101 goes to 126 and then to 100, so repeated zooms can drift.
			m_pPicAuxImage.SizeMode = PictureBoxSizeMode.StretchImage;
			if (m_MouseButton == MouseButton.LeftButton)
			{
				m_pPicAuxImage.Width = (int)(m_pPicAuxImage.Width * 1.25);
				m_pPicAuxImage.Height = (int)(m_pPicAuxImage.Height * 1.25);
				return;
			}

			if ((m_MouseButton & MouseButton.RightButton) == MouseButton.RightButton)
			{
				m_pPicAuxImage.Width = (int)(m_pPicAuxImage.Width * 0.8);
				m_pPicAuxImage.Height = (int)(m_pPicAuxImage.Height * 0.8);
			}
		}

		public void ImageZoomOut(object sender, EventArgs e)
		{
			m_MouseButton = MouseButton.RightButton;
			ZoomInZoomOut();
			return;
		}

		public void ImageZoomIn(object sender, EventArgs e)
		{
			m_MouseButton = MouseButton.LeftButton;
			ZoomInZoomOut();
			return;
		}

		public void m_pPicAuxImage_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only records the button; the Click handler that follows the press reads it to zoom.
			switch (e.Button)
			{
				case MouseButtons.Left:
					m_MouseButton = MouseButton.LeftButton;
					break;
				case MouseButtons.Right:
					m_MouseButton = MouseButton.RightButton;
					break;
				default:
					m_MouseButton = MouseButton.MiddleButton;
					break;
			}
		}

		private void m_pPicAuxImage_Click(object f_psender, EventArgs e)
		{
			ZoomInZoomOut();
		}
		/// <summary>
		/// Copies the name to an unmanaged ANSI buffer for the native save of m_pDibDoc in format
		/// f_nFormat, then frees the buffer; a document must have been set by SetImage.
		/// </summary>
		unsafe public void SaveImageToDisk(string f_pStrFileName, int f_nFormat)
		{
			System.IntPtr ptr2 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(f_pStrFileName);
			sbyte  * filename = (sbyte*)((void *) ptr2);
			Module.SaveDibImage(m_pDibDoc, filename, f_nFormat);    
			m_bIsImageSaved = true;
			System.IntPtr ptr = new IntPtr((void *)filename);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
		}

		public void SaveImageInBMPAndJPEG(string f_pStrFileName, int f_nFormat)
		{
			// Saves a copy of the shown bitmap, not the native document: 8 writes BMP, 6 JPEG, and
			// 0 writes a temporary BMP that CImageProcessing turns into f_pStrFileName before the
			// temporary file is deleted. Other codes write no file, yet the flag and title below
			// still change.
			Bitmap  imageBit = (m_pPicAuxImage.Image.Clone()) as Bitmap;
			if (f_nFormat == 8)
				imageBit.Save(f_pStrFileName, ImageFormat.Bmp);
			else if (f_nFormat == 6)
				imageBit.Save(f_pStrFileName, ImageFormat.Jpeg);
			else if (f_nFormat == 0)
			{
				string kimImageFile =System.IO.Path.GetTempFileName();
				imageBit.Save(kimImageFile, ImageFormat.Bmp);
                CImageProcessing Filter = new CImageProcessing();
                Filter.SaveToKimImage(kimImageFile, f_pStrFileName);
				System.IO.File.Delete(kimImageFile);
			}
			m_bIsImageSaved = true;
			Text = f_pStrFileName;
		}
	}
}
