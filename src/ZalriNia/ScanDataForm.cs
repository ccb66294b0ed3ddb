using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using XtendedMenu;
using Microsoft.Win32;

namespace ZalriNia
{
	/// <summary>
	/// Summary description for ScanDataForm.
	/// </summary>
	public partial class ScanDataForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button  m_btnScanDataFonts;
		private System.Windows.Forms.Button  m_btnScanDataClear;
		private System.Windows.Forms.FontDialog  m_dlgFontScanData;
		private System.Windows.Forms.SaveFileDialog  m_dlgSaveScanData;
		private System.Windows.Forms.Menu.MenuItemCollection  m_micItems;       // Thanks to Popup event we do not need any
		private System.ComponentModel.Container m_Components;							//|_ variables to maintain the states of
		private System.Windows.Forms.Control.ControlCollection  m_CtrlCollection; 	//|	 toolbar & menubar buttons
		private System.Windows.Forms.ToolBar                m_ToolBar;
		private System.Windows.Forms.ToolBar.ToolBarButtonCollection    m_TBCollection;
		private System.Windows.Forms.ContextMenu	m_mnuPopUp; 
		private System.Windows.Forms.MenuItem		m_mnuUndo; 
		private System.Windows.Forms.MenuItem		m_mnuSep1; 
		private System.Windows.Forms.MenuItem		m_mnuCut; 
		private System.Windows.Forms.MenuItem		m_mnuCopy; 
		private System.Windows.Forms.MenuItem		m_mnuPaste; 
		private System.Windows.Forms.MenuItem		m_mnuSep2; 
		private System.Windows.Forms.MenuItem		m_mnuDelete; 
		private System.Windows.Forms.MenuItem		m_mnuSelectAll; 
		private System.Windows.Forms.MenuItem       m_mnuSave;
		private System.Windows.Forms.MenuItem       m_mnuSaveAs;
		private System.Windows.Forms.MenuItem       m_mnuPrintSetup;
		private System.Windows.Forms.MenuItem       m_mnuprintPriview;
		private System.Windows.Forms.MenuItem       m_mnuPrint;
		private System.Windows.Forms.MenuItem       m_mnuFileSubItems;
		public System.Windows.Forms.CheckBox        m_chkScanDataCheckBox;
		private System.Windows.Forms.MenuItem       m_mnuMainWndCut;
		private System.Windows.Forms.MenuItem       m_mnuMainWndCopy;
		private System.Windows.Forms.MenuItem       m_mnuMainWndPaste;
		private System.Windows.Forms.MenuItem       m_mnuEditSubItems;
		private System.Windows.Forms.ToolBarButton  m_btnTBZoomIn;
		private System.Windows.Forms.ToolBarButton  m_btnTBZoomOut;
		private System.Windows.Forms.ToolBarButton  m_btnTBZoomSEP;
		private System.Windows.Forms.ToolBarButton  m_btnTBSave;
		private System.Windows.Forms.ToolBarButton  m_btnTBPrint;
		private System.Windows.Forms.DataObject     m_DataObj;	
		private System.Windows.Forms.MenuItem       m_mnuSubitems;
        private System.Windows.Forms.Menu.MenuItemCollection  m_mnuSubitemsList;
		private System.Windows.Forms.MenuItem       m_mnuViewitems;
		private System.Windows.Forms.Menu.MenuItemCollection    m_mnuViewitemsList;
		private System.Windows.Forms.MenuItem       m_mnuWindowItems;
		private System.Windows.Forms.Menu.MenuItemCollection    m_mnuWindowItemsList;
		private System.Windows.Forms.MenuItem       m_mnuDeviceSubItems;
		private System.Windows.Forms.MenuItem       m_mnuImageToSerialPort;
		private System.Windows.Forms.MenuItem       m_mnuImageShiping;
        public bool				m_bIsScanDataWindow;
		public  RichTextBox		m_rtbScanData;
		public  Font			m_fntChildFont;
		public 	bool			m_bScanDataTextFlag;
		public	bool			m_bSaveDataFlag;
		public	bool			m_bScanDataFlag;
		public	MenuItem		m_mnuTemp;
		public	String			m_strFileName;
		public	String			m_strFilePath;
		public  int             m_nWidth;
		public  int             m_nHeight;
		public	XtendedMenuItem	m_NewWndMenuItem;
		public	string			m_FontName;
		public	float			m_FontSize;
		public	int				m_FontStyle;
		public	long			m_FrontColor;
		public	int				m_ndiff;
		#region  Help provider
		private HelpProvider m_pSDWHelpProvider;
		#endregion
		private bool			m_UndoRedoFlag;
		/// <summary>Prints and previews the text; keeps the page settings between prints.</summary>
		private CPrintOptions	m_pPrintOptions;
		/// <summary>The names the control characters 0 to 31 are shown with when expanded.</summary>
		private static readonly string[] m_strarrControlNames = { "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL",
			"BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI", "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB",
			"CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US" };

		/// <summary>
		/// Constructor
		/// </summary>
		public ScanDataForm()
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
			// Setting ScanData window flag to false;
			m_bIsScanDataWindow = false;
		}		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only m_Components is released here. The controls added to Controls are disposed by
			// the base form.
			if( disposing )
			{
				if( m_Components != null )
					m_Components.Dispose();
			}
			base.Dispose( disposing );
		}		

		/// <summary>
		/// This function initializes the components of m_Components
		/// </summary>
		private void InitializeComponent()
		{
			m_chkScanDataCheckBox = new System.Windows.Forms.CheckBox();
			m_btnScanDataFonts = new System.Windows.Forms.Button();
			m_btnScanDataClear = new System.Windows.Forms.Button();
			m_dlgFontScanData = new System.Windows.Forms.FontDialog();
			this.m_rtbScanData = new System.Windows.Forms.RichTextBox();

			this.m_mnuPopUp = new System.Windows.Forms.ContextMenu();
			this.m_mnuUndo = new System.Windows.Forms.MenuItem();
			this.m_mnuSep1 = new System.Windows.Forms.MenuItem();
			this.m_mnuCut = new System.Windows.Forms.MenuItem();
			this.m_mnuCopy = new System.Windows.Forms.MenuItem();
			this.m_mnuPaste = new System.Windows.Forms.MenuItem();
			this.m_mnuDelete = new System.Windows.Forms.MenuItem();
			this.m_mnuSep2 = new System.Windows.Forms.MenuItem();
			this.m_mnuSelectAll = new System.Windows.Forms.MenuItem();

			m_dlgSaveScanData = new System.Windows.Forms.SaveFileDialog();
			m_pSDWHelpProvider = new HelpProvider();
			this.SuspendLayout();

			//- (2) Other Controls in the scan data window
			// (2i) CheckBox - Exapnd Control Chars
			m_chkScanDataCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_chkScanDataCheckBox.ForeColor = System.Drawing.SystemColors.WindowFrame;

			m_pSDWHelpProvider.SetHelpKeyword(m_chkScanDataCheckBox, "scan_data_window.htm#expand_control_chars");
			m_pSDWHelpProvider.SetHelpNavigator(m_chkScanDataCheckBox, HelpNavigator.Topic);

			m_chkScanDataCheckBox.Location = new System.Drawing.Point( 176, 304 );
			m_chkScanDataCheckBox.Name = "m_chkScanDataCheckBox";
			m_pSDWHelpProvider.SetShowHelp(m_chkScanDataCheckBox,true);
			m_chkScanDataCheckBox.Size = new System.Drawing.Size(128, 24);
			m_chkScanDataCheckBox.TabIndex = 4;
			m_chkScanDataCheckBox.Text = "Expand Control Chars";
			m_chkScanDataCheckBox.CheckedChanged += new System.EventHandler(this.m_chkScanDataCheckBox_CheckedChanged);

			// (2ii) Button  - Fonts
			m_btnScanDataFonts.FlatStyle = System.Windows.Forms.FlatStyle.System;

			m_pSDWHelpProvider.SetHelpKeyword(m_btnScanDataFonts, "scan_data_window.htm#font");
			m_pSDWHelpProvider.SetHelpNavigator(m_btnScanDataFonts, HelpNavigator.Topic);

			m_btnScanDataFonts.Location = new System.Drawing.Point( 8, 304 );
			m_btnScanDataFonts.Name = "m_btnScanDataFonts";
			m_pSDWHelpProvider.SetShowHelp(m_btnScanDataFonts,true);
			m_btnScanDataFonts.TabIndex = 2;
			m_btnScanDataFonts.Text = "F&ont...";
			m_btnScanDataFonts.Click += new System.EventHandler(this.ScanDataFonts_Click);

			// (2iii) Button  - Clear
			m_btnScanDataClear.FlatStyle = System.Windows.Forms.FlatStyle.System;

			m_pSDWHelpProvider.SetHelpKeyword(m_btnScanDataClear, "scan_data_window.htm#clear");
			m_pSDWHelpProvider.SetHelpNavigator(m_btnScanDataClear, HelpNavigator.Topic);

			m_btnScanDataClear.Location = new System.Drawing.Point( 88, 304 );
			m_btnScanDataClear.Name = "m_btnScanDataClear";
			m_pSDWHelpProvider.SetShowHelp(m_btnScanDataClear,true);
			m_btnScanDataClear.TabIndex = 3;
			m_btnScanDataClear.Text = "&Clear";
			m_btnScanDataClear.Click += new System.EventHandler(this.ScanDataClear_Click);
						
			//- (3) Color & Font Dialogs
			m_dlgFontScanData.ShowColor = true;

			//- (4) RichTextBox
			m_rtbScanData.AutoSize = false;	// the layout sizes it (AutoSize would shrink it to one line under Mono)
			m_rtbScanData.ContextMenu = this.m_mnuPopUp;

			m_rtbScanData.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			
			m_pSDWHelpProvider.SetHelpKeyword(m_rtbScanData, "scan_data_window.htm");
			m_pSDWHelpProvider.SetHelpNavigator(m_rtbScanData, HelpNavigator.Topic);
			
			m_rtbScanData.Location = new System.Drawing.Point( 8, 8 );
			m_rtbScanData.MaxLength = 1000000;
			m_rtbScanData.Name = "m_rtbScanData";
			m_pSDWHelpProvider.SetShowHelp(m_rtbScanData, true);
			m_rtbScanData.Size = new System.Drawing.Size(440, 288);
			m_rtbScanData.TabIndex = 1;
			m_rtbScanData.Text = "";
			m_rtbScanData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScanDataRichEdit_KeyPress);
			m_rtbScanData.TextChanged += new System.EventHandler(this.ScanDataRichEdit_TextChanged);

			// MenuItems in the Popup Menu
			this.m_mnuPopUp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_mnuUndo,this.m_mnuSep1,this.m_mnuCut,
				this.m_mnuCopy,this.m_mnuPaste,this.m_mnuDelete,
				this.m_mnuSep2,this.m_mnuSelectAll} );
		
			this.m_mnuPopUp.Popup += new System.EventHandler(this.m_mnuPopUp_Popup);

			this.m_mnuUndo.Index		  = 0;		this.m_mnuUndo.Text			 = "&Undo";		
			this.m_mnuSep1.Index          = 1;      this.m_mnuSep1.Text			 = "-";	
			this.m_mnuCut.Index           = 2;      this.m_mnuCut.Text			 = "&Cut";			
			this.m_mnuCopy.Index          = 3;      this.m_mnuCopy.Text			 = "&Copy";			
			this.m_mnuPaste.Index         = 4;      this.m_mnuPaste.Text			 = "&Paste";		
			this.m_mnuDelete.Index        = 5;      this.m_mnuDelete.Text		 = "&Delete";			
			this.m_mnuSep2.Index          = 6;      this.m_mnuSep2.Text			 = "-";			
			this.m_mnuSelectAll.Index     = 7;      this.m_mnuSelectAll.Text		 = "Select &All";		

			this.m_mnuUndo.Click			+= new System.EventHandler(this.m_mnuUndo_Click); 		
			this.m_mnuCut.Click				+= new System.EventHandler(this.m_mnuCut_Click); 			
			this.m_mnuCopy.Click			+= new System.EventHandler(this.m_mnuCopy_Click);			
			this.m_mnuPaste.Click			+= new System.EventHandler(this.m_mnuPaste_Click);		
			this.m_mnuDelete.Click			+= new System.EventHandler(this.m_mnuDelete_Click);			
			this.m_mnuSelectAll.Click		+= new System.EventHandler(this.m_mnuSelectAll_Click);		
						
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(454, 339);
			this.Controls.Add(this.m_rtbScanData);
			this.Controls.Add(m_btnScanDataClear);
			this.Controls.Add(m_btnScanDataFonts);
			this.Controls.Add(this.m_chkScanDataCheckBox);

			m_pSDWHelpProvider.SetHelpKeyword(this, "scan_data_window.htm");
			m_pSDWHelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);	

			this.Location = new System.Drawing.Point(500, 500);
			this.Name = "ScanDataForm";
			m_pSDWHelpProvider.SetShowHelp(this,true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Scan Data Window";
			this.Closing += new CancelEventHandler(ScanDataForm_Closing);
			this.SizeChanged += new System.EventHandler(this.ScanDataForm_SizeChanged);
			this.Load += new System.EventHandler(this.ScanDataForm_Load);
			this.Closed += new System.EventHandler(this.ScanDataForm_Close);
			this.Activated += new System.EventHandler(this.ScanDataForm_Activated);			
			this.Deactivate += new System.EventHandler(this.ScanDataForm_Deactivate);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Event: Whenever the window gets activated, enables the menu and toolbar options on the MainForm
		/// </summary>
		private void ScanDataForm_Activated(Object f_pSender, EventArgs f_pE)
		{
			// Activation always switches the options on, whatever the state of
			// Module.g_bScanModule.
			EnableOrDisable(true);
		}

		/// <summary>
		/// This function displays the color & the font dialog boxes to the user
		/// allowing him to change the foreground color & the font styles.
		/// </summary>
		/// 
		private void ScanDataFonts_Click(Object f_pSender, EventArgs f_pE)
		{
			// The dialog is seeded with the current font and colour, so it opens showing what is
			// in use.
			m_dlgFontScanData.Font  = this.m_rtbScanData.Font; 
			m_dlgFontScanData.Color	= this.m_rtbScanData.ForeColor;				
			m_fntChildFont			= this.m_rtbScanData.Font;

			// Any result other than Cancel applies the chosen font and colour.
			if( m_dlgFontScanData.ShowDialog() != DialogResult.Cancel)
			{
				m_rtbScanData.Font		=  m_dlgFontScanData.Font;
				m_rtbScanData.ForeColor =  m_dlgFontScanData.Color;
				m_fntChildFont			=  m_dlgFontScanData.Font;
			}

			// This is called even when the dialog was cancelled. In that case it receives the
			// unchanged font.
			SaveFontForView();
		}

		/// <summary>
		/// This function clears the scan data text.
		/// </summary>
		private void ScanDataClear_Click(Object f_pSender, EventArgs f_pE)
		{
			m_rtbScanData.Clear();
		}

		/// <summary>
		/// Event: TextChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ScanDataRichEdit_TextChanged( Object f_pSender, EventArgs f_pE)
		{
			// TextChanged and KeyPress share this rule. When m_bSaveDataFlag is set, the next
			// change clears the edited flag and consumes m_bSaveDataFlag, so that one change does
			// not enable Undo. Any later change sets m_bScanDataTextFlag again.
			if( m_bSaveDataFlag == true)
			{
				m_bScanDataTextFlag		= false;
				m_bSaveDataFlag			= false;
			}
			else
			{ 
				m_bScanDataTextFlag		= true;
			}
		}

		/// <summary>
		/// Function needed for Window help
		/// </summary>
		private void My_Click(Object f_pSender, EventArgs f_pE)
		{
			Activate();	
		}

		/// <summary>
		/// Event: Load. Takes the main window's File, Edit and View items and its toolbar buttons,
		/// restores the font of the last scan data window, lays the controls out and adds this
		/// window's entry to the WINDOW menu.
		/// </summary>
		private void ScanDataForm_Load(Object f_pSender, EventArgs f_pE)
		{
			m_micItems				= MdiParent.Menu.MenuItems;
			m_mnuFileSubItems		= m_micItems[0];
			m_mnuSave				= m_mnuFileSubItems.MenuItems[1];
			m_mnuSaveAs				= m_mnuFileSubItems.MenuItems[2];
			m_mnuPrintSetup			= m_mnuFileSubItems.MenuItems[4];
			m_mnuprintPriview		= m_mnuFileSubItems.MenuItems[5];
			m_mnuPrint				= m_mnuFileSubItems.MenuItems[6];
			m_mnuEditSubItems		= m_micItems[1];
			m_mnuMainWndCut			= m_mnuEditSubItems.MenuItems[1];
			m_mnuMainWndCopy		= m_mnuEditSubItems.MenuItems[2];
			m_mnuMainWndPaste		= m_mnuEditSubItems.MenuItems[3];

			m_CtrlCollection		= MdiParent.Controls;
			for (int i = 0; i < m_CtrlCollection.Count; i++)
			{
				if (m_CtrlCollection[i].GetType().Equals(typeof(System.Windows.Forms.ToolBar)))
					m_ToolBar = (System.Windows.Forms.ToolBar)m_CtrlCollection[i];
			}
			m_TBCollection			= m_ToolBar.Buttons;
			m_btnTBSave				= m_TBCollection[1];
			m_btnTBPrint			= m_TBCollection[2];
			m_btnTBZoomIn			= m_TBCollection[4];
			m_btnTBZoomOut			= m_TBCollection[5];
			m_btnTBZoomSEP			= m_TBCollection[6];

			m_FontName = CApplicationSettings.ReadSetting(@"ScanDataWindow\FontName");
			if (m_FontName != null)
			{
				m_FontSize		= float.Parse(CApplicationSettings.ReadSetting(@"ScanDataWindow\FontSize", "11.25"), System.Globalization.CultureInfo.InvariantCulture);
				m_FontStyle		= int.Parse(CApplicationSettings.ReadSetting(@"ScanDataWindow\FontStyle", "0"));
				m_FrontColor	= long.Parse(CApplicationSettings.ReadSetting(@"ScanDataWindow\FontColor", "-16777216"));
				m_rtbScanData.Font		= new Font(m_FontName, m_FontSize, (FontStyle)m_FontStyle);
				m_rtbScanData.ForeColor	= Color.FromArgb((int)m_FrontColor);
			}

			// The buttons keep the gap below them that the designer gave them (12 pixels), and
			// m_ndiff is that gap plus the button height, the borders and the caption, less 8.
			m_ndiff		= this.Height - this.ClientSize.Height + m_btnScanDataFonts.Height + 12 - 8;
			m_nHeight	= 0;
			ScanDataForm_SizeChanged(this, EventArgs.Empty);

			m_NewWndMenuItem	= new XtendedMenuItem(this.Text, new System.EventHandler(this.My_Click));
			m_mnuTemp			= m_NewWndMenuItem;
			m_micItems[5].MenuItems.Add(m_mnuTemp);
		}

		/// <summary>
		/// Event: Closing. Offers to save text that was received or edited since it was last saved.
		/// </summary>
		private void ScanDataForm_Closing(Object f_pSender, CancelEventArgs f_pE)
		{
			if (m_rtbScanData.Text.Length == 0 || (!m_bScanDataFlag && !m_bScanDataTextFlag))
				return;
			DialogResult nResult = MessageBox.Show(this, GetStringLiteral("IDS_SCANDATA_SAVE_CHANGES"), Text,
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (nResult == DialogResult.Cancel || (nResult == DialogResult.Yes && !SaveScanData(false)))
				f_pE.Cancel = true;
		}

		/// <summary>
		/// Event: Closed. Removes this window's entry from the WINDOW menu.
		/// </summary>
		private void ScanDataForm_Close(Object f_pSender, EventArgs f_pE)
		{
			if (m_mnuTemp != null && m_mnuTemp.Parent != null)
				m_mnuTemp.Parent.MenuItems.Remove(m_mnuTemp);
		}

		/// <summary>
		/// Keeps the text box's font and colour in m_FontName, m_FontSize, m_FontStyle and
		/// m_FrontColor and in the registry, from where the next scan data window takes them.
		/// </summary>
		private void SaveFontForView()
		{
			m_FontName		= m_rtbScanData.Font.Name;
			m_FontSize		= m_rtbScanData.Font.Size;
			m_FontStyle		= (int)m_rtbScanData.Font.Style;
			m_FrontColor	= m_rtbScanData.ForeColor.ToArgb();
			CApplicationSettings.WriteSetting(@"ScanDataWindow\FontName", m_FontName);
			CApplicationSettings.WriteSetting(@"ScanDataWindow\FontSize", m_FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
			CApplicationSettings.WriteSetting(@"ScanDataWindow\FontStyle", m_FontStyle);
			CApplicationSettings.WriteSetting(@"ScanDataWindow\FontColor", (int)m_FrontColor);
		}

		/// <summary>
		/// Event: CheckedChanged. Shows the control characters of the text expanded (e.g. "<CR><LF>"),
		/// or as they were received.
		/// </summary>
		private void m_chkScanDataCheckBox_CheckedChanged(Object f_pSender, EventArgs f_pE)
		{
			bool bEdited = m_bScanDataTextFlag;
			m_rtbScanData.Text = m_chkScanDataCheckBox.Checked ? ExpandControlChars(m_rtbScanData.Text)
				: CollapseControlChars(m_rtbScanData.Text);
			m_bScanDataTextFlag = bEdited;
		}

		/// <summary>
		/// Writes each control character of f_strText as its name in angle brackets; a line feed
		/// also keeps its line break, e.g. "A\r\n" becomes "A<CR><LF>\n".
		/// </summary>
		public static string ExpandControlChars(string f_strText)
		{
			System.Text.StringBuilder pStrExpanded = new System.Text.StringBuilder();
			foreach (char c in f_strText)
			{
				if (c < ' ')
					pStrExpanded.Append('<').Append(m_strarrControlNames[c]).Append('>').Append(c == '\n' ? "\n" : "");
				else
					pStrExpanded.Append(c);
			}
			return pStrExpanded.ToString();
		}

		/// <summary>
		/// The reverse of ExpandControlChars: each control character name in angle brackets
		/// becomes the character again.
		/// </summary>
		public static string CollapseControlChars(string f_strText)
		{
			System.Text.StringBuilder pStrCollapsed = new System.Text.StringBuilder();
			for (int i = 0; i < f_strText.Length; i++)
			{
				int nEnd = f_strText[i] == '<' ? f_strText.IndexOf('>', i) : -1;
				int nChar = nEnd > i ? Array.IndexOf(m_strarrControlNames, f_strText.Substring(i + 1, nEnd - i - 1)) : -1;
				if (nChar < 0)
				{
					pStrCollapsed.Append(f_strText[i]);
					continue;
				}
				pStrCollapsed.Append((char)nChar);
				i = nEnd;
				// the line break that follows an expanded line feed
				if (nChar == '\n' && i + 1 < f_strText.Length && f_strText[i + 1] == '\n')
					i++;
			}
			return pStrCollapsed.ToString();
		}

		/// <summary>
		/// File > Save (f_bSaveAs false; asks for a name only the first time) and Save As: writes
		/// the text to a file. False when the user cancelled.
		/// </summary>
		public bool SaveScanData(bool f_bSaveAs)
		{
			if (f_bSaveAs || m_strFilePath == null)
			{
				m_dlgSaveScanData.Filter	= "Text files (*.txt)|*.txt|All files (*.*)|*.*";
				m_dlgSaveScanData.FileName	= m_strFileName != null ? m_strFileName : "";
				if (m_dlgSaveScanData.ShowDialog(this) != DialogResult.OK)
					return false;
				m_strFilePath	= m_dlgSaveScanData.FileName;
				m_strFileName	= Path.GetFileName(m_strFilePath);
			}
			File.WriteAllText(m_strFilePath, m_rtbScanData.Text, System.Text.Encoding.GetEncoding(28591));
			m_bScanDataFlag			= false;
			m_bScanDataTextFlag		= false;
			return true;
		}

		/// <summary>
		/// File > Print (f_bPreview false) and Print Preview: the text in the text box's font and colour.
		/// </summary>
		public void PrintScanData(bool f_bPreview)
		{
			if (m_pPrintOptions == null)
				m_pPrintOptions = new CPrintOptions();
			if (f_bPreview)
				m_pPrintOptions.TextPreview(m_rtbScanData.Text, m_rtbScanData.Font, new SolidBrush(m_rtbScanData.ForeColor));
			else
				m_pPrintOptions.PrintText(m_rtbScanData.Text, m_rtbScanData.Font, new SolidBrush(m_rtbScanData.ForeColor));
		}

		/// <summary>
		/// File > Print Setup: the page settings the following prints use.
		/// </summary>
		public void PrintSetupScanData()
		{
			if (m_pPrintOptions == null)
				m_pPrintOptions = new CPrintOptions();
			m_pPrintOptions.DisplayPageSettings();
		}
				
		/// <summary>
		/// Event: SizeChanged
		/// </summary>
		/// <param name="f_pSender"></param>
		/// <param name="f_pE"></param>
		private void ScanDataForm_SizeChanged(Object f_pSender, EventArgs f_pE)
		{
			//	-- 5. Auto Layout in Horizontal & Vertical directions 
			//  --	   when the window with controls are sized
			Int32	nControlsHeight = m_btnScanDataFonts.Height;	

			Point	pntScanDataButtonsLocation = new Point();
			Point	pntScanDataClearLocation = new Point();
			Point	pntScanDataCheckBoxLocation = new Point();
			
			pntScanDataButtonsLocation	= m_btnScanDataFonts.Location;			
			pntScanDataClearLocation	= m_btnScanDataClear.Location;
			pntScanDataCheckBoxLocation	= m_chkScanDataCheckBox.Location;
			
			// The layout is only recomputed when the height actually differs from the last stored
			// m_nHeight. A width-only resize skips both branches and just rewrites the same
			// locations plus the text box width.
			if( m_nHeight < this.Height)
			{
				m_nHeight = this.Height;

				// The controls sit 8 pixels plus m_ndiff above the form's outer height. For
				// example, with m_nHeight 366 and m_ndiff 50, Y = 366 - 8 - 50 = 308.
				pntScanDataButtonsLocation.Y = - 8 - m_ndiff + m_nHeight;
				pntScanDataClearLocation.Y = - 8 - m_ndiff + m_nHeight;
				pntScanDataCheckBoxLocation.Y = - 8 - m_ndiff + m_nHeight;

				// The text box fills the space above the buttons with a 10-pixel margin. With
				// m_nHeight 366, m_ndiff 50 and a 23-pixel button, the height is 366 - 10 - 50 -
				// 23 = 283.
				m_rtbScanData.Height	   = -10 -  m_ndiff - m_btnScanDataFonts.Height + m_nHeight;
			}
			else if( m_nHeight > this.Height)
			{
				m_nHeight = this.Height;
				
				pntScanDataButtonsLocation.Y = - 8 - m_ndiff +  m_nHeight;
				pntScanDataClearLocation.Y = - 8 - m_ndiff + m_nHeight;
				pntScanDataCheckBoxLocation.Y = - 8 - m_ndiff + m_nHeight;
				 
				m_rtbScanData.Height	   = -10 -  m_ndiff - m_btnScanDataFonts.Height + m_nHeight;
			}
			
			m_btnScanDataFonts.Location							= pntScanDataButtonsLocation;
			m_btnScanDataClear.Location							= pntScanDataClearLocation;
			m_chkScanDataCheckBox.Location						= pntScanDataCheckBoxLocation;
			
			// The width follows the form's outer width less 20 pixels, so a 474-pixel form gives a
			// 454-pixel text box.
			m_rtbScanData.Width									= this.Width -20;
		}
		/// <summary>
		/// Event: KeyPress
		/// Setting the flag, to disable the Undo in the Edit menu of the MainForm
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ScanDataRichEdit_KeyPress( Object f_pSender, KeyPressEventArgs f_pE)
		{
			// Same rule as ScanDataRichEdit_TextChanged. Both handlers can run for one keystroke,
			// and whichever runs first consumes m_bSaveDataFlag, so the second marks the text as
			// edited.
			if( m_bSaveDataFlag == true)
			{
				m_bScanDataTextFlag		= false;
				m_bSaveDataFlag			= false;
			}
			else
			{ 
				m_bScanDataTextFlag		= true;
			}
		}

		/// <summary>
		/// Event: Deactivate
		/// </summary>
		private void ScanDataForm_Deactivate(Object f_pSender, EventArgs f_pE)
		{
			// The main window options are switched off on deactivation only while
			// Module.g_bScanModule is set. Otherwise they keep the state from the last activation.
			if( Module.g_bScanModule)
			{
				EnableOrDisable(false);
			}

		}

		/// <summary>
		/// Enables the context menu items according to the clipboard, the selection and the text.
		/// </summary>
		private void m_mnuPopUp_Popup(Object sender, System.EventArgs e)
		{
			// If the clipboard contains text, enable the paste option
			if ( Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) )
			{
				m_mnuPaste.Enabled = true;
			}
			else
			{
				m_mnuPaste.Enabled = false;	
			}
			// If the selected text length is zero then automatically disable all the actions.
			if(m_rtbScanData.SelectedText.Length == 0)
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
			// If the text is empty then disable the select all option
			if(m_rtbScanData.Text.Length == 0)
			{
				m_mnuSelectAll.Enabled = false;
			}
			else
			{
				m_mnuSelectAll.Enabled = true;
			}
			// Enable the undo option only if the text has been edited.
			if (!m_bScanDataTextFlag)
			{
				m_mnuUndo.Enabled = false;
			}
			else
			{
				m_mnuUndo.Enabled = true;
			}
		}
			
		/// <summary>
		/// Provides the undo facility to  the textbox
		/// </summary>
		private void m_mnuUndo_Click(Object sender, System.EventArgs e)
		{
			// Undo and Redo alternate on each click: the first click undoes, the next redoes, and
			// so on. The flag is only toggled here, so a text change between clicks does not reset
			// the order.
			if (m_UndoRedoFlag == false)
			{
				m_rtbScanData.Undo();
				m_UndoRedoFlag = true;
			}
			else
			{
				m_rtbScanData.Redo();
				m_UndoRedoFlag = false;
			}
		}

		/// <summary>
		/// copies  the selected text to the DataObject
		/// </summary>
		private void m_mnuCopy_Click(Object sender, System.EventArgs e)
		{
			// The same path is used for the context menu's Copy. An empty selection puts an empty
			// string on the clipboard.
			m_DataObj = new DataObject();
			m_DataObj.SetData(DataFormats.Text,m_rtbScanData.SelectedText);
			// Passing true keeps the copied text on the clipboard after the application exits.
			Clipboard.SetDataObject(m_DataObj, true);
		}
			
		/// <summary>
		/// Pastes the clipboard text over the selected text.
		/// </summary>
		private void m_mnuPaste_Click(Object sender, System.EventArgs e)
		{
			if ( Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) )
			{
				object iData = Clipboard.GetDataObject().GetData(DataFormats.Text);
				// Pasting replaces the selection, or inserts at the caret when nothing is
				// selected.
				if ( iData != null )
					m_rtbScanData.SelectedText = iData.ToString();
			}
		}

		/// <summary>
		/// Cuts the selected text to the clipboard
		/// </summary>
		private void m_mnuCut_Click(Object sender, System.EventArgs e)
		{
			m_mnuCopy_Click(sender, e);
			m_rtbScanData.SelectedText = "";
		}

		/// <summary>
		/// Deletes the selected text 
		/// </summary>
		private void m_mnuDelete_Click(Object sender, System.EventArgs e)
		{
			// Assigning an empty string removes the selection. With nothing selected it changes
			// nothing.
			m_rtbScanData.SelectedText = "";
		}

		/// <summary>
		/// Selects the entire text in the textbox 
		/// </summary>
		private void m_mnuSelectAll_Click(Object sender, System.EventArgs e)
		{
			m_rtbScanData.SelectAll();
		}		
							
		/// <summary>
		/// This method enables or disables the features of the main form.
		/// </summary>
		public void EnableOrDisable(Boolean f_enable)
		{
			// Only a window not flagged as the scan data window updates the check mark of its item
			// in the main window's menu.
			if (m_bIsScanDataWindow == false)
			{
				m_NewWndMenuItem.Checked = f_enable;
			}	

			// m_micItems is indexed by position, so index 0 is taken as File, 1 as the sub items
			// menu and 2 as View. Reordering the main menu changes which menus these lines touch.
			MenuItem mnuFileSubItems = m_micItems[0];
 
			//	- File Menu Enable/Disable
			m_mnuSave.Enabled		   = f_enable;
			m_mnuSaveAs.Enabled        = f_enable;
			m_mnuPrintSetup.Enabled    = f_enable;
			m_mnuprintPriview.Enabled  = f_enable;
			m_mnuPrint.Enabled         = f_enable;

			//	- Edit Menu Enable/Disable
			m_mnuMainWndCut.Enabled   = f_enable;
			m_mnuMainWndCopy.Enabled  = f_enable;
			m_mnuMainWndPaste.Enabled = f_enable;

			//	- Toolbar Enable/Disable
			m_btnTBSave.Enabled		  = f_enable;
			m_btnTBPrint.Enabled	  = f_enable;
			
			//	-subitems Menu Enable/Disable
			m_mnuSubitems			    = m_micItems[1];
			m_mnuSubitemsList 	 	    = m_mnuSubitems.MenuItems;
			m_mnuSubitemsList[0].Visible= true;
			// Item 0 of the sub items menu is always shown. Item 3 is shown only while this window
			// is active.
			m_mnuSubitemsList[3].Visible=f_enable;

			//	-View Menu Enable/Disable
			m_mnuViewitems			  = m_micItems[2];
			m_mnuViewitemsList 	 	  = m_mnuViewitems.MenuItems;
			// The zoom buttons and View items 8 and 9 are disabled whether this window is
			// activating or deactivating.
			m_btnTBZoomIn.Enabled	  = false;
			m_btnTBZoomOut.Enabled    = false;
			m_mnuViewitemsList[8].Enabled=false;
			m_mnuViewitemsList[9].Enabled=false;
		}

		/// <summary>
		/// This method gets the string from the application settings.
		/// </summary>
		private String GetStringLiteral( String f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}
	}
}
