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
	/// has four panels.
	/// </summary>
	public class frmApplicationWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// The native event handler through which the device layer reports data and progress.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ApplicationEventHandler
		{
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
		public System.Windows.Forms.StatusBarPanel m_sbpDevice;
		public System.Windows.Forms.StatusBarPanel m_sbpPort;
		/// <summary>
		/// The explorer's source tree: frmLeftDockBar copies its nodes when it loads.
		/// </summary>
		public System.Windows.Forms.TreeView m_trvAppItems;
		public frmLeftDockBar m_frmLeftDockBar;
		public string m_pStrSelectedItem;
		/// <summary>The connected or offline-chosen device, null when there is none.</summary>
		public Device m_pDevice;
		public MatrixDeviceDataFile m_pDeviceDataFile;
		public FormPortSettings m_frmPortSettings;
		private unsafe ApplicationEventHandler* m_pEventHandler;
		/// <summary>Kept referenced while the device layer can call it.</summary>
		private Data_Delegate_Wrapper m_pDataDelegate;
		/// <summary>Columns of a device data file, as ConfigureManager and Device.LoadSettings read them.</summary>
		public static readonly string[] m_strarrayDataFileTitles = { "Command", "TreeNode", "Label", "Type", "Static",
			"ProductList", "Default", "Range", "GroupList", "Secured", "Tables", "HelpID", "Values" };
		/// <summary>The strings the String Set Modifier published when it last closed.</summary>
		public System.Array m_pArrStringSets;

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
			this.m_mnuFileSep2 = new System.Windows.Forms.MenuItem();
			this.m_mnuFilePreferences = new System.Windows.Forms.MenuItem();
			this.m_mnuFileSep3 = new System.Windows.Forms.MenuItem();
			this.m_mnuFileExit = new System.Windows.Forms.MenuItem();
			this.m_mnuEdit = new System.Windows.Forms.MenuItem();
			this.m_mnuEditUndo = new System.Windows.Forms.MenuItem();
			this.m_mnuEditCut = new System.Windows.Forms.MenuItem();
			this.m_mnuEditCopy = new System.Windows.Forms.MenuItem();
			this.m_mnuEditPaste = new System.Windows.Forms.MenuItem();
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
			this.m_sbpDevice = new System.Windows.Forms.StatusBarPanel();
			this.m_sbpPort = new System.Windows.Forms.StatusBarPanel();
			this.m_trvAppItems = new System.Windows.Forms.TreeView();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpMessage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPosition)).BeginInit();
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
				this.m_mnuFilePrintSetup, this.m_mnuFilePrintPreview, this.m_mnuFilePrint, this.m_mnuFileSep2,
				this.m_mnuFilePreferences, this.m_mnuFileSep3, this.m_mnuFileExit});
			this.m_mnuFile.Text = "&File";
			this.m_mnuFileOpen.Text = "&Open...";
			this.m_mnuFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.m_mnuFileOpen.Enabled = false;
			this.m_mnuFileSave.Text = "&Save";
			this.m_mnuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.m_mnuFileSave.Enabled = false;
			this.m_mnuFileSaveAs.Text = "Save &As...";
			this.m_mnuFileSaveAs.Enabled = false;
			this.m_mnuFileSep1.Text = "-";
			this.m_mnuFilePrintSetup.Text = "Print Set&up...";
			this.m_mnuFilePrintSetup.Enabled = false;
			this.m_mnuFilePrintPreview.Text = "Print Pre&view";
			this.m_mnuFilePrintPreview.Enabled = false;
			this.m_mnuFilePrint.Text = "&Print...";
			this.m_mnuFilePrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.m_mnuFilePrint.Enabled = false;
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
				this.m_mnuEditUndo, this.m_mnuEditCut, this.m_mnuEditCopy, this.m_mnuEditPaste});
			this.m_mnuEdit.Text = "&Edit";
			this.m_mnuEditUndo.Text = "&Undo";
			this.m_mnuEditUndo.Enabled = false;
			this.m_mnuEditCut.Text = "Cu&t";
			this.m_mnuEditCut.Enabled = false;
			this.m_mnuEditCopy.Text = "&Copy";
			this.m_mnuEditCopy.Enabled = false;
			this.m_mnuEditPaste.Text = "&Paste";
			this.m_mnuEditPaste.Enabled = false;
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
			this.m_mnuViewCommunication.Enabled = false;
			this.m_mnuViewZoomSep1.Text = "-";
			this.m_mnuViewZoomSep1.Visible = false;
			this.m_mnuViewZoomIn.Text = "Zoom &In";
			this.m_mnuViewZoomIn.Visible = false;
			this.m_mnuViewZoomOut.Text = "Zoom &Out";
			this.m_mnuViewZoomOut.Visible = false;
			this.m_mnuViewZoomSep2.Text = "-";
			this.m_mnuViewZoomSep2.Visible = false;
			this.m_mnuViewScanData.Text = "&Scan Data Window";
			this.m_mnuViewScanData.Enabled = false;
			this.m_mnuViewPrevPage.Text = "P&revious Page";
			this.m_mnuViewPrevPage.Enabled = false;
			this.m_mnuViewNextPage.Text = "&Next Page";
			this.m_mnuViewNextPage.Enabled = false;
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
			this.m_mnuDeviceConfigure.Enabled = false;
			this.m_mnuDeviceWriteSettings.Text = "&Write Settings";
			this.m_mnuDeviceWriteSettings.Enabled = false;
			this.m_mnuDeviceWriteAllTables.Text = "Write &All Tables";
			this.m_mnuDeviceWriteAllTables.Enabled = false;
			this.m_mnuDeviceSep2.Text = "-";
			this.m_mnuDeviceDownload.Text = "Download &Firmware";
			this.m_mnuDeviceDownload.Enabled = false;
			this.m_mnuDeviceImaging.Text = "&Imaging";
			this.m_mnuDeviceImaging.Enabled = false;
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
			// m_sbMain: message, pointer position, device, port
			// 
			this.m_sbMain.Name = "m_sbMain";
			this.m_sbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.m_sbpMessage, this.m_sbpPosition, this.m_sbpDevice, this.m_sbpPort});
			this.m_sbMain.ShowPanels = true;
			this.m_sbpMessage.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_sbpMessage.Text = "Ready";
			this.m_sbpPosition.Width = 120;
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
			((System.ComponentModel.ISupportInitialize)(this.m_sbpMessage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPosition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpDevice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sbpPort)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		[STAThread]
		static void Main()
		{
			AboutDlg.ShowSplashScreen();
			Application.Run(new frmApplicationWindow());
		}

		private void frmApplicationWindow_Shown(object sender, System.EventArgs e)
		{
			AboutDlg.CloseForm();
			if (CApplicationSettings.ReadSetting(@"Preferences\AutoDetectDevice", "0") == "1")
				ConnectDevice();
		}

		private unsafe void frmApplicationWindow_Closed(object sender, System.EventArgs e)
		{
			if (m_pEventHandler != null)
				DisconnectDevice();
		}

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
			int nTable = m_pDevice.GetCurrentTable();
			ArrayList pObArrayPrefixSuffix = CopyDataEditEntries(Device.m_ObArrayPrefixSuffix[nTable]);
			ArrayList pObArrayFormat = CopyDataEditEntries(Device.m_ObArrayFormat[nTable]);
			ArrayList pObArrayAuxPrefixSuffix = CopyDataEditEntries(m_pDevice.m_ObArrayAuxPrefixSuffix);
			ArrayList pObArrayAuxFormat = CopyDataEditEntries(m_pDevice.m_ObArrayAuxFormat);
			ArrayList pStrarrayTermID = new ArrayList();
			m_pDevice.GetTerminalIDs(ref pStrarrayTermID);
			string strCaption = "Data Formatter" + (m_pDevice.GetNumberOfTables() > 1 ? " - Table " + (nTable + 1) : "");

			using (FormDataFormatter pFormatter = new FormDataFormatter(m_pDevice.GetPrefixSuffixCodeIDString(), ref pObArrayPrefixSuffix,
				ref pObArrayFormat, ref pObArrayAuxPrefixSuffix, ref pObArrayAuxFormat, m_pDevice.m_strarraySymbolName, ref pStrarrayTermID,
				GetDataEditState("PRE_EN"), GetDataEditState("SUF_EN"), GetDataEditState("CODIDX"), GetDataEditState("AIMIDX"),
				GetDataEditState("DFM_EN"), GetDataEditState("AXD_EN"), m_pDevice.IsAuxPortPresent(), strCaption))
			{
				if (pFormatter.ShowDialog(this) != DialogResult.OK)
					return false;
				ReplaceDataEditEntries(Device.m_ObArrayPrefixSuffix[nTable], pObArrayPrefixSuffix);
				ReplaceDataEditEntries(Device.m_ObArrayFormat[nTable], pObArrayFormat);
				ReplaceDataEditEntries(m_pDevice.m_ObArrayAuxPrefixSuffix, pObArrayAuxPrefixSuffix);
				ReplaceDataEditEntries(m_pDevice.m_ObArrayAuxFormat, pObArrayAuxFormat);
				string strPrefixOn = pFormatter.PrefixOn, strSuffixOn = pFormatter.SuffixOn, strCodeID = pFormatter.CodeIDState,
					strAimID = pFormatter.AimIDState, strFormat = pFormatter.FormatState, strAuxFormat = pFormatter.AuxFormatState;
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
			foreach (IDisposable pEntry in f_pObArrayEntries)
				pEntry.Dispose();
			f_pObArrayEntries.Clear();
			f_pObArrayEntries.AddRange(f_pObArrayNew);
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
			IntPtr pName = Marshal.StringToHGlobalAnsi("Port"), pValue = Marshal.StringToHGlobalAnsi(strPort);
			Module.DeviceHandlerSetParameter(pDeviceHandler, (sbyte*)pName, (sbyte*)pValue);
			Marshal.FreeHGlobal(pName);
			Marshal.FreeHGlobal(pValue);
			if (Module.DeviceHandlerConnect(pDeviceHandler) == 0)
			{
				MessageBox.Show(this, "The port " + strPort + " cannot be opened, or no device answers there.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			m_pEventHandler = (ApplicationEventHandler*)Module.@new((uint)sizeof(ApplicationEventHandler));
			Module.EventHandlerConstruct((XEventHandler*)m_pEventHandler);
			m_pDataDelegate = new Data_Delegate_Wrapper();
			m_pDataDelegate._theDelegate = new ReceivedDataDelegate(ApplicationEventHandlerOnData);
			Marshal.StructureToPtr(m_pDataDelegate, (IntPtr)(&m_pEventHandler->m_Base.m_pfnOnData), false);
			Module.DeviceHandlerSetEventHandler(pDeviceHandler, (XEventHandler*)m_pEventHandler);

			// "REVINF<prod id> <base number> <revision> <date>" + ACK
			string strIdentity = QueryDevice("REVINF.");
			strIdentity = strIdentity.Length > 8 ? strIdentity.Substring(6, strIdentity.Length - 8) : "";
			DeviceName pDeviceName = new DeviceName(ref strIdentity);
			if (!pDeviceName.IsValid())
			{
				MessageBox.Show(this, "The device (" + strIdentity + ") is not in the device list. Choose its device type.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				pDeviceName = ChooseDevice(pDeviceName.GetRevNumber());
				if (pDeviceName == null)
				{
					DisconnectDevice();
					return false;
				}
			}
			CreateDevice(pDeviceName, strPort);
			m_pDevice.SetValuesFromReply(QueryDevice("?."));
			return true;
		}

		public unsafe void DisconnectDevice()
		{
			CDeviceHandler* pDeviceHandler = Module.GetDeviceHandler();
			if (m_pEventHandler != null)
			{
				Module.DeviceHandlerRemoveEventHandler(pDeviceHandler, (XEventHandler*)m_pEventHandler);
				Module.ApplicationEventHandlerDispose(m_pEventHandler, 1U);
				m_pEventHandler = null;
			}
			Module.DeviceHandlerDisconnect(pDeviceHandler);
			m_pDevice = null;
			m_sbpDevice.Text = "Not connected";
			m_sbpPort.Text = "";
			UpdateDeviceCommands();
		}

		/// <summary>
		/// Sends f_strCommand and returns the device's reply ("" when it does not answer).
		/// </summary>
		public unsafe string QueryDevice(string f_strCommand)
		{
			const int nSize = 16384;
			sbyte* pReply = stackalloc sbyte[nSize];
			int nLength = 0;
			IntPtr pCommand = Marshal.StringToHGlobalAnsi(f_strCommand);
			int nRet = Module.DeviceHandlerQuery(Module.GetDeviceHandler(), (sbyte*)pCommand, pReply, &nLength, nSize, 2000);
			Marshal.FreeHGlobal(pCommand);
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
				for (int i = 0; i < pDeviceFile.GetNumTableEntries(); i++)
				{
					pDeviceFile.GetItem(i, "Name", ref strItem);
					pChoose.PopulateListBox(strItem);
				}
				pChoose.ShowDialog(this);
				if (pChoose.m_nIndex < 0)
					return null;
				string strProdID = null, strBase = null;
				pDeviceFile.GetItem(pChoose.m_nIndex, "ProdID", ref strProdID);
				pDeviceFile.GetItem(pChoose.m_nIndex, "BaseNumber", ref strBase);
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
			if (strType == "MatrixRFBaseDevice")
				m_pDevice = new MatrixRFBaseDevice();
			else if (strType == "MatrixDevice")
				m_pDevice = new MatrixDevice();
			else
				m_pDevice = new ImageDevice();
			m_pDeviceDataFile = new MatrixDeviceDataFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
				f_pDeviceName.GetItem("DataFile")), new ArrayList(m_strarrayDataFileTitles), "|");
			m_pDevice.LoadSettings(f_pDeviceName, m_pDeviceDataFile);
			m_pDevice.SetCommPort(f_strPort);
			m_sbpDevice.Text = f_pDeviceName.GetItem("Name") + (f_pDeviceName.IsOffline() ? " (offline)"
				: " Rev " + f_pDeviceName.GetRevNumber());
			m_sbpPort.Text = f_pDeviceName.IsOffline() ? "" : f_strPort;
			UpdateDeviceCommands();
		}

		/// <summary>Called by the device layer, on its own thread, with data the device sent.</summary>
		private unsafe void ApplicationEventHandlerOnData(sbyte* f_pData, int f_nLength)
		{
			string strData = new string(f_pData, 0, f_nLength, System.Text.Encoding.GetEncoding(28591));
			BeginInvoke(new Action<string>(ShowReceivedData), strData);
		}

		private void ShowReceivedData(string f_strData)
		{
			m_sbpMessage.Text = f_strData.TrimEnd();
		}

		private unsafe void UpdateDeviceCommands()
		{
			bool bConnected = m_pEventHandler != null && Module.DeviceHandlerIsConnected(Module.GetDeviceHandler()) != 0;
			m_mnuDeviceConnect.Enabled = m_btnTBConnect.Enabled = !bConnected;
			m_mnuDeviceDisconnect.Enabled = m_btnTBDisconnect.Enabled = bConnected;
			if (m_pEventHandler != null && !bConnected)
				DisconnectDevice();
		}

		private void m_mnuDevice_Popup(object sender, System.EventArgs e)
		{
			UpdateDeviceCommands();
		}

		private unsafe void m_mnuDeviceConnect_Click(object sender, System.EventArgs e)
		{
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
			if (m_pEventHandler != null)
				DisconnectDevice();
			CreateDevice(pDeviceName, "");
		}

		private void m_tbMain_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == m_btnTBConnect)
				m_mnuDeviceConnect.PerformClick();
			else if (e.Button == m_btnTBDisconnect)
				m_mnuDeviceDisconnect.PerformClick();
		}

		private void m_mnuViewPortSettings_Click(object sender, System.EventArgs e)
		{
			if (m_frmPortSettings != null && !m_frmPortSettings.IsDisposed)
			{
				m_frmPortSettings.Close();
				m_frmPortSettings = null;
				m_mnuViewPortSettings.Checked = false;
				return;
			}
			m_frmPortSettings = new FormPortSettings();
			m_frmPortSettings.m_pDevice = m_pDevice;
			m_frmPortSettings.MdiParent = this;
			m_frmPortSettings.Show();
			m_mnuViewPortSettings.Checked = true;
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
			if (pTreeEvent == null || pTreeEvent.Node == null)
				return;
			m_pStrSelectedItem = pTreeEvent.Node.Text;
			m_sbpMessage.Text = m_pStrSelectedItem;
		}

		private void m_mnuViewExplorer_Click(object sender, System.EventArgs e)
		{
			if (m_frmLeftDockBar == null || m_frmLeftDockBar.IsDisposed)
			{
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
				m_pArrStringSets = pStringSetDlg.Strings;
			}
		}
	}
}
