/*
 * A small fixed-size window where the user types device commands into an editable combo box and
 * sends them as menu commands, unchanged, or as raw bytes, or turns them into an Aztec bar code
 * shown in a new window. Each handler that takes typed text first runs it through StoreCmd, which
 * keeps a newest-first history in the combo's drop-down with case-insensitive duplicates removed.
 * Commands then go to the native device handler obtained from Module. On load the form takes
 * toolbar buttons and a submenu from its parent by fixed positions. A context menu gives undo,
 * cut, copy, paste, delete and select-all, with undo driven by two text fields that every text
 * change updates.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Reflection;
using System.Security.Permissions;

namespace ZalriNia
{
	public partial class CommandCenter : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label m_lbCmdCent;
        private System.Windows.Forms.HelpProvider m_pCCHelpProvider;
        private event CommandEventHandler m_pEventHandler = null;
        public System.Windows.Forms.ComboBox m_cmbComm;
        public System.Windows.Forms.Form m_ParentForm;
        public System.Windows.Forms.Menu.MenuItemCollection m_mnuItemsCollection;
        public System.Windows.Forms.DataObject m_DataObj;
        public bool m_UndoRedoFlag;
        /// <summary>
        /// Holds only the bar-code window created most recently; each build replaces this reference
        /// with a new window and does not close the earlier ones.
        /// </summary>
        public BarCodeWindow m_BarWin;
        private System.Windows.Forms.Button m_btnSendMenuCmd;
        private System.Windows.Forms.Button m_btnSendNonMenuCmd;
        private System.Windows.Forms.Button m_btnSendRawCmd;
        private System.Windows.Forms.Button m_btnDispalyAllSetting;
        private System.Windows.Forms.Button m_btnDisplaySettingRanges;
        private System.Windows.Forms.Button m_btnDisplayFirmwareRevision;
        private System.Windows.Forms.Button m_btnBuildCommandBarCode;
        private System.ComponentModel.Container m_Components;
        private System.Windows.Forms.Control.ControlCollection m_CtrlCollection;
        private System.Windows.Forms.ToolBar m_ToolBar;
        private System.Windows.Forms.ToolBar.ToolBarButtonCollection m_TBCollection;
        private System.Windows.Forms.ToolBarButton m_btnTBZoomIn;
        private System.Windows.Forms.ToolBarButton m_btnTBZoomOut;
        private System.Windows.Forms.ToolBarButton m_btnTBZoomSEP;
        private System.Windows.Forms.ToolBarButton m_btnTBSave;
        private System.Windows.Forms.ToolBarButton m_btnTBPrint;
        private unsafe CDeviceHandler* m_DeviceHandler;
        private System.Windows.Forms.ContextMenu m_mnuPopUp;
        private System.Windows.Forms.MenuItem m_mnuUndo;
        private System.Windows.Forms.MenuItem m_mnuSep1;
        private System.Windows.Forms.MenuItem m_mnuCut;
        private System.Windows.Forms.MenuItem m_mnuCopy;
        private System.Windows.Forms.MenuItem m_mnuPaste;
        private System.Windows.Forms.MenuItem m_mnuDelete;
        private System.Windows.Forms.MenuItem m_mnuSep2;
        private System.Windows.Forms.MenuItem m_mnuSelectAll;
        private System.Windows.Forms.MenuItem m_mnuDeviceSubItems;
        private System.Windows.Forms.MenuItem m_mnuImageShiping;
        private System.Windows.Forms.Label m_lbCmdCenter;
        private ChildForm m_frmChild;
        /// <summary>
        /// The bitmap of the last bar code that was built successfully; a failed build leaves it
        /// unchanged.
        /// </summary>
        private System.Drawing.Bitmap m_bmImage;
        /// <summary>
        /// Text taken from the box at the start of each send or build handler and written back into
        /// the box at the end, after StoreCmd has reordered the item list.
        /// </summary>
        private string m_strCmd;
        /// <summary>
        /// Set by the first text change and never cleared, so Undo stays enabled from then on.
        /// </summary>
        private bool m_bCommTextFlag;
        /// <summary>
        /// The box text after its latest change; m_strUndoText holds the text from before that
        /// change.
        /// </summary>
        private string m_strLastText = "";
        private string m_strUndoText = "";
        /// <summary>
        /// Static, so the count is shared by every CommandCenter instance and numbers bar codes
        /// across the whole process.
        /// </summary>
        private static int m_BarCodeNumber;

        public CommandCenter()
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
				if(m_Components != null)
					m_Components.Dispose();
			}
			base.Dispose( disposing );
		}
        /// <summary>
        /// Builds the controls in code and wires their events. Every control that shows help is
        /// tied to a topic in the help file through m_pCCHelpProvider. The menu items' Index values
        /// 0–7 follow the order passed to AddRange.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cmbComm = new System.Windows.Forms.ComboBox();
            this.m_mnuPopUp = new System.Windows.Forms.ContextMenu();
            this.m_mnuUndo = new System.Windows.Forms.MenuItem();
            this.m_mnuSep1 = new System.Windows.Forms.MenuItem();
            this.m_mnuCut = new System.Windows.Forms.MenuItem();
            this.m_mnuCopy = new System.Windows.Forms.MenuItem();
            this.m_mnuPaste = new System.Windows.Forms.MenuItem();
            this.m_mnuDelete = new System.Windows.Forms.MenuItem();
            this.m_mnuSep2 = new System.Windows.Forms.MenuItem();
            this.m_mnuSelectAll = new System.Windows.Forms.MenuItem();
            this.m_btnSendMenuCmd = new System.Windows.Forms.Button();
            this.m_btnSendNonMenuCmd = new System.Windows.Forms.Button();
            this.m_btnSendRawCmd = new System.Windows.Forms.Button();
            this.m_btnDispalyAllSetting = new System.Windows.Forms.Button();
            this.m_btnDisplaySettingRanges = new System.Windows.Forms.Button();
            this.m_btnDisplayFirmwareRevision = new System.Windows.Forms.Button();
            this.m_btnBuildCommandBarCode = new System.Windows.Forms.Button();
            this.m_pCCHelpProvider = new System.Windows.Forms.HelpProvider();
            this.m_lbCmdCent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_cmbComm
            // 
            this.m_cmbComm.ContextMenu = this.m_mnuPopUp;
            this.m_pCCHelpProvider.SetHelpKeyword(this.m_cmbComm, "serial_command_window.htm");
            this.m_pCCHelpProvider.SetHelpNavigator(this.m_cmbComm, System.Windows.Forms.HelpNavigator.Topic);
            this.m_cmbComm.Location = new System.Drawing.Point(8, 24);
            this.m_cmbComm.Name = "m_cmbComm";
            this.m_pCCHelpProvider.SetShowHelp(this.m_cmbComm, true);
            this.m_cmbComm.Size = new System.Drawing.Size(168, 21);
            this.m_cmbComm.TabIndex = 0;
            this.m_cmbComm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_cmbComm_KeyPress);
            this.m_cmbComm.TextChanged += new System.EventHandler(this.m_cmbComm_TextChanged);
            // 
            // m_mnuPopUp
            // 
            this.m_mnuPopUp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_mnuUndo,
            this.m_mnuSep1,
            this.m_mnuCut,
            this.m_mnuCopy,
            this.m_mnuPaste,
            this.m_mnuDelete,
            this.m_mnuSep2,
            this.m_mnuSelectAll});
            this.m_mnuPopUp.Popup += new System.EventHandler(this.m_mnuPopUp_Popup);
            // 
            // m_mnuUndo
            // 
            this.m_mnuUndo.Index = 0;
            this.m_mnuUndo.Text = "&Undo";
            this.m_mnuUndo.Click += new System.EventHandler(this.m_mnuUndo_Click);
            // 
            // m_mnuSep1
            // 
            this.m_mnuSep1.Index = 1;
            this.m_mnuSep1.Text = "-";
            // 
            // m_mnuCut
            // 
            this.m_mnuCut.Index = 2;
            this.m_mnuCut.Text = "&Cut";
            this.m_mnuCut.Click += new System.EventHandler(this.m_mnuCut_Click);
            // 
            // m_mnuCopy
            // 
            this.m_mnuCopy.Index = 3;
            this.m_mnuCopy.Text = "&Copy";
            this.m_mnuCopy.Click += new System.EventHandler(this.m_mnuCopy_Click);
            // 
            // m_mnuPaste
            // 
            this.m_mnuPaste.Index = 4;
            this.m_mnuPaste.Text = "&Paste";
            this.m_mnuPaste.Click += new System.EventHandler(this.m_mnuPaste_Click);
            // 
            // m_mnuDelete
            // 
            this.m_mnuDelete.Index = 5;
            this.m_mnuDelete.Text = "&Delete";
            this.m_mnuDelete.Click += new System.EventHandler(this.m_mnuDelete_Click);
            // 
            // m_mnuSep2
            // 
            this.m_mnuSep2.Index = 6;
            this.m_mnuSep2.Text = "-";
            // 
            // m_mnuSelectAll
            // 
            this.m_mnuSelectAll.Index = 7;
            this.m_mnuSelectAll.Text = "Select &All";
            this.m_mnuSelectAll.Click += new System.EventHandler(this.m_mnuSelectAll_Click);
            // 
            // m_btnSendMenuCmd
            // 
            this.m_btnSendMenuCmd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_pCCHelpProvider.SetHelpKeyword(this.m_btnSendMenuCmd, "serial_command_window.htm#send_command");
            this.m_pCCHelpProvider.SetHelpNavigator(this.m_btnSendMenuCmd, System.Windows.Forms.HelpNavigator.Topic);
            this.m_btnSendMenuCmd.Location = new System.Drawing.Point(8, 56);
            this.m_btnSendMenuCmd.Name = "m_btnSendMenuCmd";
            this.m_pCCHelpProvider.SetShowHelp(this.m_btnSendMenuCmd, true);
            this.m_btnSendMenuCmd.Size = new System.Drawing.Size(168, 23);
            this.m_btnSendMenuCmd.TabIndex = 1;
            this.m_btnSendMenuCmd.Text = "Send  Command";
            this.m_btnSendMenuCmd.Click += new System.EventHandler(this.m_btnSendMenuCmd_Click);
            // 
            // m_btnSendNonMenuCmd
            // 
            this.m_btnSendNonMenuCmd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_pCCHelpProvider.SetHelpKeyword(this.m_btnSendNonMenuCmd, "serial_command_window.htm#send_non_menu_command");
            this.m_pCCHelpProvider.SetHelpNavigator(this.m_btnSendNonMenuCmd, System.Windows.Forms.HelpNavigator.Topic);
            this.m_btnSendNonMenuCmd.Location = new System.Drawing.Point(8, 88);
            this.m_btnSendNonMenuCmd.Name = "m_btnSendNonMenuCmd";
            this.m_pCCHelpProvider.SetShowHelp(this.m_btnSendNonMenuCmd, true);
            this.m_btnSendNonMenuCmd.Size = new System.Drawing.Size(168, 23);
            this.m_btnSendNonMenuCmd.TabIndex = 2;
            this.m_btnSendNonMenuCmd.Text = "Send Non Menu Command";
            this.m_btnSendNonMenuCmd.Click += new System.EventHandler(this.m_btnSendNonMenuCmd_Click);
            // 
            // m_btnSendRawCmd
            // 
            this.m_btnSendRawCmd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_pCCHelpProvider.SetHelpKeyword(this.m_btnSendRawCmd, "serial_command_window.htm#send_raw_command");
            this.m_pCCHelpProvider.SetHelpNavigator(this.m_btnSendRawCmd, System.Windows.Forms.HelpNavigator.Topic);
            this.m_btnSendRawCmd.Location = new System.Drawing.Point(8, 120);
            this.m_btnSendRawCmd.Name = "m_btnSendRawCmd";
            this.m_pCCHelpProvider.SetShowHelp(this.m_btnSendRawCmd, true);
            this.m_btnSendRawCmd.Size = new System.Drawing.Size(168, 23);
            this.m_btnSendRawCmd.TabIndex = 3;
            this.m_btnSendRawCmd.Text = "Send Raw Command";
            this.m_btnSendRawCmd.Click += new System.EventHandler(this.m_btnSendRawCmd_Click);
            // 
            // m_btnDispalyAllSetting
            // 
            this.m_btnDispalyAllSetting.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_pCCHelpProvider.SetHelpKeyword(this.m_btnDispalyAllSetting, "serial_command_window.htm#display_all_settings");
            this.m_pCCHelpProvider.SetHelpNavigator(this.m_btnDispalyAllSetting, System.Windows.Forms.HelpNavigator.Topic);
            this.m_btnDispalyAllSetting.Location = new System.Drawing.Point(8, 152);
            this.m_btnDispalyAllSetting.Name = "m_btnDispalyAllSetting";
            this.m_pCCHelpProvider.SetShowHelp(this.m_btnDispalyAllSetting, true);
            this.m_btnDispalyAllSetting.Size = new System.Drawing.Size(168, 23);
            this.m_btnDispalyAllSetting.TabIndex = 4;
            this.m_btnDispalyAllSetting.Text = "Display All Settings";
            this.m_btnDispalyAllSetting.Click += new System.EventHandler(this.DisplayAllSetting_Click);
            // 
            // m_btnDisplaySettingRanges
            // 
            this.m_btnDisplaySettingRanges.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_pCCHelpProvider.SetHelpKeyword(this.m_btnDisplaySettingRanges, "serial_command_window.htm#display_setting_ranges");
            this.m_pCCHelpProvider.SetHelpNavigator(this.m_btnDisplaySettingRanges, System.Windows.Forms.HelpNavigator.Topic);
            this.m_btnDisplaySettingRanges.Location = new System.Drawing.Point(8, 184);
            this.m_btnDisplaySettingRanges.Name = "m_btnDisplaySettingRanges";
            this.m_pCCHelpProvider.SetShowHelp(this.m_btnDisplaySettingRanges, true);
            this.m_btnDisplaySettingRanges.Size = new System.Drawing.Size(168, 23);
            this.m_btnDisplaySettingRanges.TabIndex = 5;
            this.m_btnDisplaySettingRanges.Text = "Display Setting Ranges";
            this.m_btnDisplaySettingRanges.Click += new System.EventHandler(this.DisplaySettingRanges_Click);
            // 
            // m_btnDisplayFirmwareRevision
            // 
            this.m_btnDisplayFirmwareRevision.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_pCCHelpProvider.SetHelpKeyword(this.m_btnDisplayFirmwareRevision, "serial_command_window.htm#display_firmware_revision");
            this.m_pCCHelpProvider.SetHelpNavigator(this.m_btnDisplayFirmwareRevision, System.Windows.Forms.HelpNavigator.Topic);
            this.m_btnDisplayFirmwareRevision.Location = new System.Drawing.Point(8, 216);
            this.m_btnDisplayFirmwareRevision.Name = "m_btnDisplayFirmwareRevision";
            this.m_pCCHelpProvider.SetShowHelp(this.m_btnDisplayFirmwareRevision, true);
            this.m_btnDisplayFirmwareRevision.Size = new System.Drawing.Size(168, 23);
            this.m_btnDisplayFirmwareRevision.TabIndex = 6;
            this.m_btnDisplayFirmwareRevision.Text = "Display Firmware Revision";
            this.m_btnDisplayFirmwareRevision.Click += new System.EventHandler(this.DisplayFirmwareRevision_Click);
            // 
            // m_btnBuildCommandBarCode
            // 
            this.m_btnBuildCommandBarCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_pCCHelpProvider.SetHelpKeyword(this.m_btnBuildCommandBarCode, "serial_command_window.htm#build_command_bar_code");
            this.m_pCCHelpProvider.SetHelpNavigator(this.m_btnBuildCommandBarCode, System.Windows.Forms.HelpNavigator.Topic);
            this.m_btnBuildCommandBarCode.Location = new System.Drawing.Point(8, 248);
            this.m_btnBuildCommandBarCode.Name = "m_btnBuildCommandBarCode";
            this.m_pCCHelpProvider.SetShowHelp(this.m_btnBuildCommandBarCode, true);
            this.m_btnBuildCommandBarCode.Size = new System.Drawing.Size(168, 23);
            this.m_btnBuildCommandBarCode.TabIndex = 7;
            this.m_btnBuildCommandBarCode.Text = "Build Command Bar Code";
            this.m_btnBuildCommandBarCode.Click += new System.EventHandler(this.m_btnBuildCommandBarCode_Click);
            // 
            // m_lbCmdCent
            // 
            this.m_lbCmdCent.Location = new System.Drawing.Point(8, 8);
            this.m_lbCmdCent.Name = "m_lbCmdCent";
            this.m_lbCmdCent.Size = new System.Drawing.Size(136, 16);
            this.m_lbCmdCent.TabIndex = 8;
            this.m_lbCmdCent.Text = "Enter Command:";
            this.m_lbCmdCent.Click += new System.EventHandler(this.m_lbCmdCent_Click);
            // 
            // CommandCenter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(186, 280);
            this.Controls.Add(this.m_lbCmdCent);
            this.Controls.Add(this.m_btnBuildCommandBarCode);
            this.Controls.Add(this.m_btnDisplayFirmwareRevision);
            this.Controls.Add(this.m_btnDisplaySettingRanges);
            this.Controls.Add(this.m_btnDispalyAllSetting);
            this.Controls.Add(this.m_btnSendRawCmd);
            this.Controls.Add(this.m_btnSendNonMenuCmd);
            this.Controls.Add(this.m_btnSendMenuCmd);
            this.Controls.Add(this.m_cmbComm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.m_pCCHelpProvider.SetHelpKeyword(this, "serial_command_window.htm");
            this.m_pCCHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Location = new System.Drawing.Point(300, 1500);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommandCenter";
            this.m_pCCHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Command Center";
            this.Load += new System.EventHandler(this.CommandCenter_Load);
            this.Closed += new System.EventHandler(this.CommandCenter_Closed);
            this.Activated += new System.EventHandler(this.CommandCenter_Activated);
            this.Deactivate += new System.EventHandler(this.CommandCenter_Deactivate);
            this.ResumeLayout(false);

        }

        private void CommandCenter_Activated(object f_pSender, System.EventArgs f_pE)
        {
        }
        /// <summary>
        /// The main window sets m_ParentForm and m_mnuItemsCollection before it shows this form.
        /// </summary>
        private void CommandCenter_Load(object f_pSender, System.EventArgs f_pE)
        {
            // Relies on the parent's menu order: entry 3 is taken as this submenu, and a
            // collection with fewer entries throws here.
            m_mnuDeviceSubItems = m_mnuItemsCollection[3];
            m_CtrlCollection = m_ParentForm.Controls;
            // Looks for a control whose type is exactly ToolBar, so a subclass would not match;
            // with several matches the last one wins, and with none m_ToolBar stays null and the
            // next step throws.
            for(int i = 0; i < m_CtrlCollection.Count; i++)
            {
                if(m_CtrlCollection[i].GetType().Equals(typeof(System.Windows.Forms.ToolBar)))
                    m_ToolBar = (System.Windows.Forms.ToolBar)m_CtrlCollection[i];
            }
            m_TBCollection = m_ToolBar.Buttons;
            // Fixed positions in the parent toolbar: indexes 0 and 3 are skipped, and the parent's
            // button layout must match these positions.
            m_btnTBSave = m_TBCollection[1];
            m_btnTBPrint = m_TBCollection[2];
            m_btnTBZoomIn = m_TBCollection[4];
            m_btnTBZoomOut = m_TBCollection[5];
            m_btnTBZoomSEP = m_TBCollection[6];
        }
        private void CommandCenter_Closed(object f_pSender, System.EventArgs f_pE)
        {
            // View > Communication Window is checked only while this window is open.
            m_mnuItemsCollection[2].MenuItems[2].Checked = false;
        }
        /// <summary>
        /// Sends the typed text as a menu command, which ends with '.', ';' or '!': a '.' is added
        /// when it has none. The device's reply shows in the scan data window.
        /// </summary>
        private void m_btnSendMenuCmd_Click(object f_pSender, System.EventArgs f_pE)
        {
            m_strCmd = m_cmbComm.Text;
            // A blank box sends nothing. Examples: "REVINF" is sent as "REVINF."; "ABC;" is sent
            // unchanged; "ABC. " already ends in '.' once trimmed, so it is sent with its trailing
            // space.
            if(this.StoreCmd())
                this.ExecuteCommand(m_strCmd.TrimEnd().EndsWith(".") || m_strCmd.TrimEnd().EndsWith(";") || m_strCmd.TrimEnd().EndsWith("!") ? m_strCmd : m_strCmd + ".");
            m_cmbComm.Text = m_strCmd;
        }
        /// <summary>
        /// Sends the typed text as it is, for commands outside the menu.
        /// </summary>
        private void m_btnSendNonMenuCmd_Click(object f_pSender, System.EventArgs f_pE)
        {
            m_strCmd = m_cmbComm.Text;
            if(this.StoreCmd())
                this.ExecuteCommand(m_strCmd);
            m_cmbComm.Text = m_strCmd;
        }
        /// <summary>
        /// Sends the typed text byte for byte as raw data; control characters are typed as the
        /// scan data window shows them expanded (e.g. "<CR>").
        /// </summary>
        private unsafe void m_btnSendRawCmd_Click(object f_pSender, System.EventArgs f_pE)
        {
            m_strCmd = m_cmbComm.Text;
            if(this.StoreCmd())
            {
                // Code page 28591 is ISO-8859-1, which maps each character from 0 to 255 to
                // exactly one byte of the same value. Characters above 255 are replaced by '?'.
                byte[] pData = System.Text.Encoding.GetEncoding(28591).GetBytes(ScanDataForm.CollapseControlChars(m_strCmd));
                fixed(byte* pBytes = pData)
                {
                    // The pointer is valid only inside the fixed block, so the native call must
                    // finish using it before the block ends; pData.Length is the byte count after
                    // collapsing.
                    Module.DeviceHandlerSendData(Module.GetDeviceHandler(), (sbyte*)pBytes, pData.Length, null, false, false, false);
                }
            }
            m_cmbComm.Text = m_strCmd;
        }
        private void DisplayAllSetting_Click(object f_pSender, System.EventArgs f_pE)
        {
            // The current value of every setting.
            this.ExecuteCommand("?.");
        }
        private void DisplaySettingRanges_Click(object f_pSender, System.EventArgs f_pE)
        {
            // The range of every setting.
            this.ExecuteCommand("*.");
        }
        private void DisplayFirmwareRevision_Click(object f_pSender, System.EventArgs f_pE)
        {
            this.ExecuteCommand("REVINF.");
        }
        /// <summary>
        /// Encodes f_pStrCmd as an Aztec bar code and shows it in a new bar-code window; the
        /// windows are numbered by m_BarCodeNumber. Blank text builds nothing.
        /// </summary>
        private void BuildBarCode(string f_pStrCmd)
        {
            // Whitespace-only text returns before any file work and does not advance the counter.
            if(f_pStrCmd.Trim().Length == 0)
                return;
            // The process id keeps two running instances from writing the same temporary file;
            // within one process every build reuses the same path.
            string pStrFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CommandBarCode" + System.Diagnostics.Process.GetCurrentProcess().Id + ".bmp");
            Bitmap pImage = CloningBarCodeDlg.EncodeAztecBitmap(f_pStrCmd, 3, pStrFile);
            // On failure only an error message is shown: m_bmImage, the counter and the windows
            // are left as they were.
            if(pImage == null)
            {
                MessageBox.Show(this, GetStringLiteral("IDS_BARCODE_NOT_BUILT"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_bmImage = pImage;
            // The temporary file is removed once the bitmap has been returned; File.Delete does
            // not throw when the file is already gone.
            System.IO.File.Delete(pStrFile);
            this.GetBarCodeWindow();
            m_BarWin.m_Img = m_bmImage;
            // The zoom starts at the image's own pixel size.
            m_BarWin.m_nZoomWd = m_bmImage.Width;
            m_BarWin.m_nZoomHt = m_bmImage.Height;
            // Incremented before the title is built, so the first window is titled "Bar Code 1 - "
            // followed by the command.
            m_BarCodeNumber++;
            m_BarWin.Text = "Bar Code " + m_BarCodeNumber + " - " + f_pStrCmd;
            m_BarWin.Show();
        }
        private void m_btnBuildCommandBarCode_Click(object f_pSender, System.EventArgs f_pE)
        {
            m_strCmd = m_cmbComm.Text.ToString();       
            // The bar code is built before StoreCmd runs, and StoreCmd's result is ignored here;
            // blank text neither builds nor stores anything.
            this.BuildBarCode(m_strCmd);
            this.StoreCmd();
            m_cmbComm.Text = m_strCmd;
        }
        private void m_mnuUndo_Click(object sender, System.EventArgs e)
        {
            // Undo and redo alternate: the text goes back to what it was before its last change.
            m_cmbComm.Text = m_strUndoText;
            // Puts the caret at the end of the restored text.
            m_cmbComm.SelectionStart = m_cmbComm.Text.Length;
        }
        private void m_mnuCut_Click(object sender, System.EventArgs e)
        {
            // Cut is a copy followed by clearing the selection; with nothing selected it copies
            // and removes an empty string.
            this.m_mnuCopy_Click(sender, e);
            m_cmbComm.SelectedText = "";
        }
        private void m_mnuDelete_Click(object sender, System.EventArgs e)
        {
            m_cmbComm.SelectedText = "";
        }
        private void m_mnuCopy_Click(object sender, System.EventArgs e)
        {
            m_DataObj = new DataObject();
            m_DataObj.SetData(DataFormats.Text, m_cmbComm.SelectedText);
            // Passing true keeps the text on the clipboard after this application exits.
            Clipboard.SetDataObject(m_DataObj, true);         
           
        }
        private void m_mnuPaste_Click(object sender, System.EventArgs e)
        {  
            IDataObject data = Clipboard.GetDataObject();
            // Only text data is pasted. It replaces the current selection, or is inserted at the
            // caret when nothing is selected.
            if(data != null && data.GetDataPresent(DataFormats.Text))
            {
                object val = data.GetData(DataFormats.Text);
                if(val != null)
                {
                    m_cmbComm.SelectedText = val.ToString();
                }
            }
        }
        private void m_mnuSelectAll_Click(object sender, System.EventArgs e)
        {
            m_cmbComm.SelectAll();
        }
        private void m_mnuPopUp_Popup(object sender, System.EventArgs e)
        {
             // Runs each time the menu opens, so every item's state matches the clipboard and the
             // box at that moment.
             IDataObject pData = Clipboard.GetDataObject();
             if(pData != null && pData.GetDataPresent(DataFormats.Text))
                 m_mnuPaste.Enabled = true;
             else
                 m_mnuPaste.Enabled = false;

             if(m_cmbComm.SelectedText.Length == 0)
             {
                 m_mnuCut.Enabled = false;
                 m_mnuCopy.Enabled = false;
                 m_mnuDelete.Enabled = false;
             }
             else
             {
                 m_mnuCut.Enabled = true;
                 m_mnuCopy.Enabled = true;
                 m_mnuDelete.Enabled = true;
             }
             if(m_cmbComm.Text.Length == 0)
             {
                 m_mnuSelectAll.Enabled = false;
             }
             else
             {
                 m_mnuSelectAll.Enabled = true;
             }
             if(m_bCommTextFlag == false)
             {
                    m_mnuUndo.Enabled = false;
             }
             else
             {
                    m_mnuUndo.Enabled = true;
             }

        }
        /// <summary>
        /// Example: typing "A" and then "AB" leaves Last="AB" and Undo="A". Undo sets the text to
        /// "A", which fires this handler again and gives Undo="AB" and Last="A".
        /// </summary>
        private void m_cmbComm_TextChanged(object sender, System.EventArgs e)
        {
            m_bCommTextFlag = true;
            m_strUndoText = m_strLastText;
            m_strLastText = m_cmbComm.Text;
        }
        private void GetBarCodeWindow()
        {
            m_BarWin = new BarCodeWindow();
            // The new window gets the same MDI parent as this form; if this form has no MDI
            // parent, the value is null and the bar-code window opens as a top-level window.
            m_BarWin.MdiParent =  MdiParent;
        }
        public bool StoreCmd()
        {
            bool blStoreCmd = false;
            // Whitespace-only text stores nothing and returns false; true means the text was
            // non-blank and is now the first entry of the history.
            if(m_cmbComm.Text.Trim().ToString().Length > 0)
            {
                blStoreCmd = true;
                if(m_cmbComm.Items.Count == 0)
                    m_cmbComm.Items.Insert(0,m_cmbComm.Text);
                else
                for(int nCmdCount=0; nCmdCount<m_cmbComm.Items.Count; nCmdCount++)
                {
                    // The comparison ignores case through ToUpper. Example: items ["B","A"] with
                    // text "a". At index 0, "B" does not match. At index 1, "A" matches, so "a" is
                    // inserted to give ["a","B","A"] and RemoveAt(2) leaves ["a","B"]. The newly
                    // typed casing replaces the old entry.
                    if(String.Compare(m_cmbComm.Items[nCmdCount].ToString().ToUpper(),m_cmbComm.Text.ToUpper()) == 0)
                    {
                        m_cmbComm.Items.Insert(0,m_cmbComm.Text);
                        m_cmbComm.Items.RemoveAt(nCmdCount+1);
                        break;
                    }
                    // The last item has been checked without a match, so the text is added at the
                    // top as a new entry.
                    if(nCmdCount == m_cmbComm.Items.Count-1 )
                    {
                        m_cmbComm.Items.Insert(0,m_cmbComm.Text);
                        break;
                    }
                }
            }
            return blStoreCmd;
        }
        public unsafe void ExecuteCommand( string f_pStrCommandText )
        {
            try
            {
                // An empty string sends nothing; text made only of whitespace is still sent.
                if(f_pStrCommandText.Length > 0)
                {
                    CDeviceHandler * pDeviceHandler = Module.GetDeviceHandler();

                    // Copies the text into a null-terminated buffer in the system ANSI code page.
                    // The raw send uses Latin-1 instead, so the two paths can encode characters
                    // above 127 differently.
                    IntPtr pIntLiteral = Marshal.StringToHGlobalAnsi(f_pStrCommandText);
                    sbyte * pSbLiteral = (sbyte *)pIntLiteral.ToPointer();
                    Module.DeviceHandlerSendCommand(pDeviceHandler, pSbLiteral);    
                    // Points to the same address as pIntLiteral.
                    IntPtr lPtr = new IntPtr(pSbLiteral);
                    // The buffer is freed straight after DeviceHandlerSendCommand returns, so the native side
                    // must not keep the pointer.
                    Marshal.FreeHGlobal(lPtr); 
                }	
            }
            catch(Exception)
            {
            }
        }
        public void EnableOrDisable( [MarshalAs(UnmanagedType.U1)] bool f_enable)
        {
        }
        private void CommandCenter_Deactivate(object sender, System.EventArgs e)
        {
        }

        private void m_lbCmdCent_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Looks up display text by its resource id through CApplicationSettings.
        /// </summary>
        private string GetStringLiteral(string f_pStrLiteralId)
        {
            return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
        }
        private void m_cmbComm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter in the box acts like Send Command, so it always sends a menu command and adds
            // a '.' when needed; the key press is not marked handled.
            if(e.KeyChar == '\r')
            {
                this.m_btnSendMenuCmd_Click(sender, e);
            }
        }
        private delegate void CommandEventHandler(object sender, int eventIndex); 
	}
}
