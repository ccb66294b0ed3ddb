using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;

namespace ZalriNia
{
	public partial class frmImagingView : Form
	{
		public delegate void ImagingFormEventHandler(object sender, int eventIndex);

		public event ImagingFormEventHandler m_pEventHandler;
		public bool m_bIsTakenFromDevice;
		public bool m_bTestCycle;
		public int intCheck;

		public static string m_pStrFileName=null;
		public REGISTRY_SETTINGS m_regSettings = new REGISTRY_SETTINGS();
		public CAPTURE_SETTINGS[] m_ArrCaptureProfile = new CAPTURE_SETTINGS[4];
		public bool m_bIsImageSaved;
	
		#region "ENUMERATION LITERALS"

		/// <summary>
		/// The values match the format codes that SaveImageInBMPAndJPEG accepts.
		/// </summary>
		public enum ImageFormat
		{
			KIM_FORMAT =0,
			JPG_FORMAT = 6,
			BMP_FORMAT = 8
		}

		public enum ImageMode
		{
			SNAPSHOT_MODE = 0,
			PREVIEW_MODE = 1
		}

		public enum m_ImagingEvents
		{
			EV_SHOW_PORT_SETTING_WINDOW = 1,
			EV_HIDE_PORT_SETTING_WINDOW = 2,
			EV_OPEN_NEW_WINDOW_BASELINE = 3,
			EV_OPEN_NEW_WINDOW_PROCESSED = 4,
			EV_SHOW_TOOLBAR = 5,
			EV_HIDE_TOOLBAR = 6
		}

		private enum MouseCursor
		{
			Normal = 0,
			WE = 1,
			NS = 2,
			NWSE = 3,
			NESW = 4
		}

		private enum MovingLine
		{
			None = 0,
			LeftLine = 1,
			RightLine = 2,
			TopLine = 3,
			BottomLine = 4
		}

		/// <summary>
		/// ChangePictureBoxSize tests RightButton with a bitwise AND, so these values matter.
		/// </summary>
		private enum MouseButton
		{
			LeftButton = 0,
			MiddleButton = 1,
			RightButton = 2
		}

		private enum MouseState
		{
			MouseDown = 0,
			MouseUp = 1
		}
	
		#endregion "ENUMERATION LITERALS"

		#region "PRIVATE ATTRIBUTES"

		private ImageFormat m_ImageFormat;
		private string m_pStrCompressedMsg;
		private string m_pStrBytesMsg;
		private string m_pStrRatio;
		private string m_pStrUncompressSize;
		private int m_nMaxImgWidth;
		private int m_nMaxImgHeight;

		private MouseState m_MouseState;
		private MouseCursor m_MouseCursor;
		private MovingLine m_MovingLine;
		private MovingLine m_canMove;
		private MovingLine m_canMove2;
		private MouseButton m_MouseButton;

		private int m_nLeftLineX;
		private int m_nTopLineY;
		private int m_nBottomLineY;
		private int m_nRightLineX;
		private int m_nCurrentLeft;
		private int m_nCurrentRight;
		private int m_nCurrentTop;
		private int m_nCurrentBottom;

		private SAVE_LOAD_SETTINGS m_saveSettings;

		private bool m_bIsBaseline;

		private bool m_bIsSnapShot;

		private string m_pStrOpenFileName;

		private bool m_bIsWindowShown;

		private bool m_bIsFlip;

		private bool m_pIsThreadSuspend;
	
		#endregion

		#region "PUBLIC ATTRIBUTES"

		public Thread m_pThreadTestCycle;
		public ThreadStart m_pDelThreadCycleCode;
		public int[] m_nCycleTest;
		public int m_nNumTestCycle;
		public bool m_bIsBlankImageOpen;
		public bool m_bIsPreviewModeOn;
		public bool m_bIsMainFormClosing;
		public bool m_bIsImageProcessingOn;

		private CImageProcessing.ImageSettingAttribute m_ImgAttributes = new CImageProcessing.ImageSettingAttribute();

		private System.Windows.Forms.PictureBox m_pPicImageView;
		private Bitmap m_pBitmap;
		private Bitmap m_pBitmapOriginal;
		private Bitmap m_pBitmapZoom;
		private System.Windows.Forms.MenuItem m_pMnuImgFile;
		private System.Windows.Forms.MenuItem m_pMnuImgOpenImg;
		private System.Windows.Forms.MenuItem m_pMnuImgOpenBaseImg;
		private System.Windows.Forms.MenuItem m_pMnuImgOpenProcessImg;
		private System.Windows.Forms.OpenFileDialog m_pDlgOpenFile;
		private System.Windows.Forms.SaveFileDialog m_pDlgSaveFile;
		private System.Windows.Forms.TabPage m_pTbpSizeQuality;
		private System.Windows.Forms.TabPage m_pTbpCapture;
		private System.Windows.Forms.TabPage m_pTbpProcessing;
		private System.Windows.Forms.GroupBox m_pGrpSizeQuality;
		private System.Windows.Forms.Button m_pBtnDecrease;
		private System.Windows.Forms.Button m_pBtnIncreament;
		private System.Windows.Forms.Label m_pLblUncompressed;
		private System.Windows.Forms.Label m_pLblCompressed;
		private System.Windows.Forms.Label m_pLblImgQuality;
		private System.Windows.Forms.Label m_pLblRatio;
		private System.Windows.Forms.TrackBar m_pTbrImgQuality;
		private System.Windows.Forms.GroupBox m_pGrpCaptureSettings;
		private System.Windows.Forms.TrackBar m_pTbrExposure;
		private System.Windows.Forms.TrackBar m_pTbrGain;
		private System.Windows.Forms.CheckBox m_pChkLedDuringCapture;
		private System.Windows.Forms.Label m_pLblImageProfile;
		private System.Windows.Forms.ComboBox m_pCmbImageProfile;
		private System.Windows.Forms.Label m_pLblExposureSec;
		private System.Windows.Forms.Label m_pLblGain;
		private System.Windows.Forms.Label m_pLblExposure;
		private System.Windows.Forms.GroupBox m_pGrpImageProcessing;
		private System.Windows.Forms.CheckBox m_pChkHistogram;
		private System.Windows.Forms.CheckBox m_pChkFlipImage;
		private System.Windows.Forms.Label m_pLblGammaCorrection;
		private System.Windows.Forms.Label m_pLblDocFilter;
		private System.Windows.Forms.Label m_pLblEdgeSharp;
		private System.Windows.Forms.Label m_pLblGammPer;
		private System.Windows.Forms.Label m_pLblDocFilterPer;
		private System.Windows.Forms.Label m_pLblEdgeSharpPer;
		private System.Windows.Forms.TrackBar m_pTbrGamma;
		private System.Windows.Forms.TrackBar m_pTbrDocumentFilter;
		private System.Windows.Forms.TrackBar m_pTbrEdgeSharp;
		private System.Windows.Forms.Button m_pBtnCaptureImage;
		private System.Windows.Forms.Button m_pBtnCaptureProcess;
		private System.Windows.Forms.Button m_pBtnSnapShot;
		private System.Windows.Forms.Button m_pBtnPreviewMode;
		private System.Windows.Forms.Button m_pBtnRestoreDefault;
		private System.Windows.Forms.Label m_pLblCropRect;
		private System.Windows.Forms.Label m_pLblCropRectDisplay;
		private System.Windows.Forms.Label m_pLblImageFromFile;
		private System.Windows.Forms.Label m_pLblImgPath;
		private System.Windows.Forms.MenuItem m_pMnuImgView;
		private System.Windows.Forms.MenuItem m_pMnuImgToolbar;
		private System.Windows.Forms.MenuItem m_pMnuImgPortSettingsWindow;
		private System.Windows.Forms.MenuItem m_pMnuImgSettings;
		private System.Windows.Forms.MenuItem m_pMnuImgDevice;
		private System.Windows.Forms.MenuItem m_pMnuImgConnect;
		private System.Windows.Forms.MenuItem m_pMnuImgDisconnect;
		private System.Windows.Forms.MenuItem m_pMnuImgZoomIn;
		private System.Windows.Forms.MenuItem m_pMnuImgZoomOut;
		private System.Windows.Forms.MenuItem m_pMnuImgCommunications;
		private System.Windows.Forms.MenuItem m_pMnuImgHelp;
		private System.Windows.Forms.MenuItem m_pMnuImgAbout;
		private System.Windows.Forms.MenuItem m_pMnuImgHelpTopics;
		private System.Windows.Forms.MenuItem m_pMnuImgPortSetting;
		private System.Windows.Forms.Label m_pLblQualityPer;
		private System.Windows.Forms.TabControl m_pTbpImageSettings;

		private System.Windows.Forms.PageSetupDialog m_pDlgPageSetup;
		private System.Windows.Forms.GroupBox m_pGrpImageType;
		private System.Windows.Forms.RadioButton m_pOptGrayScale;
		private System.Windows.Forms.RadioButton m_pOptBlackWhite;
		private System.Windows.Forms.TabPage m_pTbpEnable;
		private System.Windows.Forms.GroupBox m_pGrpProcessEnableTest;
		private System.Windows.Forms.Button m_pBtnStop;
		private System.Windows.Forms.Button m_pBtnPause;
		private System.Windows.Forms.Button m_pBtnPlay;
		private System.Windows.Forms.TrackBar m_pTbrCycleSpeed;
		private System.Windows.Forms.Label m_pLblCycleSpeed;
		private System.Windows.Forms.CheckBox m_pChkEdgeSharp;
		private System.Windows.Forms.CheckBox m_pChkDocFilter;
		private System.Windows.Forms.CheckBox m_pChkGammCorrection;
		private System.Windows.Forms.CheckBox m_pChkHistogramst;
		private System.Windows.Forms.Label m_pLblCycle;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem m_mnuExit;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;

		private System.Windows.Forms.Label m_pLblHistogramTest;
		private System.Windows.Forms.Label m_pLblGammaTest;
		private System.Windows.Forms.Label m_pLblDocTest;
		private System.Windows.Forms.Label m_pLblEdgeTest;
		private System.Windows.Forms.MenuItem m_pMnuImgFunctionExp;
		private System.CodeDom.Compiler.TempFileCollection m_pTempFileCollection;
		private System.Windows.Forms.Label m_pLblGainName;
		public bool m_bIs8bitGrayScale;
		private System.Windows.Forms.Panel m_pImageSettings;
		private System.Windows.Forms.HelpProvider m_pHelpProvider;
		private System.Windows.Forms.Panel m_pPnlImageView;
		private unsafe CDibDoc* m_pDibDoc;
		private System.Windows.Forms.MainMenu mnuImagingView;
		private System.ComponentModel.Container components;
		#endregion

		/// <summary>
		/// Returns a new bitmap the caller owns, drawn from the image currently displayed.
		/// </summary>
		public Image CurrentImage
		{
			get
			{
				Bitmap output = new Bitmap(m_pPicImageView.Image.Width, m_pPicImageView.Image.Height);
				Graphics g = Graphics.FromImage(output);
				g.DrawImage(m_pPicImageView.Image, 0,0);
				return output;
			}
		}

		#region "RE-STORE CONTROLS FROM THE STRUCTURE"

		/// <summary>
		/// Repoints these fields at the controls held by f_pImgSettings. Later reads and writes go
		/// to those controls.
		/// </summary>
		private void ReStoreControls(CImageSettings f_pImgSettings)
		{
			m_pBtnCaptureImage = f_pImgSettings.m_pBtnCaptureImage;
			m_pBtnCaptureProcess=f_pImgSettings.m_pBtnCaptureProcess;
			m_pBtnPause=f_pImgSettings.m_pBtnPause;
			m_pBtnPlay=f_pImgSettings.m_pBtnPlay;
			m_pBtnPreviewMode=f_pImgSettings.m_pBtnPreviewMode;
			m_pBtnRestoreDefault=f_pImgSettings.m_pBtnRestoreDefault;
			m_pBtnSnapShot=f_pImgSettings.m_pBtnSnapShot;
			m_pBtnStop=f_pImgSettings.m_pBtnStop;
			m_pChkDocFilter=f_pImgSettings.m_pChkDocFilter;
			m_pChkEdgeSharp=f_pImgSettings.m_pChkEdgeSharp;
			m_pChkFlipImage=f_pImgSettings.m_pChkFlipImage;
			m_pChkGammCorrection=f_pImgSettings.m_pChkGammCorrection;
			m_pChkHistogram=f_pImgSettings.m_pChkHistogram;
			m_pChkHistogramst=f_pImgSettings.m_pChkHistogramst;
			m_pChkLedDuringCapture=f_pImgSettings.m_pChkLedDuringCapture;
			m_pCmbImageProfile=f_pImgSettings.m_pCmbImageProfile;
			m_pGrpImageType=f_pImgSettings.m_pGrpImageType;
			m_pGrpProcessEnableTest=f_pImgSettings.m_pGrpProcessEnableTest;
			m_pLblCompressed=f_pImgSettings.m_pLblCompressed;
			m_pLblCropRect=f_pImgSettings.m_pLblCropRect;
			m_pLblCropRectDisplay=f_pImgSettings.m_pLblCropRectDisplay;
			m_pLblCycleSpeed=f_pImgSettings.m_pLblCycleSpeed;
			m_pLblDocFilterPer=f_pImgSettings.m_pLblDocFilterPer;
			m_pLblDocTest=f_pImgSettings.m_pLblDocTest;
			m_pLblEdgeSharpPer=f_pImgSettings.m_pLblEdgeSharpPer;
			m_pLblEdgeTest=f_pImgSettings.m_pLblEdgeTest;
			m_pLblExposure=f_pImgSettings.m_pLblExposure;
			m_pLblExposureSec=f_pImgSettings.m_pLblExposureSec;
			m_pLblGain=f_pImgSettings.m_pLblGain;
			m_pLblGammaTest=f_pImgSettings.m_pLblGammaTest;
			m_pLblGammPer=f_pImgSettings.m_pLblGammPer;
			m_pLblHistogramTest=f_pImgSettings.m_pLblHistogramTest;
			m_pLblImgPath=f_pImgSettings.m_pLblImgPath;
			m_pLblImgQuality=f_pImgSettings.m_pLblImgQuality;
			m_pLblQualityPer=f_pImgSettings.m_pLblQualityPer;
			m_pLblRatio=f_pImgSettings.m_pLblRatio;
			m_pLblUncompressed=f_pImgSettings.m_pLblUncompressed;
			m_pOptBlackWhite=f_pImgSettings.m_pOptBlackWhite; 
			m_pOptGrayScale=f_pImgSettings.m_pOptGrayScale;
			m_pTbpEnable=f_pImgSettings.m_pTbpEnable;
			m_pTbrCycleSpeed=f_pImgSettings.m_pTbrCycleSpeed;
			m_pTbrDocumentFilter=f_pImgSettings.m_pTbrDocumentFilter;
			m_pTbrEdgeSharp=f_pImgSettings.m_pTbrEdgeSharp;
			m_pTbrExposure =f_pImgSettings.m_pTbrExposure;
			m_pTbrGain  =f_pImgSettings.m_pTbrGain;
			m_pTbrGamma =f_pImgSettings.m_pTbrGamma;
			m_pTbrImgQuality =f_pImgSettings.m_pTbrImgQuality;
			m_pImageSettings=f_pImgSettings.m_pImageSettings;
		}
		
		#endregion "RE-STORE CONTROLS FROM THE STRUCTURE"

		public MainMenu MainMenu
		{
			get
			{
				return mnuImagingView;
			}
		}

		#region "DISPOSE"

		protected override void Dispose(bool disposing)
		{
			bool boolTemp;
			boolTemp = true;
			
			if ((m_pThreadTestCycle != null))
			{
				if (m_pThreadTestCycle.IsAlive)
				{
					m_bTestCycle = false;
					// A suspended thread never reaches its loop check, so it must be resumed
					// before Join, or Join would block forever.
					if (m_pIsThreadSuspend == boolTemp)
					{
						m_pIsThreadSuspend = false;
						m_pThreadTestCycle.Resume();
					}
					m_pThreadTestCycle.Join();
					m_pThreadTestCycle = null;
				}
				else
				{
					m_pThreadTestCycle = null;
				}
			}

			// This runs first so that the crop lines and control states are copied into
			// m_saveSettings before it is stored in m_regSettings.
			LoadSaveStructWithValue();
			
			//'/ Setting the control settings
			m_regSettings.controlSettings = m_saveSettings;

			m_regSettings.pStrLastBaselineImage = m_pStrOpenFileName;
			m_regSettings.pStrLastCmdFile = m_pStrOpenFileName;

			if (m_pOptBlackWhite.Checked == boolTemp)
			{
				m_regSettings.controlSettings.pStrImgType = "BW";
			}
			else
			{
				m_regSettings.controlSettings.pStrImgType = "GRAYSCALE";
			}

			// Here index 0 is low light, 1 normal, 2 bright and 3 manual. The four slider fields
			// below overwrite the scaled values with the raw slider positions.
			m_regSettings.controlSettings.LowLight = m_ArrCaptureProfile[0];
    
			m_regSettings.controlSettings.NormalLight = m_ArrCaptureProfile[1];
			
			m_regSettings.controlSettings.BrightLight = m_ArrCaptureProfile[2];
			
			m_regSettings.controlSettings.Manual = m_ArrCaptureProfile[3];
			
			m_regSettings.controlSettings.dGamma = m_pTbrGamma.Value;
			
			m_regSettings.controlSettings.nEdgeSharpen = m_pTbrEdgeSharp.Value;
			
			m_regSettings.controlSettings.dCycleTestSpeed = m_pTbrCycleSpeed.Value;
			
			m_regSettings.controlSettings.nUltraText = m_pTbrDocumentFilter.Value;
			
			CSaveLoadSettings.WriteImageSettingsToRegistry(m_regSettings);

			if (disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region "MENU CLICK"

		private void mnuImgPrintSetup_Click(System.Object sender, System.EventArgs e)
		{
			m_pDlgPageSetup.ShowDialog();
		}

		#endregion

		#region "LOADING AND SAVING INI "
		private void LoadSaveStructWithValue()
		{
			bool boolTemp;
			boolTemp = true;

			m_saveSettings.nImgBottom = m_nBottomLineY;			//'/ Crop Bottom Value
			m_saveSettings.nImgRight = m_nRightLineX;			//'/ Crop Right Value
			m_saveSettings.nImgTop = m_nTopLineY;				//'/ Crop Top Value
			m_saveSettings.nImgLeft = m_nLeftLineX;				//'/ Crop Left Value

			//'//////////////// CAPTURE SETTING ///////////////////
			if (m_pChkLedDuringCapture.Checked == boolTemp)
			{
				m_saveSettings.bUseCaptureLEDs = 1;
			}
			else
			{
				m_saveSettings.bUseCaptureLEDs = 0;
			}

			// The exposure slider is scaled by 78, so position 5 stores 390.
			m_saveSettings.nExposure = m_pTbrExposure.Value * 78;
			m_saveSettings.nGain = m_pTbrGain.Value;

			//'///////////////IMAGE PROCESSING SETTINGS
			if (m_pChkHistogram.Checked == boolTemp)
			{
				m_saveSettings.bHistogram = 1;
			}
			else 
			{
				m_saveSettings.bHistogram = 0;
			}

			if (m_pChkHistogramst.Checked == boolTemp)
			{
				m_saveSettings.bHistogramStretch = 1;
			}
			else
			{
				m_saveSettings.bHistogramStretch = 0;
			}

			if (m_pChkGammCorrection.Checked == boolTemp)
			{
				m_saveSettings.bGammaCorrection = 1;
			}
			else
			{
				m_saveSettings.bGammaCorrection = 0;
			}

			if (m_pChkDocFilter.Checked == boolTemp)
			{
				m_saveSettings.bDocumentFilter = 1;
			}
			else 
			{
				m_saveSettings.bDocumentFilter = 0;
			}

			if (m_pChkEdgeSharp.Checked == boolTemp)
			{
				m_saveSettings.bEdgeSharpen = 1;
			}
			else
			{
				m_saveSettings.bEdgeSharpen = 0;
			}

			if (m_pChkFlipImage.Checked == boolTemp)
			{
				m_saveSettings.bFlipImage = 1;
			}
			else
			{
				m_saveSettings.bFlipImage = 0;
			}

			// Gamma is scaled by 2.5 and the two filters by 5, so positions 4, 3 and 2 store 10.0,
			// 15 and 10. Cycle speed is halved, so 3 stores 1.5.
			m_saveSettings.dGamma = m_pTbrGamma.Value * 2.5;
			m_saveSettings.nUltraText = m_pTbrDocumentFilter.Value * 5;
			m_saveSettings.nEdgeSharpen = m_pTbrEdgeSharp.Value * 5;
			m_saveSettings.uJpegPercent = m_pTbrImgQuality.Value;
			m_saveSettings.dCycleTestSpeed = m_pTbrCycleSpeed.Value * 0.5;

			// Both branches store the selected index, so an empty selection stores -1.
			if (m_pCmbImageProfile.SelectedIndex != 0)
			{
				m_saveSettings.nCaptureProfile = m_pCmbImageProfile.SelectedIndex;
			}
			else
			{
				m_saveSettings.nCaptureProfile = 0;
			}

			// Here index 0 is bright, 1 low and 2 normal light. Dispose stores the array under a
			// different mapping.
			m_saveSettings.BrightLight = m_ArrCaptureProfile[0];
			
			m_saveSettings.LowLight = m_ArrCaptureProfile[1];
			
			m_saveSettings.NormalLight = m_ArrCaptureProfile[2];			
			
			m_saveSettings.Manual = m_ArrCaptureProfile[3];
		}
		#endregion

		#region "WRITE SETTINGS IN INI AND CALLED BY MAIN FRM"
		public void WriteSettingsToINI(System.Object f_psender, System.EventArgs f_pEvent)
		{
			SaveLoadSettings();
		}
		#endregion

		#region "SHOW PROCESSED IMAGE"
		public void ShowProcessedImage(string f_pStrFileName)
		{
			try
			{
			
				FileStream ProcessedImage = new FileStream(f_pStrFileName, FileMode.Open);
				Bitmap pImage = new Bitmap(ProcessedImage);
				// The view and the zoom copy get separate clones of the decoded bitmap.
				// m_pBitmapOriginal is not replaced here.
				m_pPicImageView.Image = ((Image)pImage.Clone() as Bitmap);
				m_pBitmapZoom = (Bitmap)((Image)pImage.Clone() as Bitmap);
				if ((m_bIsSnapShot))
				{
					m_bIsSnapShot = false;
					//'/ Changing Button Text 
					m_pBtnSnapShot.Text = "Snapshot";
				}
				this.Focus();

				this.BringToFront();
				ProcessedImage.Close();
				ProcessedImage.Dispose();

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace.ToString());
				MessageBox.Show(ex.Message.ToString());
			}
		}
		#endregion

		#region "LOAD SETTINGS FROM INI"
		public void LoadSettingsFromINIFile(System.Object sender, System.EventArgs e)
		{
			ReadSettingsFromINI();
		}
		#endregion

		#region "ALL ZOOM OPERATION"

		#region "MENU ZOOM EVENTS"
		/// <summary>
		/// Menu zooms set the button state that ZoomInZoomOut reads: right zooms out, left zooms
		/// in.
		/// </summary>
		public void ImageZoomOut(System.Object sender, System.EventArgs e)
		{
			m_MouseButton = MouseButton.RightButton;
			ZoomInZoomOut();
		}

		public void ImageZoomIn(System.Object sender, System.EventArgs e)
		{
			m_MouseButton = MouseButton.LeftButton;
			ZoomInZoomOut();
		}
		#endregion
        
		#region "MENU PREFERENCES"
		private void MnuImgPreferences_Click(System.Object sender, System.EventArgs e)
		{
			frmPreferences pImagingPreferences = new frmPreferences();
			pImagingPreferences.ShowDialog();
		}
		#endregion

		#endregion
		#region "PRINTINF IMAGE"
		public void PrintImage(object sender, System.EventArgs e)
		{
			CPrintOptions f_PrintImageObj;
		
			f_PrintImageObj = new CPrintOptions();
			f_PrintImageObj.PrintImage(m_pPicImageView.Image);
			f_PrintImageObj.__dtor();
		}

		private void mnuImgPrintPreview_Click(System.Object sender, System.EventArgs e)
		{
			CPrintOptions f_PrintImageObj;
		
			f_PrintImageObj = new CPrintOptions();
			f_PrintImageObj.ImagePreview(m_pPicImageView.Image);
			f_PrintImageObj.__dtor();
		}

		private void printDoc_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			e.Graphics.DrawImage(m_pPicImageView.Image, 8, 80);
		}
		#endregion

		#region "DISPLAY BASELINE IMAGE"
		unsafe public void ShowBaselineImage(CDibDoc * f_pDibDoc, string f_pStrFileName)
		{
			bool boolTemp;
			boolTemp = true;

			// The box is one pixel larger than the image, so the right and bottom lines can sit on
			// the last pixel.
			m_pPicImageView.Width = m_nMaxImgWidth + 1;
			m_pPicImageView.Height = m_nMaxImgHeight + 1;
			m_pPicImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;


			if ((f_pDibDoc != null))
			{
				try
				{

					//'/Check whether the image already exists
					if ((m_pDibDoc != null))
					{
						m_pDibDoc = null;
					}

					//'/ storing New Image
					m_pDibDoc = f_pDibDoc;
					m_bIsTakenFromDevice = true;

					m_pLblImgPath.Text = "";

					// A baseline that is not a snapshot replaces the original and the zoom copy
					// and is refiltered with the current settings. Anything else goes through
					// ShowProcessedImage and is marked as not grayscale, so UpdateImage will not
					// filter it.
					if (m_bIsBaseline == boolTemp && m_bIsSnapShot == false)
					{
						m_pPicImageView.Image = Image.FromFile(f_pStrFileName);
						m_bIs8bitGrayScale = true;
						m_bIsBlankImageOpen = false;
						m_pBitmapOriginal = (Bitmap)m_pPicImageView.Image;
						//'Also maintaining the Zoom copy
						m_pBitmapZoom = m_pBitmapOriginal;
						m_bIsSnapShot = false;
						UpdateImage(m_ImgAttributes);
					}
					else
					{
						ShowProcessedImage(f_pStrFileName);
						m_bIs8bitGrayScale = false;
					}
					// Clearing the flag makes SaveImageToFile write the new image.
					m_bIsImageSaved = false;
				}
				catch (Exception)
				{
				}
			}
	
		}
		#endregion

		#region "MOUSE CONTROL EVENTS : MOUSE DOWN, MOUSE UP, MOUSE MOVE, MOUSE LEAVE"
		public void pnlImageView_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_MouseState = MouseState.MouseDown;
			// Only the line found while hovering can be dragged. m_canMove2 is not latched here;
			// it keeps its last hover value.
			m_MovingLine = m_canMove;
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

		public void pnlImageView_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_MouseState = MouseState.MouseUp;
			m_MovingLine = MovingLine.None;
		}

		/// <summary>
		/// Ends any drag when the pointer leaves, so a release outside the panel cannot leave a
		/// line following the mouse.
		/// </summary>
		public void pnlImageView_MouseLeave(System.Object sender, System.EventArgs e)
		{
			m_MouseState = MouseState.MouseUp;
			m_MovingLine = MovingLine.None;
		}
		#endregion
        
		#region "CROPPING MECHANISM"
		/// <summary>
		/// Copies the line positions into the current values, then queues a repaint that draws
		/// them.
		/// </summary>
		private void DisplayCroppingWindow()
		{
			Graphics gDraw;
			gDraw = this.m_pPnlImageView.CreateGraphics();

			if (m_nLeftLineX != m_nCurrentLeft)
			{
				m_nCurrentLeft = m_nLeftLineX;
			}
			if (m_nRightLineX != m_nCurrentRight)
			{
				m_nCurrentRight = m_nRightLineX;
			}
			if (m_nTopLineY != m_nCurrentTop)
			{
				m_nCurrentTop = m_nTopLineY;
			}
			if (m_nBottomLineY != m_nCurrentBottom)
			{
				m_nCurrentBottom = m_nBottomLineY;
			}

			m_pPicImageView.Invalidate();
		}
        
        #region "MOVING THE LINES"
		/// <summary>
		/// Moves the line or corner latched at mouse down to the pointer, clamped to the picture
		/// box. Afterwards left stays below right and top below bottom, with the dragged line
		/// pinned one pixel short of the other.
		/// </summary>
		private void MoveSelectedLines(int f_nXValue, int f_nYValue)
		{
			int nTemp;

			// When both vertical lines have collapsed onto the left edge (x of 2 or less), a drag
			// on the left line becomes a drag on the right line, so the crop can be reopened.
			if ((m_nRightLineX == m_nLeftLineX && m_nLeftLineX <= 2 && m_MovingLine == MovingLine.LeftLine))
			{
				m_MovingLine = MovingLine.RightLine;
			}
			if ((m_nBottomLineY == m_nTopLineY && m_nTopLineY <= 2 && m_MovingLine == MovingLine.TopLine))
			{
				m_MovingLine = MovingLine.BottomLine;
			}

			if ((m_MovingLine == MovingLine.RightLine))
			{
				m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeWE;
				m_MouseCursor = MouseCursor.WE;
				// Past the box edge the line snaps to Width - 1, unless the box is zoomed wider
				// than the image. In that case the move is ignored.
				if ((f_nXValue > m_pPicImageView.Width - 1))
				{
					if ((m_pPicImageView.Width > m_nMaxImgWidth))
					{
						return;
					}
					else
					{
						m_nRightLineX = m_pPicImageView.Width - 1;
					}
				}
				else
				{
					if ((f_nXValue > m_nMaxImgWidth))
					{
						return;
					}
					else
					{
						m_nRightLineX = f_nXValue;
					}
				}
			}
			if ((m_MovingLine == MovingLine.LeftLine))
			{
				m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeWE;
				m_MouseCursor = MouseCursor.WE;
				if ((f_nXValue < 1))
				{
					m_nLeftLineX = 1;
				}
				else
				{
						m_nLeftLineX = f_nXValue;
				}
			}
			// m_canMove2 carries the horizontal line of a corner grab, so one drag can move a
			// vertical and a horizontal line together.
			if ((m_MovingLine == MovingLine.TopLine || m_canMove2 == MovingLine.TopLine))
			{
				if ((m_MovingLine == MovingLine.LeftLine))
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
				}
				else if ((m_MovingLine == MovingLine.RightLine))
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNESW;
				}
				else
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNS;
				}
				m_MouseCursor = MouseCursor.NS;
				if ((f_nYValue < 1))
				{
					m_nTopLineY = 1;
				}
				else
				{
						m_nTopLineY = f_nYValue;
				}
			}
			if ((m_MovingLine == MovingLine.BottomLine || m_canMove2 == MovingLine.BottomLine))
			{
				if ((m_MovingLine == MovingLine.LeftLine))
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNESW;
				}
				else if ((m_MovingLine == MovingLine.RightLine))
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
				}
				else
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNS;
				}
				m_MouseCursor = MouseCursor.NS;
				nTemp = m_pPicImageView.Height - 1;
				if ((f_nYValue > nTemp))
				{
					if ((m_pPicImageView.Height > m_nMaxImgHeight))
					{
						return;
					}
					else
					{
						m_nBottomLineY = nTemp;
					}
				}
				else
				{
					if ((f_nYValue > m_nMaxImgHeight))
					{
						return;
					}
					else
					{
						m_nBottomLineY = f_nYValue;
					}
				}
			}
			// Example: with left at 100 and right at 300, dragging left to 350 leaves left at 299.
			if ((m_nLeftLineX > m_nRightLineX))
			{
				if ((m_MovingLine == MovingLine.LeftLine))
				{
					m_nLeftLineX = m_nRightLineX - 1;
				}
				else
				{
						m_nRightLineX = m_nLeftLineX + 1;
				}
			}
			if ((m_nTopLineY > m_nBottomLineY))
			{
				if ((m_MovingLine != MovingLine.TopLine))
				{
					if ((m_canMove2 != MovingLine.TopLine))
					{
						m_nBottomLineY = m_nTopLineY + 1;
					}
					else
					{
						m_nTopLineY = m_nBottomLineY - 1;
					}
				}
				else
				{
						m_nTopLineY = m_nBottomLineY - 1;
				}
			}
		}
		#endregion

		/// <summary>
		/// Crop lines can be dragged only outside preview mode and while no processing is running.
		/// Hit-testing happens only when no drag is in progress, so m_canMove2 keeps its value for
		/// the whole drag.
		/// </summary>
		public void pnlImageView_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bIsPreviewModeOn == false && m_bIsImageProcessingOn == false)
			{
				if ((m_MovingLine != MovingLine.None))
				{
					MoveSelectedLines(e.X, e.Y);
					DisplayCroppingWindow();
					DisplayCompressSize(m_ImgAttributes);
				}
				else if ((e.X - 4 <= m_nLeftLineX) && (e.X + 4 >= m_nLeftLineX))
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeWE;
					m_MouseCursor = MouseCursor.WE;
					m_canMove = MovingLine.LeftLine;
					if ((e.Y - 4 <= m_nTopLineY) && (e.Y + 4 >= m_nTopLineY))
					{
						m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
						m_MouseCursor = MouseCursor.NWSE;
						m_canMove2 = MovingLine.TopLine;
					}
					else if ((e.Y - 4 <= m_nBottomLineY) && (e.Y + 4 >= m_nBottomLineY))
					{
						m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNESW;
						m_MouseCursor = MouseCursor.NESW;
						m_canMove2 = MovingLine.BottomLine;
					}
					else
					{
						m_canMove2 = MovingLine.None;
					}
				}
				else if ((e.X - 4 <= m_nRightLineX) && (e.X + 4 >= m_nRightLineX))
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeWE;
					m_MouseCursor = MouseCursor.WE;
					m_canMove = MovingLine.RightLine;
					if ((e.Y - 4 <= m_nTopLineY) && (e.Y + 4 >= m_nTopLineY))
					{
						m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNESW;
						m_MouseCursor = MouseCursor.NESW;
						m_canMove2 = MovingLine.TopLine;
					}
					else if ((e.Y - 4 <= m_nBottomLineY) && (e.Y + 4 >= m_nBottomLineY))
					{
						m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
						m_MouseCursor = MouseCursor.NWSE;
						m_canMove2 = MovingLine.BottomLine;
					}
					else
					{
						m_canMove2 = MovingLine.None;
					}
				}
				else if ((e.Y - 4 <= m_nTopLineY) && (e.Y + 4 >= m_nTopLineY))
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNS;
					m_MouseCursor = MouseCursor.NS;
					m_canMove = MovingLine.TopLine;
					m_canMove2 = MovingLine.None;
				}
				else if ((e.Y - 4 <= m_nBottomLineY) && (e.Y + 4 >= m_nBottomLineY))
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeNS;
					m_MouseCursor = MouseCursor.NS;
					m_canMove = MovingLine.BottomLine;
					m_canMove2 = MovingLine.None;
				}
				else
				{
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.Default;
					m_MouseCursor = MouseCursor.Normal;
					m_canMove = MovingLine.None;
					m_canMove2 = MovingLine.None;
				}
			}
		}
		#endregion
		
		#region "PAINT CROPPING LINES"
		private void picImageView_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// A zero left line means the lines are uninitialised, so all four are reset to the
			// picture box edges before drawing.
			if ((m_nLeftLineX == 0))
			{
				m_nLeftLineX = 1;
				m_nCurrentLeft = 1;
			
				m_nRightLineX = m_pPicImageView.Width - 1;
				m_nCurrentRight = m_nRightLineX;

				m_nTopLineY = 1;
				m_nCurrentTop = 1;

				m_nBottomLineY = m_pPicImageView.Height - 1;
				m_nCurrentBottom = m_nBottomLineY;
			}
    
			Pen pDataLine = new Pen(Color.FromName("Red"), 2.0f);

			e.Graphics.DrawLine(pDataLine, m_nLeftLineX, 0, m_nLeftLineX, m_pPicImageView.Height);
			e.Graphics.DrawLine(pDataLine, 1, m_nTopLineY, m_pPicImageView.Width, m_nTopLineY);
			e.Graphics.DrawLine(pDataLine, m_nRightLineX, 1, m_nRightLineX, m_pPicImageView.Height);
			e.Graphics.DrawLine(
				pDataLine, 1, m_nBottomLineY, m_pPicImageView.Width, m_nBottomLineY);

			pDataLine.Dispose();
		}

		private void pnlImageView_Resize(System.Object sender, System.EventArgs e)
		{
			m_pPnlImageView.Invalidate();
		}
		#endregion

		#region "RESTORE DEFAULT CLICK"
		public void btnRestoreDefault_Click()
		{
			CancelSnapshotPreviewMode();
			m_pPicImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			m_nMaxImgWidth = 640;
			m_nMaxImgHeight = 480;
			SetCropRectangle(m_nMaxImgWidth, m_nMaxImgHeight);

			// Zeroing left and top makes the next paint reset every crop line from the picture box
			// size.
			m_nTopLineY = 0;
			m_nLeftLineX = 0;
			m_pChkLedDuringCapture.Checked = false;
			m_pTbrExposure.Value = 0;
			m_pLblExposureSec.Text = "50 msecs";
			m_pTbrGain.Value = 0;
			m_pChkHistogram.Checked = false;
			m_pChkHistogramst.Checked = false;
			m_pChkGammCorrection.Checked = false;
			m_pChkDocFilter.Checked = false;
			m_pChkEdgeSharp.Checked = false;
			m_pChkFlipImage.Checked = false;
			m_pTbrGamma.Value = 0;
			m_pTbrDocumentFilter.Value = 0;
			m_pTbrEdgeSharp.Value = 0;
			m_pTbrCycleSpeed.Value = 1;
			m_pLblGammPer.Text = "0%";
			m_pLblDocFilterPer.Text = "0%";
			m_pLblEdgeSharpPer.Text = "0%";
			m_pLblCycleSpeed.Text = "1Sec";
			m_pOptGrayScale.Checked = true;
			m_pTbrImgQuality.Value = 50;
			m_pLblQualityPer.Text = "50%";
			m_pCmbImageProfile.SelectedIndex = 0;
			// Profile 0 gets the longest exposure and profile 2 the shortest. All four use gain 1.
			m_ArrCaptureProfile[0].nExposure = 7874;
			m_ArrCaptureProfile[0].nGain = 1;
			m_ArrCaptureProfile[1].nExposure = 400;
			m_ArrCaptureProfile[1].nGain = 1;
			m_ArrCaptureProfile[2].nExposure = 75;
			m_ArrCaptureProfile[2].nGain = 1;
			m_ArrCaptureProfile[3].nExposure = 400;
			m_ArrCaptureProfile[3].nGain = 1;
			m_ImgAttributes.dGamma = m_pTbrGamma.Value * 2.5;
			m_ImgAttributes.nUltraText = m_pTbrDocumentFilter.Value * 5;
			m_ImgAttributes.nEdgeSharpen = m_pTbrEdgeSharp.Value * 5;
			m_ImgAttributes.nJpegQualFactor = m_pTbrImgQuality.Value;
			UpdateImage(m_ImgAttributes);
			m_pPicImageView.Invalidate();
			m_nRightLineX = m_nMaxImgWidth-1;
			m_nBottomLineY = m_nMaxImgHeight-1;
			DisplayCompressSize(m_ImgAttributes);
			m_pLblCropRectDisplay.Text = "(0,0),(" + m_nRightLineX.ToString() + "," 
				+ m_nBottomLineY.ToString() + ")";
		}
		#endregion

		#region "ZOOM IN / ZOOM OUT CODE"
		/// <summary>
		/// Target size is the current image size times the factor: factor 2 on 640 wide gives 1280,
		/// and 0.5 gives 320. Under 10 px the zoom is abandoned. Pixels always come from
		/// m_pBitmapZoom, so repeated zooms resample the stored copy rather than the last result.
		/// </summary>
		private void ChangeImageSize(decimal f_dSizeFactor)
		{

			m_pPicImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			int nWidth;
			int nHeight;
			Bitmap newBitmap = (m_pPicImageView.Image as Bitmap);
			nWidth = 0;
			nHeight = 0;

			if (f_dSizeFactor != 0)
			{
				decimal dTemp = new decimal(newBitmap.Width);
				decimal dnWidth = Math.Round(dTemp * f_dSizeFactor);
				nWidth = (int)dnWidth;

				decimal dTemp2 = new decimal(newBitmap.Height);
				decimal dnHeight = Math.Round(dTemp2 * f_dSizeFactor);

				nHeight = (int)dnHeight;

				if ((nWidth < 10))
				{
					return;
				}
				else if ((nWidth > m_nMaxImgWidth + 10))
				{
					// Above the image width the box grows at most 100 by 75 per step. Example: a
					// 641x481 box asked for 1280 becomes 741x556.
					if ((m_pPicImageView.Width + 100 < nWidth))
					{
						nWidth = m_pPicImageView.Width + 100;
						nHeight = m_pPicImageView.Height + 75;
					}
					m_pPicImageView.Width = nWidth;
					m_pPicImageView.Height = nHeight;
				}
			}
			//Zoom out has to be effected from the constant copy
			Bitmap newImage = new Bitmap(m_pBitmapZoom, nWidth, nHeight);

			m_pPicImageView.Image = newImage;
		}
		
		/// <summary>
		/// Zoom in doubles the image until the box passes the image width plus 10, then grows the
		/// box 100 by 75 per click up to width 10000. Zoom out reverses this and snaps back to the
		/// image size plus 1 once the box would drop below that width.
		/// </summary>
		private void ChangePictureBoxSize()
		{
			m_pPicImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

			if ((m_MouseButton == MouseButton.LeftButton))
			{
				if ((m_pPicImageView.Width <= m_nMaxImgWidth + 10))
				{
					decimal temp = 2;
					ChangeImageSize(temp);
				}
				else if ((m_pPicImageView.Width < 10000))
				{
					m_pPicImageView.Width = m_pPicImageView.Width + 100;
					m_pPicImageView.Height = m_pPicImageView.Height + 75;
				}
			}
			// The AND is nonzero only for RightButton (2), so a middle click zooms neither way.
			if ((m_MouseButton & MouseButton.RightButton) != 0)
			{
				if ((m_pPicImageView.Width <= m_nMaxImgWidth + 10))
				{
					decimal temp = new decimal(0.5);
					ChangeImageSize(temp);
				}
				else
				{
					m_pPicImageView.Width = m_pPicImageView.Width - 100;
					m_pPicImageView.Height = m_pPicImageView.Height - 75;

					if ((m_pPicImageView.Width < m_nMaxImgWidth + 10))
					{
						m_pPicImageView.Width = m_nMaxImgWidth + 1;
						m_pPicImageView.Height = m_nMaxImgHeight + 1;
					}
				}
			}
			m_pPicImageView.Invalidate();
		}

		private void ZoomInZoomOut()
		{
			m_pPicImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			if ((m_bIsPreviewModeOn == false))
			{
				ChangePictureBoxSize();
			}
		}
		#endregion

		#region "ADAPTIVE APPLIACTION OF IMAGE SETTINGS"

		/// <summary>
		/// Every update starts from a clone of m_pBitmapOriginal, so filters never stack on an
		/// already filtered image. When no original is set, the displayed image becomes it. Filters
		/// are shown only for 8-bit grayscale images, and any exception leaves the display
		/// unchanged.
		/// </summary>
		private void UpdateImage(CImageProcessing.ImageSettingAttribute f_ImgAttributes)
		{
			try
			{

				//'Loads Original bitmap
				if ((m_pBitmapOriginal == null))
				{
					m_pBitmapOriginal = (m_pPicImageView.Image as Bitmap);
				}
				m_pBitmap = m_pBitmapOriginal;
				//'Clones Original bitmap to Work bitmap
				m_pBitmap = ((Image)m_pBitmap.Clone() as Bitmap);
				CImageProcessing ImgSettings = new CImageProcessing();
				
				if ((m_bIs8bitGrayScale == true))
				{
					m_pBitmap = ImgSettings.ApplyImageSettings(m_pBitmap, f_ImgAttributes);
					m_pPicImageView.Image = m_pBitmap;
				}
			}
			catch (Exception)
			{

			}
		}

		#endregion
	
		#region "CYCLE THREAD"
		
		/// <summary>
		/// Runs on m_pThreadTestCycle, not the UI thread. It ORs the first m_nNumTestCycle entries
		/// of m_nCycleTest into one mask, then steps nTemp through 0..15. A combination is applied
		/// only when every one of its bits is in the mask. Example: mask 5 gives combinations 0, 1,
		/// 4 and 5, while 2, 3, 6 and so on are skipped.
		/// </summary>
		private void TestCycleThread()
		{
			bool boolTemp;
			int nTemp, j;
			int nSumOfCycle = 0;
			boolTemp = true;
			nTemp = 0;
			m_bTestCycle = true;
			j = 0;

			if (0 < m_nNumTestCycle)
			{
				while (j < m_nNumTestCycle)
				{
					nSumOfCycle |= m_nCycleTest[j];
					j += 1;
				}
			}
			do
			{
				
				//'/Chages After every 0.25 Sec
				System.TimeSpan t = System.TimeSpan.FromSeconds(m_pTbrCycleSpeed.Value * 0.25);
				System.Threading.Thread.Sleep(t);
				

				//'/Checks for all the 4 attributes in a sequence


				if ((nTemp & nSumOfCycle) == nTemp)
				{
					ApplyTestImageProcess(nTemp);
				}

				nTemp += 1;
				if ((nTemp >= 16))
				{
					nTemp = 0;
				}
			} while (m_bTestCycle == boolTemp);
		}

		/// <summary>
		/// Bit 1 is histogram with stretch, bit 2 gamma, bit 4 document filter, bit 8 edge sharpen.
		/// Each label shows "X" while its bit is set. When bit 1 is clear, only the stretch flag is
		/// reset and bHistogram keeps its value.
		/// </summary>
		private void ApplyTestImageProcess(int f_nCurrentSettings)
		{
			CImageProcessing.ImageSettingAttribute pTemp;
			pTemp = m_ImgAttributes;
			if ((f_nCurrentSettings & 1) > 0)
			{
				pTemp.bHistogram = true;
				pTemp.bHistogramStretch = true;
				m_pLblHistogramTest.Text = "X";
			}
			else
			{
				//'/Perform Image Processing with changed settings
				pTemp.bHistogramStretch = false;
				m_pLblHistogramTest.Text = " ";
			}
			if ((f_nCurrentSettings & 2) > 0)
			{
				m_pLblGammaTest.Text = "X";
				pTemp.bGammaCorrection = true;
			}
			else
			{
				pTemp.bGammaCorrection = false;
				m_pLblGammaTest.Text = " ";
			}
 
			if ((f_nCurrentSettings & 4) > 0)
			{
				pTemp.bDocumentFilter = true;
				m_pLblDocTest.Text = "X";
			}
			else
			{
				pTemp.bDocumentFilter = false;
				m_pLblDocTest.Text = " ";
			}
			if ((f_nCurrentSettings & 8) > 0)
			{
				m_pLblEdgeTest.Text = "X";
				pTemp.bEdgeSharpen = true;
			}
			else
			{
				m_pLblEdgeTest.Text = " ";
				pTemp.bEdgeSharpen = false;
			}

			CImageProcessing.ImageSettingAttribute f_pImgAttributes;
			f_pImgAttributes = pTemp;
			
				UpdateImage(f_pImgAttributes);
		}
		
		#region "PLAY PAUSE STOP EVENTS"
		/// <summary>
		/// Suspend is recorded in m_pIsThreadSuspend so that Stop and Dispose know they must resume
		/// the thread before joining it.
		/// </summary>
		public void m_pBtnPause_Click()
		{
			if ((m_pThreadTestCycle != null))
			{
				if ((m_pThreadTestCycle.IsAlive))
				{
					//'/Suspends The Thread execution
					m_pThreadTestCycle.Suspend();
					m_pIsThreadSuspend = true;
				}
			}
			m_pBtnPlay.Enabled = true;
			m_pBtnPause.Enabled = false;
		}

		/// <summary>
		/// Runs on the UI thread and blocks until the cycle thread finishes its current pass.
		/// </summary>
		public void m_pBtnStop_Click()
		{

			bool boolTemp;
			boolTemp = true;
			m_pBtnStop.Enabled = false;
			m_pBtnPlay.Enabled = true;
			m_pBtnPause.Enabled = false;
			//'///Stops the thread
			if ((m_pThreadTestCycle != null))
			{
				if ((m_pThreadTestCycle.IsAlive))
				{
					m_bTestCycle = false;
					//'/Resumes the thread execution
					if (m_pIsThreadSuspend == boolTemp)
					{
						m_pIsThreadSuspend = false;
						m_pThreadTestCycle.Resume();
					}
					m_pThreadTestCycle.Join();
					m_pThreadTestCycle = null;
				}
			}

			EnableDisableProcessingControl(true);
		}

		private void EnableDisableProcessingControl(bool f_bSetValue)
		{
			bool bTemp;
			bTemp = true;
			m_pChkEdgeSharp.Enabled = f_bSetValue;
			m_pChkDocFilter.Enabled = f_bSetValue;
			m_pChkGammCorrection.Enabled = f_bSetValue;
			m_pChkHistogramst.Enabled = f_bSetValue;
			if (f_bSetValue == bTemp)
			{
				m_pLblHistogramTest.Text = " ";
				m_pLblGammaTest.Text = " ";
				m_pLblDocTest.Text = " ";
				m_pLblEdgeTest.Text = " ";
			}
		}

		#endregion /*PLAY PAUSE STOP EVENTS*/
		
		#endregion "CYCLE THREAD"

		

		#region "DIRECT FORM CLOSING"
		/// <summary>
		/// The user cannot close this view. It closes only after the main form sets
		/// m_bIsMainFormClosing.
		/// </summary>
		private void frmImagingView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = !m_bIsMainFormClosing;
		}
		#endregion

		#region "SAVE IMAGE"
		/// <summary>
		/// The crop is taken from m_saveSettings, so LoadSaveStructWithValue must run first for it
		/// to be current. Exposure is recomputed from the slider, both LED colours share one flag,
		/// and gamma is truncated, so 12.5 becomes 12.
		/// </summary>
		private unsafe void SetStructureForWriteSettings(_tagIMAGE_ACQUISITION* imgAcqu, _tagIMAGE_TRANSFER* imgTrans)
		{
			int tmpCaptureLEDs;
			imgTrans->nBottom = m_saveSettings.nImgBottom;
			imgTrans->nRight = m_saveSettings.nImgRight;
			imgTrans->nTop = m_saveSettings.nImgTop;
			imgTrans->nLeft = m_saveSettings.nImgLeft;
			imgAcqu->nExposure = m_pTbrExposure.Value * 78;
			imgAcqu->nGain = m_saveSettings.nGain;
			if (m_saveSettings.bUseCaptureLEDs == 1)
			{
				tmpCaptureLEDs = 1;
			}
			else
			{
				tmpCaptureLEDs = 0;
			}
			imgAcqu->nGreenLEDs = tmpCaptureLEDs;
			imgAcqu->nRedLEDs = tmpCaptureLEDs;
			imgTrans->nJpegQualFactor = m_pTbrImgQuality.Value;
			if (m_saveSettings.bHistogram == 0)
			{
				imgTrans->bHistogram = 0;
			}
			else
			{
				imgTrans->bHistogram = 1;
			}
			if (m_saveSettings.bFlipImage == 0)
			{
				imgTrans->ucFlipImage = 0;
			}
			else
			{
				imgTrans->ucFlipImage = 1;
			}
			imgTrans->unGamma = (uint)m_saveSettings.dGamma;
			imgTrans->nUltraText = m_saveSettings.nUltraText;
			imgTrans->nEdgeSharpen = m_saveSettings.nEdgeSharpen;
		}

		/// <summary>
		/// Codes below 4 pass through unchanged and 4 or above are shifted by 2, so 4 becomes 6.
		/// Nothing is written once the image is marked saved, but the name is still recorded. The
		/// ANSI buffer from StringToHGlobalAnsi must be released with FreeHGlobal after the native
		/// call.
		/// </summary>
		unsafe public void SaveImageToFile(string f_pStrFileName, int f_nFormat)
		{

			sbyte * pStrFileNameTemp=null;
			IntPtr ptr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(f_pStrFileName);
			pStrFileNameTemp = (sbyte *)ptr.ToPointer();
			if (m_bIsImageSaved == false)
			{
				if (f_nFormat < 4)
				{
					Module.SaveDibImage(m_pDibDoc, pStrFileNameTemp, f_nFormat);
				}
				else
				{
					Module.SaveDibImage(m_pDibDoc, pStrFileNameTemp, f_nFormat + 2);
				}
			}
			m_pStrOpenFileName = f_pStrFileName;

			IntPtr p = new IntPtr((void*)pStrFileNameTemp);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(p);

		}
		//'////////Used for Saving to Hard Disk
		unsafe public void SaveImageToDisk(string f_pStrFileName, int f_nFormat)
		{

			sbyte * pStrFileNameTemp = null;

			IntPtr ptr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(f_pStrFileName);
			pStrFileNameTemp = (sbyte *)ptr.ToPointer();
			Module.SaveDibImage(m_pDibDoc, pStrFileNameTemp, f_nFormat);
			m_bIsImageSaved = true;
			m_pLblImgPath.Text = f_pStrFileName;
			this.Text = f_pStrFileName;
			m_pStrOpenFileName = f_pStrFileName;

			IntPtr p = new IntPtr((void*)pStrFileNameTemp);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
		}

		/// <summary>
		/// Saves the bitmap currently shown, including zoom scaling and filters. Codes 8 and 6
		/// match BMP_FORMAT and JPG_FORMAT. Code 0 goes through a temporary BMP that is converted
		/// and then deleted. Any other code writes nothing yet still marks the image saved.
		/// </summary>
		public void SaveImageInBMPAndJPEG(string f_pStrFileName, int f_nFormat)
		{
			//'/Used for Bitmap and Jpeg only
			try
			{
				
				Bitmap pImageTemp;

				Bitmap myImage = (m_pPicImageView.Image as Bitmap);
				pImageTemp = new Bitmap((Image)(myImage.Clone() as Bitmap));

				if (f_nFormat == 8)
				{
					//'//Saves as BMP file
					pImageTemp.Save(f_pStrFileName, System.Drawing.Imaging.ImageFormat.Bmp);
				}
				else if (f_nFormat == 6)
				{
					//'//Saves as JPEG file
					pImageTemp.Save(f_pStrFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
				}
				else if (f_nFormat == 0)

				{
					//'//Saves as Kim format
					pImageTemp = myImage.Clone() as Bitmap;
					string folderPath = System.IO.Path.GetTempFileName();
					pImageTemp.Save(folderPath, System.Drawing.Imaging.ImageFormat.Bmp);
					CImageProcessing imgProc = new CImageProcessing();

					imgProc.SaveToKimImage(folderPath, f_pStrFileName);
					System.IO.File.Delete(folderPath);
				}
				m_bIsImageSaved = true;
				m_pLblImgPath.Text = f_pStrFileName;
				this.Text = f_pStrFileName;
				m_pStrOpenFileName = f_pStrFileName;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace.ToString());
				MessageBox.Show(ex.Message.ToString());
			}
		}

		#endregion

		#region NOFIXED

		public void Histogram_CheckedChanged()
		{
			//'/Perform Image Processing
			m_ImgAttributes.bHistogram = m_pChkHistogram.Checked;
			m_ImgAttributes.bHistogramStretch = m_pChkHistogramst.Checked;
			UpdateImage(m_ImgAttributes);
			// Play is enabled only when at least one of the four cycle-testable filters is on. The
			// plain histogram flag is not counted.
			if (m_ImgAttributes.bDocumentFilter == false && m_ImgAttributes.bEdgeSharpen == false && m_ImgAttributes.bGammaCorrection == false && m_ImgAttributes.bHistogramStretch == false)
			{
				m_pBtnPlay.Enabled = false;
			}
			else
			{
				m_pBtnPlay.Enabled = true;
			}
		}

		/// <summary>
		/// Mirrors the crop lines about the image size along with the image. With a width of 640,
		/// left 10 and right 600 become left 40 and right 630.
		/// </summary>
		public void chkFlipImage_CheckedChanged()
		{
			//'/ Apply Changes (Note - We need the original image)
			m_ImgAttributes.bFlipImage = m_pChkFlipImage.Checked;
			UpdateImage(m_ImgAttributes);
			int nTemp1, nTemp2;
			nTemp1 = m_nRightLineX;
			m_nRightLineX = m_nMaxImgWidth - m_nLeftLineX;
			m_nLeftLineX = m_nMaxImgWidth - nTemp1;
			nTemp2 = m_nBottomLineY;
			m_nBottomLineY = m_nMaxImgHeight - m_nTopLineY;
			m_nTopLineY = m_nMaxImgHeight - nTemp2;
			m_pPicImageView.Invalidate();
		}

		public void chkDocFilter_CheckedChanged()
		{
			//'///Perform Image Processing
			m_ImgAttributes.bDocumentFilter = m_pChkDocFilter.Checked;
			if ((m_ImgAttributes.bDocumentFilter == false && m_ImgAttributes.bEdgeSharpen == false && m_ImgAttributes.bGammaCorrection == false && m_ImgAttributes.bHistogramStretch == false))
			{
				m_pBtnPlay.Enabled = false;
			}
			else
			{
				m_pBtnPlay.Enabled = true;
			}
			UpdateImage(m_ImgAttributes);
		}
		
		public void chkGammCorrection_CheckedChanged()
		{
			m_ImgAttributes.bGammaCorrection = m_pChkGammCorrection.Checked;
			if ((m_ImgAttributes.bDocumentFilter == false && m_ImgAttributes.bEdgeSharpen == false && m_ImgAttributes.bGammaCorrection == false && m_ImgAttributes.bHistogramStretch == false))
			{
				m_pBtnPlay.Enabled = false;
			}
			else
			{
				m_pBtnPlay.Enabled = true;
			}
			UpdateImage(m_ImgAttributes);
		}

		public void chkEdgeSharp_CheckedChanged()
		{
			m_ImgAttributes.bEdgeSharpen = m_pChkEdgeSharp.Checked;
			if ((m_ImgAttributes.bDocumentFilter == false && m_ImgAttributes.bEdgeSharpen == false && m_ImgAttributes.bGammaCorrection == false && m_ImgAttributes.bHistogramStretch == false))
			{
				m_pBtnPlay.Enabled = false;
			}
			else
			{
				m_pBtnPlay.Enabled = true;
			}
			UpdateImage(m_ImgAttributes);
		}
		#endregion

		#region"Menu"
		private void mnuImgSettings_Click(System.Object sender, System.EventArgs e)
		{
			m_pMnuImgSettings.Checked = !m_pMnuImgSettings.Checked;
			m_pImageSettings.Visible = !m_pImageSettings.Visible;
		}

		/// <summary>
		/// Hiding the port window maximises this form. The subscriber receives the m_ImagingEvents
		/// value as an int.
		/// </summary>
		private void MnuImgPortSettingsWindow_Click(System.Object sender, System.EventArgs e)
		{
			if (m_pMnuImgPortSettingsWindow.Checked)
			{
				WindowState = FormWindowState.Maximized;
				m_pMnuImgPortSettingsWindow.Checked = false;
				if (m_pEventHandler != null)
				{
					m_pEventHandler(sender, (int)m_ImagingEvents.EV_HIDE_PORT_SETTING_WINDOW);
				}
			}
			else
			{
				m_pMnuImgPortSettingsWindow.Checked = true;
				if (m_pEventHandler != null)
				{
					m_pEventHandler(sender, (int)m_ImagingEvents.EV_SHOW_PORT_SETTING_WINDOW);
				}
			}
		}

		#endregion

		private string GetStringLiteral(string f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}

		#region"ExtraFn"
		/// <summary>
		/// Panel is 10 px and picture box 1 px larger than the image. For 640x480 that gives a
		/// 650x490 panel, a 641x481 box, and lines at 1, 640, 1 and 480.
		/// </summary>
		public void SetCropRectangle(int f_nImgWidth, int f_nImgHeight)
		{
			m_pPnlImageView.Size = new System.Drawing.Size(f_nImgWidth + 10, f_nImgHeight + 10);
			m_pPicImageView.Size = new System.Drawing.Size(f_nImgWidth + 1, f_nImgHeight + 1);
			m_nLeftLineX = 1;
			m_nCurrentLeft = 1;

			m_nRightLineX = m_pPicImageView.Width - 1;
			m_nCurrentRight = m_nRightLineX;

			m_nTopLineY = 1;
			m_nCurrentTop = 1;

			m_nBottomLineY = m_pPicImageView.Height - 1;
			m_nCurrentBottom = m_nBottomLineY;
			m_nMaxImgWidth = f_nImgWidth;
			m_nMaxImgHeight = f_nImgHeight;
          
		}
		public void SetPanelCursor(bool f_bIsProcessingOn)
		{
			if ((f_bIsProcessingOn))
			{
				this.m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				this.m_pPicImageView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			}
			else
			{
				m_pPicImageView.Cursor = System.Windows.Forms.Cursors.Default;
				m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
		#endregion

		/// <summary>
		/// A click zooms only when the pointer is not on a crop line, so grabbing a line does not
		/// also zoom. The direction comes from the button recorded at mouse down.
		/// </summary>
		public void pnlImagingView_Click(System.Object sender, System.EventArgs e)
		{
			if ((m_canMove == MovingLine.None))
			{
				ZoomInZoomOut();
			}
		}

	}
}
