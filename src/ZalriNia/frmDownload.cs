/*
 * Reads the connected device's firmware identity and downloads a firmware file into the device's
 * flash or RAM. The owner hands in the device through set_Device and listens on m_pEventHandler.
 * Load builds the open-file dialog that Browse and Closed rely on. During a download the form
 * raises events so the owner hides the toolbar, the port settings window and browsing, then shows
 * again only what was visible before and reconnects the device when asked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;





namespace ZalriNia
{
	public partial class frmDownload : System.Windows.Forms.Form
	{


		#region Form Designer Generated Members
		System.Windows.Forms.GroupBox			m_gbDeviceFWRevision;
		System.Windows.Forms.GroupBox			m_gbFWDownLoad;
		System.Windows.Forms.Button				m_btnQueryDevFWRev;
		System.Windows.Forms.Button				m_btnDWToRAM;
		System.Windows.Forms.Button				m_btnBrowse;
		System.Windows.Forms.TextBox			m_tbFilepath;
		System.Windows.Forms.TextBox			m_tbDate;
		System.Windows.Forms.TextBox			m_tbRevision;
		System.Windows.Forms.TextBox			m_tbProduct;
		System.Windows.Forms.Label				m_lDate;
		System.Windows.Forms.Label				m_lRevision;
		System.Windows.Forms.Label				m_lProduct;
		System.Windows.Forms.ToolBar			m_DownLoadToolBar;
		System.Drawing.Bitmap					m_bmpConnectDev;
		System.Drawing.Bitmap					m_bmpDisConnectDev;
		System.Drawing.Bitmap					m_bmpPortSettings;
		System.Drawing.Bitmap					m_bmpHelpTop;
		System.Drawing.Bitmap					m_bmpAboutVXp;
		System.Windows.Forms.Button				m_btnDwnToDev;
		System.Drawing.Font						m_MenuFont;
		/// <summary>
		/// Record whether the toolbar and port settings window were showing before a download, so
		/// that only those are shown again afterwards.
		/// </summary>
		bool									m_TBVisible;
		bool									m_PSVisible;
		string									m_strFileName;
		string									m_ApplicationPath;
		//Standard interface containing the dll function declarations.
		Device									m_pDevice;
		/// <summary>
		/// Created in Load and disposed in Closed, so Browse works only between the two.
		/// </summary>
		System.Windows.Forms.OpenFileDialog		m_opendlg;
		System.Windows.Forms.HelpProvider		m_pDownLoadhelpprovider;
		public System.ComponentModel.Container components;

		private static String					GetStringLiteral(String f_pStrLiteralId)
		{
			return					CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}
		#endregion

		/// <summary>
		/// Listeners get the m_downloadEvents value as an int; with no subscriber,
		/// RaiseDownloadEvent drops the event.
		/// </summary>
		public delegate void					DownloadFormEventHandler(Object sender, int eventIndex);
		public event DownloadFormEventHandler	m_pEventHandler;
		/// <summary>
		/// Numbering starts at 1, so EV_SHOW_TOOLBAR is 1 and EV_RECONNECTDEVICE is 7; listeners
		/// compare the int they receive against these values.
		/// </summary>
		public enum m_downloadEvents			{ EV_SHOW_TOOLBAR = 1, EV_HIDE_TOOLBAR, EV_SHOW_PORT_SETTING_WINDOW, EV_HIDE_PORT_SETTING_WINDOW,
										  EV_BROWSE_ON, EV_BROWSE_OFF, EV_RECONNECTDEVICE };

		public System.Windows.Forms.ToolBar ToolBar
		{
			get {return m_DownLoadToolBar;}
			set	{m_DownLoadToolBar = value;}
		}

		public frmDownload()
		{
			
			//
			// Required for Windows Form Designer support
			//
			m_pEventHandler = null;
			InitializeComponent();
		}

		//base.Dispose() of the Form class is overrided here to do some cleanup before exiting
		protected override void Dispose(bool disposing )
		{
			
			
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//<p>The InitializeComponent() of the DownLoad Form is defined inside</p>
		//This function creates and lays out all the controls of the form
		public void InitializeComponent()
		{
			this.m_gbDeviceFWRevision		= new System.Windows.Forms.GroupBox();
			this.m_btnQueryDevFWRev			= new System.Windows.Forms.Button();
			this.m_tbDate					= new System.Windows.Forms.TextBox();
			this.m_lDate					= new System.Windows.Forms.Label();
			this.m_tbRevision				= new System.Windows.Forms.TextBox();
			this.m_lRevision				= new System.Windows.Forms.Label();
			this.m_tbProduct				= new System.Windows.Forms.TextBox();
			this.m_lProduct					= new System.Windows.Forms.Label();
			this.m_gbFWDownLoad				= new System.Windows.Forms.GroupBox();
			this.m_btnDwnToDev				= new System.Windows.Forms.Button();
			this.m_btnDWToRAM				= new System.Windows.Forms.Button();
			this.m_btnBrowse				= new System.Windows.Forms.Button();
			this.m_tbFilepath				= new System.Windows.Forms.TextBox();
			this.m_pDownLoadhelpprovider	= new System.Windows.Forms.HelpProvider();
			this.m_gbDeviceFWRevision.SuspendLayout();
			this.m_gbFWDownLoad.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_gbDeviceFWRevision
			// 
			this.m_gbDeviceFWRevision.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_btnQueryDevFWRev,
				this.m_tbDate,
				this.m_lDate,
				this.m_tbRevision,
				this.m_lRevision,
				this.m_tbProduct,
				this.m_lProduct});
			this.m_gbDeviceFWRevision.FlatStyle						= System.Windows.Forms.FlatStyle.System;
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_gbDeviceFWRevision, "group_query_device_firmware_revision.htm");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_gbDeviceFWRevision, System.Windows.Forms.HelpNavigator.Topic);
			this.m_gbDeviceFWRevision.Location						= new System.Drawing.Point(40, 56);
			this.m_gbDeviceFWRevision.Name							= "m_gbDeviceFWRevision";
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_gbDeviceFWRevision, true);
			this.m_gbDeviceFWRevision.Size							= new System.Drawing.Size(512, 160);
			this.m_gbDeviceFWRevision.TabIndex						= 0;
			this.m_gbDeviceFWRevision.TabStop						= false;
			this.m_gbDeviceFWRevision.Text							= "Device Firmware Revision";
			// 
			// m_btnQueryDevFWRev
			// 
			this.m_btnQueryDevFWRev.FlatStyle						= System.Windows.Forms.FlatStyle.System;
			this.m_btnQueryDevFWRev.Location						= new System.Drawing.Point(24, 96);
			this.m_btnQueryDevFWRev.Name							= "m_btnQueryDevFWRev";
			this.m_btnQueryDevFWRev.Size							= new System.Drawing.Size(184, 32);
			this.m_btnQueryDevFWRev.TabIndex						= 6;
			this.m_btnQueryDevFWRev.Text							= "Query Device Firmware Revision";
			this.m_btnQueryDevFWRev.Click							+= new System.EventHandler(this.m_btnQueryDevFWRev_Click);
			// 
			// m_tbDate
			// 
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_tbDate, "group_query_device_firmware_revision.htm#date");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_tbDate, System.Windows.Forms.HelpNavigator.Topic);
			this.m_tbDate.Location									= new System.Drawing.Point(296, 56);
			this.m_tbDate.Name										= "m_tbDate";
			this.m_tbDate.ReadOnly									= true;
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_tbDate, true);
			this.m_tbDate.TabIndex									= 5;
			this.m_tbDate.Text										= "";
			// 
			// m_lDate
			// 
			this.m_lDate.Location									= new System.Drawing.Point(296, 40);
			this.m_lDate.Name										= "m_lDate";
			this.m_lDate.Size										= new System.Drawing.Size(80, 24);
			this.m_lDate.TabIndex									= 4;
			this.m_lDate.Text										= "Date :";
			// 
			// m_tbRevision
			// 
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_tbRevision, "group_query_device_firmware_revision.htm#revision");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_tbRevision, System.Windows.Forms.HelpNavigator.Topic);
			this.m_tbRevision.Location								= new System.Drawing.Point(144, 56);
			this.m_tbRevision.Name									= "m_tbRevision";
			this.m_tbRevision.ReadOnly								= true;
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_tbRevision, true);
			this.m_tbRevision.TabIndex								= 3;
			this.m_tbRevision.Text									= "";
			// 
			// m_lRevision
			// 
			this.m_lRevision.Location								= new System.Drawing.Point(152, 40);
			this.m_lRevision.Name									= "m_lRevision";
			this.m_lRevision.Size									= new System.Drawing.Size(88, 24);
			this.m_lRevision.TabIndex								= 2;
			this.m_lRevision.Text									= "Revision :";
			// 
			// m_tbProduct
			// 
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_tbProduct, "group_query_device_firmware_revision.htm#product");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_tbProduct, System.Windows.Forms.HelpNavigator.Topic);
			this.m_pDownLoadhelpprovider.SetHelpString(this.m_tbProduct, "");
			this.m_tbProduct.Location								= new System.Drawing.Point(24, 56);
			this.m_tbProduct.Name									= "m_tbProduct";
			this.m_tbProduct.ReadOnly								= true;
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_tbProduct, true);
			this.m_tbProduct.TabIndex								= 1;
			this.m_tbProduct.Text									= "";
			// 
			// m_lProduct
			// 
			this.m_lProduct.Location								= new System.Drawing.Point(24, 40);
			this.m_lProduct.Name									= "m_lProduct";
			this.m_lProduct.Size									= new System.Drawing.Size(56, 24);
			this.m_lProduct.TabIndex								= 0;
			this.m_lProduct.Text									= "Product :";
			// 
			// m_gbFWDownLoad
			// 
			this.m_gbFWDownLoad.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_btnDwnToDev,
				this.m_btnDWToRAM,
				this.m_btnBrowse,
				this.m_tbFilepath});
			this.m_gbFWDownLoad.FlatStyle							= System.Windows.Forms.FlatStyle.System;
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_gbFWDownLoad, "group_firmware_download.htm");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_gbFWDownLoad, System.Windows.Forms.HelpNavigator.Topic);
			this.m_gbFWDownLoad.Location							= new System.Drawing.Point(40, 272);
			this.m_gbFWDownLoad.Name								= "m_gbFWDownLoad";
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_gbFWDownLoad, true);
			this.m_gbFWDownLoad.Size								= new System.Drawing.Size(512, 152);
			this.m_gbFWDownLoad.TabIndex							= 1;
			this.m_gbFWDownLoad.TabStop								= false;
			this.m_gbFWDownLoad.Text								= "Firmware Download";
			// 
			// m_btnDwnToDev
			// 
			this.m_btnDwnToDev.FlatStyle							= System.Windows.Forms.FlatStyle.System;
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_btnDwnToDev, "group_firmware_download.htm#download_to_device");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_btnDwnToDev, System.Windows.Forms.HelpNavigator.Topic);
			this.m_btnDwnToDev.Location								= new System.Drawing.Point(224, 88);
			this.m_btnDwnToDev.Name									= "m_btnDwnToDev";
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_btnDwnToDev, true);
			this.m_btnDwnToDev.Size									= new System.Drawing.Size(144, 32);
			this.m_btnDwnToDev.TabIndex								= 3;
			this.m_btnDwnToDev.Text									= "Download To Device";
			this.m_btnDwnToDev.Click								+= new System.EventHandler(this.m_btnDwnToDev_Click);
			// 
			// m_btnDWToRAM
			// 
			this.m_btnDWToRAM.FlatStyle								= System.Windows.Forms.FlatStyle.System;
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_btnDWToRAM, "group_firmware_download.htm#download_to_device_ram");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_btnDWToRAM, System.Windows.Forms.HelpNavigator.Topic);
			this.m_btnDWToRAM.Location								= new System.Drawing.Point(24, 88);
			this.m_btnDWToRAM.Name									= "m_btnDWToRAM";
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_btnDWToRAM, true);
			this.m_btnDWToRAM.Size									= new System.Drawing.Size(144, 32);
			this.m_btnDWToRAM.TabIndex								= 2;
			this.m_btnDWToRAM.Text									= "Download To Device RAM";
			this.m_btnDWToRAM.Click									+= new System.EventHandler(this.m_btnDWToRAM_Click);
			// 
			// m_btnBrowse
			// 
			this.m_btnBrowse.FlatStyle								= System.Windows.Forms.FlatStyle.System;
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_btnBrowse, "group_firmware_download.htm#File");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_btnBrowse, System.Windows.Forms.HelpNavigator.Topic);
			this.m_btnBrowse.Location								= new System.Drawing.Point(384, 48);
			this.m_btnBrowse.Name									= "m_btnBrowse";
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_btnBrowse, true);
			this.m_btnBrowse.Size									= new System.Drawing.Size(24, 23);
			this.m_btnBrowse.TabIndex								= 1;
			this.m_btnBrowse.Text									= "...";
			this.m_btnBrowse.Click									+= new System.EventHandler(this.butt_Browse_Click);
			// 
			// m_tbFilepath
			// 
			this.m_pDownLoadhelpprovider.SetHelpKeyword(this.m_tbFilepath, "group_firmware_download.htm#file");
			this.m_pDownLoadhelpprovider.SetHelpNavigator(this.m_tbFilepath, System.Windows.Forms.HelpNavigator.Topic);
			this.m_tbFilepath.Location								= new System.Drawing.Point(24, 48);
			this.m_tbFilepath.Name									= "m_tbFilepath";
			this.m_tbFilepath.ReadOnly								= true;
			this.m_pDownLoadhelpprovider.SetShowHelp(this.m_tbFilepath, true);
			this.m_tbFilepath.Size									= new System.Drawing.Size(352, 20);
			this.m_tbFilepath.TabIndex								= 0;
			this.m_tbFilepath.Text									= "C:\\Program Files\\Visual Xpres\\35122033.bin";
			// 
			// frmDownload
			// 
			this.AutoScaleBaseSize											= new System.Drawing.Size(5, 13);
			this.ClientSize													= new System.Drawing.Size(704, 446);
			this.ControlBox													= false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_gbFWDownLoad,
				this.m_gbDeviceFWRevision});
			this.MinimizeBox												= false;
			this.Name														= "frmDownload";
			this.Text														= "Download";
			this.WindowState												= System.Windows.Forms.FormWindowState.Maximized;
			this.Load														+= new System.EventHandler(this.frmDownload_Load);
			this.Closed														+= new System.EventHandler(this.frmDownload_Closed);
			this.m_gbDeviceFWRevision.ResumeLayout(false);
			this.m_gbFWDownLoad.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		//Function that is used to Report the progress of the data being sent or received to the device.
		public int ReportProgress(int f_iTransferType, int f_iEventType, int f_iNumberOfBytesSentSinceLastUpdate, int f_iTotalBytesTransmitted, int f_iTotalBytesToBeSent)
		{
			// Forwards to the device set through set_Device, so a device must be set first.
			return (m_pDevice.ReportProgress(f_iTransferType, f_iEventType, f_iNumberOfBytesSentSinceLastUpdate, f_iTotalBytesTransmitted, f_iTotalBytesToBeSent));
		}

		//Getter function of the m_pDevice member variable of the <B>VXp Application</B>.
		public Device	get_Device()
		{
			return m_pDevice;
		}

		//Setter function of the m_pDevice member variable: the main window hands in its device, null when there is none.
		public void		set_Device(Device f_pDevice)
		{
			m_pDevice = f_pDevice;
		}

		private void RaiseDownloadEvent(m_downloadEvents f_eEvent)
		{
			if (m_pEventHandler != null)
				m_pEventHandler(this, (int)f_eEvent);
		}

		private void frmDownload_Load(object sender, System.EventArgs e)
		{
			m_ApplicationPath			= AppDomain.CurrentDomain.BaseDirectory;
			m_strFileName				= "";
			// Clears the designer's default path, so nothing shows until a file is picked; with
			// m_strFileName empty, File.Exists fails and a download reports that no file was
			// chosen.
			m_tbFilepath.Text			= "";
			m_opendlg					= new System.Windows.Forms.OpenFileDialog();
			m_opendlg.Filter			= GetStringLiteral("IDS_DOWNLOAD_FILE_FILTER");
			m_opendlg.InitialDirectory	= m_ApplicationPath;
		}

		private void frmDownload_Closed(object sender, System.EventArgs e)
		{
			m_opendlg.Dispose();
		}

		//Fills Product, Revision and Date from the device's answer to REVINF.
		private void m_btnQueryDevFWRev_Click(object sender, System.EventArgs e)
		{
			// "REVINF<prod id> <base number> <revision> <date>" + ACK + '.'
			string strReply = m_pDevice != null ? frmApplicationWindow.QueryDevice("REVINF.") : "";
			// Drops the 6-character "REVINF" prefix and the last two characters (ACK and '.'). For
			// example, a 19-character reply "REVINFA B C D" plus ACK and '.' gives Substring(6,
			// 11), "A B C D", which splits into four parts. A reply of 8 characters or fewer, or
			// the empty string used when there is no device, gives no parts.
			string[] strarrayParts = strReply.Length > 8 ? strReply.Substring(6, strReply.Length - 8).Split(' ') : new string[0];
			// Fewer than four parts shows the no-device warning and leaves the fields as they
			// were. The base number in part 1 is not displayed.
			if (strarrayParts.Length < 4)
			{
				MessageBox.Show(this, GetStringLiteral("IDS_DOWNLOAD_NO_DEVICE"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			m_tbProduct.Text	= strarrayParts[0];
			m_tbRevision.Text	= strarrayParts[2];
			m_tbDate.Text		= strarrayParts[3];
		}

		private void butt_Browse_Click(object sender, System.EventArgs e)
		{
			// Cancel keeps the file picked earlier.
			if (m_opendlg.ShowDialog(this) != DialogResult.OK)
				return;
			m_strFileName		= m_opendlg.FileName;
			m_tbFilepath.Text	= m_strFileName;
		}

		private void m_btnDwnToDev_Click(object sender, System.EventArgs e)
		{
			DownloadFirmware(true);
		}

		private void m_btnDWToRAM_Click(object sender, System.EventArgs e)
		{
			DownloadFirmware(false);
		}

		//Sends the chosen file into the device's flash or RAM: an Intel HEX file (.hex) packed, any other as it is.
		//Meanwhile a progress window shows, and the toolbar, the port settings window and the explorer are off.
		//A device that restarts on its new firmware is reconnected by the main window.
		private unsafe void DownloadFirmware(bool f_bWriteToFlash)
		{
			Device pDevice = m_pDevice;
			if (pDevice == null || !File.Exists(m_strFileName))
			{
				MessageBox.Show(this, GetStringLiteral(pDevice == null ? "IDS_DOWNLOAD_NO_DEVICE" : "IDS_DOWNLOAD_NO_FILE"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Read before the transfer, so its revision, date and description can go into the
			// success message.
			CFirmWareInformationExtractor pFileInfo = new CFirmWareInformationExtractor(m_strFileName);
			frmApplicationWindow pMain = MdiParent as frmApplicationWindow;
			// Visibility is captured before the hide events below. When the form is not an MDI
			// child of the main window, both flags stay false, so nothing is restored afterwards.
			m_TBVisible = pMain != null && pMain.m_tbMain.Visible;
			m_PSVisible = pMain != null && pMain.m_frmPortSettings != null && !pMain.m_frmPortSettings.IsDisposed;
			RaiseDownloadEvent(m_downloadEvents.EV_BROWSE_OFF);
			RaiseDownloadEvent(m_downloadEvents.EV_HIDE_TOOLBAR);
			RaiseDownloadEvent(m_downloadEvents.EV_HIDE_PORT_SETTING_WINDOW);
			// A one-bar progress window, shown modelessly; DoEvents lets it paint before the
			// transfer, which runs on this thread.
			pDevice.m_pDownloadPrgBar = new FormConfigureProgressBar(1, false);
			pDevice.m_pDownloadPrgBar[0].Text = String.Format(GetStringLiteral("IDS_DOWNLOAD_PROGRESS"), Path.GetFileName(m_strFileName));
			pDevice.m_pDownloadPrgBar.StartPosition = FormStartPosition.CenterScreen;
			pDevice.m_pDownloadPrgBar.Show(this);
			Application.DoEvents();
			pDevice.SetFocus();
			string strResult = "";
			bool bReconnect = false, bOk;
			// Files ending in ".hex", in any letter case, use mode 1 (packed); all others use mode
			// 0. For example, "fw.HEX" gives 1 and "fw.bin" gives 0.
			int nCompressionMode = m_strFileName.EndsWith(".hex", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
			try
			{
				// Only the ImageDevice overload takes a pointer to bReconnect, so only that path
				// can request a reconnect; taking &bReconnect is why the method is unsafe.
				ImageDevice pImageDevice = pDevice as ImageDevice;
				bOk = pImageDevice != null ? pImageDevice.FlashFirmWareFile(ref strResult, m_strFileName, nCompressionMode, &bReconnect, true, f_bWriteToFlash)
					: pDevice.FlashFirmWareFile(ref strResult, m_strFileName, nCompressionMode, true, f_bWriteToFlash);
				// The reply's trailing ACK ('\x06') is trimmed on success; on failure NAK ('\x15')
				// is trimmed as well.
				if (bOk)
					MessageBox.Show(this, String.Format(GetStringLiteral("IDS_DOWNLOAD_DONE"), strResult.TrimEnd('\x06'), pFileInfo.GetRevision(), pFileInfo.GetDate(), pFileInfo.GetDescription()), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
					MessageBox.Show(this, String.Format(GetStringLiteral("IDS_DOWNLOAD_FAILED"), strResult.TrimEnd('\x06', '\x15')), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs even when the transfer throws. The progress window is closed and cleared
				// first, then the device is reconnected before the toolbar and port settings
				// window come back, and browsing is always switched on last.
				pDevice.m_pDownloadPrgBar.Close();
				pDevice.m_pDownloadPrgBar = null;
				if (bReconnect)
					RaiseDownloadEvent(m_downloadEvents.EV_RECONNECTDEVICE);
				if (m_TBVisible)
					RaiseDownloadEvent(m_downloadEvents.EV_SHOW_TOOLBAR);
				if (m_PSVisible)
					RaiseDownloadEvent(m_downloadEvents.EV_SHOW_PORT_SETTING_WINDOW);
				RaiseDownloadEvent(m_downloadEvents.EV_BROWSE_ON);
			}
		}
	}
}
