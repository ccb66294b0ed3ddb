/*
 * Shows an image from the device or from a file in an MDI child window, with draggable crop lines,
 * local filters, zoom, and the capture and processing settings. Settings flow from the controls
 * into m_saveSettings (LoadSaveStructWithValue), then into the device structures
 * (SetStructureForWriteSettings) and a command string (WriteImageSettings), before
 * CaptureImageFromDevice reads pixels through Module. Each captured image is written to a
 * temporary BMP that ShowBaselineImage displays. Filter changes rebuild the shown image from
 * m_pBitmapOriginal through UpdateImage, and zoom resamples m_pBitmapZoom. A background thread
 * cycles through filter combinations by posting steps to the UI thread, and settings persist
 * through the registry (constructor and Dispose) and through INI files.
 */
using System;
using System.IO;
using System.Text;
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
		/// <summary>
		/// Signature of m_pEventHandler: eventIndex carries an m_ImagingEvents value cast to int.
		/// </summary>
		public delegate void ImagingFormEventHandler(object sender, int eventIndex);

		/// <summary>
		/// Raised with this form or the clicked menu item as sender; every raise checks for null
		/// first, so a subscriber is optional.
		/// </summary>
		public event ImagingFormEventHandler m_pEventHandler;
		/// <summary>
		/// True after ShowBaselineImage takes a device image, false after a file is opened.
		/// </summary>
		public bool m_bIsTakenFromDevice;
		/// <summary>
		/// Loop flag of TestCycleThread: set on Play, cleared by Stop and Dispose before they join
		/// the thread; posted filter steps check it too, so none runs after Stop.
		/// </summary>
		public bool m_bTestCycle;
		public int intCheck;

		/// <summary>
		/// Static: the temporary BMP that a new-window capture hands to the m_pEventHandler
		/// subscriber, set just before EV_OPEN_NEW_WINDOW_* is raised.
		/// </summary>
		public static string m_pStrFileName=null;
		/// <summary>
		/// Read in the constructor and written back in Dispose; it also remembers the last INI file
		/// and the last baseline image.
		/// </summary>
		public REGISTRY_SETTINGS m_regSettings = new REGISTRY_SETTINGS();
		/// <summary>
		/// Exposure in device units and gain for each light profile, indexed like the combo box:
		/// low, normal, bright, manual.
		/// </summary>
		public CAPTURE_SETTINGS[] m_ArrCaptureProfile = new CAPTURE_SETTINGS[4];
		/// <summary>
		/// False after a device image is shown, true after a file is opened or saved;
		/// SaveImageToFile writes the DIB only while it is false.
		/// </summary>
		public bool m_bIsImageSaved;
	
		#region "ENUMERATION LITERALS"

		/// <summary>
		/// Format codes passed to Module.SaveDibImage and SaveImageInBMPAndJPEG; the Save As dialog
		/// maps its three filter entries onto them in this order.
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
		/// <summary>
		/// Size in pixels of the image shown, set by SetCropRectangle; the picture box is one pixel
		/// larger each way.
		/// </summary>
		private int m_nMaxImgWidth;
		private int m_nMaxImgHeight;

		private MouseState m_MouseState;
		private MouseCursor m_MouseCursor;
		private MovingLine m_MovingLine;
		/// <summary>
		/// The line under the pointer when no drag is running; MouseDown copies it to m_MovingLine,
		/// which drives dragging until MouseUp or MouseLeave.
		/// </summary>
		private MovingLine m_canMove;
		/// <summary>
		/// Second line of a hovered corner (top or bottom). MouseDown does not copy it, so
		/// MoveSelectedLines reads the value left by the last hover.
		/// </summary>
		private MovingLine m_canMove2;
		private MouseButton m_MouseButton;

		/// <summary>
		/// Crop lines in picture-box pixels, normally from 1 to the image width or height;
		/// GetCropRectangle turns them into image pixels.
		/// </summary>
		private int m_nLeftLineX;
		private int m_nTopLineY;
		private int m_nBottomLineY;
		private int m_nRightLineX;
		/// <summary>
		/// Copies of the crop lines, kept in step by DisplayCroppingWindow, SetCropRectangle and
		/// the paint handler.
		/// </summary>
		private int m_nCurrentLeft;
		private int m_nCurrentRight;
		private int m_nCurrentTop;
		private int m_nCurrentBottom;

		/// <summary>
		/// Control values in stored units, refilled by LoadSaveStructWithValue before each capture,
		/// each INI write and Dispose.
		/// </summary>
		private SAVE_LOAD_SETTINGS m_saveSettings;

		/// <summary>
		/// Set by the capture buttons; ShowBaselineImage applies local filters only to a baseline
		/// that is not a snapshot.
		/// </summary>
		private bool m_bIsBaseline;

		private bool m_bIsSnapShot;

		/// <summary>
		/// The last file opened or saved; Dispose stores it in the registry as the last baseline
		/// image.
		/// </summary>
		private string m_pStrOpenFileName;

		private bool m_bIsWindowShown;

		private bool m_bIsFlip;

		/// <summary>
		/// Set while Pause has suspended the cycle thread. Stop and Dispose resume the thread
		/// before joining it, because a suspended thread never sees m_bTestCycle cleared.
		/// </summary>
		private bool m_pIsThreadSuspend;
	
		#endregion

		#region "PUBLIC ATTRIBUTES"

		public Thread m_pThreadTestCycle;
		public ThreadStart m_pDelThreadCycleCode;
		/// <summary>
		/// Bit values of the enabled filters, one slot per checked box; m_nNumTestCycle counts the
		/// slots in use.
		/// </summary>
		public int[] m_nCycleTest;
		public int m_nNumTestCycle;
		public bool m_bIsBlankImageOpen;
		public bool m_bIsPreviewModeOn;
		/// <summary>
		/// Must be set before this form can close: frmImagingView_Closing cancels every close while
		/// it is false.
		/// </summary>
		public bool m_bIsMainFormClosing;
		/// <summary>
		/// True while CaptureImageFromDevice talks to the device; preview ticks and crop-line
		/// hovering do nothing during that time.
		/// </summary>
		public bool m_bIsImageProcessingOn;

		/// <summary>
		/// Filter settings for local processing. The check boxes and sliders update them, and
		/// UpdateImage receives them; nJpegQualFactor drives the size estimate.
		/// </summary>
		private CImageProcessing.ImageSettingAttribute m_ImgAttributes = new CImageProcessing.ImageSettingAttribute();

		private System.Windows.Forms.PictureBox m_pPicImageView;
		/// <summary>
		/// Working bitmaps: m_pBitmapOriginal is the unfiltered baseline, m_pBitmap the latest
		/// filtered copy, and m_pBitmapZoom the copy that zoom resamples.
		/// </summary>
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
		/// <summary>
		/// Temporary image files, each added with keepFile false.
		/// </summary>
		private System.CodeDom.Compiler.TempFileCollection m_pTempFileCollection;
		private System.Windows.Forms.Label m_pLblGainName;
		public bool m_bIs8bitGrayScale;
		private System.Windows.Forms.Panel m_pImageSettings;
		private System.Windows.Forms.HelpProvider m_pHelpProvider;
		private System.Windows.Forms.Panel m_pPnlImageView;
		/// <summary>
		/// Native DIB document of the last device image, written out by SaveImageToFile and
		/// SaveImageToDisk; CaptureImageFromDevice deletes the document it replaces.
		/// </summary>
		private unsafe CDibDoc* m_pDibDoc;
		private System.Windows.Forms.MainMenu mnuImagingView;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.MenuItem m_pMnuImgSaveAs;
		private System.Windows.Forms.MenuItem m_pMnuImgSaveSettings;
		private System.Windows.Forms.MenuItem m_pMnuImgLoadSettings;
		private System.Windows.Forms.MenuItem m_pMnuImgPrintSetup;
		private System.Windows.Forms.MenuItem m_pMnuImgPrintPreview;
		private System.Windows.Forms.MenuItem m_pMnuImgPrint;
		private System.Windows.Forms.MenuItem m_pMnuImgPreferences;
		private System.Windows.Forms.MenuItem m_pMnuImgWindow;
		/// <summary>
		/// Ticks every 500 ms while preview mode runs; each tick captures a processed image.
		/// </summary>
		private System.Windows.Forms.Timer m_pTmrPreview;
		/// <summary>Where the image shown lies on the device's sensor: crop lines are relative to it.</summary>
		private Point m_pntImageOrigin;
		#endregion

		/// <summary>
		/// Builds the view and shows the settings kept in the registry; the first run starts from
		/// the defaults. The view starts with a blank 640x480 image.
		/// </summary>
		public frmImagingView()
		{
			InitializeComponent();
			m_pTempFileCollection = new System.CodeDom.Compiler.TempFileCollection();
			m_pStrUncompressSize = "Uncompressed: ";
			m_pStrCompressedMsg = "Compressed: ";
			m_pStrBytesMsg = " bytes";
			m_pStrRatio = "Ratio: ";
			// Sizes the view and puts the crop lines at the edges of a 640x480 image before the
			// blank image of that size is shown.
			SetCropRectangle(640, 480);
			Bitmap pBlank = new Bitmap(640, 480);
			using (Graphics g = Graphics.FromImage(pBlank))
			{
				g.Clear(Color.White);
			}
			m_pPicImageView.Image = pBlank;
			// The blank image also serves as the zoom source, so zoom works before any image is
			// loaded.
			m_pBitmapZoom = pBlank;
			m_bIsBlankImageOpen = true;
			try
			{
				// No image type in the registry means the settings were never saved, so the
				// defaults are shown.
				if (CApplicationSettings.ReadSetting(@"Imaging\ImgType") == null)
				{
					btnRestoreDefault_Click();
				}
				else
				{
					m_regSettings = CSaveLoadSettings.ReadImageSettingsFromRegistry();
					LoadSettingsIntoControls(m_regSettings.controlSettings);
					m_pStrOpenFileName = m_regSettings.pStrLastBaselineImage;
				}
			}
			catch (FormatException)
			{
				// A registry value that does not parse also falls back to the defaults.
				btnRestoreDefault_Click();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the menus, tab pages and capture buttons and wires their events; several check
		/// boxes and buttons call parameterless handlers through anonymous delegates.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mnuImagingView = new System.Windows.Forms.MainMenu(this.components);
			this.m_pMnuImgFile = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgOpenImg = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgOpenBaseImg = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgOpenProcessImg = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgSaveSettings = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgLoadSettings = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgPrintSetup = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgPrintPreview = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgPrint = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgPreferences = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.m_mnuExit = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgView = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgFunctionExp = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgToolbar = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgPortSettingsWindow = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgCommunications = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgSettings = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgZoomIn = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgZoomOut = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgDevice = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgConnect = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgDisconnect = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgWindow = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgHelp = new System.Windows.Forms.MenuItem();
			this.m_pMnuImgAbout = new System.Windows.Forms.MenuItem();
			this.m_pDlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.m_pDlgSaveFile = new System.Windows.Forms.SaveFileDialog();
			this.m_pDlgPageSetup = new System.Windows.Forms.PageSetupDialog();
			this.m_pTmrPreview = new System.Windows.Forms.Timer(this.components);
			this.m_pPnlImageView = new System.Windows.Forms.Panel();
			this.m_pPicImageView = new System.Windows.Forms.PictureBox();
			this.m_pImageSettings = new System.Windows.Forms.Panel();
			this.m_pTbpImageSettings = new System.Windows.Forms.TabControl();
			this.m_pTbpSizeQuality = new System.Windows.Forms.TabPage();
			this.m_pGrpSizeQuality = new System.Windows.Forms.GroupBox();
			this.m_pLblImgQuality = new System.Windows.Forms.Label();
			this.m_pLblQualityPer = new System.Windows.Forms.Label();
			this.m_pBtnDecrease = new System.Windows.Forms.Button();
			this.m_pTbrImgQuality = new System.Windows.Forms.TrackBar();
			this.m_pBtnIncreament = new System.Windows.Forms.Button();
			this.m_pLblUncompressed = new System.Windows.Forms.Label();
			this.m_pLblCompressed = new System.Windows.Forms.Label();
			this.m_pLblRatio = new System.Windows.Forms.Label();
			this.m_pLblCropRect = new System.Windows.Forms.Label();
			this.m_pLblCropRectDisplay = new System.Windows.Forms.Label();
			this.m_pGrpImageType = new System.Windows.Forms.GroupBox();
			this.m_pOptGrayScale = new System.Windows.Forms.RadioButton();
			this.m_pOptBlackWhite = new System.Windows.Forms.RadioButton();
			this.m_pTbpCapture = new System.Windows.Forms.TabPage();
			this.m_pGrpCaptureSettings = new System.Windows.Forms.GroupBox();
			this.m_pLblImageProfile = new System.Windows.Forms.Label();
			this.m_pCmbImageProfile = new System.Windows.Forms.ComboBox();
			this.m_pLblExposure = new System.Windows.Forms.Label();
			this.m_pLblExposureSec = new System.Windows.Forms.Label();
			this.m_pTbrExposure = new System.Windows.Forms.TrackBar();
			this.m_pLblGainName = new System.Windows.Forms.Label();
			this.m_pLblGain = new System.Windows.Forms.Label();
			this.m_pTbrGain = new System.Windows.Forms.TrackBar();
			this.m_pChkLedDuringCapture = new System.Windows.Forms.CheckBox();
			this.m_pTbpProcessing = new System.Windows.Forms.TabPage();
			this.m_pGrpImageProcessing = new System.Windows.Forms.GroupBox();
			this.m_pChkHistogram = new System.Windows.Forms.CheckBox();
			this.m_pChkFlipImage = new System.Windows.Forms.CheckBox();
			this.m_pLblGammaCorrection = new System.Windows.Forms.Label();
			this.m_pLblGammPer = new System.Windows.Forms.Label();
			this.m_pTbrGamma = new System.Windows.Forms.TrackBar();
			this.m_pLblDocFilter = new System.Windows.Forms.Label();
			this.m_pLblDocFilterPer = new System.Windows.Forms.Label();
			this.m_pTbrDocumentFilter = new System.Windows.Forms.TrackBar();
			this.m_pLblEdgeSharp = new System.Windows.Forms.Label();
			this.m_pLblEdgeSharpPer = new System.Windows.Forms.Label();
			this.m_pTbrEdgeSharp = new System.Windows.Forms.TrackBar();
			this.m_pTbpEnable = new System.Windows.Forms.TabPage();
			this.m_pGrpProcessEnableTest = new System.Windows.Forms.GroupBox();
			this.m_pChkHistogramst = new System.Windows.Forms.CheckBox();
			this.m_pLblHistogramTest = new System.Windows.Forms.Label();
			this.m_pChkGammCorrection = new System.Windows.Forms.CheckBox();
			this.m_pLblGammaTest = new System.Windows.Forms.Label();
			this.m_pChkDocFilter = new System.Windows.Forms.CheckBox();
			this.m_pLblDocTest = new System.Windows.Forms.Label();
			this.m_pChkEdgeSharp = new System.Windows.Forms.CheckBox();
			this.m_pLblEdgeTest = new System.Windows.Forms.Label();
			this.m_pLblCycle = new System.Windows.Forms.Label();
			this.m_pLblCycleSpeed = new System.Windows.Forms.Label();
			this.m_pTbrCycleSpeed = new System.Windows.Forms.TrackBar();
			this.m_pBtnPlay = new System.Windows.Forms.Button();
			this.m_pBtnPause = new System.Windows.Forms.Button();
			this.m_pBtnStop = new System.Windows.Forms.Button();
			this.m_pBtnCaptureImage = new System.Windows.Forms.Button();
			this.m_pBtnCaptureProcess = new System.Windows.Forms.Button();
			this.m_pBtnSnapShot = new System.Windows.Forms.Button();
			this.m_pBtnPreviewMode = new System.Windows.Forms.Button();
			this.m_pBtnRestoreDefault = new System.Windows.Forms.Button();
			this.m_pLblImageFromFile = new System.Windows.Forms.Label();
			this.m_pLblImgPath = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_pPicImageView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrImgQuality)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrExposure)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrGain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrGamma)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrDocumentFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrEdgeSharp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrCycleSpeed)).BeginInit();
			this.m_pPnlImageView.SuspendLayout();
			this.m_pImageSettings.SuspendLayout();
			this.m_pTbpImageSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuImagingView: the main window shows it while the view is active
			// 
			this.mnuImagingView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_pMnuImgFile, this.m_pMnuImgView, this.m_pMnuImgDevice, this.m_pMnuImgWindow, this.m_pMnuImgHelp});
			this.m_pMnuImgFile.Index = 0;
			this.m_pMnuImgFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_pMnuImgOpenImg, this.m_pMnuImgSaveAs, this.menuItem1, this.m_pMnuImgSaveSettings,
				this.m_pMnuImgLoadSettings, this.menuItem2, this.m_pMnuImgPrintSetup, this.m_pMnuImgPrintPreview,
				this.m_pMnuImgPrint, this.menuItem3, this.m_pMnuImgPreferences, this.menuItem4, this.m_mnuExit});
			this.m_pMnuImgFile.Text = "&File";
			this.m_pMnuImgOpenImg.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_pMnuImgOpenBaseImg, this.m_pMnuImgOpenProcessImg});
			this.m_pMnuImgOpenImg.Text = "&Open Image";
			this.m_pMnuImgOpenBaseImg.Text = "&Baseline Image...";
			this.m_pMnuImgOpenBaseImg.Click += new System.EventHandler(this.mnuImgOpenBaseImg_Click);
			this.m_pMnuImgOpenProcessImg.Text = "&Processed Image...";
			this.m_pMnuImgOpenProcessImg.Click += new System.EventHandler(this.mnuImgOpenProcessImg_Click);
			this.m_pMnuImgSaveAs.Text = "Save Image &As...";
			this.m_pMnuImgSaveAs.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.m_pMnuImgSaveAs.Click += new System.EventHandler(this.mnuImgSaveAs_Click);
			this.menuItem1.Text = "-";
			this.m_pMnuImgSaveSettings.Text = "Sa&ve Settings...";
			this.m_pMnuImgSaveSettings.Click += new System.EventHandler(this.WriteSettingsToINI);
			this.m_pMnuImgLoadSettings.Text = "&Load Settings...";
			this.m_pMnuImgLoadSettings.Click += new System.EventHandler(this.LoadSettingsFromINIFile);
			this.menuItem2.Text = "-";
			this.m_pMnuImgPrintSetup.Text = "Print Set&up...";
			this.m_pMnuImgPrintSetup.Click += new System.EventHandler(this.mnuImgPrintSetup_Click);
			this.m_pMnuImgPrintPreview.Text = "Print Pre&view";
			this.m_pMnuImgPrintPreview.Click += new System.EventHandler(this.mnuImgPrintPreview_Click);
			this.m_pMnuImgPrint.Text = "&Print...";
			this.m_pMnuImgPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.m_pMnuImgPrint.Click += new System.EventHandler(this.PrintImage);
			this.menuItem3.Text = "-";
			this.m_pMnuImgPreferences.Text = "Pr&eferences...";
			this.m_pMnuImgPreferences.Click += new System.EventHandler(this.MnuImgPreferences_Click);
			this.menuItem4.Text = "-";
			this.m_mnuExit.Text = "E&xit";
			this.m_mnuExit.Click += new System.EventHandler(this.mnuImgMainWindow_Click);
			this.m_pMnuImgView.Index = 1;
			this.m_pMnuImgView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_pMnuImgFunctionExp, this.m_pMnuImgToolbar, this.m_pMnuImgPortSettingsWindow, this.m_pMnuImgCommunications,
				this.m_pMnuImgSettings, this.menuItem5, this.m_pMnuImgZoomIn, this.m_pMnuImgZoomOut});
			this.m_pMnuImgView.Text = "&View";
			this.m_pMnuImgFunctionExp.Text = "Application &Explorer";
			this.m_pMnuImgFunctionExp.Click += new System.EventHandler(this.mnuImgMainWindow_Click);
			this.m_pMnuImgToolbar.Checked = true;
			this.m_pMnuImgToolbar.Text = "&Toolbar";
			this.m_pMnuImgToolbar.Click += new System.EventHandler(this.mnuImgToolbar_Click);
			this.m_pMnuImgPortSettingsWindow.Text = "&Port Settings Window";
			this.m_pMnuImgPortSettingsWindow.Click += new System.EventHandler(this.MnuImgPortSettingsWindow_Click);
			this.m_pMnuImgCommunications.Text = "&Communication Window";
			this.m_pMnuImgCommunications.Enabled = false;
			this.m_pMnuImgSettings.Checked = true;
			this.m_pMnuImgSettings.Text = "Image &Settings";
			this.m_pMnuImgSettings.Click += new System.EventHandler(this.mnuImgSettings_Click);
			this.menuItem5.Text = "-";
			this.m_pMnuImgZoomIn.Text = "Zoom &In";
			this.m_pMnuImgZoomIn.Click += new System.EventHandler(this.ImageZoomIn);
			this.m_pMnuImgZoomOut.Text = "Zoom &Out";
			this.m_pMnuImgZoomOut.Click += new System.EventHandler(this.ImageZoomOut);
			this.m_pMnuImgDevice.Index = 2;
			this.m_pMnuImgDevice.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_pMnuImgConnect, this.m_pMnuImgDisconnect});
			this.m_pMnuImgDevice.Text = "&Device";
			this.m_pMnuImgDevice.Popup += new System.EventHandler(this.mnuImgDevice_Popup);
			this.m_pMnuImgConnect.Text = "&Connect";
			this.m_pMnuImgConnect.Click += new System.EventHandler(this.mnuImgMainWindow_Click);
			this.m_pMnuImgDisconnect.Text = "&Disconnect";
			this.m_pMnuImgDisconnect.Click += new System.EventHandler(this.mnuImgMainWindow_Click);
			this.m_pMnuImgWindow.Index = 3;
			this.m_pMnuImgWindow.MdiList = true;
			this.m_pMnuImgWindow.Text = "&Window";
			this.m_pMnuImgHelp.Index = 4;
			this.m_pMnuImgHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_pMnuImgAbout});
			this.m_pMnuImgHelp.Text = "&Help";
			this.m_pMnuImgAbout.Text = "&About...";
			this.m_pMnuImgAbout.Click += new System.EventHandler(this.mnuImgMainWindow_Click);
			// 
			// dialogs and the preview timer
			// 
			this.m_pDlgPageSetup.Document = new System.Drawing.Printing.PrintDocument();
			this.m_pTmrPreview.Interval = 500;
			this.m_pTmrPreview.Tick += new System.EventHandler(this.tmrPreview_Tick);
			// 
			// m_pPnlImageView: SetCropRectangle sizes it 10 pixels larger than the image
			// 
			this.m_pPnlImageView.AutoScroll = true;
			this.m_pPnlImageView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_pPnlImageView.Controls.Add(this.m_pPicImageView);
			this.m_pPnlImageView.Location = new System.Drawing.Point(4, 4);
			this.m_pPnlImageView.Name = "m_pPnlImageView";
			this.m_pPnlImageView.Size = new System.Drawing.Size(650, 490);
			this.m_pPnlImageView.TabIndex = 0;
			this.m_pPnlImageView.Resize += new System.EventHandler(this.pnlImageView_Resize);
			this.m_pPicImageView.BackColor = System.Drawing.Color.White;
			this.m_pPicImageView.Location = new System.Drawing.Point(0, 0);
			this.m_pPicImageView.Name = "m_pPicImageView";
			this.m_pPicImageView.Size = new System.Drawing.Size(641, 481);
			this.m_pPicImageView.TabIndex = 0;
			this.m_pPicImageView.TabStop = false;
			this.m_pPicImageView.Paint += new System.Windows.Forms.PaintEventHandler(this.picImageView_Paint);
			this.m_pPicImageView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlImageView_MouseDown);
			this.m_pPicImageView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlImageView_MouseUp);
			this.m_pPicImageView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlImageView_MouseMove);
			this.m_pPicImageView.MouseLeave += new System.EventHandler(this.pnlImageView_MouseLeave);
			this.m_pPicImageView.Click += new System.EventHandler(this.pnlImagingView_Click);
			// 
			// m_pImageSettings: the tab pages of settings and the capture buttons
			// 
			this.m_pImageSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pTbpImageSettings, this.m_pBtnCaptureImage, this.m_pBtnCaptureProcess, this.m_pBtnSnapShot,
				this.m_pBtnPreviewMode, this.m_pBtnRestoreDefault, this.m_pLblImageFromFile, this.m_pLblImgPath});
			this.m_pImageSettings.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_pImageSettings.Name = "m_pImageSettings";
			this.m_pImageSettings.Size = new System.Drawing.Size(300, 500);
			this.m_pImageSettings.TabIndex = 1;
			this.m_pTbpImageSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pTbpSizeQuality, this.m_pTbpCapture, this.m_pTbpProcessing, this.m_pTbpEnable});
			this.m_pTbpImageSettings.Location = new System.Drawing.Point(4, 4);
			this.m_pTbpImageSettings.Name = "m_pTbpImageSettings";
			this.m_pTbpImageSettings.SelectedIndex = 0;
			this.m_pTbpImageSettings.Size = new System.Drawing.Size(292, 330);
			this.m_pTbpImageSettings.TabIndex = 0;
			// 
			// m_pTbpSizeQuality
			// 
			this.m_pTbpSizeQuality.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pGrpSizeQuality, this.m_pGrpImageType});
			this.m_pTbpSizeQuality.Text = "Size/Quality";
			this.m_pGrpSizeQuality.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pLblImgQuality, this.m_pLblQualityPer, this.m_pBtnDecrease, this.m_pTbrImgQuality, this.m_pBtnIncreament,
				this.m_pLblUncompressed, this.m_pLblCompressed, this.m_pLblRatio, this.m_pLblCropRect, this.m_pLblCropRectDisplay});
			this.m_pGrpSizeQuality.Location = new System.Drawing.Point(6, 6);
			this.m_pGrpSizeQuality.Size = new System.Drawing.Size(270, 190);
			this.m_pGrpSizeQuality.Text = "Size && Quality";
			this.m_pLblImgQuality.Location = new System.Drawing.Point(8, 20);
			this.m_pLblImgQuality.Size = new System.Drawing.Size(120, 16);
			this.m_pLblImgQuality.Text = "JPEG Quality";
			this.m_pLblQualityPer.Location = new System.Drawing.Point(206, 20);
			this.m_pLblQualityPer.Size = new System.Drawing.Size(56, 16);
			this.m_pLblQualityPer.Text = "50%";
			this.m_pLblQualityPer.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_pBtnDecrease.Location = new System.Drawing.Point(8, 42);
			this.m_pBtnDecrease.Size = new System.Drawing.Size(24, 24);
			this.m_pBtnDecrease.Text = "<";
			this.m_pBtnDecrease.Click += new System.EventHandler(this.btnQuality_Click);
			this.m_pTbrImgQuality.Location = new System.Drawing.Point(34, 40);
			this.m_pTbrImgQuality.Maximum = 100;
			this.m_pTbrImgQuality.Minimum = 1;
			this.m_pTbrImgQuality.LargeChange = 10;
			this.m_pTbrImgQuality.Size = new System.Drawing.Size(200, 42);
			this.m_pTbrImgQuality.TickFrequency = 10;
			this.m_pTbrImgQuality.Value = 50;
			this.m_pTbrImgQuality.ValueChanged += new System.EventHandler(this.tbrImgQuality_ValueChanged);
			this.m_pBtnIncreament.Location = new System.Drawing.Point(238, 42);
			this.m_pBtnIncreament.Size = new System.Drawing.Size(24, 24);
			this.m_pBtnIncreament.Text = ">";
			this.m_pBtnIncreament.Click += new System.EventHandler(this.btnQuality_Click);
			this.m_pLblUncompressed.Location = new System.Drawing.Point(8, 88);
			this.m_pLblUncompressed.Size = new System.Drawing.Size(254, 16);
			this.m_pLblCompressed.Location = new System.Drawing.Point(8, 106);
			this.m_pLblCompressed.Size = new System.Drawing.Size(254, 16);
			this.m_pLblRatio.Location = new System.Drawing.Point(8, 124);
			this.m_pLblRatio.Size = new System.Drawing.Size(254, 16);
			this.m_pLblCropRect.Location = new System.Drawing.Point(8, 148);
			this.m_pLblCropRect.Size = new System.Drawing.Size(254, 16);
			this.m_pLblCropRect.Text = "Crop Rectangle:";
			this.m_pLblCropRectDisplay.Location = new System.Drawing.Point(8, 166);
			this.m_pLblCropRectDisplay.Size = new System.Drawing.Size(254, 16);
			this.m_pGrpImageType.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pOptGrayScale, this.m_pOptBlackWhite});
			this.m_pGrpImageType.Location = new System.Drawing.Point(6, 202);
			this.m_pGrpImageType.Size = new System.Drawing.Size(270, 70);
			this.m_pGrpImageType.Text = "Image Type";
			this.m_pOptGrayScale.Checked = true;
			this.m_pOptGrayScale.Location = new System.Drawing.Point(12, 18);
			this.m_pOptGrayScale.Size = new System.Drawing.Size(240, 20);
			this.m_pOptGrayScale.Text = "Grayscale";
			this.m_pOptBlackWhite.Location = new System.Drawing.Point(12, 42);
			this.m_pOptBlackWhite.Size = new System.Drawing.Size(240, 20);
			this.m_pOptBlackWhite.Text = "Black and White";
			// 
			// m_pTbpCapture
			// 
			this.m_pTbpCapture.Controls.Add(this.m_pGrpCaptureSettings);
			this.m_pTbpCapture.Text = "Capture";
			this.m_pGrpCaptureSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pLblImageProfile, this.m_pCmbImageProfile, this.m_pLblExposure, this.m_pLblExposureSec, this.m_pTbrExposure,
				this.m_pLblGainName, this.m_pLblGain, this.m_pTbrGain, this.m_pChkLedDuringCapture});
			this.m_pGrpCaptureSettings.Location = new System.Drawing.Point(6, 6);
			this.m_pGrpCaptureSettings.Size = new System.Drawing.Size(270, 220);
			this.m_pGrpCaptureSettings.Text = "Capture Settings";
			this.m_pLblImageProfile.Location = new System.Drawing.Point(8, 24);
			this.m_pLblImageProfile.Size = new System.Drawing.Size(84, 16);
			this.m_pLblImageProfile.Text = "Light Profile";
			this.m_pCmbImageProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_pCmbImageProfile.Items.AddRange(new object[] { "Low Light", "Normal Light", "Bright Light", "Manual" });
			this.m_pCmbImageProfile.Location = new System.Drawing.Point(96, 20);
			this.m_pCmbImageProfile.Size = new System.Drawing.Size(166, 21);
			this.m_pCmbImageProfile.SelectionChangeCommitted += new System.EventHandler(this.cmbImageProfile_SelectionChangeCommitted);
			this.m_pLblExposure.Location = new System.Drawing.Point(8, 56);
			this.m_pLblExposure.Size = new System.Drawing.Size(84, 16);
			this.m_pLblExposure.Text = "Exposure";
			this.m_pLblExposureSec.Location = new System.Drawing.Point(170, 56);
			this.m_pLblExposureSec.Size = new System.Drawing.Size(92, 16);
			this.m_pLblExposureSec.Text = "0 msecs";
			this.m_pLblExposureSec.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_pTbrExposure.Location = new System.Drawing.Point(8, 74);
			this.m_pTbrExposure.Maximum = 100;
			this.m_pTbrExposure.Size = new System.Drawing.Size(254, 42);
			this.m_pTbrExposure.TickFrequency = 10;
			this.m_pTbrExposure.ValueChanged += new System.EventHandler(this.tbrExposure_ValueChanged);
			this.m_pTbrExposure.Scroll += new System.EventHandler(this.tbrExposure_Scroll);
			this.m_pLblGainName.Location = new System.Drawing.Point(8, 122);
			this.m_pLblGainName.Size = new System.Drawing.Size(84, 16);
			this.m_pLblGainName.Text = "Gain";
			this.m_pLblGain.Location = new System.Drawing.Point(170, 122);
			this.m_pLblGain.Size = new System.Drawing.Size(92, 16);
			this.m_pLblGain.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_pLblGain.Text = "0";
			this.m_pTbrGain.Location = new System.Drawing.Point(8, 140);
			this.m_pTbrGain.Maximum = 3;
			this.m_pTbrGain.Size = new System.Drawing.Size(254, 42);
			this.m_pTbrGain.ValueChanged += new System.EventHandler(this.tbrGain_ValueChanged);
			this.m_pTbrGain.Scroll += new System.EventHandler(this.tbrExposure_Scroll);
			this.m_pChkLedDuringCapture.Location = new System.Drawing.Point(8, 190);
			this.m_pChkLedDuringCapture.Size = new System.Drawing.Size(254, 20);
			this.m_pChkLedDuringCapture.Text = "Use LEDs During Capture";
			// 
			// m_pTbpProcessing: the filter settings
			// 
			this.m_pTbpProcessing.Controls.Add(this.m_pGrpImageProcessing);
			this.m_pTbpProcessing.Text = "Processing";
			this.m_pGrpImageProcessing.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pChkHistogram, this.m_pChkFlipImage, this.m_pLblGammaCorrection, this.m_pLblGammPer, this.m_pTbrGamma,
				this.m_pLblDocFilter, this.m_pLblDocFilterPer, this.m_pTbrDocumentFilter,
				this.m_pLblEdgeSharp, this.m_pLblEdgeSharpPer, this.m_pTbrEdgeSharp});
			this.m_pGrpImageProcessing.Location = new System.Drawing.Point(6, 6);
			this.m_pGrpImageProcessing.Size = new System.Drawing.Size(270, 268);
			this.m_pGrpImageProcessing.Text = "Image Processing";
			this.m_pChkHistogram.Location = new System.Drawing.Point(8, 18);
			this.m_pChkHistogram.Size = new System.Drawing.Size(254, 20);
			this.m_pChkHistogram.Text = "Histogram Stretch";
			this.m_pChkHistogram.CheckedChanged += new System.EventHandler(delegate { Histogram_CheckedChanged(); });
			this.m_pChkFlipImage.Location = new System.Drawing.Point(8, 40);
			this.m_pChkFlipImage.Size = new System.Drawing.Size(254, 20);
			this.m_pChkFlipImage.Text = "Flip Image";
			this.m_pChkFlipImage.CheckedChanged += new System.EventHandler(delegate { chkFlipImage_CheckedChanged(); });
			this.m_pLblGammaCorrection.Location = new System.Drawing.Point(8, 68);
			this.m_pLblGammaCorrection.Size = new System.Drawing.Size(150, 16);
			this.m_pLblGammaCorrection.Text = "Gamma Correction";
			this.m_pLblGammPer.Location = new System.Drawing.Point(200, 68);
			this.m_pLblGammPer.Size = new System.Drawing.Size(62, 16);
			this.m_pLblGammPer.Text = "0%";
			this.m_pLblGammPer.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_pTbrGamma.Location = new System.Drawing.Point(8, 86);
			this.m_pTbrGamma.Maximum = 40;
			this.m_pTbrGamma.Size = new System.Drawing.Size(254, 42);
			this.m_pTbrGamma.TickFrequency = 4;
			this.m_pTbrGamma.ValueChanged += new System.EventHandler(this.tbrFilter_ValueChanged);
			this.m_pLblDocFilter.Location = new System.Drawing.Point(8, 134);
			this.m_pLblDocFilter.Size = new System.Drawing.Size(150, 16);
			this.m_pLblDocFilter.Text = "Document Filter";
			this.m_pLblDocFilterPer.Location = new System.Drawing.Point(200, 134);
			this.m_pLblDocFilterPer.Size = new System.Drawing.Size(62, 16);
			this.m_pLblDocFilterPer.Text = "0%";
			this.m_pLblDocFilterPer.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_pTbrDocumentFilter.Location = new System.Drawing.Point(8, 152);
			this.m_pTbrDocumentFilter.Maximum = 20;
			this.m_pTbrDocumentFilter.Size = new System.Drawing.Size(254, 42);
			this.m_pTbrDocumentFilter.TickFrequency = 2;
			this.m_pTbrDocumentFilter.ValueChanged += new System.EventHandler(this.tbrFilter_ValueChanged);
			this.m_pLblEdgeSharp.Location = new System.Drawing.Point(8, 200);
			this.m_pLblEdgeSharp.Size = new System.Drawing.Size(150, 16);
			this.m_pLblEdgeSharp.Text = "Edge Sharpen";
			this.m_pLblEdgeSharpPer.Location = new System.Drawing.Point(200, 200);
			this.m_pLblEdgeSharpPer.Size = new System.Drawing.Size(62, 16);
			this.m_pLblEdgeSharpPer.Text = "0%";
			this.m_pLblEdgeSharpPer.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_pTbrEdgeSharp.Location = new System.Drawing.Point(8, 218);
			this.m_pTbrEdgeSharp.Maximum = 20;
			this.m_pTbrEdgeSharp.Size = new System.Drawing.Size(254, 42);
			this.m_pTbrEdgeSharp.TickFrequency = 2;
			this.m_pTbrEdgeSharp.ValueChanged += new System.EventHandler(this.tbrFilter_ValueChanged);
			// 
			// m_pTbpEnable: which filters apply, and the cycle test through their combinations
			// 
			this.m_pTbpEnable.Controls.Add(this.m_pGrpProcessEnableTest);
			this.m_pTbpEnable.Text = "Enable";
			this.m_pGrpProcessEnableTest.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pChkHistogramst, this.m_pLblHistogramTest, this.m_pChkGammCorrection, this.m_pLblGammaTest,
				this.m_pChkDocFilter, this.m_pLblDocTest, this.m_pChkEdgeSharp, this.m_pLblEdgeTest,
				this.m_pLblCycle, this.m_pLblCycleSpeed, this.m_pTbrCycleSpeed, this.m_pBtnPlay, this.m_pBtnPause, this.m_pBtnStop});
			this.m_pGrpProcessEnableTest.Location = new System.Drawing.Point(6, 6);
			this.m_pGrpProcessEnableTest.Size = new System.Drawing.Size(270, 236);
			this.m_pGrpProcessEnableTest.Text = "Enable / Cycle Test";
			this.m_pChkHistogramst.Location = new System.Drawing.Point(8, 18);
			this.m_pChkHistogramst.Size = new System.Drawing.Size(200, 20);
			this.m_pChkHistogramst.Text = "Histogram Stretch";
			this.m_pChkHistogramst.CheckedChanged += new System.EventHandler(delegate { Histogram_CheckedChanged(); });
			this.m_pLblHistogramTest.Location = new System.Drawing.Point(230, 20);
			this.m_pLblHistogramTest.Size = new System.Drawing.Size(30, 16);
			this.m_pChkGammCorrection.Location = new System.Drawing.Point(8, 40);
			this.m_pChkGammCorrection.Size = new System.Drawing.Size(200, 20);
			this.m_pChkGammCorrection.Text = "Gamma Correction";
			this.m_pChkGammCorrection.CheckedChanged += new System.EventHandler(delegate { chkGammCorrection_CheckedChanged(); });
			this.m_pLblGammaTest.Location = new System.Drawing.Point(230, 42);
			this.m_pLblGammaTest.Size = new System.Drawing.Size(30, 16);
			this.m_pChkDocFilter.Location = new System.Drawing.Point(8, 62);
			this.m_pChkDocFilter.Size = new System.Drawing.Size(200, 20);
			this.m_pChkDocFilter.Text = "Document Filter";
			this.m_pChkDocFilter.CheckedChanged += new System.EventHandler(delegate { chkDocFilter_CheckedChanged(); });
			this.m_pLblDocTest.Location = new System.Drawing.Point(230, 64);
			this.m_pLblDocTest.Size = new System.Drawing.Size(30, 16);
			this.m_pChkEdgeSharp.Location = new System.Drawing.Point(8, 84);
			this.m_pChkEdgeSharp.Size = new System.Drawing.Size(200, 20);
			this.m_pChkEdgeSharp.Text = "Edge Sharpen";
			this.m_pChkEdgeSharp.CheckedChanged += new System.EventHandler(delegate { chkEdgeSharp_CheckedChanged(); });
			this.m_pLblEdgeTest.Location = new System.Drawing.Point(230, 86);
			this.m_pLblEdgeTest.Size = new System.Drawing.Size(30, 16);
			this.m_pLblCycle.Location = new System.Drawing.Point(8, 116);
			this.m_pLblCycle.Size = new System.Drawing.Size(150, 16);
			this.m_pLblCycle.Text = "Cycle Speed";
			this.m_pLblCycleSpeed.Location = new System.Drawing.Point(200, 116);
			this.m_pLblCycleSpeed.Size = new System.Drawing.Size(62, 16);
			this.m_pLblCycleSpeed.Text = "1Sec";
			this.m_pLblCycleSpeed.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_pTbrCycleSpeed.Location = new System.Drawing.Point(8, 134);
			this.m_pTbrCycleSpeed.Maximum = 8;
			this.m_pTbrCycleSpeed.Minimum = 1;
			this.m_pTbrCycleSpeed.Size = new System.Drawing.Size(254, 42);
			this.m_pTbrCycleSpeed.Value = 1;
			this.m_pTbrCycleSpeed.ValueChanged += new System.EventHandler(this.tbrCycleSpeed_ValueChanged);
			this.m_pBtnPlay.Enabled = false;
			this.m_pBtnPlay.Location = new System.Drawing.Point(8, 194);
			this.m_pBtnPlay.Size = new System.Drawing.Size(78, 26);
			this.m_pBtnPlay.Text = "Play";
			this.m_pBtnPlay.Click += new System.EventHandler(this.m_pBtnPlay_Click);
			this.m_pBtnPause.Enabled = false;
			this.m_pBtnPause.Location = new System.Drawing.Point(96, 194);
			this.m_pBtnPause.Size = new System.Drawing.Size(78, 26);
			this.m_pBtnPause.Text = "Pause";
			this.m_pBtnPause.Click += new System.EventHandler(delegate { m_pBtnPause_Click(); });
			this.m_pBtnStop.Enabled = false;
			this.m_pBtnStop.Location = new System.Drawing.Point(184, 194);
			this.m_pBtnStop.Size = new System.Drawing.Size(78, 26);
			this.m_pBtnStop.Text = "Stop";
			this.m_pBtnStop.Click += new System.EventHandler(delegate { m_pBtnStop_Click(); });
			// 
			// capture buttons
			// 
			this.m_pBtnCaptureImage.Location = new System.Drawing.Point(4, 340);
			this.m_pBtnCaptureImage.Size = new System.Drawing.Size(142, 26);
			this.m_pBtnCaptureImage.Text = "Capture Image";
			this.m_pBtnCaptureImage.Click += new System.EventHandler(this.btnCaptureImage_Click);
			this.m_pBtnCaptureProcess.Location = new System.Drawing.Point(154, 340);
			this.m_pBtnCaptureProcess.Size = new System.Drawing.Size(142, 26);
			this.m_pBtnCaptureProcess.Text = "Capture && Process";
			this.m_pBtnCaptureProcess.Click += new System.EventHandler(this.btnCaptureProcess_Click);
			this.m_pBtnSnapShot.Location = new System.Drawing.Point(4, 372);
			this.m_pBtnSnapShot.Size = new System.Drawing.Size(142, 26);
			this.m_pBtnSnapShot.Text = "Snapshot";
			this.m_pBtnSnapShot.Click += new System.EventHandler(this.btnSnapShot_Click);
			this.m_pBtnPreviewMode.Location = new System.Drawing.Point(154, 372);
			this.m_pBtnPreviewMode.Size = new System.Drawing.Size(142, 26);
			this.m_pBtnPreviewMode.Text = "Preview";
			this.m_pBtnPreviewMode.Click += new System.EventHandler(this.btnPreviewMode_Click);
			this.m_pBtnRestoreDefault.Location = new System.Drawing.Point(4, 404);
			this.m_pBtnRestoreDefault.Size = new System.Drawing.Size(292, 26);
			this.m_pBtnRestoreDefault.Text = "Restore Defaults";
			this.m_pBtnRestoreDefault.Click += new System.EventHandler(delegate { btnRestoreDefault_Click(); });
			this.m_pLblImageFromFile.Location = new System.Drawing.Point(4, 438);
			this.m_pLblImageFromFile.Size = new System.Drawing.Size(292, 16);
			this.m_pLblImageFromFile.Text = "Image File:";
			this.m_pLblImgPath.Location = new System.Drawing.Point(4, 456);
			this.m_pLblImgPath.Size = new System.Drawing.Size(292, 40);
			// 
			// frmImagingView: the user cannot close it
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(960, 500);
			this.Controls.Add(this.m_pPnlImageView);
			this.Controls.Add(this.m_pImageSettings);
			this.Name = "frmImagingView";
			this.Text = "Imaging";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmImagingView_Closing);
			this.Load += new System.EventHandler(this.frmImagingView_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_pPicImageView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrImgQuality)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrExposure)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrGain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrGamma)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrDocumentFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrEdgeSharp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pTbrCycleSpeed)).EndInit();
			this.m_pPnlImageView.ResumeLayout(false);
			this.m_pImageSettings.ResumeLayout(false);
			this.m_pTbpImageSettings.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Returns a new bitmap with the shown image drawn at 0,0 at its own size, so callers
		/// receive a separate bitmap rather than the control's image.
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
		/// Points each control field at the matching control held by a CImageSettings object; only
		/// the objects the fields refer to change.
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

		/// <summary>
		/// Stops the cycle thread as Stop does, then saves every setting to the registry before
		/// releasing components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			bool boolTemp;
			boolTemp = true;
			
			if ((m_pThreadTestCycle != null))
			{
				if (m_pThreadTestCycle.IsAlive)
				{
					m_bTestCycle = false;
					// Same stop sequence as Stop: clear the flag, resume a suspended thread, then
					// join it.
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

			// Fills m_saveSettings from the controls. The lines below then replace its scaled
			// filter values with raw slider positions, the form LoadSettingsIntoControls expects:
			// gamma slider 10 is stored as 25.0 here, then overwritten with 10.
			LoadSaveStructWithValue();
			
			//'/ Setting the control settings
			m_regSettings.controlSettings = m_saveSettings;

			m_regSettings.pStrLastBaselineImage = m_pStrOpenFileName;

			if (m_pOptBlackWhite.Checked == boolTemp)
			{
				m_regSettings.controlSettings.pStrImgType = "BW";
			}
			else
			{
				m_regSettings.controlSettings.pStrImgType = "GRAYSCALE";
			}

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
		/// <summary>
		/// Converts control states to stored units: check boxes become 1 or 0, the exposure slider
		/// is multiplied by 78, gamma by 2.5, document filter and edge sharpen by 5, and cycle
		/// speed by 0.5; JPEG quality is kept as is. Gamma slider 10 becomes 25.0, and exposure 5
		/// becomes 390.
		/// </summary>
		private void LoadSaveStructWithValue()
		{
			bool boolTemp;
			boolTemp = true;

			// These are the picture-box line positions, not the image rectangle GetCropRectangle
			// derives from them.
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

			// 78 device units per slider step, the same factor SetStructureForWriteSettings and
			// tbrExposure_Scroll use.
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

			m_saveSettings.dGamma = m_pTbrGamma.Value * 2.5;
			m_saveSettings.nUltraText = m_pTbrDocumentFilter.Value * 5;
			m_saveSettings.nEdgeSharpen = m_pTbrEdgeSharp.Value * 5;
			m_saveSettings.uJpegPercent = m_pTbrImgQuality.Value;
			m_saveSettings.dCycleTestSpeed = m_pTbrCycleSpeed.Value * 0.5;

			// Both branches store SelectedIndex, including -1 when nothing is chosen.
			if (m_pCmbImageProfile.SelectedIndex != 0)
			{
				m_saveSettings.nCaptureProfile = m_pCmbImageProfile.SelectedIndex;
			}
			else
			{
				m_saveSettings.nCaptureProfile = 0;
			}

			// Index 0 is low light, 1 normal and 2 bright, as Dispose stores the array.
			m_saveSettings.LowLight = m_ArrCaptureProfile[0];
			
			m_saveSettings.NormalLight = m_ArrCaptureProfile[1];
			
			m_saveSettings.BrightLight = m_ArrCaptureProfile[2];			
			
			m_saveSettings.Manual = m_ArrCaptureProfile[3];
		}

		/// <summary>
		/// Writes the settings, as the registry keeps them (slider positions), to an INI file the
		/// user chooses: section Imaging and one section per light profile.
		/// </summary>
		private void SaveLoadSettings()
		{
			m_pDlgSaveFile.Filter = "Settings Files (*.ini)|*.ini|All Files (*.*)|*.*";
			// Starts the dialog at the last INI file, or with an empty name when none has been
			// used.
			m_pDlgSaveFile.FileName = m_regSettings.pStrLastIniFile ?? "";
			if (m_pDlgSaveFile.ShowDialog(this) == DialogResult.OK)
			{
				WriteSettingsFile(m_pDlgSaveFile.FileName);
			}
		}

		/// <summary>
		/// Refreshes m_saveSettings first, then overwrites the file. Filter strengths are written
		/// as slider positions, not as scaled values, so ReadSettingsFile can hand them straight
		/// back to the sliders; profile exposures are written in device units.
		/// </summary>
		private void WriteSettingsFile(string f_pStrFileName)
		{
			LoadSaveStructWithValue();
			using (StreamWriter pWriter = new StreamWriter(f_pStrFileName, false))
			{
				pWriter.WriteLine("[Imaging]");
				pWriter.WriteLine("ImgLeft=" + m_saveSettings.nImgLeft);
				pWriter.WriteLine("ImgTop=" + m_saveSettings.nImgTop);
				pWriter.WriteLine("ImgRight=" + m_saveSettings.nImgRight);
				pWriter.WriteLine("ImgBottom=" + m_saveSettings.nImgBottom);
				pWriter.WriteLine("ImgType=" + (m_pOptBlackWhite.Checked ? "BW" : "GRAYSCALE"));
				pWriter.WriteLine("JpegQualFactor=" + m_saveSettings.uJpegPercent);
				pWriter.WriteLine("UseLEDS=" + m_saveSettings.bUseCaptureLEDs);
				pWriter.WriteLine("CaptureProfile=" + m_saveSettings.nCaptureProfile);
				pWriter.WriteLine("HistoStretch=" + m_saveSettings.bHistogram);
				pWriter.WriteLine("HistoStretchActive=" + m_saveSettings.bHistogramStretch);
				pWriter.WriteLine("GammaCorrectionActive=" + m_saveSettings.bGammaCorrection);
				pWriter.WriteLine("DocumentFilterActive=" + m_saveSettings.bDocumentFilter);
				pWriter.WriteLine("EdgeSharpenActive=" + m_saveSettings.bEdgeSharpen);
				pWriter.WriteLine("FlipImage=" + m_saveSettings.bFlipImage);
				pWriter.WriteLine("GammaCorrection=" + m_pTbrGamma.Value);
				pWriter.WriteLine("DocumentFilter=" + m_pTbrDocumentFilter.Value);
				pWriter.WriteLine("EdgeSharpen=" + m_pTbrEdgeSharp.Value);
				pWriter.WriteLine("CycleSpeed=" + m_pTbrCycleSpeed.Value);
				// Section order matches the index of m_ArrCaptureProfile.
				string[] pStrProfiles = { "LowLight", "NormalLight", "BrightLight", "Manual" };
				for (int i = 0; i < pStrProfiles.Length; i++)
				{
					pWriter.WriteLine("[" + pStrProfiles[i] + "]");
					pWriter.WriteLine("Exposure=" + m_ArrCaptureProfile[i].nExposure);
					pWriter.WriteLine("Gain=" + m_ArrCaptureProfile[i].nGain);
				}
			}
			// Remembered for the next dialog and saved to the registry in Dispose.
			m_regSettings.pStrLastIniFile = f_pStrFileName;
		}

		/// <summary>Reads the settings SaveLoadSettings wrote from an INI file the user chooses.</summary>
		private void ReadSettingsFromINI()
		{
			m_pDlgOpenFile.Filter = "Settings Files (*.ini)|*.ini|All Files (*.*)|*.*";
			m_pDlgOpenFile.FileName = m_regSettings.pStrLastIniFile ?? "";
			if (m_pDlgOpenFile.ShowDialog(this) == DialogResult.OK)
			{
				ReadSettingsFile(m_pDlgOpenFile.FileName);
			}
		}

		/// <summary>
		/// Each read passes a default: 0 for numbers and GRAYSCALE for the image type. A quality of
		/// 0 reaches SetTrackBar, which raises it to the slider's minimum of 1.
		/// </summary>
		private void ReadSettingsFile(string f_pStrFileName)
		{
			SAVE_LOAD_SETTINGS pSettings = new SAVE_LOAD_SETTINGS();
			pSettings.nImgLeft = Module.GetPrivateProfileInt("Imaging", "ImgLeft", 0, f_pStrFileName);
			pSettings.nImgTop = Module.GetPrivateProfileInt("Imaging", "ImgTop", 0, f_pStrFileName);
			pSettings.nImgRight = Module.GetPrivateProfileInt("Imaging", "ImgRight", 0, f_pStrFileName);
			pSettings.nImgBottom = Module.GetPrivateProfileInt("Imaging", "ImgBottom", 0, f_pStrFileName);
			StringBuilder pStrValue = new StringBuilder(32);
			Module.GetPrivateProfileString("Imaging", "ImgType", "GRAYSCALE", pStrValue, pStrValue.Capacity, f_pStrFileName);
			pSettings.pStrImgType = pStrValue.ToString();
			pSettings.uJpegPercent = Module.GetPrivateProfileInt("Imaging", "JpegQualFactor", 0, f_pStrFileName);
			pSettings.bUseCaptureLEDs = (short)Module.GetPrivateProfileInt("Imaging", "UseLEDS", 0, f_pStrFileName);
			pSettings.nCaptureProfile = Module.GetPrivateProfileInt("Imaging", "CaptureProfile", 0, f_pStrFileName);
			pSettings.bHistogram = (short)Module.GetPrivateProfileInt("Imaging", "HistoStretch", 0, f_pStrFileName);
			pSettings.bHistogramStretch = (short)Module.GetPrivateProfileInt("Imaging", "HistoStretchActive", 0, f_pStrFileName);
			pSettings.bGammaCorrection = (short)Module.GetPrivateProfileInt("Imaging", "GammaCorrectionActive", 0, f_pStrFileName);
			pSettings.bDocumentFilter = (short)Module.GetPrivateProfileInt("Imaging", "DocumentFilterActive", 0, f_pStrFileName);
			pSettings.bEdgeSharpen = (short)Module.GetPrivateProfileInt("Imaging", "EdgeSharpenActive", 0, f_pStrFileName);
			pSettings.bFlipImage = (short)Module.GetPrivateProfileInt("Imaging", "FlipImage", 0, f_pStrFileName);
			pSettings.dGamma = Module.GetPrivateProfileInt("Imaging", "GammaCorrection", 0, f_pStrFileName);
			pSettings.nUltraText = Module.GetPrivateProfileInt("Imaging", "DocumentFilter", 0, f_pStrFileName);
			pSettings.nEdgeSharpen = Module.GetPrivateProfileInt("Imaging", "EdgeSharpen", 0, f_pStrFileName);
			pSettings.dCycleTestSpeed = Module.GetPrivateProfileInt("Imaging", "CycleSpeed", 0, f_pStrFileName);
			pSettings.LowLight.nExposure = Module.GetPrivateProfileInt("LowLight", "Exposure", 0, f_pStrFileName);
			pSettings.LowLight.nGain = Module.GetPrivateProfileInt("LowLight", "Gain", 0, f_pStrFileName);
			pSettings.NormalLight.nExposure = Module.GetPrivateProfileInt("NormalLight", "Exposure", 0, f_pStrFileName);
			pSettings.NormalLight.nGain = Module.GetPrivateProfileInt("NormalLight", "Gain", 0, f_pStrFileName);
			pSettings.BrightLight.nExposure = Module.GetPrivateProfileInt("BrightLight", "Exposure", 0, f_pStrFileName);
			pSettings.BrightLight.nGain = Module.GetPrivateProfileInt("BrightLight", "Gain", 0, f_pStrFileName);
			pSettings.Manual.nExposure = Module.GetPrivateProfileInt("Manual", "Exposure", 0, f_pStrFileName);
			pSettings.Manual.nGain = Module.GetPrivateProfileInt("Manual", "Gain", 0, f_pStrFileName);
			// Shown through the same path as the registry settings.
			LoadSettingsIntoControls(pSettings);
			m_regSettings.pStrLastIniFile = f_pStrFileName;
		}

		/// <summary>
		/// Shows settings kept as the registry keeps them: slider positions, flags, the crop lines
		/// and the light profiles, whose selected one sets the exposure and gain sliders.
		/// </summary>
		private void LoadSettingsIntoControls(SAVE_LOAD_SETTINGS f_pSettings)
		{
			// The profiles go in before the combo box index so that ShowCaptureProfile reads the
			// new values.
			m_ArrCaptureProfile[0] = f_pSettings.LowLight;
			m_ArrCaptureProfile[1] = f_pSettings.NormalLight;
			m_ArrCaptureProfile[2] = f_pSettings.BrightLight;
			m_ArrCaptureProfile[3] = f_pSettings.Manual;
			// Clamped to 0..3. Setting SelectedIndex in code does not raise
			// SelectionChangeCommitted, hence the explicit ShowCaptureProfile call.
			m_pCmbImageProfile.SelectedIndex = Math.Max(0, Math.Min(3, f_pSettings.nCaptureProfile));
			ShowCaptureProfile();
			m_pChkLedDuringCapture.Checked = f_pSettings.bUseCaptureLEDs != 0;
			m_pOptBlackWhite.Checked = f_pSettings.pStrImgType == "BW";
			m_pOptGrayScale.Checked = !m_pOptBlackWhite.Checked;
			// SetTrackBar clamps to each slider's range. A changed value raises ValueChanged,
			// which refreshes the percent labels and the filtered image.
			SetTrackBar(m_pTbrImgQuality, f_pSettings.uJpegPercent);
			SetTrackBar(m_pTbrGamma, (int)f_pSettings.dGamma);
			SetTrackBar(m_pTbrDocumentFilter, f_pSettings.nUltraText);
			SetTrackBar(m_pTbrEdgeSharp, f_pSettings.nEdgeSharpen);
			SetTrackBar(m_pTbrCycleSpeed, (int)f_pSettings.dCycleTestSpeed);
			// Each changed box raises its CheckedChanged handler, so m_ImgAttributes and the Play
			// button follow.
			m_pChkHistogram.Checked = f_pSettings.bHistogram != 0;
			m_pChkHistogramst.Checked = f_pSettings.bHistogramStretch != 0;
			m_pChkGammCorrection.Checked = f_pSettings.bGammaCorrection != 0;
			m_pChkDocFilter.Checked = f_pSettings.bDocumentFilter != 0;
			m_pChkEdgeSharp.Checked = f_pSettings.bEdgeSharpen != 0;
			m_pChkFlipImage.Checked = f_pSettings.bFlipImage != 0;
			// Crop lines are taken only when they enclose an area, so a rectangle of zeros (as
			// from a file without crop keys) keeps the current lines. Right and bottom are held
			// inside the picture box: a saved right of 700 in a 641-wide box becomes 640.
			if (f_pSettings.nImgRight > f_pSettings.nImgLeft && f_pSettings.nImgBottom > f_pSettings.nImgTop)
			{
				m_nLeftLineX = m_nCurrentLeft = f_pSettings.nImgLeft;
				m_nTopLineY = m_nCurrentTop = f_pSettings.nImgTop;
				m_nRightLineX = m_nCurrentRight = Math.Min(f_pSettings.nImgRight, m_pPicImageView.Width - 1);
				m_nBottomLineY = m_nCurrentBottom = Math.Min(f_pSettings.nImgBottom, m_pPicImageView.Height - 1);
			}
			m_pPicImageView.Invalidate();
			DisplayCompressSize(m_ImgAttributes);
		}

		/// <summary>
		/// Clamps before assigning, because a TrackBar throws for a value outside Minimum..Maximum:
		/// 0 on the quality slider becomes 1, and 150 becomes 100.
		/// </summary>
		private static void SetTrackBar(TrackBar f_pTrackBar, int f_nValue)
		{
			f_pTrackBar.Value = Math.Max(f_pTrackBar.Minimum, Math.Min(f_pTrackBar.Maximum, f_nValue));
		}
		#endregion

		#region "WRITE SETTINGS IN INI AND CALLED BY MAIN FRM"
		public void WriteSettingsToINI(System.Object f_psender, System.EventArgs f_pEvent)
		{
			SaveLoadSettings();
		}
		#endregion

		#region "SHOW PROCESSED IMAGE"
		/// <summary>
		/// Shows an image file as is, without local filters. The control and the zoom copy each get
		/// a clone of the bitmap read from the stream, which is closed afterwards. Showing an image
		/// ends any snapshot in progress; a failure shows the stack trace, then the message.
		/// </summary>
		public void ShowProcessedImage(string f_pStrFileName)
		{
			try
			{
			
				FileStream ProcessedImage = new FileStream(f_pStrFileName, FileMode.Open);
				Bitmap pImage = new Bitmap(ProcessedImage);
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
		public void ImageZoomOut(System.Object sender, System.EventArgs e)
		{
			// Menu zoom reuses the mouse-button path: RightButton zooms out, LeftButton zooms in.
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
		/// <summary>
		/// Prints the image as shown, filters and zoom included, through a CPrintOptions object
		/// used once and disposed.
		/// </summary>
		public void PrintImage(object sender, System.EventArgs e)
		{
			CPrintOptions f_PrintImageObj;
		
			f_PrintImageObj = new CPrintOptions();
			f_PrintImageObj.PrintImage(m_pPicImageView.Image);
			f_PrintImageObj.Dispose();
		}

		private void mnuImgPrintPreview_Click(System.Object sender, System.EventArgs e)
		{
			CPrintOptions f_PrintImageObj;
		
			f_PrintImageObj = new CPrintOptions();
			f_PrintImageObj.ImagePreview(m_pPicImageView.Image);
			f_PrintImageObj.Dispose();
		}

		private void printDoc_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			e.Graphics.DrawImage(m_pPicImageView.Image, 8, 80);
		}
		#endregion

		#region "CAPTURE AND OPEN IMAGES"
		/// <summary>
		/// Baseline capture: the device does not process the image, and the local filters are
		/// applied to it.
		/// </summary>
		private void btnCaptureImage_Click(object sender, System.EventArgs e)
		{
			CancelSnapshotPreviewMode();
			m_bIsBaseline = true;
			CaptureImageFromDevice(false);
		}

		/// <summary>
		/// The device processes the image, and it is shown as is, without local filters.
		/// </summary>
		private void btnCaptureProcess_Click(object sender, System.EventArgs e)
		{
			CancelSnapshotPreviewMode();
			m_bIsBaseline = false;
			CaptureImageFromDevice(true);
		}

		/// <summary>One image shown as the device sends it; the baseline stays as it was.</summary>
		private void btnSnapShot_Click(object sender, System.EventArgs e)
		{
			// Ends preview first. The flag makes ShowBaselineImage show the result as a processed
			// image, and ShowProcessedImage restores the button text.
			CancelSnapshotPreviewMode();
			m_bIsSnapShot = true;
			m_pBtnSnapShot.Text = "Taking Snapshot...";
			m_pBtnSnapShot.Update();
			CaptureImageFromDevice(false);
		}

		/// <summary>Preview mode shows a processed image from the device twice a second until clicked again.</summary>
		private void btnPreviewMode_Click(object sender, System.EventArgs e)
		{
			// A second click stops preview; the first click ends any snapshot and starts the
			// timer.
			if (m_bIsPreviewModeOn)
			{
				CancelSnapshotPreviewMode();
				return;
			}
			CancelSnapshotPreviewMode();
			m_bIsPreviewModeOn = true;
			m_pBtnPreviewMode.Text = "Stop Preview";
			m_pTmrPreview.Start();
		}

		private void tmrPreview_Tick(object sender, System.EventArgs e)
		{
			// Skips a tick while a capture is still running.
			if (m_bIsPreviewModeOn && !m_bIsImageProcessingOn)
			{
				m_bIsBaseline = false;
				CaptureImageFromDevice(true);
			}
		}

		/// <summary>
		/// Stops the timer and resets both modes and button texts. The capture buttons and
		/// OpenImageFile call it before they start, and CaptureImageFromDevice calls it on each
		/// failure.
		/// </summary>
		public void CancelSnapshotPreviewMode()
		{
			m_pTmrPreview.Stop();
			m_bIsPreviewModeOn = false;
			m_bIsSnapShot = false;
			m_pBtnSnapShot.Text = "Snapshot";
			m_pBtnPreviewMode.Text = "Preview";
		}

		/// <summary>
		/// Writes the acquisition and transfer settings to the device as its image commands; false
		/// when the device refuses one.
		/// </summary>
		private unsafe bool WriteImageSettings(_tagIMAGE_ACQUISITION* f_pImgAcqu, _tagIMAGE_TRANSFER* f_pImgTrans)
		{
			// One command string with fields separated by semicolons and ended by a full stop; for
			// example, exposure slider 5, gain 1 and LEDs off start it with
			// IMGEXP390;IMGGAN1;IMGLED0. The LED field carries nRedLEDs, which
			// SetStructureForWriteSettings sets equal to nGreenLEDs.
			string pStrCommand = "IMGEXP" + f_pImgAcqu->nExposure + ";IMGGAN" + f_pImgAcqu->nGain + ";IMGLED" + f_pImgAcqu->nRedLEDs
				+ ";IMGHST" + f_pImgTrans->bHistogram + ";IMGGAM" + f_pImgTrans->unGamma + ";IMGDOC" + f_pImgTrans->nUltraText
				+ ";IMGEDG" + f_pImgTrans->nEdgeSharpen + ";IMGFLP" + f_pImgTrans->ucFlipImage + ";IMGJPQ" + f_pImgTrans->nJpegQualFactor + ".";
			string pStrReply = frmApplicationWindow.QueryDevice(pStrCommand);
			// An empty reply, or a reply containing either of the two control characters, counts
			// as a refusal.
			return pStrReply.Length > 0 && pStrReply.IndexOf('\x15') < 0 && pStrReply.IndexOf('\x05') < 0;
		}

		/// <summary>
		/// Takes an image of the crop window from the device (processed by the device when
		/// f_bProcess), keeps it in a DIB document and shows it through a temporary BMP file.
		/// </summary>
		private unsafe void CaptureImageFromDevice(bool f_bProcess)
		{
			// Without a connected device, preview stops too, so the timer does not repeat the
			// message on every tick.
			CDeviceHandler* pDeviceHandler = Module.GetDeviceHandler();
			if (Module.DeviceHandlerIsConnected(pDeviceHandler) == 0)
			{
				CancelSnapshotPreviewMode();
				MessageBox.Show(this, "Connect a device to capture an image.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			_tagIMAGE_ACQUISITION imgAcqu = new _tagIMAGE_ACQUISITION();
			_tagIMAGE_TRANSFER imgTrans = new _tagIMAGE_TRANSFER();
			// Controls go to m_saveSettings, then to the device structures, in this order, because
			// SetStructureForWriteSettings reads m_saveSettings.
			LoadSaveStructWithValue();
			SetStructureForWriteSettings(&imgAcqu, &imgTrans);
			// The crop rectangle is in pixels of the shown image; adding that image's origin gives
			// sensor coordinates. For example, if the image came from a window at (100,50), a crop
			// starting at (10,20) requests (110,70).
			Rectangle rectWindow = GetCropRectangle();
			rectWindow.Offset(m_pntImageOrigin);
			int nWidth = 0, nHeight = 0;
			// Set before the device calls so that preview ticks and crop dragging pause, and
			// cleared before the result is checked.
			m_bIsImageProcessingOn = true;
			SetPanelCursor(true);
			CDeviceSession* pSession = (CDeviceSession*)Module.@new((uint)sizeof(CDeviceSession));
			// The steps run in order and stop at the first failure, leaving width and height at 0.
			// The device gets inclusive right and bottom pixels, and 1 bit per pixel for black and
			// white or 8 for grayscale; extraction always asks for 8.
			bool bCaptured = WriteImageSettings(&imgAcqu, &imgTrans) && Module.DeviceSessionOpen(pSession) != 0
				&& Module.DeviceHandlerCaptureImage(pDeviceHandler, rectWindow.Left, rectWindow.Top, rectWindow.Right - 1,
					rectWindow.Bottom - 1, m_pOptBlackWhite.Checked ? 1 : 8, 1, f_bProcess) != 0
				&& Module.DeviceHandlerGetImageSize(pDeviceHandler, &nWidth, &nHeight) != 0
				&& Module.DeviceSessionExtractImage(pSession, false, nWidth, nHeight, 8);
			// One byte per pixel. After a failure the array is empty, and the read below is
			// skipped by the short-circuit.
			byte[] pBits = new byte[nWidth * nHeight];
			fixed (byte* pData = pBits)
			{
				bCaptured = bCaptured && Module.DeviceHandlerReadDataBlock(pDeviceHandler, 0, pBits.Length, pData) == pBits.Length;
			}
			// The session is released whether or not the capture succeeded.
			Module.delete(pSession);
			m_bIsImageProcessingOn = false;
			SetPanelCursor(false);
			if (!bCaptured)
			{
				CancelSnapshotPreviewMode();
				MessageBox.Show(this, "The device did not send an image.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The pixels go into a new DIB and the DIB into a document, which is written as a BMP
			// to a new temporary file; the DIB is deleted once the document is built.
			CDib* pDib = Module.DibConstruct((CDib*)Module.@new((uint)sizeof(CDib)));
			CSize size;
			size.cx = nWidth;
			size.cy = nHeight;
			fixed (byte* pData = pBits)
			{
				Module.DibCopyBits(pDib, pData, size, 0, 0);
			}
			CDibDoc* pDibDoc = Module.DibDocConstruct((CDibDoc*)Module.@new((uint)sizeof(CDibDoc)), pDib);
			Module.delete(pDib);
			string pStrFileName = Path.GetTempFileName();
			IntPtr pName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(pStrFileName);
			Module.SaveDibImage(pDibDoc, (sbyte*)pName, (int)ImageFormat.BMP_FORMAT);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pName);
			// New-window mode applies only to plain captures: snapshots and preview frames are
			// always shown in this view.
			if (!m_bIsSnapShot && !m_bIsPreviewModeOn && m_pEventHandler != null
				&& CApplicationSettings.ReadSetting(@"Preferences\NewWindow", "0") == "1")
			{
				// "Always Create New Image Window": the image opens in a window of its own, which
				// takes the file; the view keeps the image it shows
				Module.delete(pDibDoc);
				// The subscriber gets the file through the static m_pStrFileName. This view
				// deletes its own document and keeps its current image and crop lines.
				m_pStrFileName = pStrFileName;
				m_pEventHandler(this, (int)(f_bProcess ? m_ImagingEvents.EV_OPEN_NEW_WINDOW_PROCESSED : m_ImagingEvents.EV_OPEN_NEW_WINDOW_BASELINE));
				return;
			}

			// A new size resets the lines to the image edges. SetCropRectangle also clears the
			// origin, so the origin is set after it.
			if (nWidth != m_nMaxImgWidth || nHeight != m_nMaxImgHeight)
			{
				SetCropRectangle(nWidth, nHeight);
			}
			// The next capture offsets its crop window by this point.
			m_pntImageOrigin = rectWindow.Location;
			m_bIsBlankImageOpen = false;
			// The old document is deleted only after ShowBaselineImage has taken the new one.
			CDibDoc* pOldDibDoc = m_pDibDoc;
			ShowBaselineImage(pDibDoc, pStrFileName);
			if (pOldDibDoc != null && pOldDibDoc != m_pDibDoc)
			{
				Module.delete(pOldDibDoc);
			}
			this.Text = "Imaging - " + nWidth + " x " + nHeight + (f_bProcess ? " processed" : "");
			// With keepFile false, the temporary file is removed when the collection deletes its
			// files.
			m_pTempFileCollection.AddFile(pStrFileName, false);
			DisplayCompressSize(m_ImgAttributes);
		}

		private void mnuImgOpenBaseImg_Click(object sender, System.EventArgs e)
		{
			OpenImageFile(true);
		}

		private void mnuImgOpenProcessImg_Click(object sender, System.EventArgs e)
		{
			OpenImageFile(false);
		}

		/// <summary>
		/// Opens a KIM, BMP or JPEG file. A baseline must be 8-bit grayscale so that the filters
		/// apply to it; any other image is shown as a processed image.
		/// </summary>
		private void OpenImageFile(bool f_bBaseline)
		{
			CancelSnapshotPreviewMode();
			m_pDlgOpenFile.Filter = "Images (*.kim;*.bmp;*.jpg)|*.kim;*.bmp;*.jpg;*.jpeg|All Files (*.*)|*.*";
			m_pDlgOpenFile.FileName = "";
			if (m_pDlgOpenFile.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			string pStrFileName = m_pDlgOpenFile.FileName, pStrImageFile = pStrFileName;
			CImageProcessing pImgProcessing = new CImageProcessing();
			// The result is either a failure, KIM (converted to the bitmap file in
			// m_pStrKimBitmapFile), or an open status. IMAGE_OPEN_SUCCESSFULLY is treated as not
			// 8-bit grayscale, and any other status that is not a failure as grayscale.
			short sResult = pImgProcessing.OpenImage(pStrFileName, 0);
			if (sResult == (short)CImageProcessing.FileOpenStatus.IMAGE_OPEN_FAIL)
			{
				MessageBox.Show(this, pStrFileName + " is not an image that can be opened.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (sResult == (short)CImageProcessing.FileOpenStatus.IMAGE_OPEN_KIM)
			{
				// The converted bitmap is the file that is shown, and it joins the temporary
				// files.
				pStrImageFile = pImgProcessing.m_pStrKimBitmapFile;
				m_pTempFileCollection.AddFile(pStrImageFile, false);
			}
			bool bGrayScale = sResult != (short)CImageProcessing.FileOpenStatus.IMAGE_OPEN_SUCCESSFULLY;
			if (f_bBaseline && !bGrayScale)
			{
				MessageBox.Show(this, pStrFileName + " is not an 8-bit grayscale image: it opens as a processed image, without filters.",
					Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			// Read into memory first so that the file is not held open while the image is shown,
			// as it would be with Image.FromFile.
			Image pImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(pStrImageFile)));
			// Resets the crop lines to the new image's edges and the origin to 0,0.
			SetCropRectangle(pImage.Width, pImage.Height);
			m_pPicImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			m_bIsTakenFromDevice = false;
			m_bIsBlankImageOpen = false;
			if (f_bBaseline && bGrayScale)
			{
				m_pPicImageView.Image = pImage;
				m_bIs8bitGrayScale = true;
				// The file image becomes the unfiltered original; UpdateImage then applies the
				// current filters to a clone of it.
				m_pBitmapOriginal = (Bitmap)pImage;
				m_pBitmapZoom = m_pBitmapOriginal;
				UpdateImage(m_ImgAttributes);
			}
			else
			{
				ShowProcessedImage(pStrImageFile);
				m_bIs8bitGrayScale = false;
			}
			// A file image counts as saved, so SaveImageToFile will not overwrite it with the
			// device document.
			m_bIsImageSaved = true;
			m_pStrOpenFileName = pStrFileName;
			m_pLblImgPath.Text = pStrFileName;
			this.Text = pStrFileName;
			DisplayCompressSize(m_ImgAttributes);
		}

		/// <summary>Saves the image shown, filters and zoom included, as KIM, JPEG (at the quality chosen) or BMP.</summary>
		private void mnuImgSaveAs_Click(object sender, System.EventArgs e)
		{
			m_pDlgSaveFile.Filter = "KIM Image (*.kim)|*.kim|JPEG Image (*.jpg)|*.jpg|Bitmap Image (*.bmp)|*.bmp";
			m_pDlgSaveFile.FileName = "";
			if (m_pDlgSaveFile.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			ImageFormat[] formats = { ImageFormat.KIM_FORMAT, ImageFormat.JPG_FORMAT, ImageFormat.BMP_FORMAT };
			// FilterIndex is 1-based: 1 is KIM, 2 JPEG and 3 BMP, clamped to that range.
			SaveImageInBMPAndJPEG(m_pDlgSaveFile.FileName, (int)formats[Math.Max(0, Math.Min(2, m_pDlgSaveFile.FilterIndex - 1))]);
		}
		#endregion

		#region "DISPLAY BASELINE IMAGE"
		/// <summary>
		/// Keeps the document pointer and shows the BMP file: as a baseline with local filters for
		/// a baseline capture, otherwise as a processed image. The previous pointer is replaced,
		/// not deleted; CaptureImageFromDevice deletes it.
		/// </summary>
		unsafe public void ShowBaselineImage(CDibDoc * f_pDibDoc, string f_pStrFileName)
		{
			bool boolTemp;
			boolTemp = true;

			// One pixel larger than the image so that crop lines at the last pixel column and row
			// fit inside the box.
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

					if (m_bIsBaseline == boolTemp && m_bIsSnapShot == false)
					{
						// Image.FromFile keeps the file open for as long as the image exists.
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
					// A device image starts unsaved, so SaveImageToFile will write the document.
					m_bIsImageSaved = false;
				}
				catch (Exception)
				{
				}
			}
	
		}
		#endregion

		#region "MOUSE CONTROL EVENTS : MOUSE DOWN, MOUSE UP, MOUSE MOVE, MOUSE LEAVE"
		/// <summary>
		/// Latches the last hovered line into m_MovingLine, which starts a drag, and records the
		/// button for the click zoom that follows. Any button other than left or right counts as
		/// middle, which zooms neither way.
		/// </summary>
		public void pnlImageView_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_MouseState = MouseState.MouseDown;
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
		/// Leaving the box ends a drag just as releasing the button does, so a drag never continues
		/// after the pointer comes back.
		/// </summary>
		public void pnlImageView_MouseLeave(System.Object sender, System.EventArgs e)
		{
			m_MouseState = MouseState.MouseUp;
			m_MovingLine = MovingLine.None;
		}
		#endregion
        
		#region "CROPPING MECHANISM"
		/// <summary>
		/// Brings the m_nCurrent* copies in line with the crop lines and repaints the picture box,
		/// whose Paint handler draws the lines.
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

		/// <summary>
		/// The image pixels inside the crop lines. A line at 0 or 1 is the first pixel; lines past
		/// the image are its last pixel.
		/// </summary>
		private Rectangle GetCropRectangle()
		{
			// Example: after SetCropRectangle(640, 480) the lines are 1, 1, 640 and 480. Left and
			// top map to 0, and right and bottom are held at 639 and 479, giving 0,0 640x480, the
			// whole image. Max keeps width and height from going negative.
			int nLeft = m_nLeftLineX <= 1 ? 0 : m_nLeftLineX;
			int nTop = m_nTopLineY <= 1 ? 0 : m_nTopLineY;
			int nRight = Math.Min(m_nRightLineX, m_nMaxImgWidth - 1);
			int nBottom = Math.Min(m_nBottomLineY, m_nMaxImgHeight - 1);
			return Rectangle.FromLTRB(nLeft, nTop, Math.Max(nLeft, nRight + 1), Math.Max(nTop, nBottom + 1));
		}

		/// <summary>
		/// Shows the crop rectangle, its uncompressed size (one byte a pixel), the size of the
		/// cropped image as JPEG at nJpegQualFactor, and their ratio.
		/// </summary>
		public void DisplayCompressSize(CImageProcessing.ImageSettingAttribute f_ImgAttributes)
		{
			Rectangle rectCrop = GetCropRectangle();
			// Corners are shown inclusive: the full 640x480 image reads (0,0),(639,479), with an
			// uncompressed size of 307200 bytes.
			m_pLblCropRectDisplay.Text = "(" + rectCrop.Left + "," + rectCrop.Top + "),(" + (rectCrop.Right - 1) + ","
				+ (rectCrop.Bottom - 1) + ")";
			long nUncompressed = (long)rectCrop.Width * rectCrop.Height;
			long nCompressed = 0;
			// Uses the filtered bitmap for a grayscale baseline, and the zoom copy otherwise.
			Image pSource = m_bIs8bitGrayScale && m_pBitmap != null ? m_pBitmap : m_pBitmapZoom;
			if (pSource != null && nUncompressed > 0)
			{
				// The target is 24-bit because Graphics.FromImage cannot draw into an indexed
				// bitmap such as 8-bit grayscale.
				using (Bitmap pCrop = new Bitmap(rectCrop.Width, rectCrop.Height, PixelFormat.Format24bppRgb))
				using (MemoryStream pStream = new MemoryStream())
				{
					using (Graphics g = Graphics.FromImage(pCrop))
					{
						g.DrawImage(pSource, new Rectangle(0, 0, rectCrop.Width, rectCrop.Height), rectCrop, GraphicsUnit.Pixel);
					}
					// Max raises a quality factor below 1 to 1.
					pCrop.Save(pStream, GetJpegEncoder(), GetJpegQuality(Math.Max(1, f_ImgAttributes.nJpegQualFactor)));
					nCompressed = pStream.Length;
				}
			}
			m_pLblUncompressed.Text = m_pStrUncompressSize + nUncompressed + m_pStrBytesMsg;
			m_pLblCompressed.Text = m_pStrCompressedMsg + nCompressed + m_pStrBytesMsg;
			// Example: 307200 bytes compressed to 20480 reads 15.0 : 1; when nothing was
			// compressed, the ratio shows a dash.
			m_pLblRatio.Text = m_pStrRatio + (nCompressed > 0 ? ((double)nUncompressed / nCompressed).ToString("0.0") + " : 1" : "-");
		}

		private static ImageCodecInfo GetJpegEncoder()
		{
			// Null when no JPEG encoder is installed.
			return Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
		}

		private static EncoderParameters GetJpegQuality(int f_nQuality)
		{
			EncoderParameters pParameters = new EncoderParameters(1);
			pParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)f_nQuality);
			return pParameters;
		}
        
        #region "MOVING THE LINES"
		/// <summary>
		/// Moves the dragged line, or both lines of a dragged corner, to the pointer within the
		/// image, then keeps left before right and top above bottom.
		/// </summary>
		private void MoveSelectedLines(int f_nXValue, int f_nYValue)
		{
			int nTemp;

			// When the left and right lines have collapsed together at the left edge, dragging the
			// left one moves the right one instead, so the pair can be pulled apart.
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
				// Past the picture box, the line sticks to the box's last column, unless the box
				// is zoomed wider than the image, in which case the move is ignored. Inside the
				// box, a point past the image width is also ignored.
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
				// The left line stops at 1, which GetCropRectangle reads as the image's first
				// column.
				if ((f_nXValue < 1))
				{
					m_nLeftLineX = 1;
				}
				else
				{
						m_nLeftLineX = f_nXValue;
				}
			}
			// m_canMove2 adds the top or bottom line of a hovered corner to a left or right drag.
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
			// The early returns above skip this step. Crossed lines are fixed one pixel apart:
			// dragging left to 300 with right at 250 puts left at 249, and when the right line is
			// dragged, right becomes left plus 1.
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
			// The top line yields only when it was dragged, alone or as the corner line; otherwise
			// the bottom line is pushed below the top.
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
		/// Does nothing during preview or a capture. While a line is latched, it drags the line and
		/// refreshes the size labels, which JPEG-encodes the crop on every move. Otherwise it looks
		/// for a line within 4 pixels of the pointer and sets the cursor and m_canMove for the next
		/// MouseDown.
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
					// The pointer is within 4 pixels of the left line. This test comes before the
					// right line's, so the left line wins when the lines are 8 or fewer pixels
					// apart.
					m_pPnlImageView.Cursor = System.Windows.Forms.Cursors.SizeWE;
					m_MouseCursor = MouseCursor.WE;
					m_canMove = MovingLine.LeftLine;
					// Near the top or bottom line as well, the pointer is on a corner, and both
					// lines move together.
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
			// A left line at 0 marks lines not yet placed (btnRestoreDefault sets it so), and all
			// four lines go to the picture-box edges before drawing.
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

			// Each line spans the full box, not just the crop area.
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
		/// <summary>
		/// Restores every control to its default: a 640x480 crop, JPEG quality 50, all filters off,
		/// and profile exposures of 7874, 400, 75 and 400 with gain 1.
		/// </summary>
		public void btnRestoreDefault_Click()
		{
			CancelSnapshotPreviewMode();
			m_pPicImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			m_nMaxImgWidth = 640;
			m_nMaxImgHeight = 480;
			SetCropRectangle(m_nMaxImgWidth, m_nMaxImgHeight);

			// Left and top go to 0 after SetCropRectangle placed them at 1, so the next paint
			// resets all four lines to the box edges.
			m_nTopLineY = 0;
			m_nLeftLineX = 0;
			m_pChkLedDuringCapture.Checked = false;
			m_pTbrExposure.Value = 5;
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
			m_ArrCaptureProfile[0].nExposure = 7874;
			m_ArrCaptureProfile[0].nGain = 1;
			m_ArrCaptureProfile[1].nExposure = 400;
			m_ArrCaptureProfile[1].nGain = 1;
			m_ArrCaptureProfile[2].nExposure = 75;
			m_ArrCaptureProfile[2].nGain = 1;
			m_ArrCaptureProfile[3].nExposure = 400;
			m_ArrCaptureProfile[3].nGain = 1;
			// m_ImgAttributes is set directly because the slider assignments raise ValueChanged
			// only when a value actually changes.
			m_ImgAttributes.dGamma = m_pTbrGamma.Value * 2.5;
			m_ImgAttributes.nUltraText = m_pTbrDocumentFilter.Value * 5;
			m_ImgAttributes.nEdgeSharpen = m_pTbrEdgeSharp.Value * 5;
			m_ImgAttributes.nJpegQualFactor = m_pTbrImgQuality.Value;
			UpdateImage(m_ImgAttributes);
			m_pPicImageView.Invalidate();
			// Both these values and those the next paint sets map to the full image in
			// GetCropRectangle.
			m_nRightLineX = m_nMaxImgWidth-1;
			m_nBottomLineY = m_nMaxImgHeight-1;
			DisplayCompressSize(m_ImgAttributes);
			m_pLblCropRectDisplay.Text = "(0,0),(" + m_nRightLineX.ToString() + "," 
				+ m_nBottomLineY.ToString() + ")";
		}
		#endregion

		#region "ZOOM IN / ZOOM OUT CODE"
		/// <summary>
		/// Resizes the image shown by f_dSizeFactor, resampling m_pBitmapZoom so that repeated
		/// zooms do not compound loss. Results under 10 pixels wide are ignored, and results wider
		/// than the image plus 10 grow the box by at most 100x75 per step. Example: a 640-wide
		/// image in a 641x481 box at factor 2 gives 1280, capped to 741x556.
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
		/// Zoom in doubles the image while the box is about the image's size, then grows the box by
		/// 100x75 per step (up to 10000 wide) with the image stretched to fit. Zoom out shrinks the
		/// box the same way, snapping back to image size plus 1, and halves the image once the box
		/// is at that size.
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
			// Right button only: LeftButton (0) and MiddleButton (1) share no bit with RightButton
			// (2).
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
			// Preview frames replace the image twice a second, so zoom is refused during preview.
			if ((m_bIsPreviewModeOn == false))
			{
				ChangePictureBoxSize();
			}
		}
		#endregion

		#region "ADAPTIVE APPLIACTION OF IMAGE SETTINGS"

		/// <summary>
		/// Rebuilds the filtered image from a clone of the unfiltered original, so settings never
		/// stack and lowering a slider undoes its effect. Only an 8-bit grayscale baseline is
		/// filtered; other images stay as shown. With no original yet, the image shown is taken as
		/// the original.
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
					// zooming resamples this copy, so it keeps the filters
					m_pBitmapZoom = m_pBitmap;
				}
			}
			catch (Exception)
			{

			}
		}

		#endregion
	
		#region "CYCLE THREAD"
		
		/// <summary>
		/// Runs on the background thread. It steps nTemp through 0..15 until stopped, one step per
		/// sleep of speed times 0.25 s (speed 4 waits 1 s), and posts each step whose bits are all
		/// enabled. Example: histogram stretch (1) and document filter (4) enabled give 5, so steps
		/// 0, 1, 4 and 5 are shown and the other twelve only wait.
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
					// The bits are ORed, so each enabled filter adds its bit once.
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
					// The controls belong to the UI thread. BeginInvoke, not Invoke: Stop and Dispose
					// join this thread on the UI thread, which would then never run an Invoke.
					int nSettings = nTemp;
					try
					{
						BeginInvoke(new MethodInvoker(delegate { if (m_bTestCycle) ApplyTestImageProcess(nSettings); }));
					}
					catch (InvalidOperationException)
					{
					}
				}

				// Wraps after 15, the last combination of the four bits.
				nTemp += 1;
				if ((nTemp >= 16))
				{
					nTemp = 0;
				}
			} while (m_bTestCycle == boolTemp);
		}

		/// <summary>
		/// Runs on the UI thread. It sets each enable flag from one bit of the step, marks the
		/// matching label with X, and filters the baseline with the result; strengths and the other
		/// flags come from m_ImgAttributes.
		/// </summary>
		private void ApplyTestImageProcess(int f_nCurrentSettings)
		{
			CImageProcessing.ImageSettingAttribute pTemp;
			pTemp = m_ImgAttributes;
			if ((f_nCurrentSettings & 1) > 0)
			{
				// Bit 1 sets both histogram flags.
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
		/// Starts the cycle test through the combinations of the enabled filters (bits 1 histogram
		/// stretch, 2 gamma, 4 document filter, 8 edge sharpen), or resumes it after Pause.
		/// </summary>
		private void m_pBtnPlay_Click(object sender, System.EventArgs e)
		{
			if (m_pThreadTestCycle != null && m_pIsThreadSuspend)
			{
				m_pIsThreadSuspend = false;
				m_pThreadTestCycle.Resume();
			}
			else
			{
				// A fresh start: collects the bit of each checked enable box.
				m_nCycleTest = new int[4];
				m_nNumTestCycle = 0;
				CheckBox[] pChkEnables = { m_pChkHistogramst, m_pChkGammCorrection, m_pChkDocFilter, m_pChkEdgeSharp };
				for (int i = 0; i < pChkEnables.Length; i++)
				{
					if (pChkEnables[i].Checked)
					{
						m_nCycleTest[m_nNumTestCycle++] = 1 << i;
					}
				}
				// The enable boxes are locked so that the set of filters cannot change under the
				// running thread.
				EnableDisableProcessingControl(false);
				m_bTestCycle = true;
				m_pDelThreadCycleCode = new ThreadStart(TestCycleThread);
				m_pThreadTestCycle = new Thread(m_pDelThreadCycleCode);
				// A background thread, so a running test does not keep the process alive.
				m_pThreadTestCycle.IsBackground = true;
				m_pThreadTestCycle.Start();
			}
			m_pBtnPlay.Enabled = false;
			m_pBtnPause.Enabled = true;
			m_pBtnStop.Enabled = true;
		}

		/// <summary>
		/// Suspends the thread, wherever it is in its loop, and records that, so Play resumes it
		/// rather than starting a new one.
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

			// Unlocks the enable boxes and clears the X marks.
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

		

		/// <summary>
		/// Font scaling on Load resizes every control; the image keeps its own size (SetCropRectangle).
		/// </summary>
		private void frmImagingView_Load(object sender, System.EventArgs e)
		{
			m_pPnlImageView.Size = new System.Drawing.Size(m_nMaxImgWidth + 10, m_nMaxImgHeight + 10);
			m_pPicImageView.Size = new System.Drawing.Size(m_nMaxImgWidth + 1, m_nMaxImgHeight + 1);
		}

		#region "DIRECT FORM CLOSING"
		private void frmImagingView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = !m_bIsMainFormClosing;
		}
		#endregion

		#region "SAVE IMAGE"
		/// <summary>
		/// Copies m_saveSettings into the device structures, so LoadSaveStructWithValue must run
		/// first. The crop fields hold the line positions, not the sensor window passed to the
		/// capture call. Gamma is sent as a truncated whole number: slider 3 is 7.5 in
		/// m_saveSettings and 7 here.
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
		/// Writes the device document only while the image is unsaved. Formats below 4 are passed
		/// as given, and others with 2 added (4 becomes 6). The name is recorded either way, and
		/// the ANSI copy is freed.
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

			// Always writes the device document in the given format, then records the file as the
			// image's name and marks the image saved.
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
		/// Saves a copy of the picture box's image, filters and zoom included: format 8 as BMP, 6
		/// as JPEG at the slider's quality, and 0 as KIM through a temporary BMP that
		/// CImageProcessing converts and that is then deleted. Errors show the stack trace, then
		/// the message.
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
					pImageTemp.Save(f_pStrFileName, GetJpegEncoder(), GetJpegQuality(m_pTbrImgQuality.Value));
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

		/// <summary>
		/// Both histogram boxes (on the Processing and Enable tabs) share this handler and read
		/// both boxes each time. Play is enabled when any of the four enable flags is set; the
		/// Processing tab's box is not one of the four.
		/// </summary>
		public void Histogram_CheckedChanged()
		{
			//'/Perform Image Processing
			m_ImgAttributes.bHistogram = m_pChkHistogram.Checked;
			m_ImgAttributes.bHistogramStretch = m_pChkHistogramst.Checked;
			UpdateImage(m_ImgAttributes);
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
		/// Flips the image and mirrors the crop lines so they frame the same content: in a 640-wide
		/// image, lines at 100 and 300 become 340 and 540.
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
			// Same Play rule as Histogram_CheckedChanged; the image is filtered again afterwards.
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

		#region "SLIDERS"
		/// <summary>Gamma is 2.5 percent a step, document filter and edge sharpen 5 percent.</summary>
		private void tbrFilter_ValueChanged(object sender, System.EventArgs e)
		{
			// One handler for all three sliders: it recomputes all strengths and labels, then
			// filters again. Gamma slider 10 shows 25%.
			m_ImgAttributes.dGamma = m_pTbrGamma.Value * 2.5;
			m_ImgAttributes.nUltraText = m_pTbrDocumentFilter.Value * 5;
			m_ImgAttributes.nEdgeSharpen = m_pTbrEdgeSharp.Value * 5;
			m_pLblGammPer.Text = m_ImgAttributes.dGamma + "%";
			m_pLblDocFilterPer.Text = m_ImgAttributes.nUltraText + "%";
			m_pLblEdgeSharpPer.Text = m_ImgAttributes.nEdgeSharpen + "%";
			UpdateImage(m_ImgAttributes);
		}

		private void tbrImgQuality_ValueChanged(object sender, System.EventArgs e)
		{
			m_ImgAttributes.nJpegQualFactor = m_pTbrImgQuality.Value;
			m_pLblQualityPer.Text = m_pTbrImgQuality.Value + "%";
			DisplayCompressSize(m_ImgAttributes);
		}

		private void btnQuality_Click(object sender, System.EventArgs e)
		{
			// The buttons step quality by 1 within 1..100; the slider's ValueChanged event
			// refreshes the label and the size estimate.
			SetTrackBar(m_pTbrImgQuality, m_pTbrImgQuality.Value + (sender == m_pBtnIncreament ? 1 : -1));
		}

		/// <summary>An exposure step is 78 device units, about 10 msecs.</summary>
		private void tbrExposure_ValueChanged(object sender, System.EventArgs e)
		{
			m_pLblExposureSec.Text = (m_pTbrExposure.Value * 10) + " msecs";
		}

		private void tbrGain_ValueChanged(object sender, System.EventArgs e)
		{
			m_pLblGain.Text = m_pTbrGain.Value.ToString();
		}

		/// <summary>Moving exposure or gain changes the light profile chosen.</summary>
		private void tbrExposure_Scroll(object sender, System.EventArgs e)
		{
			// Scroll fires only for user moves, not for values ShowCaptureProfile sets, so showing
			// a profile never writes it back. Exposure slider 5 is stored as 390.
			if (m_pCmbImageProfile.SelectedIndex >= 0)
			{
				m_ArrCaptureProfile[m_pCmbImageProfile.SelectedIndex].nExposure = m_pTbrExposure.Value * 78;
				m_ArrCaptureProfile[m_pCmbImageProfile.SelectedIndex].nGain = m_pTbrGain.Value;
			}
		}

		private void cmbImageProfile_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			ShowCaptureProfile();
		}

		/// <summary>Sets the exposure and gain sliders to the light profile chosen.</summary>
		private void ShowCaptureProfile()
		{
			if (m_pCmbImageProfile.SelectedIndex >= 0)
			{
				// Integer division back to slider steps: 7874 gives 100, 400 gives 5, and 75 gives
				// 0.
				SetTrackBar(m_pTbrExposure, m_ArrCaptureProfile[m_pCmbImageProfile.SelectedIndex].nExposure / 78);
				SetTrackBar(m_pTbrGain, m_ArrCaptureProfile[m_pCmbImageProfile.SelectedIndex].nGain);
			}
		}

		private void tbrCycleSpeed_ValueChanged(object sender, System.EventArgs e)
		{
			m_pLblCycleSpeed.Text = m_pTbrCycleSpeed.Value + "Sec";
		}
		#endregion

		#region"Menu"
		private void mnuImgSettings_Click(System.Object sender, System.EventArgs e)
		{
			m_pMnuImgSettings.Checked = !m_pMnuImgSettings.Checked;
			m_pImageSettings.Visible = !m_pImageSettings.Visible;
		}

		private void MnuImgPortSettingsWindow_Click(System.Object sender, System.EventArgs e)
		{
			if (m_pMnuImgPortSettingsWindow.Checked)
			{
				// Hiding the port settings window maximizes this view.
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

		private void mnuImgToolbar_Click(System.Object sender, System.EventArgs e)
		{
			m_pMnuImgToolbar.Checked = !m_pMnuImgToolbar.Checked;
			if (m_pEventHandler != null)
			{
				m_pEventHandler(sender, (int)(m_pMnuImgToolbar.Checked ? m_ImagingEvents.EV_SHOW_TOOLBAR : m_ImagingEvents.EV_HIDE_TOOLBAR));
			}
		}

		/// <summary>Application Explorer, Connect, Disconnect, About and Exit are the main window's own commands.</summary>
		private void mnuImgMainWindow_Click(System.Object sender, System.EventArgs e)
		{
			// Works only as an MDI child of frmApplicationWindow. Each item clicks the main
			// window's own menu item, and Exit, the remaining sender, closes the main window.
			frmApplicationWindow pMainWindow = MdiParent as frmApplicationWindow;
			if (pMainWindow == null)
			{
				return;
			}
			if (sender == m_pMnuImgFunctionExp)
			{
				pMainWindow.m_mnuViewExplorer.PerformClick();
			}
			else if (sender == m_pMnuImgConnect)
			{
				pMainWindow.m_mnuDeviceConnect.PerformClick();
			}
			else if (sender == m_pMnuImgDisconnect)
			{
				pMainWindow.m_mnuDeviceDisconnect.PerformClick();
			}
			else if (sender == m_pMnuImgAbout)
			{
				pMainWindow.m_mnuHelpAbout.PerformClick();
			}
			else
			{
				pMainWindow.Close();
			}
		}

		private unsafe void mnuImgDevice_Popup(System.Object sender, System.EventArgs e)
		{
			// Checked each time the menu opens, so Connect and Disconnect follow the device state.
			bool bConnected = Module.DeviceHandlerIsConnected(Module.GetDeviceHandler()) != 0;
			m_pMnuImgConnect.Enabled = !bConnected;
			m_pMnuImgDisconnect.Enabled = bConnected;
		}

		#endregion

		private string GetStringLiteral(string f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}

		#region"ExtraFn"
		/// <summary>
		/// Sizes the panel (image plus 10) and the picture box (image plus 1) for a new image, puts
		/// the crop lines at its edges (1 to width and height), and clears the sensor origin;
		/// callers that know the origin set it afterwards.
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
			m_pntImageOrigin = Point.Empty;
          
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

		public void pnlImagingView_Click(System.Object sender, System.EventArgs e)
		{
			// A click zooms only when the pointer is off the crop lines, using the button
			// MouseDown recorded: left zooms in, right zooms out.
			if ((m_canMove == MovingLine.None))
			{
				ZoomInZoomOut();
			}
		}

	}
}
