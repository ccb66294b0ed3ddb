/*
 * The MDI main window of a device configuration tool. It connects to a device through the native
 * device layer's Module calls, builds a Device from the device list and its data file, and hosts
 * the views as MDI children. Menu and toolbar commands are routed by sender: the same File items
 * reach handlers for the Configure view, scan data windows and image windows, and each handler
 * acts only while its own kind of window is active. The device is shared through m_pDevice and
 * m_pEventHandler, and the Update*Commands methods derive the menu states from them again after
 * each change. Data the device sends arrives on the device layer's thread and is passed to the UI
 * thread with BeginInvoke.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalriNia
{
	/// <summary>
	/// The MDI main window. Its children find its parts by position: File is menu 0, Edit 1, View 2,
	/// Window 5; toolbar buttons 4, 5 and 6 are Zoom In, Zoom Out and a separator; the status bar
	/// has the four panels of the active child, then the device and its port.
	/// </summary>
	public class frmApplicationWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// The native event handler through which the device layer reports data and progress.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ApplicationEventHandler
		{
			/// <summary>
			/// This is the first and only field, at offset 0 under sequential layout, so a pointer
			/// to the struct can be passed wherever an XEventHandler* is expected.
			/// </summary>
			public XEventHandler m_Base;
		}

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.MainMenu m_mnuMain;
		public System.Windows.Forms.MenuItem m_mnuFile;
		public System.Windows.Forms.MenuItem m_mnuFileOpen;
		public System.Windows.Forms.MenuItem m_mnuFileSave;
		public System.Windows.Forms.MenuItem m_mnuFileSaveAs;
		public System.Windows.Forms.MenuItem m_mnuFileSep1;
		public System.Windows.Forms.MenuItem m_mnuFilePrintSetup;
		public System.Windows.Forms.MenuItem m_mnuFilePrintPreview;
		public System.Windows.Forms.MenuItem m_mnuFilePrint;
		public System.Windows.Forms.MenuItem m_mnuFileSep2;
		public System.Windows.Forms.MenuItem m_mnuFilePreferences;
		public System.Windows.Forms.MenuItem m_mnuFileSep3;
		public System.Windows.Forms.MenuItem m_mnuFileExit;
		public System.Windows.Forms.MenuItem m_mnuEdit;
		public System.Windows.Forms.MenuItem m_mnuEditUndo;
		public System.Windows.Forms.MenuItem m_mnuEditCut;
		public System.Windows.Forms.MenuItem m_mnuEditCopy;
		public System.Windows.Forms.MenuItem m_mnuEditPaste;
		public System.Windows.Forms.MenuItem m_mnuView;
		public System.Windows.Forms.MenuItem m_mnuViewExplorer;
		public System.Windows.Forms.MenuItem m_mnuViewPortSettings;
		public System.Windows.Forms.MenuItem m_mnuViewCommunication;
		public System.Windows.Forms.MenuItem m_mnuViewZoomSep1;
		public System.Windows.Forms.MenuItem m_mnuViewZoomIn;
		public System.Windows.Forms.MenuItem m_mnuViewZoomOut;
		public System.Windows.Forms.MenuItem m_mnuViewZoomSep2;
		public System.Windows.Forms.MenuItem m_mnuViewScanData;
		public System.Windows.Forms.MenuItem m_mnuViewPrevPage;
		public System.Windows.Forms.MenuItem m_mnuViewNextPage;
		public System.Windows.Forms.MenuItem m_mnuDevice;
		public System.Windows.Forms.MenuItem m_mnuDeviceConnect;
		public System.Windows.Forms.MenuItem m_mnuDeviceDisconnect;
		public System.Windows.Forms.MenuItem m_mnuDeviceChoose;
		public System.Windows.Forms.MenuItem m_mnuDeviceSep1;
		public System.Windows.Forms.MenuItem m_mnuDeviceConfigure;
		public System.Windows.Forms.MenuItem m_mnuDeviceWriteSettings;
		public System.Windows.Forms.MenuItem m_mnuDeviceWriteAllTables;
		public System.Windows.Forms.MenuItem m_mnuDeviceSep2;
		public System.Windows.Forms.MenuItem m_mnuDeviceDownload;
		public System.Windows.Forms.MenuItem m_mnuDeviceImaging;
		public System.Windows.Forms.MenuItem m_mnuTools;
		public System.Windows.Forms.MenuItem m_mnuToolsStringSet;
		public System.Windows.Forms.MenuItem m_mnuWindow;
		public System.Windows.Forms.MenuItem m_mnuWindowCascade;
		public System.Windows.Forms.MenuItem m_mnuWindowTile;
		public System.Windows.Forms.MenuItem m_mnuWindowSep1;
		public System.Windows.Forms.MenuItem m_mnuHelp;
		public System.Windows.Forms.MenuItem m_mnuHelpAbout;
		public System.Windows.Forms.ToolBar m_tbMain;
		public System.Windows.Forms.ToolBarButton m_btnTBOpen;
		public System.Windows.Forms.ToolBarButton m_btnTBSave;
		public System.Windows.Forms.ToolBarButton m_btnTBPrint;
		public System.Windows.Forms.ToolBarButton m_btnTBSep1;
		public System.Windows.Forms.ToolBarButton m_btnTBZoomIn;
		public System.Windows.Forms.ToolBarButton m_btnTBZoomOut;
		public System.Windows.Forms.ToolBarButton m_btnTBZoomSEP;
		public System.Windows.Forms.ToolBarButton m_btnTBConnect;
		public System.Windows.Forms.ToolBarButton m_btnTBDisconnect;
		public System.Windows.Forms.ToolBarButton m_btnTBWriteSettings;
		public System.Windows.Forms.StatusBar m_sbMain;
		public System.Windows.Forms.StatusBarPanel m_sbpMessage;
		public System.Windows.Forms.StatusBarPanel m_sbpPosition;
		public System.Windows.Forms.StatusBarPanel m_sbpPixel;
		public System.Windows.Forms.StatusBarPanel m_sbpInfo;
		public System.Windows.Forms.StatusBarPanel m_sbpDevice;
		public System.Windows.Forms.StatusBarPanel m_sbpPort;
		/// <summary>
		/// The explorer's source tree: frmLeftDockBar copies its nodes when it loads.
		/// </summary>
		public System.Windows.Forms.TreeView m_trvAppItems;
		/// <summary>
		/// The Application Explorer; it can be null, or disposed after it closes, and callers test
		/// both before using it. Configure pages start at its Right edge.
		/// </summary>
		public frmLeftDockBar m_frmLeftDockBar;
		/// <summary>
		/// The text of the last explorer node selected; a newly created explorer receives it.
		/// </summary>
		public string m_pStrSelectedItem;
		/// <summary>The connected or offline-chosen device, null when there is none.</summary>
		public Device m_pDevice;
		/// <summary>
		/// The data file of m_pDevice, created with the device in CreateDevice; the configuration
		/// listing reads labels and ranges from it.
		/// </summary>
		public MatrixDeviceDataFile m_pDeviceDataFile;
		/// <summary>
		/// The port settings window; it is set to null when the View item closes it.
		/// </summary>
		public FormPortSettings m_frmPortSettings;
		/// <summary>
		/// Allocated in ConnectDevice, then freed and cleared in DisconnectDevice. Several handlers
		/// test it for null to decide whether a connection must be taken down first.
		/// </summary>
		private unsafe ApplicationEventHandler* m_pEventHandler;
		/// <summary>Kept referenced while the device layer can call it.</summary>
		private Data_Delegate_Wrapper m_pDataDelegate;
		/// <summary>Columns of a device data file, as ConfigureManager and Device.LoadSettings read them.</summary>
		public static readonly string[] m_strarrayDataFileTitles = { "Command", "TreeNode", "Label", "Type", "Static",
			"ProductList", "Default", "Range", "GroupList", "Secured", "Tables", "HelpID", "Values" };
		/// <summary>The strings the String Set Modifier published when it last closed.</summary>
		public System.Array m_pArrStringSets;
		public System.Windows.Forms.MenuItem m_mnuFileCloningBarCode;
		public System.Windows.Forms.MenuItem m_mnuFileRS232BarCode;
		public System.Windows.Forms.MenuItem m_mnuEditFileDescription;
		/// <summary>The configuration file last opened or saved (null: none yet) and its description.</summary>
		public string m_strConfigurationFile;
		public ConfigurationFileInfo m_pConfigurationFileInfo = new ConfigurationFileInfo("");
		/// <summary>Prints the configuration listing with the page settings of Print Setup.</summary>
		private CPrintOptions m_pConfPrintOptions;
		/// <summary>Builds and holds the Configure pages of m_pDevice.</summary>
		public ConfigureManager m_pConfigureManager;
		/// <summary>The Configure page shown; -1 while the Configure view is closed.</summary>
		public int m_nConfigurePage = -1;
		/// <summary>The Download view, null until it is first opened.</summary>
		public frmDownload m_frmDownload;
		/// <summary>Kept referenced while the device layer can call it.</summary>
		private xferdlg.ProgressDelegate m_pProgressDelegate;
		/// <summary>The primary scan data window, where the data the device sends is shown; null while closed.</summary>
		public ScanDataForm m_frmScanData;
		/// <summary>
		/// The Command Center; ShowCommandCenter creates it again after it has been closed.
		/// </summary>
		public CommandCenter m_frmCommandCenter;
		/// <summary>The Imaging view, once opened; it stays open until the main window closes.</summary>
		public frmImagingView m_frmImagingView;

		public frmApplicationWindow()
		{
			InitializeComponent();
			m_pStrSelectedItem = "";
		}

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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_mnuMain = new System.Windows.Forms.MainMenu(this.components);
			this.m_mnuFile = new System.Windows.Forms.MenuItem();
			this.m_mnuFileOpen = new System.Windows.Forms.MenuItem();
			this.m_mnuFileSave = new System.Windows.Forms.MenuItem();
			this.m_mnuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.m_mnuFileSep1 = new System.Windows.Forms.MenuItem();
			this.m_mnuFilePrintSetup = new System.Windows.Forms.MenuItem();
			this.m_mnuFilePrintPreview = new System.Windows.Forms.MenuItem();
			this.m_mnuFilePrint = new System.Windows.Forms.MenuItem();
			this.m_mnuFileCloningBarCode = new System.Windows.Forms.MenuItem();
			this.m_mnuFileRS232BarCode = new System.Windows.Forms.MenuItem();
			this.m_mnuFileSep2 = new System.Windows.Forms.MenuItem();
			this.m_mnuFilePreferences = new System.Windows.Forms.MenuItem();
			this.m_mnuFileSep3 = new System.Windows.Forms.MenuItem();
			this.m_mnuFileExit = new System.Windows.Forms.MenuItem();
			this.m_mnuEdit = new System.Windows.Forms.MenuItem();
			this.m_mnuEditUndo = new System.Windows.Forms.MenuItem();
			this.m_mnuEditCut = new System.Windows.Forms.MenuItem();
			this.m_mnuEditCopy = new System.Windows.Forms.MenuItem();
			this.m_mnuEditPaste = new System.Windows.Forms.MenuItem();
			this.m_mnuEditFileDescription = new System.Windows.Forms.MenuItem();
			this.m_mnuView = new System.Windows.Forms.MenuItem();
			this.m_mnuViewExplorer = new System.Windows.Forms.MenuItem();
			this.m_mnuViewPortSettings = new System.Windows.Forms.MenuItem();
			this.m_mnuViewCommunication = new System.Windows.Forms.MenuItem();
			this.m_mnuViewZoomSep1 = new System.Windows.Forms.MenuItem();
			this.m_mnuViewZoomIn = new System.Windows.Forms.MenuItem();
			this.m_mnuViewZoomOut = new System.Windows.Forms.MenuItem();
			this.m_mnuViewZoomSep2 = new System.Windows.Forms.MenuItem();
			this.m_mnuViewScanData = new System.Windows.Forms.MenuItem();
			this.m_mnuViewPrevPage = new System.Windows.Forms.MenuItem();
			this.m_mnuViewNextPage = new System.Windows.Forms.MenuItem();
			this.m_mnuDevice = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceConnect = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceDisconnect = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceChoose = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceSep1 = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceConfigure = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceWriteSettings = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceWriteAllTables = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceSep2 = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceDownload = new System.Windows.Forms.MenuItem();
			this.m_mnuDeviceImaging = new System.Windows.Forms.MenuItem();
			this.m_mnuTools = new System.Windows.Forms.MenuItem();
			this.m_mnuToolsStringSet = new System.Windows.Forms.MenuItem();
			this.m_mnuWindow = new System.Windows.Forms.MenuItem();
			this.m_mnuWindowCascade = new System.Windows.Forms.MenuItem();
			this.m_mnuWindowTile = new System.Windows.Forms.MenuItem();
			this.m_mnuWindowSep1 = new System.Windows.Forms.MenuItem();
			this.m_mnuHelp = new System.Windows.Forms.MenuItem();
			this.m_mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.m_tbMain = new System.Windows.Forms.ToolBar();
			this.m_btnTBOpen = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBSave = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBPrint = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBSep1 = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBZoomIn = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBZoomOut = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBZoomSEP = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBConnect = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBDisconnect = new System.Windows.Forms.ToolBarButton();
			this.m_btnTBWriteSettings = new System.Windows.Forms.ToolBarButton();
			this.m_sbMain = new System.Windows.Forms.StatusBar();
			this.m_sbpMessage = new System.Windows.Forms.StatusBarPanel();
			this.m_sbpPosition = new System.Windows.Forms.StatusBarPanel();
			this.m_sbpPixel = new System.Windows.Forms.StatusBarPanel();
			this.m_sbpInfo = new System.Windows.Forms.StatusBarPanel();
			this.m_sbpDevice = new System.Windows.Forms.StatusBarPanel();
			this.m_sbpPort = new System.Windows.Forms.StatusBarPanel();
			this.m_trvAppItems = new System.Windows.Forms.TreeView();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpMessage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPosition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPixel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpDevice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPort)).BeginInit();
			this.SuspendLayout();
			// 
			// m_mnuMain
			// 
			this.m_mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuFile, this.m_mnuEdit, this.m_mnuView, this.m_mnuDevice, this.m_mnuTools, this.m_mnuWindow, this.m_mnuHelp});
			// 
			// m_mnuFile
			// 
			this.m_mnuFile.Index = 0;
			this.m_mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuFileOpen, this.m_mnuFileSave, this.m_mnuFileSaveAs, this.m_mnuFileSep1,
				this.m_mnuFilePrintSetup, this.m_mnuFilePrintPreview, this.m_mnuFilePrint,
				this.m_mnuFileCloningBarCode, this.m_mnuFileRS232BarCode, this.m_mnuFileSep2,
				this.m_mnuFilePreferences, this.m_mnuFileSep3, this.m_mnuFileExit});
			this.m_mnuFile.Text = "&File";
			this.m_mnuFileOpen.Text = "&Open...";
			this.m_mnuFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.m_mnuFileOpen.Enabled = false;
			this.m_mnuFileOpen.Click += new System.EventHandler(this.m_mnuFileConfiguration_Click);
			this.m_mnuFileSave.Text = "&Save";
			this.m_mnuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.m_mnuFileSave.Enabled = false;
			this.m_mnuFileSave.Click += new System.EventHandler(this.m_mnuFileScanData_Click);
			this.m_mnuFileSave.Click += new System.EventHandler(this.m_mnuFileConfiguration_Click);
			this.m_mnuFileSave.Click += new System.EventHandler(this.m_mnuImageWindow_Click);
			this.m_mnuFileSaveAs.Text = "Save &As...";
			this.m_mnuFileSaveAs.Enabled = false;
			this.m_mnuFileSaveAs.Click += new System.EventHandler(this.m_mnuFileScanData_Click);
			this.m_mnuFileSaveAs.Click += new System.EventHandler(this.m_mnuFileConfiguration_Click);
			this.m_mnuFileSaveAs.Click += new System.EventHandler(this.m_mnuImageWindow_Click);
			this.m_mnuFileSep1.Text = "-";
			this.m_mnuFilePrintSetup.Text = "Print Set&up...";
			this.m_mnuFilePrintSetup.Enabled = false;
			this.m_mnuFilePrintSetup.Click += new System.EventHandler(this.m_mnuFileScanData_Click);
			this.m_mnuFilePrintSetup.Click += new System.EventHandler(this.m_mnuFileConfiguration_Click);
			this.m_mnuFilePrintSetup.Click += new System.EventHandler(this.m_mnuImageWindow_Click);
			this.m_mnuFilePrintPreview.Text = "Print Pre&view";
			this.m_mnuFilePrintPreview.Enabled = false;
			this.m_mnuFilePrintPreview.Click += new System.EventHandler(this.m_mnuFileScanData_Click);
			this.m_mnuFilePrintPreview.Click += new System.EventHandler(this.m_mnuFileConfiguration_Click);
			this.m_mnuFilePrintPreview.Click += new System.EventHandler(this.m_mnuImageWindow_Click);
			this.m_mnuFilePrint.Text = "&Print...";
			this.m_mnuFilePrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.m_mnuFilePrint.Enabled = false;
			this.m_mnuFilePrint.Click += new System.EventHandler(this.m_mnuFileScanData_Click);
			this.m_mnuFilePrint.Click += new System.EventHandler(this.m_mnuFileConfiguration_Click);
			this.m_mnuFilePrint.Click += new System.EventHandler(this.m_mnuImageWindow_Click);
			this.m_mnuFileCloningBarCode.Text = "Print C&loning Bar Code...";
			this.m_mnuFileCloningBarCode.Enabled = false;
			this.m_mnuFileCloningBarCode.Click += new System.EventHandler(this.m_mnuFileConfiguration_Click);
			this.m_mnuFileRS232BarCode.Text = "RS&232 Bar Code...";
			this.m_mnuFileRS232BarCode.Enabled = false;
			this.m_mnuFileRS232BarCode.Click += new System.EventHandler(this.m_mnuFileRS232BarCode_Click);
			this.m_mnuFileSep2.Text = "-";
			this.m_mnuFilePreferences.Text = "Pr&eferences...";
			this.m_mnuFilePreferences.Click += new System.EventHandler(this.m_mnuFilePreferences_Click);
			this.m_mnuFileSep3.Text = "-";
			this.m_mnuFileExit.Text = "E&xit";
			this.m_mnuFileExit.Click += new System.EventHandler(this.m_mnuFileExit_Click);
			// 
			// m_mnuEdit
			// 
			this.m_mnuEdit.Index = 1;
			this.m_mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuEditUndo, this.m_mnuEditCut, this.m_mnuEditCopy, this.m_mnuEditPaste, this.m_mnuEditFileDescription});
			this.m_mnuEdit.Text = "&Edit";
			this.m_mnuEditUndo.Text = "&Undo";
			this.m_mnuEditUndo.Enabled = false;
			this.m_mnuEditCut.Text = "Cu&t";
			this.m_mnuEditCut.Enabled = false;
			this.m_mnuEditCut.Click += new System.EventHandler(this.m_mnuEditScanData_Click);
			this.m_mnuEditCopy.Text = "&Copy";
			this.m_mnuEditCopy.Enabled = false;
			this.m_mnuEditCopy.Click += new System.EventHandler(this.m_mnuEditScanData_Click);
			this.m_mnuEditPaste.Text = "&Paste";
			this.m_mnuEditPaste.Enabled = false;
			this.m_mnuEditPaste.Click += new System.EventHandler(this.m_mnuEditScanData_Click);
			this.m_mnuEditFileDescription.Text = "File &Description...";
			this.m_mnuEditFileDescription.Enabled = false;
			this.m_mnuEditFileDescription.Click += new System.EventHandler(this.m_mnuFileConfiguration_Click);
			// 
			// m_mnuView: items 3 to 6 are the zoom group that image and bar-code windows show
			// 
			this.m_mnuView.Index = 2;
			this.m_mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuViewExplorer, this.m_mnuViewPortSettings, this.m_mnuViewCommunication,
				this.m_mnuViewZoomSep1, this.m_mnuViewZoomIn, this.m_mnuViewZoomOut, this.m_mnuViewZoomSep2,
				this.m_mnuViewScanData, this.m_mnuViewPrevPage, this.m_mnuViewNextPage});
			this.m_mnuView.Text = "&View";
			this.m_mnuViewExplorer.Text = "Application &Explorer";
			this.m_mnuViewExplorer.Click += new System.EventHandler(this.m_mnuViewExplorer_Click);
			this.m_mnuViewPortSettings.Text = "&Port Settings Window";
			this.m_mnuViewPortSettings.Click += new System.EventHandler(this.m_mnuViewPortSettings_Click);
			this.m_mnuViewCommunication.Text = "&Communication Window";
			this.m_mnuViewCommunication.Click += new System.EventHandler(this.m_mnuViewCommunication_Click);
			this.m_mnuViewZoomSep1.Text = "-";
			this.m_mnuViewZoomSep1.Visible = false;
			this.m_mnuViewZoomIn.Text = "Zoom &In";
			this.m_mnuViewZoomIn.Visible = false;
			this.m_mnuViewZoomIn.Click += new System.EventHandler(this.m_mnuViewZoom_Click);
			this.m_mnuViewZoomIn.Click += new System.EventHandler(this.m_mnuImageWindow_Click);
			this.m_mnuViewZoomOut.Text = "Zoom &Out";
			this.m_mnuViewZoomOut.Visible = false;
			this.m_mnuViewZoomOut.Click += new System.EventHandler(this.m_mnuViewZoom_Click);
			this.m_mnuViewZoomOut.Click += new System.EventHandler(this.m_mnuImageWindow_Click);
			this.m_mnuViewZoomSep2.Text = "-";
			this.m_mnuViewZoomSep2.Visible = false;
			this.m_mnuViewScanData.Text = "&Scan Data Window";
			this.m_mnuViewScanData.Click += new System.EventHandler(this.m_mnuViewScanData_Click);
			this.m_mnuViewPrevPage.Text = "P&revious Page";
			this.m_mnuViewPrevPage.Enabled = false;
			this.m_mnuViewPrevPage.Click += new System.EventHandler(this.m_mnuConfigureEvent_Click);
			this.m_mnuViewNextPage.Text = "&Next Page";
			this.m_mnuViewNextPage.Enabled = false;
			this.m_mnuViewNextPage.Click += new System.EventHandler(this.m_mnuConfigureEvent_Click);
			// 
			// m_mnuDevice
			// 
			this.m_mnuDevice.Index = 3;
			this.m_mnuDevice.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuDeviceConnect, this.m_mnuDeviceDisconnect, this.m_mnuDeviceChoose, this.m_mnuDeviceSep1,
				this.m_mnuDeviceConfigure, this.m_mnuDeviceWriteSettings, this.m_mnuDeviceWriteAllTables, this.m_mnuDeviceSep2,
				this.m_mnuDeviceDownload, this.m_mnuDeviceImaging});
			this.m_mnuDevice.Text = "&Device";
			this.m_mnuDevice.Popup += new System.EventHandler(this.m_mnuDevice_Popup);
			this.m_mnuDeviceConnect.Text = "&Connect";
			this.m_mnuDeviceConnect.Click += new System.EventHandler(this.m_mnuDeviceConnect_Click);
			this.m_mnuDeviceDisconnect.Text = "&Disconnect";
			this.m_mnuDeviceDisconnect.Enabled = false;
			this.m_mnuDeviceDisconnect.Click += new System.EventHandler(this.m_mnuDeviceDisconnect_Click);
			this.m_mnuDeviceChoose.Text = "C&hoose Device (Offline)...";
			this.m_mnuDeviceChoose.Click += new System.EventHandler(this.m_mnuDeviceChoose_Click);
			this.m_mnuDeviceSep1.Text = "-";
			this.m_mnuDeviceConfigure.Text = "C&onfigure";
			this.m_mnuDeviceConfigure.Click += new System.EventHandler(this.m_mnuDeviceConfigure_Click);
			this.m_mnuDeviceWriteSettings.Text = "&Write Settings";
			this.m_mnuDeviceWriteSettings.Enabled = false;
			this.m_mnuDeviceWriteSettings.Click += new System.EventHandler(this.m_mnuConfigureEvent_Click);
			this.m_mnuDeviceWriteAllTables.Text = "Write &All Tables";
			this.m_mnuDeviceWriteAllTables.Enabled = false;
			this.m_mnuDeviceWriteAllTables.Click += new System.EventHandler(this.m_mnuConfigureEvent_Click);
			this.m_mnuDeviceSep2.Text = "-";
			this.m_mnuDeviceDownload.Text = "Download &Firmware";
			this.m_mnuDeviceDownload.Click += new System.EventHandler(this.m_mnuDeviceDownload_Click);
			this.m_mnuDeviceImaging.Text = "&Imaging";
			this.m_mnuDeviceImaging.Click += new System.EventHandler(this.m_mnuDeviceImaging_Click);
			// 
			// m_mnuTools
			// 
			this.m_mnuTools.Index = 4;
			this.m_mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuToolsStringSet});
			this.m_mnuTools.Text = "&Tools";
			this.m_mnuToolsStringSet.Text = "&String Set Modifier...";
			this.m_mnuToolsStringSet.Click += new System.EventHandler(this.m_mnuToolsStringSet_Click);
			// 
			// m_mnuWindow: child windows append their entries after the separator
			// 
			this.m_mnuWindow.Index = 5;
			this.m_mnuWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuWindowCascade, this.m_mnuWindowTile, this.m_mnuWindowSep1});
			this.m_mnuWindow.Text = "&Window";
			this.m_mnuWindowCascade.Text = "&Cascade";
			this.m_mnuWindowCascade.Click += new System.EventHandler(this.m_mnuWindowCascade_Click);
			this.m_mnuWindowTile.Text = "&Tile";
			this.m_mnuWindowTile.Click += new System.EventHandler(this.m_mnuWindowTile_Click);
			this.m_mnuWindowSep1.Text = "-";
			// 
			// m_mnuHelp
			// 
			this.m_mnuHelp.Index = 6;
			this.m_mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuHelpAbout});
			this.m_mnuHelp.Text = "&Help";
			this.m_mnuHelpAbout.Text = "&About...";
			this.m_mnuHelpAbout.Click += new System.EventHandler(this.m_mnuHelpAbout_Click);
			// 
			// m_tbMain: buttons 4, 5 and 6 are Zoom In, Zoom Out and their separator
			// 
			this.m_tbMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.m_tbMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.m_btnTBOpen, this.m_btnTBSave, this.m_btnTBPrint, this.m_btnTBSep1,
				this.m_btnTBZoomIn, this.m_btnTBZoomOut, this.m_btnTBZoomSEP,
				this.m_btnTBConnect, this.m_btnTBDisconnect, this.m_btnTBWriteSettings});
			this.m_tbMain.ButtonSize = new System.Drawing.Size(60, 22);
			this.m_tbMain.DropDownArrows = true;
			this.m_tbMain.Name = "m_tbMain";
			this.m_tbMain.ShowToolTips = true;
			this.m_tbMain.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.m_tbMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_tbMain_ButtonClick);
			this.m_btnTBOpen.Text = "Open";
			this.m_btnTBOpen.Enabled = false;
			this.m_btnTBSave.Text = "Save";
			this.m_btnTBSave.Enabled = false;
			this.m_btnTBPrint.Text = "Print";
			this.m_btnTBPrint.Enabled = false;
			this.m_btnTBSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.m_btnTBZoomIn.Text = "Zoom In";
			this.m_btnTBZoomIn.Enabled = false;
			this.m_btnTBZoomOut.Text = "Zoom Out";
			this.m_btnTBZoomOut.Enabled = false;
			this.m_btnTBZoomSEP.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.m_btnTBConnect.Text = "Connect";
			this.m_btnTBDisconnect.Text = "Disconnect";
			this.m_btnTBDisconnect.Enabled = false;
			this.m_btnTBWriteSettings.Text = "Write";
			this.m_btnTBWriteSettings.Enabled = false;
			// 
			// m_sbMain: panels 0 to 3 belong to the active child (message, pointer position, pixel value),
			// then the device and its port
			// 
			this.m_sbMain.Name = "m_sbMain";
			this.m_sbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.m_sbpMessage, this.m_sbpPosition, this.m_sbpPixel, this.m_sbpInfo, this.m_sbpDevice, this.m_sbpPort});
			this.m_sbMain.ShowPanels = true;
			this.m_sbpMessage.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_sbpMessage.Text = "Ready";
			this.m_sbpPosition.Width = 90;
			this.m_sbpPixel.Width = 120;
			this.m_sbpInfo.Width = 60;
			this.m_sbpDevice.Width = 220;
			this.m_sbpDevice.Text = "Not connected";
			this.m_sbpPort.Width = 120;
			// 
			// m_trvAppItems: not shown; the explorer copies it
			// 
			this.m_trvAppItems.Name = "m_trvAppItems";
			this.m_trvAppItems.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
				new System.Windows.Forms.TreeNode("Configure"),
				new System.Windows.Forms.TreeNode("Download"),
				new System.Windows.Forms.TreeNode("Imaging"),
				new System.Windows.Forms.TreeNode("Scan Data"),
				new System.Windows.Forms.TreeNode("Command Center")});
			// 
			// frmApplicationWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(900, 640);
			this.Controls.Add(this.m_sbMain);
			this.Controls.Add(this.m_tbMain);
			this.IsMdiContainer = true;
			this.Menu = this.m_mnuMain;
			this.Name = "frmApplicationWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ZalriNia";
			this.Click += new System.EventHandler(this.frmApplicationWindow_Click);
			this.Shown += new System.EventHandler(this.frmApplicationWindow_Shown);
			this.Closed += new System.EventHandler(this.frmApplicationWindow_Closed);
			this.MdiChildActivate += new System.EventHandler(this.frmApplicationWindow_MdiChildActivate);
			this.MdiChildActivate += new System.EventHandler(this.ConfigurationFile_MdiChildActivate);
			((System.ComponentModel.ISupportInitialize)(this.m_sbpMessage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPosition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPixel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpDevice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPort)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The splash screen is shown before the main window is built and is closed by the Shown
		/// handler.
		/// </summary>
		[STAThread]
		static void Main()
		{
			AboutDlg.ShowSplashScreen();
			Application.Run(new frmApplicationWindow());
		}

		private void frmApplicationWindow_Shown(object sender, System.EventArgs e)
		{
			AboutDlg.CloseForm();
			// Auto-connect runs only when the stored preference is exactly "1".
			if (CApplicationSettings.ReadSetting(@"Preferences\AutoDetectDevice", "0") == "1")
				ConnectDevice();
		}

		private unsafe void frmApplicationWindow_Closed(object sender, System.EventArgs e)
		{
			// Only a connection that was set up is taken down, so the native handler is removed
			// from the device layer before the process ends.
			if (m_pEventHandler != null)
				DisconnectDevice();
		}

		#region Configure view
		private void m_mnuDeviceConfigure_Click(object sender, System.EventArgs e)
		{
			OpenConfigure();
		}

		/// <summary>Write Settings, Write All Tables, Previous Page and Next Page.</summary>
		private void m_mnuConfigureEvent_Click(object sender, System.EventArgs e)
		{
			// Next Page is the only sender not named below, hence the default.
			FormConfigure.m_configureEvents eEvent = FormConfigure.m_configureEvents.EV_WINDOW_NEXT;
			if (sender == m_mnuDeviceWriteSettings)
				eEvent = FormConfigure.m_configureEvents.EV_DEVICE_WRITE_SETTINGS;
			else if (sender == m_mnuDeviceWriteAllTables)
				eEvent = FormConfigure.m_configureEvents.EV_DEVICE_WRITE_ALL_TABLES;
			else if (sender == m_mnuViewPrevPage)
				eEvent = FormConfigure.m_configureEvents.EV_WINDOW_PREV;
			// A MenuItem is not a Control, so OnConfigureEvent finds no page for this sender and
			// skips its page filter.
			OnConfigureEvent(sender, (int)eEvent, e);
		}

		/// <summary>
		/// Opens the Configure view of m_pDevice: builds its pages from the device data file, lists
		/// them under the explorer's "Configure" node and shows the first. An open view shows its
		/// current page.
		/// </summary>
		public void OpenConfigure()
		{
			if (m_pDevice == null)
			{
				m_sbpMessage.Text = "Connect a device or choose one offline first.";
				return;
			}
			// An open view keeps its pages and values; only its current page is brought forward.
			if (m_nConfigurePage >= 0)
			{
				ShowConfigurePage(m_nConfigurePage);
				return;
			}
			BuildConfigurePages(0);
			// Posted, so it runs after this call has returned. The explorer copies the tree only
			// when it loads, so the new explorer then lists the new page nodes.
			BeginInvoke(new MethodInvoker(ReshowExplorer));
		}

		private void BuildConfigurePages(int f_nPage)
		{
			// Closing first resets m_nConfigurePage to -1, so ShowConfigurePage below does not try
			// to hide a page that DeleteAllForms has already deleted.
			CloseConfigure();
			if (m_pConfigureManager == null)
				m_pConfigureManager = new ConfigureManager();
			m_pConfigureManager.SetupDeviceFile(ref m_pDevice, ref m_pDeviceDataFile);
			m_pConfigureManager.BuildForms();
			// Page i and child node i of "Configure" are added in step, so ConfigureNodeSelected
			// can use a node's Index as its page number.
			for (int i = 0; i < m_pConfigureManager.m_nCountOfFormsBuilt; i++)
			{
				m_pConfigureManager[i].MdiParent = this;
				// Placed beside the explorer when shown: a maximized child would cover it.
				m_pConfigureManager[i].WindowState = FormWindowState.Normal;
				m_pConfigureManager[i].m_pEventHandler += new FormConfigure.ConfigureFormEventHandler(OnConfigureEvent);
				m_trvAppItems.Nodes[0].Nodes.Add((string)m_pConfigureManager.GetTreeStringArray()[i]);
			}
			m_trvAppItems.Nodes[0].Expand();
			// An out-of-range page shows nothing and leaves the view counted as closed, with
			// m_nConfigurePage at -1.
			ShowConfigurePage(f_nPage);
		}

		/// <summary>Builds the pages again, after their values changed behind them.</summary>
		private void RebuildConfigurePages()
		{
			// Only an open view is rebuilt, on the page it shows. Handlers of page events post
			// this with BeginInvoke, so the pages are deleted only after that event has returned.
			if (m_nConfigurePage >= 0)
				BuildConfigurePages(m_nConfigurePage);
		}

		private void CloseConfigure()
		{
			if (m_pConfigureManager != null)
				m_pConfigureManager.DeleteAllForms();
			// The page nodes go with the pages; the "Configure" node itself stays.
			m_trvAppItems.Nodes[0].Nodes.Clear();
			m_nConfigurePage = -1;
		}

		private void ShowConfigurePage(int f_nPage)
		{
			// This guard also stops Next on the last page and Previous on the first: with 5 pages,
			// Next on page 4 asks for 5 and nothing happens. A page of -1 returns before
			// m_pConfigureManager is touched, so callers may pass it while the view is closed.
			if (f_nPage < 0 || f_nPage >= m_pConfigureManager.m_nCountOfFormsBuilt)
				return;
			if (m_nConfigurePage >= 0 && m_nConfigurePage != f_nPage)
				m_pConfigureManager[m_nConfigurePage].Hide();
			m_nConfigurePage = f_nPage;
			m_pConfigureManager[f_nPage].Show();
			// The page fills the MDI client area. It starts at the explorer's right edge while the
			// explorer is visible, and at 0 otherwise.
			foreach (Control pClient in Controls)
			{
				if (pClient is MdiClient)
					m_pConfigureManager[f_nPage].Bounds = Rectangle.FromLTRB(m_frmLeftDockBar != null && m_frmLeftDockBar.Visible
						? m_frmLeftDockBar.Right : 0, 0, pClient.ClientSize.Width, pClient.ClientSize.Height);
			}
			m_pConfigureManager[f_nPage].Activate();
			UpdateConfigureCommands();
		}

		/// <summary>The explorer copies the tree when it loads, so a new one shows the pages.</summary>
		private void ReshowExplorer()
		{
			if (m_frmLeftDockBar != null && !m_frmLeftDockBar.IsDisposed)
				m_frmLeftDockBar.Close();
			m_mnuViewExplorer.PerformClick();
			// m_mnuViewExplorer_Click has just created m_frmLeftDockBar, because the old one was
			// closed and therefore disposed.
			m_frmLeftDockBar.trvAppItem.ExpandAll();
			// Puts the current page back beside the new explorer; with the view closed the page is
			// -1 and nothing happens.
			ShowConfigurePage(m_nConfigurePage);
		}

		private void ConfigureNodeSelected(TreeNode f_pNode)
		{
			// Node 0 at the root is "Configure", and its children are the pages in order.
			if (f_pNode.Parent == null && f_pNode.Index == 0)
				OpenConfigure();
			else if (f_pNode.Parent != null && f_pNode.Parent.Index == 0 && f_pNode.Parent.Parent == null)
				ShowConfigurePage(f_pNode.Index);
		}

		/// <summary>Closes pages left from another device and enables what the view offers.</summary>
		private void UpdateConfigureCommands()
		{
			// After another device is connected or chosen, or after a disconnect has set m_pDevice
			// to null, the open pages belong to the old device. They are closed together with that
			// device's configuration file name.
			if (m_nConfigurePage >= 0 && m_pConfigureManager[m_nConfigurePage].m_pCurrentDevice != m_pDevice)
			{
				CloseConfigure();
				// The configuration file was the other device's.
				m_strConfigurationFile = null;
				m_pConfigurationFileInfo = new ConfigurationFileInfo("");
				if (m_frmLeftDockBar != null && !m_frmLeftDockBar.IsDisposed)
					ReshowExplorer();
			}
			bool bOpen = m_nConfigurePage >= 0;
			m_mnuDeviceConfigure.Enabled = m_pDevice != null;
			// Writing needs an open view. Previous needs a page before the current one, and Next
			// needs a page after it.
			m_mnuDeviceWriteSettings.Enabled = m_mnuDeviceWriteAllTables.Enabled = m_btnTBWriteSettings.Enabled = bOpen;
			m_mnuViewPrevPage.Enabled = bOpen && m_nConfigurePage > 0;
			m_mnuViewNextPage.Enabled = bOpen && m_nConfigurePage < m_pConfigureManager.m_nCountOfFormsBuilt - 1;
			UpdateConfigurationFileCommands();
		}

		/// <summary>The Configure pages' events, and the menu commands that act on the pages.</summary>
		private void OnConfigureEvent(object sender, int eventIndex, System.EventArgs e)
		{
			Control pControl = sender as Control;
			// Menu commands arrive with a MenuItem, which is not a Control, so pPage is null for
			// them and only page controls are filtered.
			FormConfigure pPage = pControl != null ? pControl.FindForm() as FormConfigure : null;
			// Pages fill their controls, or close, without the user: nothing to take then.
			if (pPage != null && (!pPage.m_bIsFromUser || pPage.m_pCurrentDevice != m_pDevice))
				return;
			switch ((FormConfigure.m_configureEvents)eventIndex)
			{
				case FormConfigure.m_configureEvents.EV_BUTTON_CLICK:
					OnConfigureButton(pControl);
					break;
				case FormConfigure.m_configureEvents.EV_TEXT_BOX_CHANGED:
					OnConfigureTextChanged((TextBox)pControl);
					break;
				case FormConfigure.m_configureEvents.EV_TEXT_BOX_FOCUSED:
					// The focused box is remembered on its page, and the status bar shows the
					// setting's command with "read only" or its range as m_nMin "to" m_nMax.
					pPage.m_pCurrentFocusedTxtBox = (TextBox)pControl;
					DeviceSetting pSetting = GetConfigureSetting(pControl);
					m_sbpMessage.Text = pSetting.m_strCmd + ": " + (pSetting.IsReadOnly() ? "read only" : pSetting.m_nMin + " to " + pSetting.m_nMax);
					break;
				case FormConfigure.m_configureEvents.EV_COMBOBOX_CHANGED:
					OnConfigureComboChanged((ComboBox)pControl);
					break;
				case FormConfigure.m_configureEvents.EV_WINDOW_NEXT:
					ShowConfigurePage(m_nConfigurePage + 1);
					break;
				case FormConfigure.m_configureEvents.EV_WINDOW_PREV:
					ShowConfigurePage(m_nConfigurePage - 1);
					break;
				case FormConfigure.m_configureEvents.EV_VIEW_APPLICATION_EXPLORER:
					ReshowExplorer();
					break;
				case FormConfigure.m_configureEvents.EV_VIEW_PORT_SETTINGS_WINDOW:
					m_mnuViewPortSettings.PerformClick();
					break;
				case FormConfigure.m_configureEvents.EV_COMMUNICATION_WINDOW:
					m_mnuViewCommunication.PerformClick();
					break;
				case FormConfigure.m_configureEvents.EV_DEVICE_CONNECT:
					m_mnuDeviceConnect.PerformClick();
					break;
				case FormConfigure.m_configureEvents.EV_DEVICE_DISCONNECT:
					m_mnuDeviceDisconnect.PerformClick();
					break;
				case FormConfigure.m_configureEvents.EV_DEVICE_WRITE_SETTINGS:
					WriteSettings(false);
					break;
				case FormConfigure.m_configureEvents.EV_DEVICE_WRITE_ALL_TABLES:
					WriteSettings(true);
					break;
				case FormConfigure.m_configureEvents.EV_HELP_ABOUT:
					m_mnuHelpAbout.PerformClick();
					break;
				case FormConfigure.m_configureEvents.EV_FILE_OPEN:
					OpenConfiguration();
					break;
				case FormConfigure.m_configureEvents.EV_FILE_SAVE:
				case FormConfigure.m_configureEvents.EV_FILE_SAVE_AS:
					// Save As always asks for a file; Save asks only when no file is known yet.
					SaveConfiguration(eventIndex == (int)FormConfigure.m_configureEvents.EV_FILE_SAVE_AS);
					break;
				case FormConfigure.m_configureEvents.EV_EDIT_FILE_DESC:
					EditFileDescription();
					break;
				case FormConfigure.m_configureEvents.EV_PRINT_CONFIGURATION:
				case FormConfigure.m_configureEvents.EV_FILE_PRINT_PREVIEW:
					PrintConfiguration(eventIndex == (int)FormConfigure.m_configureEvents.EV_FILE_PRINT_PREVIEW);
					break;
				case FormConfigure.m_configureEvents.EV_FILE_PRINT_SETTINGS:
					GetConfPrintOptions().DisplayPageSettings();
					break;
				case FormConfigure.m_configureEvents.EV_PRINT_CLONE_BAR_CODE:
					ShowCloningBarCode();
					break;
				case FormConfigure.m_configureEvents.EV_DATA_WIZARD_CLICK:
					ShowDataFormatter();
					break;
			}
		}

		private DeviceSetting GetConfigureSetting(Control f_pControl)
		{
			// Each page control carries a ControlInfo in its Tag, and its m_nSettingsTableIndex
			// indexes m_pDevice.m_ObArraySettings.
			return (DeviceSetting)m_pDevice.m_ObArraySettings[((ControlInfo)f_pControl.Tag).m_nSettingsTableIndex];
		}

		/// <summary>A change the user made: it is written with the next Write Settings.</summary>
		private void SetConfigureValue(DeviceSetting f_pSetting, string f_strValue)
		{
			// Storing the same value again leaves m_bDefaultModified as it was.
			if (f_pSetting.GetCurrentValue(m_pDevice) == f_strValue)
				return;
			f_pSetting.SetCurrentValue(m_pDevice, f_strValue);
			f_pSetting.m_bDefaultModified = true;
		}

		/// <summary>
		/// Check boxes and radio buttons set their setting; command buttons send their command:
		/// MSGCMD shows the device's answer, DEFCMD reads all settings back.
		/// </summary>
		private void OnConfigureButton(Control f_pControl)
		{
			ControlInfo pInfo = (ControlInfo)f_pControl.Tag;
			DeviceSetting pSetting = GetConfigureSetting(f_pControl);
			// A check box stores "1" or "0", and a radio button stores its own text. Any other
			// control that is not a command button is ignored.
			if (pInfo.m_nCtrlType == (int)ControlInfo.m_ctrlType.CTRL_CHECK_BUTTON)
				SetConfigureValue(pSetting, ((CheckBox)f_pControl).Checked ? "1" : "0");
			else if (pInfo.m_nCtrlType == (int)ControlInfo.m_ctrlType.CTRL_RADIO_BUTTON)
				SetConfigureValue(pSetting, pInfo.m_strText);
			else if (pInfo.m_nCtrlType != (int)ControlInfo.m_ctrlType.CTRL_BUTTON)
				return;
			else if (!IsDeviceConnected())
				MessageBox.Show(this, "No device is connected.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
			{
				// The command is the setting's command followed by "."; a reply ending in ACK and
				// "." counts as accepted.
				string strReply = QueryDevice(pSetting.m_strCmd + ".");
				string strResult = pInfo.m_strText + (strReply.EndsWith("\x06.") ? ": done" : ": the device did not accept the command");
				m_sbpMessage.Text = strResult;
				if (pInfo.m_strButtonType == "MSGCMD")
					MessageBox.Show(this, strResult, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				if (pInfo.m_strButtonType == "DEFCMD")
				{
					// After a DEFCMD the settings are read back with "?." and no value counts as
					// changed, since the device and the pages now agree. The pages are rebuilt
					// after this event returns.
					m_pDevice.SetValuesFromReply(QueryDevice("?."));
					foreach (DeviceSetting pEach in m_pDevice.m_ObArraySettings)
						pEach.m_bDefaultModified = false;
					BeginInvoke(new MethodInvoker(RebuildConfigurePages));
				}
			}
		}

		/// <summary>An edit box was left: its value is taken if it is in range, else refused.</summary>
		private void OnConfigureTextChanged(TextBox f_pTextBox)
		{
			int nType = ((ControlInfo)f_pTextBox.Tag).m_nCtrlType;
			// A read-only box is never taken.
			if (nType == (int)ControlInfo.m_ctrlType.CTRL_TEXT_READONLY)
				return;
			DeviceSetting pSetting = GetConfigureSetting(f_pTextBox);
			// Block types are checked as text and other boxes as numbers; the message below words
			// the limit to match.
			bool bText = nType == (int)ControlInfo.m_ctrlType.CTRL_BLOCK || nType == (int)ControlInfo.m_ctrlType.CTRL_BLOCK_STRING;
			if (pSetting.IsValueInRange(f_pTextBox.Text, bText))
			{
				SetConfigureValue(pSetting, f_pTextBox.Text);
				return;
			}
			MessageBox.Show(this, "\"" + f_pTextBox.Text + "\" is out of range: " + (bText ? "at most " + pSetting.m_nMax + " characters"
				: "enter a number from " + pSetting.m_nMin + " to " + pSetting.m_nMax) + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// A refused entry is replaced by the stored value, so the box shows that value again.
			f_pTextBox.Text = pSetting.GetCurrentValue(m_pDevice);
		}

		/// <summary>
		/// A combo box's value is the stored value at its text's position in the setting's list. The
		/// page's table choice (no setting) makes the chosen table current.
		/// </summary>
		private void OnConfigureComboChanged(ComboBox f_pComboBox)
		{
			// A negative index marks the page's table selector, which has no setting behind it.
			// The chosen row becomes the current table, and the pages are rebuilt after this event
			// to show that table's values.
			if (((ControlInfo)f_pComboBox.Tag).m_nSettingsTableIndex < 0)
			{
				m_pDevice.SetCurrentTableIndex((uint)f_pComboBox.SelectedIndex, !IsDeviceConnected());
				BeginInvoke(new MethodInvoker(RebuildConfigurePages));
				return;
			}
			DeviceSetting pSetting = GetConfigureSetting(f_pComboBox);
			// Entry i of the file list, with its white space removed, is compared with the combo
			// text, and a match picks the stored value at the same position. Example: file list
			// "Off", "On" with values "0", "1" turns "On" into "1". When nothing matches, nothing
			// changes.
			for (int i = 0; i < pSetting.m_strarrayFileList.Count && i < pSetting.m_strarrayList.Count; i++)
			{
				if (Module.RemoveWhiteSpaces((string)pSetting.m_strarrayFileList[i]) == f_pComboBox.Text)
				{
					SetConfigureValue(pSetting, (string)pSetting.m_strarrayList[i]);
					break;
				}
			}
		}

		/// <summary>
		/// Writes the changed settings of the current table, or every setting of every table, and
		/// lists the commands the device refused.
		/// </summary>
		private void WriteSettings(bool f_bAllTables)
		{
			// Needs an open view, because the pending edit is taken from its page.
			if (m_nConfigurePage < 0)
				return;
			// The page's leave-focus event runs a value still being typed in a focused box through
			// OnConfigureTextChanged before any command string is built.
			m_pConfigureManager[m_nConfigurePage].RaiseLeaveFocusEvent();
			if (!IsDeviceConnected())
			{
				MessageBox.Show(this, "No device is connected: connect it to write the settings.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// There is one pass for the current table, or one pass per table.
			uint nTables = f_bAllTables ? m_pDevice.GetNumberOfTables() : 1;
			// Remembered so that the current table can be restored after the all-tables loop has
			// switched it.
			int nCurrentTable = m_pDevice.GetCurrentTable();
			using (WriteCommandErrorsDlg pErrors = new WriteCommandErrorsDlg())
			using (FormConfigureProgressBar pProgress = new FormConfigureProgressBar(1, false))
			{
				pProgress[0].Text = f_bAllTables ? "Writing all tables to the device" : "Writing the changed settings to the device";
				// Example: 3 tables give the range 0 to 4, and the bar moves to 1, 2 and 3 as each
				// table is sent.
				pProgress.SetRange(0, (int)nTables + 1);
				pProgress.StartPosition = FormStartPosition.CenterParent;
				pProgress.Show(this);
				pProgress.HighlightItem(0);
				for (uint nTable = 0; nTable < nTables; nTable++)
				{
					// Without f_bAllTables the single pass uses whatever table is current. The
					// second argument below is true only on the first pass.
					if (f_bAllTables)
						m_pDevice.SetCurrentTableIndex(nTable, false);
					string strCommands = m_pDevice.GetWriteCommandString(f_bAllTables, nTable == 0);
					if (m_pDevice.m_bDataEditWizardMode)
						strCommands = strCommands.TrimEnd('.') + (strCommands.Length > 0 ? ";" : "") + m_pDevice.GetDataEditCommands(false) + ".";
					if (strCommands.Length > 0)
						m_pDevice.SortWriteReply(QueryDevice(strCommands), pErrors.m_strarrayRangeList, pErrors.m_strarrayCommandList, pErrors.m_strarrayNoResponseList);
					pProgress.SetPos((int)nTable + 1);
				}
				m_pDevice.SetCurrentTableIndex((uint)nCurrentTable, false);
				// Every modified flag is cleared after the write, including those of commands the
				// device refused.
				foreach (DeviceSetting pSetting in m_pDevice.m_ObArraySettings)
					pSetting.m_bDefaultModified = false;
				pProgress.Close();
				m_sbpMessage.Text = "Settings written";
				// The dialog appears only when at least one of the three lists has an entry.
				if (pErrors.m_strarrayRangeList.Count + pErrors.m_strarrayCommandList.Count + pErrors.m_strarrayNoResponseList.Count > 0)
					pErrors.ShowDialog(this);
			}
		}
		#endregion

		#region Scan Data window, Command Center
		/// <summary>
		/// Opens the primary scan data window, or brings it to the front; the scan data window is
		/// then the current module.
		/// </summary>
		public void ShowScanDataWindow()
		{
			// A closed window is created again and marked as the primary scan data window.
			if (m_frmScanData == null || m_frmScanData.IsDisposed)
			{
				m_frmScanData = new ScanDataForm();
				m_frmScanData.m_bIsScanDataWindow = true;
				m_frmScanData.MdiParent = this;
				m_frmScanData.Closed += new System.EventHandler(this.ScanDataWindow_Closed);
				m_frmScanData.Show();
			}
			m_frmScanData.Activate();
			// A global flag read elsewhere; it is cleared again when this window closes.
			Module.g_bScanModule = true;
		}

		private void ScanDataWindow_Closed(object sender, System.EventArgs e)
		{
			// Only the window held in m_frmScanData clears the field and the flag; a window the
			// field no longer holds leaves them as they are.
			if (sender == m_frmScanData)
			{
				m_frmScanData = null;
				Module.g_bScanModule = false;
			}
		}

		/// <summary>
		/// Appends data the device sent to the primary scan data window, opening it when it is closed
		/// (the window that was active stays active).
		/// </summary>
		private void AppendScanData(string f_strData)
		{
			if (m_frmScanData == null || m_frmScanData.IsDisposed)
			{
				// Opening the window activates it, so the child that was active before is
				// activated again and incoming data does not take the user's focus.
				Form pActive = ActiveMdiChild;
				ShowScanDataWindow();
				if (pActive != null)
					pActive.Activate();
			}
			// Data from the device is not an edit of the user's (no Undo), but it is unsaved.
			m_frmScanData.m_bSaveDataFlag = true;
			m_frmScanData.m_bScanDataFlag = true;
			// When the window's check box is checked, the data goes through
			// ScanDataForm.ExpandControlChars; otherwise it is shown as received.
			m_frmScanData.m_rtbScanData.AppendText(m_frmScanData.m_chkScanDataCheckBox.Checked
				? ScanDataForm.ExpandControlChars(f_strData) : f_strData);
		}

		private void m_mnuViewScanData_Click(object sender, System.EventArgs e)
		{
			ShowScanDataWindow();
		}

		/// <summary>
		/// Opens the Command Center, or brings it to the front.
		/// </summary>
		public void ShowCommandCenter()
		{
			if (m_frmCommandCenter == null || m_frmCommandCenter.IsDisposed)
			{
				m_frmCommandCenter = new CommandCenter();
				m_frmCommandCenter.m_ParentForm = this;
				// The Command Center receives the main menu's items.
				m_frmCommandCenter.m_mnuItemsCollection = m_mnuMain.MenuItems;
				m_frmCommandCenter.MdiParent = this;
				m_frmCommandCenter.Show();
			}
			m_frmCommandCenter.Activate();
			// The check mark is set each time the window is opened or brought forward.
			m_mnuViewCommunication.Checked = true;
		}

		/// <summary>
		/// View > Communication Window opens the Command Center, or closes it when it is open.
		/// </summary>
		private void m_mnuViewCommunication_Click(object sender, System.EventArgs e)
		{
			// The item toggles: an open Command Center is closed.
			if (m_frmCommandCenter != null && !m_frmCommandCenter.IsDisposed)
				m_frmCommandCenter.Close();
			else
				ShowCommandCenter();
		}

		/// <summary>
		/// File > Save, Save As, Print Setup, Print Preview and Print of the active scan data window.
		/// </summary>
		private void m_mnuFileScanData_Click(object sender, System.EventArgs e)
		{
			// The same File items are also wired to m_mnuFileConfiguration_Click and
			// m_mnuImageWindow_Click. Each of these handlers acts only while its own kind of
			// window is active, so a click is handled by at most one of them.
			ScanDataForm pScanData = ActiveMdiChild as ScanDataForm;
			if (pScanData == null)
				return;
			if (sender == m_mnuFileSave || sender == m_mnuFileSaveAs)
				pScanData.SaveScanData(sender == m_mnuFileSaveAs);
			else if (sender == m_mnuFilePrintSetup)
				pScanData.PrintSetupScanData();
			else
				pScanData.PrintScanData(sender == m_mnuFilePrintPreview);
		}

		/// <summary>
		/// Edit > Cut, Copy and Paste in the active scan data window.
		/// </summary>
		private void m_mnuEditScanData_Click(object sender, System.EventArgs e)
		{
			ScanDataForm pScanData = ActiveMdiChild as ScanDataForm;
			if (pScanData == null)
				return;
			// Paste is the only sender left.
			if (sender == m_mnuEditCut)
				pScanData.m_rtbScanData.Cut();
			else if (sender == m_mnuEditCopy)
				pScanData.m_rtbScanData.Copy();
			else
				pScanData.m_rtbScanData.Paste();
		}

		/// <summary>
		/// View > Zoom In and Zoom Out of the active bar-code window.
		/// </summary>
		private void m_mnuViewZoom_Click(object sender, System.EventArgs e)
		{
			BarCodeWindow pBarCodeWindow = ActiveMdiChild as BarCodeWindow;
			// The zoom items also reach m_mnuImageWindow_Click, which handles the image windows.
			if (pBarCodeWindow != null)
				pBarCodeWindow.UpdateZoomWindow(sender == m_mnuViewZoomIn);
		}
		#endregion

		#region Firmware Download view
		/// <summary>Opens the Download view (once) with the current device.</summary>
		private void m_mnuDeviceDownload_Click(object sender, System.EventArgs e)
		{
			// The view is created once and kept; closing it leaves a disposed form, which is then
			// replaced.
			if (m_frmDownload == null || m_frmDownload.IsDisposed)
			{
				m_frmDownload = new frmDownload();
				m_frmDownload.MdiParent = this;
				m_frmDownload.m_pEventHandler += new frmDownload.DownloadFormEventHandler(m_frmDownload_DownloadEvent);
			}
			// The device is handed over on every open, so the view follows connects and
			// disconnects; UpdateDeviceCommands does the same.
			m_frmDownload.set_Device(m_pDevice);
			m_frmDownload.Show();
			m_frmDownload.Activate();
		}

		private void m_frmDownload_DownloadEvent(object sender, int eventIndex)
		{
			switch ((frmDownload.m_downloadEvents)eventIndex)
			{
				case frmDownload.m_downloadEvents.EV_SHOW_TOOLBAR:
				case frmDownload.m_downloadEvents.EV_HIDE_TOOLBAR:
					// Each show/hide pair is handled by one assignment.
					m_tbMain.Visible = eventIndex == (int)frmDownload.m_downloadEvents.EV_SHOW_TOOLBAR;
					break;
				case frmDownload.m_downloadEvents.EV_SHOW_PORT_SETTING_WINDOW:
				case frmDownload.m_downloadEvents.EV_HIDE_PORT_SETTING_WINDOW:
					ShowPortSettingsWindow(eventIndex == (int)frmDownload.m_downloadEvents.EV_SHOW_PORT_SETTING_WINDOW);
					break;
				case frmDownload.m_downloadEvents.EV_BROWSE_ON:
				case frmDownload.m_downloadEvents.EV_BROWSE_OFF:
					if (m_frmLeftDockBar != null && !m_frmLeftDockBar.IsDisposed)
						m_frmLeftDockBar.Enabled = eventIndex == (int)frmDownload.m_downloadEvents.EV_BROWSE_ON;
					break;
				case frmDownload.m_downloadEvents.EV_RECONNECTDEVICE:
					// A reconnect takes the connection down and builds it again, which creates a
					// new Device from the device's answer.
					DisconnectDevice();
					ConnectDevice();
					break;
			}
		}

		/// <summary>
		/// Called by the device layer, on the thread that sends, with the progress of a transfer:
		/// the Download view's device shows it in its progress window.
		/// </summary>
		private int ApplicationEventHandlerOnProgress(int f_iTransferType, int f_iEventType, int f_iNumberOfBytesSentSinceLastUpdate, int f_iTotalBytesTransmitted, int f_iTotalBytesToBeSent)
		{
			// Without a Download view that holds a device, the progress is not reported and 1 is
			// returned.
			if (m_frmDownload == null || m_frmDownload.IsDisposed || m_frmDownload.get_Device() == null)
				return 1;
			return m_frmDownload.ReportProgress(f_iTransferType, f_iEventType, f_iNumberOfBytesSentSinceLastUpdate, f_iTotalBytesTransmitted, f_iTotalBytesToBeSent);
		}
		#endregion

		#region Imaging view
		private void m_mnuDeviceImaging_Click(object sender, System.EventArgs e)
		{
			ShowImagingView();
		}

		/// <summary>Opens the Imaging view, or brings it forward.</summary>
		public void ShowImagingView()
		{
			if (m_frmImagingView == null || m_frmImagingView.IsDisposed)
			{
				m_frmImagingView = new frmImagingView();
				m_frmImagingView.MdiParent = this;
				// The view fills the MDI client area.
				m_frmImagingView.Dock = DockStyle.Fill;
				m_frmImagingView.m_pEventHandler += new frmImagingView.ImagingFormEventHandler(frmImagingView_Event);
				// MDI activation by a click raises only the child's own events
				m_frmImagingView.Activated += new System.EventHandler(this.frmApplicationWindow_MdiChildActivate);
				// Posted so that it runs after the activation change is complete, when
				// ActiveMdiChild names the newly active child.
				m_frmImagingView.Deactivate += delegate { BeginInvoke(new EventHandler(frmApplicationWindow_MdiChildActivate), this, EventArgs.Empty); };
			}
			m_frmImagingView.Show();
			m_frmImagingView.Activate();
			// Switches the menu at once, without waiting for an activation event.
			frmApplicationWindow_MdiChildActivate(this, EventArgs.Empty);
		}

		/// <summary>The Imaging view brings its own menu while it is the active window.</summary>
		private void frmApplicationWindow_MdiChildActivate(object sender, System.EventArgs e)
		{
			frmImagingView pImagingView = ActiveMdiChild as frmImagingView;
			System.Windows.Forms.MainMenu pMenu = pImagingView != null ? pImagingView.MainMenu : m_mnuMain;
			// The menu is reassigned only when it changes.
			if (this.Menu != pMenu)
				SetMenu(pMenu);
		}

		/// <summary>Setting the menu restores the designed client size: this keeps the window's size.</summary>
		private void SetMenu(System.Windows.Forms.MainMenu f_pMenu)
		{
			// The size is read before the menu change alters it.
			Size sizeWindow = this.Size;
			this.Menu = f_pMenu;
			// A maximized or minimized window keeps the size Windows gives it.
			if (this.WindowState == FormWindowState.Normal)
				this.Size = sizeWindow;
		}

		/// <summary>
		/// The Imaging view's requests: the port settings window, the toolbar, and an image to open
		/// in a window of its own (3 and 4).
		/// </summary>
		private void frmImagingView_Event(object sender, int eventIndex)
		{
			switch ((frmImagingView.m_ImagingEvents)eventIndex)
			{
				case frmImagingView.m_ImagingEvents.EV_SHOW_PORT_SETTING_WINDOW:
				case frmImagingView.m_ImagingEvents.EV_HIDE_PORT_SETTING_WINDOW:
					ShowPortSettingsWindow(eventIndex == (int)frmImagingView.m_ImagingEvents.EV_SHOW_PORT_SETTING_WINDOW);
					break;
				case frmImagingView.m_ImagingEvents.EV_SHOW_TOOLBAR:
				case frmImagingView.m_ImagingEvents.EV_HIDE_TOOLBAR:
					m_tbMain.Visible = eventIndex == (int)frmImagingView.m_ImagingEvents.EV_SHOW_TOOLBAR;
					break;
				case frmImagingView.m_ImagingEvents.EV_OPEN_NEW_WINDOW_BASELINE:
				case frmImagingView.m_ImagingEvents.EV_OPEN_NEW_WINDOW_PROCESSED:
					// The file name comes from the static frmImagingView.m_pStrFileName. The
					// baseline event opens a KIM document window, and the processed event opens an
					// aux image window.
					OpenImageWindow(frmImagingView.m_pStrFileName, eventIndex == (int)frmImagingView.m_ImagingEvents.EV_OPEN_NEW_WINDOW_BASELINE);
					break;
			}
		}

		/// <summary>
		/// An MDI parent asks its children to close before its own Closing event, so the Imaging
		/// view learns here, on WM_CLOSE, that the main window is closing.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// The flag is set before base.WndProc passes the close request on, so it is in place
			// before any child is asked to close.
			if (m.Msg == 0x0010 && m_frmImagingView != null)
				m_frmImagingView.m_bIsMainFormClosing = true;
			base.WndProc(ref m);
		}
		#endregion

		#region Configuration files, printing, bar codes
		/// <summary>
		/// File > Open (also without the Configure view), Save, Save As, Print Setup, Print Preview,
		/// Print, Print Cloning Bar Code and Edit > File Description act on the configuration while
		/// the Configure view is open and no scan data or image window is active.
		/// </summary>
		private void m_mnuFileConfiguration_Click(object sender, System.EventArgs e)
		{
			// Open works whenever a device exists; the other commands need the Configure view open
			// with no document window active.
			if (sender != m_mnuFileOpen && !IsConfigurationActive())
				return;
			// File > Open is the default, as the only sender not named below.
			FormConfigure.m_configureEvents eEvent = FormConfigure.m_configureEvents.EV_FILE_OPEN;
			if (sender == m_mnuFileSave)
				eEvent = FormConfigure.m_configureEvents.EV_FILE_SAVE;
			else if (sender == m_mnuFileSaveAs)
				eEvent = FormConfigure.m_configureEvents.EV_FILE_SAVE_AS;
			else if (sender == m_mnuFilePrintSetup)
				eEvent = FormConfigure.m_configureEvents.EV_FILE_PRINT_SETTINGS;
			else if (sender == m_mnuFilePrintPreview)
				eEvent = FormConfigure.m_configureEvents.EV_FILE_PRINT_PREVIEW;
			else if (sender == m_mnuFilePrint)
				eEvent = FormConfigure.m_configureEvents.EV_PRINT_CONFIGURATION;
			else if (sender == m_mnuFileCloningBarCode)
				eEvent = FormConfigure.m_configureEvents.EV_PRINT_CLONE_BAR_CODE;
			else if (sender == m_mnuEditFileDescription)
				eEvent = FormConfigure.m_configureEvents.EV_EDIT_FILE_DESC;
			// Sent with the menu item as sender, which passes OnConfigureEvent's page filter.
			OnConfigureEvent(sender, (int)eEvent, e);
		}

		private bool IsConfigurationActive()
		{
			return m_nConfigurePage >= 0 && !IsDocumentWindowActive();
		}

		/// <summary>A scan data or image window is active: the File commands are its own.</summary>
		private bool IsDocumentWindowActive()
		{
			return ActiveMdiChild is ScanDataForm || ActiveMdiChild is ChildForm || ActiveMdiChild is FormImageAux;
		}

		private void ConfigurationFile_MdiChildActivate(object sender, System.EventArgs e)
		{
			// Runs on each MDI activation, after frmApplicationWindow_MdiChildActivate has chosen
			// the menu.
			UpdateConfigurationFileCommands();
		}

		/// <summary>Enables the configuration's file commands; an active scan data window sets File's own.</summary>
		private void UpdateConfigurationFileCommands()
		{
			bool bConfiguration = IsConfigurationActive();
			// Open and RS232 Bar Code need only a device.
			m_mnuFileOpen.Enabled = m_btnTBOpen.Enabled = m_mnuFileRS232BarCode.Enabled = m_pDevice != null;
			m_mnuFileCloningBarCode.Enabled = m_mnuEditFileDescription.Enabled = bConfiguration;
			// While a document window is active, Save and Print keep the states that window gave
			// them.
			if (IsDocumentWindowActive())
				return;
			m_mnuFileSave.Enabled = m_mnuFileSaveAs.Enabled = m_btnTBSave.Enabled = bConfiguration;
			m_mnuFilePrintSetup.Enabled = m_mnuFilePrintPreview.Enabled = m_mnuFilePrint.Enabled = m_btnTBPrint.Enabled = bConfiguration;
		}

		/// <summary>Asks for a configuration file, takes its values and shows them in the Configure view.</summary>
		private void OpenConfiguration()
		{
			if (m_pDevice == null)
			{
				m_sbpMessage.Text = "Connect a device or choose one offline first.";
				return;
			}
			using (OpenFileDialog pDlg = new OpenFileDialog())
			{
				pDlg.Filter = "Configuration files (*.cfg)|*.cfg|All files (*.*)|*.*";
				if (pDlg.ShowDialog(this) != DialogResult.OK)
					return;
				// A non-null result is the message for the user, and in that case nothing was
				// taken from the file.
				string strError = ReadConfigurationFile(pDlg.FileName);
				if (strError != null)
				{
					MessageBox.Show(this, strError, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			// An open view is rebuilt to show the new values; a closed view is opened.
			if (m_nConfigurePage >= 0)
				RebuildConfigurePages();
			else
				OpenConfigure();
			m_sbpMessage.Text = Path.GetFileName(m_strConfigurationFile) + ": " + m_pConfigurationFileInfo.m_strFileDescription;
		}

		/// <summary>
		/// Save (f_bSaveAs false: asks for the file and its description only the first time) and
		/// Save As.
		/// </summary>
		private void SaveConfiguration(bool f_bSaveAs)
		{
			// Reached only through OnConfigureEvent while the view is open, because
			// IsConfigurationActive guards the File items; the page is indexed without a check.
			// The leave-focus event takes a value still being typed.
			m_pConfigureManager[m_nConfigurePage].RaiseLeaveFocusEvent();
			string strFile = m_strConfigurationFile;
			if (f_bSaveAs || strFile == null)
			{
				using (SaveFileDialog pDlg = new SaveFileDialog())
				{
					pDlg.Filter = "Configuration files (*.cfg)|*.cfg|All files (*.*)|*.*";
					// The dialog suggests the current file's name, if there is one.
					pDlg.FileName = strFile != null ? Path.GetFileName(strFile) : "";
					if (pDlg.ShowDialog(this) != DialogResult.OK)
						return;
					strFile = pDlg.FileName;
				}
				// The description is asked for after the file; Cancel there abandons the save.
				if (!EditFileDescription())
					return;
			}
			string strError = WriteConfigurationFile(strFile);
			if (strError != null)
				MessageBox.Show(this, strError, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
				m_sbpMessage.Text = "Configuration saved: " + Path.GetFileName(strFile);
		}

		/// <summary>Lets the user edit the file description; false after Cancel.</summary>
		private bool EditFileDescription()
		{
			using (FileDescriptionDlg pDlg = new FileDescriptionDlg())
			{
				pDlg.FileDescTxtBox.Text = m_pConfigurationFileInfo.m_strFileDescription;
				if (pDlg.ShowDialog(this) != DialogResult.OK)
					return false;
				// A new ConfigurationFileInfo replaces the old one instead of changing it.
				m_pConfigurationFileInfo = new ConfigurationFileInfo(pDlg.FileDescTxtBox.Text);
				return true;
			}
		}

		/// <summary>
		/// Writes the configuration file: its description, the device, and the prefix/suffix and
		/// format tables, which are static and so no part of the serialized device. null when
		/// written, else the message for the user.
		/// </summary>
		internal string WriteConfigurationFile(string f_strFile)
		{
			try
			{
				// File.Create replaces an existing file.
				using (FileStream pStream = File.Create(f_strFile))
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter pFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					// The four objects are written in this order, and ReadConfigurationFile reads
					// them back in the same order; a change on one side needs the same change on
					// the other.
					pFormatter.Serialize(pStream, m_pConfigurationFileInfo);
					pFormatter.Serialize(pStream, m_pDevice);
					pFormatter.Serialize(pStream, Device.m_ObArrayPrefixSuffix);
					pFormatter.Serialize(pStream, Device.m_ObArrayFormat);
				}
			}
			catch (Exception pException)
			{
				return "The configuration cannot be saved in " + f_strFile + ": " + pException.Message;
			}
			// Only a file that was written becomes the current configuration file.
			m_strConfigurationFile = f_strFile;
			return null;
		}

		/// <summary>
		/// Reads a configuration file written by WriteConfigurationFile into m_pDevice: the values of
		/// the settings it has (a changed value is written with the next Write Settings) and the
		/// prefix/suffix and format tables. The file's device must be revision compatible with
		/// m_pDevice. null when read, else the message for the user.
		/// </summary>
		internal string ReadConfigurationFile(string f_strFile)
		{
			ConfigurationFileInfo pInfo;
			Device pFileDevice;
			// Everything is read into locals first, so a damaged or foreign file changes neither
			// m_pDevice nor the static tables.
			ArrayList[] pPrefixSuffix, pFormat;
			try
			{
				using (FileStream pStream = File.OpenRead(f_strFile))
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter pFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					pInfo = (ConfigurationFileInfo)pFormatter.Deserialize(pStream);
					pFileDevice = (Device)pFormatter.Deserialize(pStream);
					pPrefixSuffix = (ArrayList[])pFormatter.Deserialize(pStream);
					pFormat = (ArrayList[])pFormatter.Deserialize(pStream);
				}
				// Both tables must come back as arrays of exactly 9 lists, none of them null. Any
				// missing part is reported like a damaged file.
				if (pInfo == null || pFileDevice == null || pFileDevice.m_pDeviceName == null || pFileDevice.m_ObArraySettings == null
					|| pPrefixSuffix == null || pPrefixSuffix.Length != 9 || Array.IndexOf(pPrefixSuffix, null) >= 0
					|| pFormat == null || pFormat.Length != 9 || Array.IndexOf(pFormat, null) >= 0)
					throw new System.Runtime.Serialization.SerializationException("a part of the configuration is missing");
			}
			catch (Exception pException)
			{
				return f_strFile + " is no configuration file, or it is damaged: " + pException.Message;
			}
			// A local copy is needed because IsRevisionCompatible takes the name by ref; the
			// message below reads it after the call.
			DeviceName pDeviceName = m_pDevice.m_pDeviceName;
			if (!pFileDevice.IsRevisionCompatible(ref pDeviceName))
				return f_strFile + " holds the configuration of another device (" + pFileDevice.m_pDeviceName.GetItem("Name") + ", base number "
					+ pFileDevice.m_pDeviceName.GetBaseNumberString() + "); it cannot be used for this one (base number " + pDeviceName.GetBaseNumberString() + ").";
			foreach (DeviceSetting pFileSetting in pFileDevice.m_ObArraySettings)
			{
				// Settings are matched by command. A command this device lacks, or one without
				// current values, is skipped.
				int nIndex = m_pDevice.GetSettingsTableIndex(pFileSetting.m_strCmd);
				if (nIndex < 0 || pFileSetting.m_strarrayCurrent == null)
					continue;
				DeviceSetting pSetting = (DeviceSetting)m_pDevice.m_ObArraySettings[nIndex];
				// Values are copied index by index up to the shorter list: a file setting with 4
				// values and a device setting with 2 values copies 2.
				for (int i = 0; i < pSetting.m_strarrayCurrent.Count && i < pFileSetting.m_strarrayCurrent.Count; i++)
				{
					string strValue = pFileSetting.m_strarrayCurrent[i] as string;
					// Only a non-null value that differs is copied, and it marks the setting
					// modified so that it is written with the next Write Settings.
					if (strValue != null && strValue != (string)pSetting.m_strarrayCurrent[i])
					{
						pSetting.m_strarrayCurrent[i] = strValue;
						pSetting.m_bDefaultModified = true;
					}
				}
			}
			// The static tables are replaced as a whole by the file's tables.
			Device.m_ObArrayPrefixSuffix = pPrefixSuffix;
			Device.m_ObArrayFormat = pFormat;
			// The aux tables are taken only when the file has both of them; otherwise the device
			// keeps its own.
			if (pFileDevice.m_ObArrayAuxPrefixSuffix != null && pFileDevice.m_ObArrayAuxFormat != null)
			{
				m_pDevice.m_ObArrayAuxPrefixSuffix = pFileDevice.m_ObArrayAuxPrefixSuffix;
				m_pDevice.m_ObArrayAuxFormat = pFileDevice.m_ObArrayAuxFormat;
			}
			m_pConfigurationFileInfo = pInfo;
			m_strConfigurationFile = f_strFile;
			return null;
		}

		/// <summary>
		/// The commands ("CMDvalue") of the current table's settings that are not read-only, those
		/// shared by all tables with f_bSharedSettings, less those written for all tables together.
		/// </summary>
		private ArrayList GetConfigurationCommands(bool f_bSharedSettings)
		{
			ArrayList strarrayCommands = m_pDevice.GetSettingCommands(true, f_bSharedSettings);
			// The filter changes the list through its ref argument.
			m_pDevice.FilterPSDFCommandsForPrint(ref strarrayCommands);
			return strarrayCommands;
		}

		/// <summary>The cloning bar code's text: the device's header commands, then the configuration's.</summary>
		internal string GetCloningBarCodeText()
		{
			// The header commands come first, then the commands joined with ";", then a final ".".
			// Example: header "H" and commands "AAA1", "BBB2" give "HAAA1;BBB2.".
			return m_pDevice.GetRequiredHeaderCommandsToPrint() + string.Join(";", (string[])GetConfigurationCommands(true).ToArray(typeof(string))) + ".";
		}

		/// <summary>
		/// The configuration listing, a row per setting (per table for the settings each table has):
		/// the setting's command and label, its current value and its range, after a row of titles
		/// and a row with the header commands.
		/// </summary>
		internal void GetConfigurationListing(System.Collections.Specialized.StringCollection f_strarrSetting,
			System.Collections.Specialized.StringCollection f_strarrCurrent, System.Collections.Specialized.StringCollection f_strarrRange)
		{
			// The three collections are parallel: entry i of each makes up row i of the listing,
			// and the first row holds the titles.
			f_strarrSetting.Add("Setting");
			f_strarrCurrent.Add("Value");
			f_strarrRange.Add("Range");
			f_strarrSetting.Add("Header commands");
			f_strarrCurrent.Add(ScanDataForm.ExpandControlChars(m_pDevice.GetRequiredHeaderCommandsToPrint()));
			f_strarrRange.Add("");
			// The loop switches tables, so the current table is restored at the end.
			int nCurrentTable = m_pDevice.GetCurrentTable();
			for (uint nTable = 0; nTable < m_pDevice.GetNumberOfTables(); nTable++)
			{
				m_pDevice.SetCurrentTableIndex(nTable, true);
				// Shared settings are requested only for the first table, so they are listed once.
				foreach (string strCommand in GetConfigurationCommands(nTable == 0))
				{
					// The first 6 characters of each "CMDvalue" entry are the command and the rest
					// is the value: "ABCDEF12" is command "ABCDEF" with value "12".
					DeviceSetting pSetting = (DeviceSetting)m_pDevice.m_ObArraySettings[m_pDevice.GetSettingsTableIndex(strCommand.Substring(0, 6))];
					string strLabel = "", strRange = pSetting.m_nMin + "-" + pSetting.m_nMax;
					// The data file is searched row by row for the setting's command in column 0.
					// The Label (column 2) and Range (column 7) are taken as
					// m_strarrayDataFileTitles orders them. Without a matching row the label is
					// empty and the range is m_nMin-m_nMax.
					for (int nRow = 0; nRow < m_pDeviceDataFile.GetNumTableEntries(); nRow++)
					{
						ArrayList strarrayRow = new ArrayList();
						m_pDeviceDataFile.GetRow(nRow, ref strarrayRow);
						if ((string)strarrayRow[0] == pSetting.m_strCmd)
						{
							strLabel = " " + strarrayRow[2];
							strRange = (string)strarrayRow[7];
							break;
						}
					}
					// A per-table setting of a device with several tables is marked with its
					// table, counted from 1: nTable 1 gives "(table 2)".
					f_strarrSetting.Add(pSetting.m_strCmd + strLabel + (pSetting.m_bSameForAllTables || m_pDevice.GetNumberOfTables() == 1 ? "" : " (table " + (nTable + 1) + ")"));
					f_strarrCurrent.Add(strCommand.Substring(6));
					f_strarrRange.Add(strRange);
				}
			}
			m_pDevice.SetCurrentTableIndex((uint)nCurrentTable, true);
		}

		private CPrintOptions GetConfPrintOptions()
		{
			// Created on first use and then kept, so the page settings chosen in Print Setup hold
			// for later prints of the listing.
			if (m_pConfPrintOptions == null)
				m_pConfPrintOptions = new CPrintOptions(true);
			return m_pConfPrintOptions;
		}

		/// <summary>File > Print (f_bPreview false) and Print Preview of the configuration listing.</summary>
		private void PrintConfiguration(bool f_bPreview)
		{
			m_pConfigureManager[m_nConfigurePage].RaiseLeaveFocusEvent();
			System.Collections.Specialized.StringCollection strarrSetting = new System.Collections.Specialized.StringCollection(),
				strarrCurrent = new System.Collections.Specialized.StringCollection(), strarrRange = new System.Collections.Specialized.StringCollection();
			GetConfigurationListing(strarrSetting, strarrCurrent, strarrRange);
			// A monospaced font without ligatures ("fi" in one cell) keeps the columns aligned.
			Font pFont = new Font("DejaVu Sans Mono", 10);
			// A font family that is not installed is replaced by another one; this check catches
			// the different Name, and the generic monospace family is used instead.
			if (pFont.Name != "DejaVu Sans Mono")
				pFont = new Font(FontFamily.GenericMonospace, 10);
			if (f_bPreview)
				GetConfPrintOptions().ConfTextPreview(strarrSetting, strarrCurrent, strarrRange, pFont, Brushes.Black);
			else
				GetConfPrintOptions().PrintConfText(strarrSetting, strarrCurrent, strarrRange, pFont, Brushes.Black);
		}

		/// <summary>Shows the cloning bar code of the configuration, which the user can print.</summary>
		private void ShowCloningBarCode()
		{
			m_pConfigureManager[m_nConfigurePage].RaiseLeaveFocusEvent();
			using (CloningBarCodeDlg pDlg = new CloningBarCodeDlg(GetCloningBarCodeText()))
			{
				// The dialog shows the device as the status bar names it, and the file name
				// without its folder.
				pDlg.m_strDeviceName = m_sbpDevice.Text;
				pDlg.m_strFileName = m_strConfigurationFile != null ? Path.GetFileName(m_strConfigurationFile) : "";
				pDlg.ShowDialog(this);
			}
		}

		/// <summary>File > RS232 Bar Code: the bar code that sets the device's current port settings.</summary>
		private void m_mnuFileRS232BarCode_Click(object sender, System.EventArgs e)
		{
			if (m_pDevice == null)
				return;
			using (RS232BarCodeDlg pDlg = new RS232BarCodeDlg())
			{
				pDlg.m_pDevice = m_pDevice;
				pDlg.ShowDialog(this);
			}
		}
		#endregion

		#region Data Formatter
		/// <summary>
		/// Opens the Data Formatter on the device's current table: its prefixes/suffixes and data
		/// formats, the aux port's, the symbologies, terminal ids and the PRE_EN, SUF_EN, CODIDX,
		/// AIMIDX, DFM_EN and AXD_EN values ("HIDE_BUTTON" for a setting the device lacks). The
		/// formatter works on copies: OK puts them and the states into the device, Cancel leaves
		/// it as it was. Returns true after OK.
		/// </summary>
		public bool ShowDataFormatter()
		{
			if (m_pDevice == null)
				return false;
			// The formatter edits only the current table's prefix/suffix and format lists, plus
			// the aux port lists.
			int nTable = m_pDevice.GetCurrentTable();
			ArrayList pObArrayPrefixSuffix = CopyDataEditEntries(Device.m_ObArrayPrefixSuffix[nTable]);
			ArrayList pObArrayFormat = CopyDataEditEntries(Device.m_ObArrayFormat[nTable]);
			ArrayList pObArrayAuxPrefixSuffix = CopyDataEditEntries(m_pDevice.m_ObArrayAuxPrefixSuffix);
			ArrayList pObArrayAuxFormat = CopyDataEditEntries(m_pDevice.m_ObArrayAuxFormat);
			ArrayList pStrarrayTermID = new ArrayList();
			m_pDevice.GetTerminalIDs(ref pStrarrayTermID);
			string strCaption = "Data Formatter" + (m_pDevice.GetNumberOfTables() > 1 ? " - Table " + (nTable + 1) : "");

			// The copies go in by ref, so the formatter may replace the lists the locals refer to.
			// Whatever the locals hold after OK is what is put back.
			using (FormDataFormatter pFormatter = new FormDataFormatter(m_pDevice.GetPrefixSuffixCodeIDString(), ref pObArrayPrefixSuffix,
				ref pObArrayFormat, ref pObArrayAuxPrefixSuffix, ref pObArrayAuxFormat, m_pDevice.m_strarraySymbolName, ref pStrarrayTermID,
				GetDataEditState("PRE_EN"), GetDataEditState("SUF_EN"), GetDataEditState("CODIDX"), GetDataEditState("AIMIDX"),
				GetDataEditState("DFM_EN"), GetDataEditState("AXD_EN"), m_pDevice.IsAuxPortPresent(), strCaption))
			{
				if (pFormatter.ShowDialog(this) != DialogResult.OK)
					return false;
				// The contents are replaced in place, so the ArrayList objects referenced from
				// Device's static tables and from m_pDevice stay the same.
				ReplaceDataEditEntries(Device.m_ObArrayPrefixSuffix[nTable], pObArrayPrefixSuffix);
				ReplaceDataEditEntries(Device.m_ObArrayFormat[nTable], pObArrayFormat);
				ReplaceDataEditEntries(m_pDevice.m_ObArrayAuxPrefixSuffix, pObArrayAuxPrefixSuffix);
				ReplaceDataEditEntries(m_pDevice.m_ObArrayAuxFormat, pObArrayAuxFormat);
				string strPrefixOn = pFormatter.PrefixOn, strSuffixOn = pFormatter.SuffixOn, strCodeID = pFormatter.CodeIDState,
					strAimID = pFormatter.AimIDState, strFormat = pFormatter.FormatState, strAuxFormat = pFormatter.AuxFormatState;
				// The enable states come back from the formatter as strings and reach the device
				// through its own command setters.
				m_pDevice.SetPrefixCommands(ref strPrefixOn, ref strSuffixOn, ref strCodeID, ref strAimID);
				m_pDevice.SetFormatterCommands(ref strFormat, ref strAuxFormat);
			}
			return true;
		}

		private string GetDataEditState(string f_strCmd)
		{
			int nIndex = m_pDevice.GetSettingsTableIndex(f_strCmd);
			return nIndex < 0 ? "HIDE_BUTTON" : ((DeviceSetting)m_pDevice.m_ObArraySettings[nIndex]).GetCurrentValue(m_pDevice);
		}

		/// <summary>The entries are serializable; a copy lets the formatter change them freely.</summary>
		private static ArrayList CopyDataEditEntries(ArrayList f_pObArrayEntries)
		{
			// A serialize and deserialize round trip gives a deep copy. Every entry must be
			// serializable, and after Cancel the copies are simply dropped.
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter pFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			using (MemoryStream pStream = new MemoryStream())
			{
				pFormatter.Serialize(pStream, f_pObArrayEntries);
				pStream.Position = 0;
				return (ArrayList)pFormatter.Deserialize(pStream);
			}
		}

		private static void ReplaceDataEditEntries(ArrayList f_pObArrayEntries, ArrayList f_pObArrayNew)
		{
			// Each old entry is disposed. The foreach casts every entry to IDisposable, so all
			// entries must implement it.
			foreach (IDisposable pEntry in f_pObArrayEntries)
				pEntry.Dispose();
			f_pObArrayEntries.Clear();
			// The same list object receives the new entries.
			f_pObArrayEntries.AddRange(f_pObArrayNew);
		}
		#endregion

		#region Image windows
		/// <summary>
		/// Opens an image file the Imaging view captured in a window of its own: a baseline image
		/// as a KIM image document (ChildForm), a processed image in the view's Aux Image window.
		/// The window takes the file and deletes it when it closes.
		/// </summary>
		private unsafe void OpenImageWindow(string f_pStrFileName, bool f_bBaseline)
		{
			Bitmap pImage;
			// Reading the bytes first leaves the file unlocked, and the Bitmap copy keeps the
			// image independent of the stream.
			using (Image pFileImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(f_pStrFileName))))
				pImage = new Bitmap(pFileImage);
			// The name is copied into ANSI memory for the native constructors and freed once they
			// have run.
			IntPtr pName = Marshal.StringToHGlobalAnsi(f_pStrFileName);
			CFile* pFile = Module.FileConstruct((CFile*)Module.@new((uint)sizeof(CFile)), (sbyte*)pName, 0U);
			CDib* pDib = (CDib*)Module.@new((uint)sizeof(CDib));
			CDibDoc* pDibDoc = (CDibDoc*)Module.@new((uint)sizeof(CDibDoc));
			Module.DibConstruct(pDib, pFile);
			Module.DibDocConstruct(pDibDoc, pDib);
			// The CDib and CFile are deleted as soon as the CDibDoc has been built from them; only
			// pDibDoc goes on to the window.
			Module.delete(pDib);
			Module.delete(pFile);
			Marshal.FreeHGlobal(pName);

			// the new window takes the main window's own menu items when it loads
			SetMenu(m_mnuMain);
			if (f_bBaseline)
			{
				ChildForm pChild = new ChildForm();
				pChild.m_docType = ChildForm.DOCTYPE.KIM;
				pChild.m_bIsOpenFromImaging = true;
				pChild.m_bIsOpenFromDevice = true;
				pChild.m_Bitmap = pImage;
				pChild.m_Img = pImage;
				pChild.m_pDibDoc = pDibDoc;
				// The file is registered with keepFile false, so the window's temporary file
				// collection deletes it when it is disposed.
				pChild.m_pTempFileCollection.AddFile(f_pStrFileName, false);
				// Both window kinds number their titles from the one ChildForm counter.
				pChild.Text += " " + (++ChildForm.m_ChildWndSequence);
				pChild.MdiParent = this;
				pChild.Show();
			}
			else
			{
				FormImageAux pAux = new FormImageAux();
				pAux.m_bIsOpenFromDevice = true;
				pAux.SetImage(pImage, pDibDoc, f_pStrFileName);
				pAux.Text += " " + (++ChildForm.m_ChildWndSequence);
				pAux.MdiParent = this;
				pAux.Show();
			}
		}

		/// <summary>
		/// File > Save, Save As, Print Setup, Print Preview, Print and View > Zoom In, Zoom Out of
		/// the active image window. The name's extension picks the format: KIM, JPEG or BMP.
		/// </summary>
		private void m_mnuImageWindow_Click(object sender, System.EventArgs e)
		{
			ChildForm pChild = ActiveMdiChild as ChildForm;
			FormImageAux pAux = ActiveMdiChild as FormImageAux;
			// Neither kind of image window is active, so the click belongs to another handler.
			if (pChild == null && pAux == null)
				return;
			if (sender == m_mnuViewZoomIn || sender == m_mnuViewZoomOut)
			{
				// A document window zooms through its zoom type; the aux window uses its own zoom
				// handlers.
				if (pChild != null)
					pChild.UpdateZoomWindow(sender == m_mnuViewZoomIn ? ChildForm.ZOOMTYPE.ZOOMIN : ChildForm.ZOOMTYPE.ZOOMOUT);
				else if (sender == m_mnuViewZoomIn)
					pAux.ImageZoomIn(sender, e);
				else
					pAux.ImageZoomOut(sender, e);
			}
			else if (pChild != null && (sender == m_mnuFileSave || sender == m_mnuFileSaveAs))
				pChild.SaveImage(sender == m_mnuFileSaveAs);
			else if (sender == m_mnuFileSave || sender == m_mnuFileSaveAs)
			{
				using (SaveFileDialog pDlgSave = new SaveFileDialog())
				{
					// The aux window has no Save of its own. The format comes from the chosen
					// name's extension, and the name becomes the window title.
					pDlgSave.Filter = CApplicationSettings.GetStringLiteral("IDS_IMAGE_FILE_FILTER");
					if (pDlgSave.ShowDialog(this) != DialogResult.OK)
						return;
					pAux.SaveImageToDisk(pDlgSave.FileName, ChildForm.GetImageFormat(pDlgSave.FileName));
					pAux.Text = pDlgSave.FileName;
				}
			}
			else
			{
				// A new print options object is made for each command and disposed after it.
				CPrintOptions pPrintOptions = new CPrintOptions();
				if (sender == m_mnuFilePrintSetup)
					pPrintOptions.DisplayPageSettings();
				else if (sender == m_mnuFilePrintPreview)
					pPrintOptions.ImagePreview(pChild != null ? pChild.CurrentImage : pAux.CurrentImage);
				else
					pPrintOptions.PrintImage(pChild != null ? pChild.CurrentImage : pAux.CurrentImage);
				pPrintOptions.Dispose();
			}
		}
		#endregion

		#region Device
		/// <summary>
		/// Opens the port chosen in the preferences, installs the event handler, asks the device
		/// who it is and builds its Device from the device list and its data file. A device not in
		/// the list is identified by the user's choice of device type.
		/// </summary>
		public unsafe bool ConnectDevice()
		{
			string strPort = CApplicationSettings.ReadSetting(@"Preferences\Commport", "COM1");
			CDeviceHandler* pDeviceHandler = Module.GetDeviceHandler();
			FormPortSettings.SetPortParameter("Port", strPort);
			// A zero result means the port could not be opened or nothing answered; nothing has
			// been installed at that point.
			if (Module.DeviceHandlerConnect(pDeviceHandler) == 0)
			{
				MessageBox.Show(this, "The port " + strPort + " cannot be opened, or no device answers there.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// The handler is allocated and constructed natively before its callbacks are set.
			m_pEventHandler = (ApplicationEventHandler*)Module.@new((uint)sizeof(ApplicationEventHandler));
			Module.EventHandlerConstruct((XEventHandler*)m_pEventHandler);
			m_pDataDelegate = new Data_Delegate_Wrapper();
			m_pDataDelegate._theDelegate = new ReceivedDataDelegate(ApplicationEventHandlerOnData);
			// The wrapper's delegate is written into the m_pfnOnData slot as a native function
			// pointer. m_pDataDelegate keeps the delegate referenced while the device layer may
			// call it.
			Marshal.StructureToPtr(m_pDataDelegate, (IntPtr)(&m_pEventHandler->m_Base.m_pfnOnData), false);
			m_pProgressDelegate = new xferdlg.ProgressDelegate(ApplicationEventHandlerOnProgress);
			m_pEventHandler->m_Base.m_pfnOnProgress = Marshal.GetFunctionPointerForDelegate(m_pProgressDelegate);
			// The handler is installed only after both callbacks are set.
			Module.DeviceHandlerSetEventHandler(pDeviceHandler, (XEventHandler*)m_pEventHandler);

			// "REVINF<prod id> <base number> <revision> <date>" + ACK
			string strIdentity = QueryDevice("REVINF.");
			// The 6 characters of "REVINF" and the 2 closing characters are dropped: a
			// 15-character reply leaves the 7 characters starting at index 6. A reply of 8
			// characters or fewer leaves an empty identity.
			strIdentity = strIdentity.Length > 8 ? strIdentity.Substring(6, strIdentity.Length - 8) : "";
			DeviceName pDeviceName = new DeviceName(ref strIdentity);
			if (!pDeviceName.IsValid())
			{
				MessageBox.Show(this, "The device (" + strIdentity + ") is not in the device list. Choose its device type.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// The user's choice keeps the revision the device reported.
				pDeviceName = ChooseDevice(pDeviceName.GetRevNumber());
				if (pDeviceName == null)
				{
					// Cancel takes down the connection just built.
					DisconnectDevice();
					return false;
				}
			}
			CreateDevice(pDeviceName, strPort);
			// Once the Device exists, its current values are read with "?.".
			m_pDevice.SetValuesFromReply(QueryDevice("?."));
			return true;
		}

		public unsafe void DisconnectDevice()
		{
			CDeviceHandler* pDeviceHandler = Module.GetDeviceHandler();
			// The event handler is removed from the device layer before it is freed.
			if (m_pEventHandler != null)
			{
				Module.DeviceHandlerRemoveEventHandler(pDeviceHandler, (XEventHandler*)m_pEventHandler);
				Module.ApplicationEventHandlerDispose(m_pEventHandler, 1U);
				m_pEventHandler = null;
			}
			// The device layer is disconnected even when no handler was installed.
			Module.DeviceHandlerDisconnect(pDeviceHandler);
			m_pDevice = null;
			m_sbpDevice.Text = "Not connected";
			m_sbpPort.Text = "";
			// With m_pDevice now null, UpdateConfigureCommands closes any open Configure pages,
			// since they belong to the old device.
			UpdateDeviceCommands();
		}

		/// <summary>
		/// Sends f_strCommand and returns the device's reply ("" when it does not answer).
		/// </summary>
		public static unsafe string QueryDevice(string f_strCommand)
		{
			const int nSize = 16384;
			// The 16384-byte reply buffer is on the stack, and its size is passed to the device
			// layer with it.
			sbyte* pReply = stackalloc sbyte[nSize];
			int nLength = 0;
			IntPtr pCommand = Marshal.StringToHGlobalAnsi(f_strCommand);
			int nRet = Module.DeviceHandlerQuery(Module.GetDeviceHandler(), (sbyte*)pCommand, pReply, &nLength, nSize, 2000);
			Marshal.FreeHGlobal(pCommand);
			// A non-zero result means a reply of nLength bytes; a zero result gives "".
			return nRet != 0 ? new string(pReply, 0, nLength) : "";
		}

		/// <summary>
		/// Lets the user pick a device of the device list; null after Cancel. f_nRevNumber is the
		/// revision the result gets (999: offline).
		/// </summary>
		private DeviceName ChooseDevice(uint f_nRevNumber)
		{
			MatrixDeviceDataFile pDeviceFile = DeviceName.GetDeviceFile();
			using (FormChooseDevice pChoose = new FormChooseDevice())
			{
				string strItem = null;
				// Row i of the device list becomes entry i of the list box, so m_nIndex indexes
				// the device file.
				for (int i = 0; i < pDeviceFile.GetNumTableEntries(); i++)
				{
					pDeviceFile.GetItem(i, "Name", ref strItem);
					pChoose.PopulateListBox(strItem);
				}
				pChoose.ShowDialog(this);
				// A negative index means the dialog was left without a choice.
				if (pChoose.m_nIndex < 0)
					return null;
				string strProdID = null, strBase = null;
				pDeviceFile.GetItem(pChoose.m_nIndex, "ProdID", ref strProdID);
				pDeviceFile.GetItem(pChoose.m_nIndex, "BaseNumber", ref strBase);
				// Built in the form of the REVINF identity, as product id, base number and
				// revision: an offline choice gives "P1 B2 999".
				string strName = strProdID + " " + strBase + " " + f_nRevNumber;
				return new DeviceName(ref strName);
			}
		}

		/// <summary>
		/// Creates the device object of the device list's type and loads its settings from its data file.
		/// </summary>
		private void CreateDevice(DeviceName f_pDeviceName, string f_strPort)
		{
			string strType = f_pDeviceName.GetItem("DeviceType");
			// Any other device type, an empty one included, creates an ImageDevice.
			if (strType == "MatrixRFBaseDevice")
				m_pDevice = new MatrixRFBaseDevice();
			else if (strType == "MatrixDevice")
				m_pDevice = new MatrixDevice();
			else
				m_pDevice = new ImageDevice();
			// The data file is in the program's base directory, with its columns named by
			// m_strarrayDataFileTitles and separated by "|".
			m_pDeviceDataFile = new MatrixDeviceDataFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
				f_pDeviceName.GetItem("DataFile")), new ArrayList(m_strarrayDataFileTitles), "|");
			m_pDevice.LoadSettings(f_pDeviceName, m_pDeviceDataFile);
			m_pDevice.SetCommPort(f_strPort);
			// The status bar shows, for example, "Name Rev 5" or "Name (offline)".
			m_sbpDevice.Text = f_pDeviceName.GetItem("Name") + (f_pDeviceName.IsOffline() ? " (offline)"
				: " Rev " + f_pDeviceName.GetRevNumber());
			m_sbpPort.Text = f_pDeviceName.IsOffline() ? "" : f_strPort;
			UpdateDeviceCommands();
		}

		/// <summary>Called by the device layer, on its own thread, with data the device sent.</summary>
		private unsafe void ApplicationEventHandlerOnData(sbyte* f_pData, int f_nLength)
		{
			// Code page 28591 (ISO-8859-1) turns each byte into the char with the same value, so
			// control bytes reach the window unchanged.
			string strData = new string(f_pData, 0, f_nLength, System.Text.Encoding.GetEncoding(28591));
			// This runs on the device layer's thread; BeginInvoke hands the text to the UI thread
			// and returns at once.
			BeginInvoke(new Action<string>(ShowReceivedData), strData);
		}

		private void ShowReceivedData(string f_strData)
		{
			AppendScanData(f_strData);
		}

		private unsafe bool IsDeviceConnected()
		{
			// The device counts as connected only when a handler is installed and the device layer
			// reports a connection.
			return m_pEventHandler != null && Module.DeviceHandlerIsConnected(Module.GetDeviceHandler()) != 0;
		}

		private unsafe void UpdateDeviceCommands()
		{
			bool bConnected = IsDeviceConnected();
			m_mnuDeviceConnect.Enabled = m_btnTBConnect.Enabled = !bConnected;
			m_mnuDeviceDisconnect.Enabled = m_btnTBDisconnect.Enabled = bConnected;
			UpdateConfigureCommands();
			if (m_frmDownload != null)
				m_frmDownload.set_Device(m_pDevice);
			// A link that dropped while the handler was installed is taken down here.
			// DisconnectDevice calls back into this method with m_pEventHandler already null, so
			// this does not loop.
			if (m_pEventHandler != null && !bConnected)
				DisconnectDevice();
		}

		private void m_mnuDevice_Popup(object sender, System.EventArgs e)
		{
			// The states are refreshed each time the Device menu opens, which is when a dropped
			// link is noticed.
			UpdateDeviceCommands();
		}

		private unsafe void m_mnuDeviceConnect_Click(object sender, System.EventArgs e)
		{
			// A live connection is taken down first, so its handler is removed before a new one is
			// made.
			if (m_pEventHandler != null)
				DisconnectDevice();
			ConnectDevice();
		}

		private void m_mnuDeviceDisconnect_Click(object sender, System.EventArgs e)
		{
			DisconnectDevice();
		}

		private unsafe void m_mnuDeviceChoose_Click(object sender, System.EventArgs e)
		{
			DeviceName pDeviceName = ChooseDevice(999);
			if (pDeviceName == null)
				return;
			// The connection is dropped only once a device has been chosen; Cancel keeps it.
			if (m_pEventHandler != null)
				DisconnectDevice();
			CreateDevice(pDeviceName, "");
		}

		private void m_tbMain_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Toolbar buttons act through the matching menu items.
			if (e.Button == m_btnTBConnect)
				m_mnuDeviceConnect.PerformClick();
			else if (e.Button == m_btnTBDisconnect)
				m_mnuDeviceDisconnect.PerformClick();
			else if (e.Button == m_btnTBWriteSettings)
				m_mnuDeviceWriteSettings.PerformClick();
			else if (e.Button == m_btnTBSave)
				m_mnuFileSave.PerformClick();
			else if (e.Button == m_btnTBOpen)
				m_mnuFileOpen.PerformClick();
			else if (e.Button == m_btnTBPrint)
				m_mnuFilePrint.PerformClick();
			else if (e.Button == m_btnTBZoomIn)
				m_mnuViewZoomIn.PerformClick();
			else if (e.Button == m_btnTBZoomOut)
				m_mnuViewZoomOut.PerformClick();
		}

		private void m_mnuViewPortSettings_Click(object sender, System.EventArgs e)
		{
			// The item toggles: an open window is closed and forgotten.
			if (m_frmPortSettings != null && !m_frmPortSettings.IsDisposed)
			{
				m_frmPortSettings.Close();
				m_frmPortSettings = null;
				m_mnuViewPortSettings.Checked = false;
				return;
			}
			m_frmPortSettings = new FormPortSettings();
			// The window gets the device that is current when it opens.
			m_frmPortSettings.m_pDevice = m_pDevice;
			m_frmPortSettings.MdiParent = this;
			m_frmPortSettings.Show();
			m_mnuViewPortSettings.Checked = true;
		}

		/// <summary>Shows (f_bShow) or hides the port settings window, as a view asks.</summary>
		private void ShowPortSettingsWindow(bool f_bShow)
		{
			// The toggle is clicked only when the window's state differs from the one asked for.
			if ((m_frmPortSettings != null && !m_frmPortSettings.IsDisposed) != f_bShow)
				m_mnuViewPortSettings_Click(this, EventArgs.Empty);
		}

		private void m_mnuFilePreferences_Click(object sender, System.EventArgs e)
		{
			using (frmPreferences pPreferences = new frmPreferences())
			{
				pPreferences.ShowDialog(this);
			}
		}
		#endregion

		/// <summary>
		/// Receives the explorer's node selections (TreeViewEventArgs) and its moves (EventArgs).
		/// </summary>
		private void frmApplicationWindow_Click(object sender, System.EventArgs e)
		{
			TreeViewEventArgs pTreeEvent = e as TreeViewEventArgs;
			// Only TreeViewEventArgs carry a selection; other events, such as the explorer's
			// moves, end here.
			if (pTreeEvent == null || pTreeEvent.Node == null)
				return;
			m_pStrSelectedItem = pTreeEvent.Node.Text;
			m_sbpMessage.Text = m_pStrSelectedItem;
			// Configure nodes are handled by their position in the tree; the other views are found
			// by their node text.
			ConfigureNodeSelected(pTreeEvent.Node);
			if (m_pStrSelectedItem == "Download")
				m_mnuDeviceDownload.PerformClick();
			else if (m_pStrSelectedItem == "Scan Data")
				ShowScanDataWindow();
			else if (m_pStrSelectedItem == "Command Center")
				ShowCommandCenter();
			else if (m_pStrSelectedItem == "Imaging")
				ShowImagingView();
		}

		private void m_mnuViewExplorer_Click(object sender, System.EventArgs e)
		{
			if (m_frmLeftDockBar == null || m_frmLeftDockBar.IsDisposed)
			{
				// The explorer receives the tree to copy and the last selected item.
				m_frmLeftDockBar = new frmLeftDockBar(m_trvAppItems, m_pStrSelectedItem);
				m_frmLeftDockBar.MdiParent = this;
				m_frmLeftDockBar.Text = "Application Explorer";
				m_frmLeftDockBar.Dock = DockStyle.Left;
			}
			m_frmLeftDockBar.Show();
			m_frmLeftDockBar.Activate();
		}

		private void m_mnuWindowCascade_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.Cascade);
		}

		private void m_mnuWindowTile_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void m_mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			using (AboutDlg pAboutDlg = new AboutDlg(false))
			{
				pAboutDlg.ShowDialog(this);
			}
		}

		private void m_mnuFileExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void m_mnuToolsStringSet_Click(object sender, System.EventArgs e)
		{
			using (StringSetModifier pStringSetDlg = new StringSetModifier())
			{
				pStringSetDlg.ShowDialog(this);
				// Read after the dialog closes, whichever button closed it.
				m_pArrStringSets = pStringSetDlg.Strings;
			}
		}
	}
}
