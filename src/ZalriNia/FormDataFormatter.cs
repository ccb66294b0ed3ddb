/*
 * A modal dialog that edits output settings handed in by its caller: prefix and suffix entries per
 * symbology, data format entries, aux copies of both, and state strings for prefix, suffix, code
 * ID, AIM ID and the two formatters. The caller's ArrayList objects are kept as they are, so every
 * add, edit, delete or move changes the caller's lists at once, however the dialog ends. Adding an
 * entry, or editing a data format, runs a wizard: a chain of page forms in
 * m_pDataFormatterChildForms, each shown modally on top of the last by OnNext_Click, with
 * OnBack_Click, OnCancel_Click and m_nCurrentChildFormIndex tracking the top page. A Create method
 * must run before the first page is shown, since it sets m_bAux and the page fields that Finish
 * reads to fill the entry. After each change a Fill method rebuilds the list box with one line per
 * entry in list order, so a selected index maps straight to a list position.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace ZalriNia {

	public partial class FormDataFormatter : Form {

		private System.Windows.Forms.TabPage PrefixSuffixTabPage;
		private System.Windows.Forms.TabPage DataFormatTabPage;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Button button18;
		private System.Windows.Forms.Button button19;
		private System.Windows.Forms.Button button20;
		private System.Windows.Forms.Button button21;
		private System.Windows.Forms.Button button22;
		private System.Windows.Forms.Button button23;

		/// <summary>
		/// Last location passed to UpdateFormsLocation; AddWizardPages resets it to (0,0) for each
		/// new wizard.
		/// </summary>
		private System.Drawing.Point m_prevPoint ;
		/// <summary>
		/// Pages of the running wizard in display order; index 0 is the page opened by the Add or
		/// Edit handler, and the last one carries Finish.
		/// </summary>
		private System.Collections.ArrayList m_pDataFormatterChildForms = new ArrayList();
		/// <summary>
		/// Index in m_pDataFormatterChildForms of the page now on top; Next raises it, Back lowers
		/// it, and UpdateFormsLocation acts only while it is above 0.
		/// </summary>
		private int m_nCurrentChildFormIndex ;
		private static int MAX_PRE_SUF_DLGS = 3;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button m_BtnAddPrefix;
        private System.Windows.Forms.ListBox m_LstBxPrefix;

		/// <summary>
		/// All symbologies offered; the Add wizards for prefixes and suffixes show only those with
		/// no entry yet, while the format wizard gets the whole collection.
		/// </summary>
		private System.Collections.Specialized.StringCollection m_pStrarraySymbology;
		/// <summary>
		/// Caller's list of PreSufEntry objects; the line at index n of the prefix list box always
		/// shows the entry at index n here.
		/// </summary>
		private System.Collections.ArrayList m_pObArrayPrefixSuffix;
		/// <summary>
		/// Caller's list of FormatKeyEntry objects; its order is kept and shown, and Move Up and
		/// Move Down swap neighbours in it.
		/// </summary>
		private ArrayList m_pObArrayFormat;
		private ArrayList m_pObArrayAuxPrefixSuffix;
		private ArrayList m_pObArrayAuxFormat;
		private ArrayList m_pStrarrayTermID;
		private Font m_Font;
		/// <summary>
		/// False removes both Aux tabs in Load.
		/// </summary>
		private bool m_bAuxPresent;
		/// <summary>
		/// Which lists the running wizard fills: set by each Create method, read at Finish, and
		/// cleared by OnCancel_Click, which Finish also calls.
		/// </summary>
		private bool m_bAux;
		private string m_pStrCodeID;
		/// <summary>
		/// Formatter states: "0", "1" or "2" for the Off, On and Required radios, or "HIDE_BUTTON";
		/// written back only in OnDataFormatterOK_Click.
		/// </summary>
		private string m_pStrFormatState;
        private string m_pStrAuxFormatState;		
		

	private System.Windows.Forms.TabControl m_TabCntrlDataFormatter;

	private System.Windows.Forms.GroupBox m_GrpBxTransmit;

	private System.Windows.Forms.CheckBox m_ChkBxAimId;

	private System.Windows.Forms.CheckBox m_ChkBxCodeId;

	private System.Windows.Forms.GroupBox m_GrpBxDataEnable;

	private System.Windows.Forms.CheckBox m_ChkBxSuffixOn;

	private System.Windows.Forms.CheckBox m_ChkBxPrefixOn;

	/// <summary>
	/// Entry the main prefix/suffix wizard fills on Finish and then appends to
	/// m_pObArrayPrefixSuffix.
	/// </summary>
	private PreSufEntry m_pPrefixSuffix ;

	/// <summary>
	/// Format entry the main format wizard fills on Finish: a new one from Add, or the selected
	/// list item itself from Edit.
	/// </summary>
	private FormatKeyEntry m_pFormatKey ;

	/// <summary>
	/// Check box states as strings: "1" checked, "0" unchecked once the box changes, or the value
	/// the caller passed, such as "HIDE_BUTTON", which hides the box and then stays as passed.
	/// </summary>
	public string m_pStrPrefixOn;

	public string m_pStrSuffixOn;

	public string m_pStrCodeIDState;

	public string m_pStrAimIDState;

	private System.Windows.Forms.RadioButton m_pRadioBtnRequired;

	private System.Windows.Forms.RadioButton m_pRadioBtnOn;

	private System.Windows.Forms.RadioButton m_pRadioBtnOff;

	private System.Windows.Forms.GroupBox m_pGrpBxFormatterState;

	private System.Windows.Forms.ListBox m_pLstBxDataFormat;

	/// <summary>
	/// First page of both the main and the aux prefix/suffix wizard; Finish reads its symbology in
	/// either case.
	/// </summary>
	public  PreSufSymbologyDlg m_pPreSufSymbology ;

	public  PreSufSelectDlg m_pPreSufSelect ;

	public  PreSufSelectDataDlg m_pPreSufData ;

	public  TermIdSelectionDlg m_pFormatTermIDPage ;

	public  PrimAltSelectionDlg m_pFormatAltPage ;

	public  CodeLengthSelectionDlg m_pFormatLengthPage ;

	public  DataSelectionDlg m_pFormatDataPage ;

	public  FormatSymbologySelectionDlg m_pFormatSymbolPage ;

	/// <summary>
	/// Aux copies of the wizard pages, read at Finish when m_bAux is true.
	/// </summary>
	public  PreSufSelectDlg m_pAuxPreSufSelect ;

	public  PreSufSelectDataDlg m_pAuxPreSufData ;

	public  TermIdSelectionDlg m_pAuxFormatTermIDPage ;

	public  PrimAltSelectionDlg m_pAuxFormatAltPage ;

	public CodeLengthSelectionDlg m_pAuxFormatLengthPage ;

	public  DataSelectionDlg m_pAuxFormatDataPage ;

	public  FormatSymbologySelectionDlg m_pAuxFormatSymbolPage ;
		private System.Windows.Forms.TabPage AuxPreSufTabPage;
		private System.Windows.Forms.TabPage AuxDataFormatTabPage;

		private PreSufEntry m_pAuxPrefixSuffix ;

		private FormatKeyEntry m_pAuxFormatKey ;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button24;
		private System.Windows.Forms.Button button25;
		private System.Windows.Forms.Button button26;
		private System.Windows.Forms.Button button28;
		private System.Windows.Forms.Button button29;
		private System.Windows.Forms.Button button30;
		private System.Windows.Forms.Button button31;
		private System.Windows.Forms.Button button32;
		private System.Windows.Forms.Button button33;
		private System.Windows.Forms.Button button34;
		private System.Windows.Forms.Button button35;
		private System.Windows.Forms.Button button36;
		private System.Windows.Forms.Button button37;
		private System.Windows.Forms.Button button38;
		private System.Windows.Forms.Button button39;
		private System.Windows.Forms.Button button40;
		private System.Windows.Forms.Button button41;
		private System.Windows.Forms.ListBox m_pLstBxAuxSymbology;
		private System.Windows.Forms.ListBox m_pLstBxAuxTermId;
		private System.Windows.Forms.GroupBox m_pGrpBxAuxFormatterState;
		private System.Windows.Forms.RadioButton m_pRadioBtnAuxRequired;
		private System.Windows.Forms.RadioButton m_pRadioBtnAuxOn;
		private System.Windows.Forms.RadioButton m_pRadioBtnAuxOff;
		private System.Windows.Forms.Button m_BtnAuxAdd;
		private System.Windows.Forms.DataGrid m_pDGDataFormat;
		private System.Windows.Forms.DataGrid m_DgBxPrefix;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;

        /// <summary>
        /// True when the format wizard was opened by Add, so Finish appends the entry; Edit sets it
        /// false because the entry is already in its list.
        /// </summary>
        private bool m_bPreSufAdded;
		private string m_pStrFormCaption;
		private System.ComponentModel.Container components = null;
	
		/// <summary>
		/// Stores the arguments and builds the controls; nothing is shown until Load. The lists are
		/// kept as references, so changes land in the caller's objects.
		/// </summary>
		public FormDataFormatter(string f_pStrCodeID,ref ArrayList f_pObArrayPrefixSuffix, ref ArrayList f_pObArrayFormat,
			ref ArrayList f_pObArrayAuxPrefixSuffix, ref ArrayList f_pObArrayAuxFormat, StringCollection f_pStrarraySymbology, ref ArrayList f_pStrarrayTermID,
			string f_pStrPrefixOn, string f_pStrSuffixOn, string f_pStrCodeIDState, string f_pStrAimIDState, string f_pStrFormatState, string f_pStrAuxFormatState, bool f_bAuxPresent,
			string f_pStrFormCaption ) {
			
			InitializeComponent();
			StartPosition = FormStartPosition.CenterScreen ;
			
			m_pObArrayPrefixSuffix = f_pObArrayPrefixSuffix ;
			m_pObArrayAuxPrefixSuffix = f_pObArrayAuxPrefixSuffix ;
			m_pStrarraySymbology = f_pStrarraySymbology ;
			
			m_Font = new Font("Courier",8.5f);
			
			m_pStrPrefixOn = f_pStrPrefixOn;
			m_pStrSuffixOn = f_pStrSuffixOn;
			m_pStrCodeIDState = f_pStrCodeIDState;
			m_pStrAimIDState = f_pStrAimIDState;
			m_bAuxPresent = f_bAuxPresent;
			m_bAux = false;
			m_pStrCodeID = f_pStrCodeID;
			m_pObArrayFormat = f_pObArrayFormat;
			m_pObArrayAuxFormat = f_pObArrayAuxFormat;
			m_pStrarrayTermID = f_pStrarrayTermID;
			m_pStrFormatState = f_pStrFormatState ;
			m_pStrAuxFormatState = f_pStrAuxFormatState ;
			m_pStrFormCaption = f_pStrFormCaption;
						
		}

		/// <summary>
		/// Read by the caller after the dialog ends. The check box strings change as soon as a box
		/// is clicked, so they hold the last click even after Cancel.
		/// </summary>
		public string PrefixOn
		{
			get { return m_pStrPrefixOn; }
		}

		public string SuffixOn
		{
			get { return m_pStrSuffixOn; }
		}

		public string CodeIDState
		{
			get { return m_pStrCodeIDState; }
		}

		public string AimIDState
		{
			get { return m_pStrAimIDState; }
		}

		/// <summary>
		/// The formatter strings change only on OK; after Cancel they are the values passed in.
		/// </summary>
		public string FormatState
		{
			get { return m_pStrFormatState; }
		}

		public string AuxFormatState
		{
			get { return m_pStrAuxFormatState; }
		}


		protected override void Dispose( bool disposing ){
			if( disposing )	{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.m_TabCntrlDataFormatter = new System.Windows.Forms.TabControl();
			this.PrefixSuffixTabPage = new System.Windows.Forms.TabPage();
			this.m_LstBxPrefix = new System.Windows.Forms.ListBox();
			this.m_BtnAddPrefix = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.DataFormatTabPage = new System.Windows.Forms.TabPage();
			this.m_pLstBxDataFormat = new System.Windows.Forms.ListBox();
			this.button18 = new System.Windows.Forms.Button();
			this.button19 = new System.Windows.Forms.Button();
			this.button20 = new System.Windows.Forms.Button();
			this.button21 = new System.Windows.Forms.Button();
			this.button22 = new System.Windows.Forms.Button();
			this.button23 = new System.Windows.Forms.Button();
			this.AuxPreSufTabPage = new System.Windows.Forms.TabPage();
			this.m_pLstBxAuxSymbology = new System.Windows.Forms.ListBox();
			this.m_BtnAuxAdd = new System.Windows.Forms.Button();
			this.button24 = new System.Windows.Forms.Button();
			this.button25 = new System.Windows.Forms.Button();
			this.button26 = new System.Windows.Forms.Button();
			this.button28 = new System.Windows.Forms.Button();
			this.AuxDataFormatTabPage = new System.Windows.Forms.TabPage();
			this.m_pLstBxAuxTermId = new System.Windows.Forms.ListBox();
			this.button29 = new System.Windows.Forms.Button();
			this.button30 = new System.Windows.Forms.Button();
			this.button31 = new System.Windows.Forms.Button();
			this.button32 = new System.Windows.Forms.Button();
			this.button33 = new System.Windows.Forms.Button();
			this.button34 = new System.Windows.Forms.Button();
			this.m_DgBxPrefix = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_pDGDataFormat = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_GrpBxDataEnable = new System.Windows.Forms.GroupBox();
			this.m_ChkBxPrefixOn = new System.Windows.Forms.CheckBox();
			this.m_ChkBxSuffixOn = new System.Windows.Forms.CheckBox();
			this.m_GrpBxTransmit = new System.Windows.Forms.GroupBox();
			this.m_ChkBxCodeId = new System.Windows.Forms.CheckBox();
			this.m_ChkBxAimId = new System.Windows.Forms.CheckBox();
			this.m_pGrpBxFormatterState = new System.Windows.Forms.GroupBox();
			this.m_pRadioBtnOff = new System.Windows.Forms.RadioButton();
			this.m_pRadioBtnOn = new System.Windows.Forms.RadioButton();
			this.m_pRadioBtnRequired = new System.Windows.Forms.RadioButton();
			this.m_pGrpBxAuxFormatterState = new System.Windows.Forms.GroupBox();
			this.m_pRadioBtnAuxOff = new System.Windows.Forms.RadioButton();
			this.m_pRadioBtnAuxOn = new System.Windows.Forms.RadioButton();
			this.m_pRadioBtnAuxRequired = new System.Windows.Forms.RadioButton();
			this.button9 = new System.Windows.Forms.Button();
			this.button10 = new System.Windows.Forms.Button();
			this.m_TabCntrlDataFormatter.SuspendLayout();
			this.PrefixSuffixTabPage.SuspendLayout();
			this.DataFormatTabPage.SuspendLayout();
			this.AuxPreSufTabPage.SuspendLayout();
			this.AuxDataFormatTabPage.SuspendLayout();
			this.m_GrpBxDataEnable.SuspendLayout();
			this.m_GrpBxTransmit.SuspendLayout();
			this.m_pGrpBxFormatterState.SuspendLayout();
			this.m_pGrpBxAuxFormatterState.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_DgBxPrefix)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pDGDataFormat)).BeginInit();
			this.SuspendLayout();
			// 
			// m_TabCntrlDataFormatter
			// 
			this.m_TabCntrlDataFormatter.Controls.Add(this.PrefixSuffixTabPage);
			this.m_TabCntrlDataFormatter.Controls.Add(this.DataFormatTabPage);
			this.m_TabCntrlDataFormatter.Controls.Add(this.AuxPreSufTabPage);
			this.m_TabCntrlDataFormatter.Controls.Add(this.AuxDataFormatTabPage);
			this.m_TabCntrlDataFormatter.Location = new System.Drawing.Point(8, 8);
			this.m_TabCntrlDataFormatter.Name = "m_TabCntrlDataFormatter";
			this.m_TabCntrlDataFormatter.SelectedIndex = 0;
			this.m_TabCntrlDataFormatter.Size = new System.Drawing.Size(568, 320);
			this.m_TabCntrlDataFormatter.TabIndex = 0;
			// 
			// PrefixSuffixTabPage
			// 
			this.PrefixSuffixTabPage.Controls.Add(this.m_DgBxPrefix);
			this.PrefixSuffixTabPage.Controls.Add(this.m_GrpBxDataEnable);
			this.PrefixSuffixTabPage.Controls.Add(this.m_GrpBxTransmit);
			this.PrefixSuffixTabPage.Controls.Add(this.m_BtnAddPrefix);
			this.PrefixSuffixTabPage.Controls.Add(this.button5);
			this.PrefixSuffixTabPage.Controls.Add(this.button6);
			this.PrefixSuffixTabPage.Controls.Add(this.button7);
			this.PrefixSuffixTabPage.Controls.Add(this.button8);
			this.PrefixSuffixTabPage.Controls.Add(this.m_LstBxPrefix);
			this.PrefixSuffixTabPage.Location = new System.Drawing.Point(4, 22);
			this.PrefixSuffixTabPage.Name = "PrefixSuffixTabPage";
			this.PrefixSuffixTabPage.Size = new System.Drawing.Size(560, 294);
			this.PrefixSuffixTabPage.TabIndex = 0;
			this.PrefixSuffixTabPage.Text = "Prefix/Suffix";
			this.PrefixSuffixTabPage.Click += new System.EventHandler(this.PrefixSuffixTabPage_Click);
			// 
			// m_LstBxPrefix
			// 
			this.m_LstBxPrefix.HorizontalScrollbar = true;
			this.m_LstBxPrefix.IntegralHeight = false;
			this.m_LstBxPrefix.Location = new System.Drawing.Point(8, 8);
			this.m_LstBxPrefix.Name = "m_LstBxPrefix";
			this.m_LstBxPrefix.Size = new System.Drawing.Size(432, 192);
			this.m_LstBxPrefix.TabIndex = 0;
			// 
			// m_BtnAddPrefix
			// 
			this.m_BtnAddPrefix.Location = new System.Drawing.Point(448, 8);
			this.m_BtnAddPrefix.Name = "m_BtnAddPrefix";
			this.m_BtnAddPrefix.Size = new System.Drawing.Size(104, 24);
			this.m_BtnAddPrefix.TabIndex = 1;
			this.m_BtnAddPrefix.Text = "Add...";
			this.m_BtnAddPrefix.Click += new System.EventHandler(this.OnPrefixSuffixAdd_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(448, 40);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(104, 24);
			this.button5.TabIndex = 2;
			this.button5.Text = "Edit Prefix";
			this.button5.Click += new System.EventHandler(this.OnPreSufEdit_Click);
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(448, 72);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(104, 24);
			this.button6.TabIndex = 3;
			this.button6.Text = "Edit Suffix";
			this.button6.Click += new System.EventHandler(this.OnPreSufEdit_Click);
			// 
			// button7
			// 
			this.button7.Location = new System.Drawing.Point(448, 104);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(104, 24);
			this.button7.TabIndex = 4;
			this.button7.Text = "Delete";
			this.button7.Click += new System.EventHandler(this.OnPreSufDelete_Click);
			// 
			// button8
			// 
			this.button8.Location = new System.Drawing.Point(448, 136);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(104, 24);
			this.button8.TabIndex = 5;
			this.button8.Text = "Delete All";
			this.button8.Click += new System.EventHandler(this.OnPreSufDeleteAll_Click);
			// 
			// DataFormatTabPage
			// 
			this.DataFormatTabPage.Controls.Add(this.m_pDGDataFormat);
			this.DataFormatTabPage.Controls.Add(this.m_pGrpBxFormatterState);
			this.DataFormatTabPage.Controls.Add(this.button18);
			this.DataFormatTabPage.Controls.Add(this.button19);
			this.DataFormatTabPage.Controls.Add(this.button20);
			this.DataFormatTabPage.Controls.Add(this.button21);
			this.DataFormatTabPage.Controls.Add(this.button22);
			this.DataFormatTabPage.Controls.Add(this.button23);
			this.DataFormatTabPage.Controls.Add(this.m_pLstBxDataFormat);
			this.DataFormatTabPage.Location = new System.Drawing.Point(4, 22);
			this.DataFormatTabPage.Name = "DataFormatTabPage";
			this.DataFormatTabPage.Size = new System.Drawing.Size(560, 294);
			this.DataFormatTabPage.TabIndex = 1;
			this.DataFormatTabPage.Text = "Data Format";
			// 
			// m_pLstBxDataFormat
			// 
			this.m_pLstBxDataFormat.HorizontalScrollbar = true;
			this.m_pLstBxDataFormat.IntegralHeight = false;
			this.m_pLstBxDataFormat.Location = new System.Drawing.Point(8, 8);
			this.m_pLstBxDataFormat.Name = "m_pLstBxDataFormat";
			this.m_pLstBxDataFormat.Size = new System.Drawing.Size(432, 192);
			this.m_pLstBxDataFormat.TabIndex = 0;
			// 
			// button18
			// 
			this.button18.Location = new System.Drawing.Point(448, 8);
			this.button18.Name = "button18";
			this.button18.Size = new System.Drawing.Size(104, 24);
			this.button18.TabIndex = 1;
			this.button18.Text = "Add...";
			this.button18.Click += new System.EventHandler(this.OnDataFormatAdd_Click);
			// 
			// button19
			// 
			this.button19.Location = new System.Drawing.Point(448, 40);
			this.button19.Name = "button19";
			this.button19.Size = new System.Drawing.Size(104, 24);
			this.button19.TabIndex = 2;
			this.button19.Text = "Edit...";
			this.button19.Click += new System.EventHandler(this.OnDataFormatEdit_Click);
			// 
			// button20
			// 
			this.button20.Location = new System.Drawing.Point(448, 72);
			this.button20.Name = "button20";
			this.button20.Size = new System.Drawing.Size(104, 24);
			this.button20.TabIndex = 3;
			this.button20.Text = "Delete";
			this.button20.Click += new System.EventHandler(this.OnDataFormatDelete_Click);
			// 
			// button21
			// 
			this.button21.Location = new System.Drawing.Point(448, 104);
			this.button21.Name = "button21";
			this.button21.Size = new System.Drawing.Size(104, 24);
			this.button21.TabIndex = 4;
			this.button21.Text = "Delete All";
			this.button21.Click += new System.EventHandler(this.OnDataFormatDeleteAll_Click);
			// 
			// button22
			// 
			this.button22.Location = new System.Drawing.Point(448, 136);
			this.button22.Name = "button22";
			this.button22.Size = new System.Drawing.Size(104, 24);
			this.button22.TabIndex = 5;
			this.button22.Text = "Move Up";
			this.button22.Click += new System.EventHandler(this.OnDataFormatMoveUp_Click);
			// 
			// button23
			// 
			this.button23.Location = new System.Drawing.Point(448, 168);
			this.button23.Name = "button23";
			this.button23.Size = new System.Drawing.Size(104, 24);
			this.button23.TabIndex = 6;
			this.button23.Text = "Move Down";
			this.button23.Click += new System.EventHandler(this.OnDataFormatMoveDown_Click);
			// 
			// AuxPreSufTabPage
			// 
			this.AuxPreSufTabPage.Controls.Add(this.m_BtnAuxAdd);
			this.AuxPreSufTabPage.Controls.Add(this.button24);
			this.AuxPreSufTabPage.Controls.Add(this.button25);
			this.AuxPreSufTabPage.Controls.Add(this.button26);
			this.AuxPreSufTabPage.Controls.Add(this.button28);
			this.AuxPreSufTabPage.Controls.Add(this.m_pLstBxAuxSymbology);
			this.AuxPreSufTabPage.Location = new System.Drawing.Point(4, 22);
			this.AuxPreSufTabPage.Name = "AuxPreSufTabPage";
			this.AuxPreSufTabPage.Size = new System.Drawing.Size(560, 294);
			this.AuxPreSufTabPage.TabIndex = 2;
			this.AuxPreSufTabPage.Text = "Aux Prefix/Suffix";
			// 
			// m_pLstBxAuxSymbology
			// 
			this.m_pLstBxAuxSymbology.HorizontalScrollbar = true;
			this.m_pLstBxAuxSymbology.IntegralHeight = false;
			this.m_pLstBxAuxSymbology.Location = new System.Drawing.Point(8, 8);
			this.m_pLstBxAuxSymbology.Name = "m_pLstBxAuxSymbology";
			this.m_pLstBxAuxSymbology.Size = new System.Drawing.Size(432, 192);
			this.m_pLstBxAuxSymbology.TabIndex = 0;
			// 
			// m_BtnAuxAdd
			// 
			this.m_BtnAuxAdd.Location = new System.Drawing.Point(448, 8);
			this.m_BtnAuxAdd.Name = "m_BtnAuxAdd";
			this.m_BtnAuxAdd.Size = new System.Drawing.Size(104, 24);
			this.m_BtnAuxAdd.TabIndex = 1;
			this.m_BtnAuxAdd.Text = "Add...";
			this.m_BtnAuxAdd.Click += new System.EventHandler(this.OnAuxPreSufAdd_Click);
			// 
			// button24
			// 
			this.button24.Location = new System.Drawing.Point(448, 40);
			this.button24.Name = "button24";
			this.button24.Size = new System.Drawing.Size(104, 24);
			this.button24.TabIndex = 2;
			this.button24.Text = "Edit Prefix";
			this.button24.Click += new System.EventHandler(this.OnAuxPreSufEdit_Click);
			// 
			// button25
			// 
			this.button25.Location = new System.Drawing.Point(448, 72);
			this.button25.Name = "button25";
			this.button25.Size = new System.Drawing.Size(104, 24);
			this.button25.TabIndex = 3;
			this.button25.Text = "Edit Suffix";
			this.button25.Click += new System.EventHandler(this.OnAuxPreSufEdit_Click);
			// 
			// button26
			// 
			this.button26.Location = new System.Drawing.Point(448, 104);
			this.button26.Name = "button26";
			this.button26.Size = new System.Drawing.Size(104, 24);
			this.button26.TabIndex = 4;
			this.button26.Text = "Delete";
			this.button26.Click += new System.EventHandler(this.OnAuxDelete_Click);
			// 
			// button28
			// 
			this.button28.Location = new System.Drawing.Point(448, 136);
			this.button28.Name = "button28";
			this.button28.Size = new System.Drawing.Size(104, 24);
			this.button28.TabIndex = 5;
			this.button28.Text = "Delete All";
			this.button28.Click += new System.EventHandler(this.OnAuxDeleteAll_Click);
			// 
			// AuxDataFormatTabPage
			// 
			this.AuxDataFormatTabPage.Controls.Add(this.m_pGrpBxAuxFormatterState);
			this.AuxDataFormatTabPage.Controls.Add(this.button29);
			this.AuxDataFormatTabPage.Controls.Add(this.button30);
			this.AuxDataFormatTabPage.Controls.Add(this.button31);
			this.AuxDataFormatTabPage.Controls.Add(this.button32);
			this.AuxDataFormatTabPage.Controls.Add(this.button33);
			this.AuxDataFormatTabPage.Controls.Add(this.button34);
			this.AuxDataFormatTabPage.Controls.Add(this.m_pLstBxAuxTermId);
			this.AuxDataFormatTabPage.Location = new System.Drawing.Point(4, 22);
			this.AuxDataFormatTabPage.Name = "AuxDataFormatTabPage";
			this.AuxDataFormatTabPage.Size = new System.Drawing.Size(560, 294);
			this.AuxDataFormatTabPage.TabIndex = 3;
			this.AuxDataFormatTabPage.Text = "Aux Data Format";
			// 
			// m_pLstBxAuxTermId
			// 
			this.m_pLstBxAuxTermId.HorizontalScrollbar = true;
			this.m_pLstBxAuxTermId.IntegralHeight = false;
			this.m_pLstBxAuxTermId.Location = new System.Drawing.Point(8, 8);
			this.m_pLstBxAuxTermId.Name = "m_pLstBxAuxTermId";
			this.m_pLstBxAuxTermId.Size = new System.Drawing.Size(432, 192);
			this.m_pLstBxAuxTermId.TabIndex = 0;
			// 
			// button29
			// 
			this.button29.Location = new System.Drawing.Point(448, 8);
			this.button29.Name = "button29";
			this.button29.Size = new System.Drawing.Size(104, 24);
			this.button29.TabIndex = 1;
			this.button29.Text = "Add...";
			this.button29.Click += new System.EventHandler(this.OnDataFormatAdd_Click);
			// 
			// button30
			// 
			this.button30.Location = new System.Drawing.Point(448, 40);
			this.button30.Name = "button30";
			this.button30.Size = new System.Drawing.Size(104, 24);
			this.button30.TabIndex = 2;
			this.button30.Text = "Edit...";
			this.button30.Click += new System.EventHandler(this.OnDataFormatEdit_Click);
			// 
			// button31
			// 
			this.button31.Location = new System.Drawing.Point(448, 72);
			this.button31.Name = "button31";
			this.button31.Size = new System.Drawing.Size(104, 24);
			this.button31.TabIndex = 3;
			this.button31.Text = "Delete";
			this.button31.Click += new System.EventHandler(this.OnDataFormatDelete_Click);
			// 
			// button32
			// 
			this.button32.Location = new System.Drawing.Point(448, 104);
			this.button32.Name = "button32";
			this.button32.Size = new System.Drawing.Size(104, 24);
			this.button32.TabIndex = 4;
			this.button32.Text = "Delete All";
			this.button32.Click += new System.EventHandler(this.OnDataFormatDeleteAll_Click);
			// 
			// button33
			// 
			this.button33.Location = new System.Drawing.Point(448, 136);
			this.button33.Name = "button33";
			this.button33.Size = new System.Drawing.Size(104, 24);
			this.button33.TabIndex = 5;
			this.button33.Text = "Move Up";
			this.button33.Click += new System.EventHandler(this.OnDataFormatMoveUp_Click);
			// 
			// button34
			// 
			this.button34.Location = new System.Drawing.Point(448, 168);
			this.button34.Name = "button34";
			this.button34.Size = new System.Drawing.Size(104, 24);
			this.button34.TabIndex = 6;
			this.button34.Text = "Move Down";
			this.button34.Click += new System.EventHandler(this.OnDataFormatMoveDown_Click);
			// 
			// m_DgBxPrefix
			// 
			this.m_DgBxPrefix.DataMember = "";
			this.m_DgBxPrefix.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_DgBxPrefix.Location = new System.Drawing.Point(8, 8);
			this.m_DgBxPrefix.Name = "m_DgBxPrefix";
			this.m_DgBxPrefix.ReadOnly = true;
			this.m_DgBxPrefix.Size = new System.Drawing.Size(432, 192);
			this.m_DgBxPrefix.TabIndex = 10;
			this.m_DgBxPrefix.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
			this.dataGridTableStyle1});
			this.m_DgBxPrefix.Visible = false;
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.m_DgBxPrefix;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
			this.dataGridTextBoxColumn1,
			this.dataGridTextBoxColumn2,
			this.dataGridTextBoxColumn3});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "PrefixSuffix";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "Symbology";
			this.dataGridTextBoxColumn1.MappingName = "Symbology";
			this.dataGridTextBoxColumn1.Width = 130;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "Type";
			this.dataGridTextBoxColumn2.MappingName = "Type";
			this.dataGridTextBoxColumn2.Width = 60;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Format = "";
			this.dataGridTextBoxColumn3.FormatInfo = null;
			this.dataGridTextBoxColumn3.HeaderText = "Data";
			this.dataGridTextBoxColumn3.MappingName = "Data";
			this.dataGridTextBoxColumn3.Width = 200;
			// 
			// m_pDGDataFormat
			// 
			this.m_pDGDataFormat.DataMember = "";
			this.m_pDGDataFormat.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_pDGDataFormat.Location = new System.Drawing.Point(8, 8);
			this.m_pDGDataFormat.Name = "m_pDGDataFormat";
			this.m_pDGDataFormat.ReadOnly = true;
			this.m_pDGDataFormat.Size = new System.Drawing.Size(432, 192);
			this.m_pDGDataFormat.TabIndex = 10;
			this.m_pDGDataFormat.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
			this.dataGridTableStyle2});
			this.m_pDGDataFormat.Visible = false;
			// 
			// dataGridTableStyle2
			// 
			this.dataGridTableStyle2.DataGrid = this.m_pDGDataFormat;
			this.dataGridTableStyle2.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
			this.dataGridTextBoxColumn4,
			this.dataGridTextBoxColumn5,
			this.dataGridTextBoxColumn6,
			this.dataGridTextBoxColumn7,
			this.dataGridTextBoxColumn8});
			this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle2.MappingName = "DataFormat";
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.Format = "";
			this.dataGridTextBoxColumn4.FormatInfo = null;
			this.dataGridTextBoxColumn4.HeaderText = "Terminal";
			this.dataGridTextBoxColumn4.MappingName = "Terminal";
			this.dataGridTextBoxColumn4.Width = 80;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			this.dataGridTextBoxColumn5.HeaderText = "Symbology";
			this.dataGridTextBoxColumn5.MappingName = "Symbology";
			this.dataGridTextBoxColumn5.Width = 100;
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.Format = "";
			this.dataGridTextBoxColumn6.FormatInfo = null;
			this.dataGridTextBoxColumn6.HeaderText = "Length";
			this.dataGridTextBoxColumn6.MappingName = "Length";
			this.dataGridTextBoxColumn6.Width = 50;
			// 
			// dataGridTextBoxColumn7
			// 
			this.dataGridTextBoxColumn7.Format = "";
			this.dataGridTextBoxColumn7.FormatInfo = null;
			this.dataGridTextBoxColumn7.HeaderText = "Primary/Alternate";
			this.dataGridTextBoxColumn7.MappingName = "PrimaryAlternate";
			this.dataGridTextBoxColumn7.Width = 80;
			// 
			// dataGridTextBoxColumn8
			// 
			this.dataGridTextBoxColumn8.Format = "";
			this.dataGridTextBoxColumn8.FormatInfo = null;
			this.dataGridTextBoxColumn8.HeaderText = "Data";
			this.dataGridTextBoxColumn8.MappingName = "Data";
			this.dataGridTextBoxColumn8.Width = 120;
			// 
			// m_GrpBxDataEnable
			// 
			this.m_GrpBxDataEnable.Controls.Add(this.m_ChkBxPrefixOn);
			this.m_GrpBxDataEnable.Controls.Add(this.m_ChkBxSuffixOn);
			this.m_GrpBxDataEnable.Location = new System.Drawing.Point(8, 208);
			this.m_GrpBxDataEnable.Name = "m_GrpBxDataEnable";
			this.m_GrpBxDataEnable.Size = new System.Drawing.Size(208, 80);
			this.m_GrpBxDataEnable.TabIndex = 7;
			this.m_GrpBxDataEnable.TabStop = false;
			this.m_GrpBxDataEnable.Text = "Enable";
			// 
			// m_ChkBxPrefixOn
			// 
			this.m_ChkBxPrefixOn.Location = new System.Drawing.Point(16, 20);
			this.m_ChkBxPrefixOn.Name = "m_ChkBxPrefixOn";
			this.m_ChkBxPrefixOn.Size = new System.Drawing.Size(104, 24);
			this.m_ChkBxPrefixOn.TabIndex = 0;
			this.m_ChkBxPrefixOn.Text = "Prefix On";
			this.m_ChkBxPrefixOn.CheckedChanged += new System.EventHandler(this.OnPrefixEnable_Check);
			// 
			// m_ChkBxSuffixOn
			// 
			this.m_ChkBxSuffixOn.Location = new System.Drawing.Point(16, 48);
			this.m_ChkBxSuffixOn.Name = "m_ChkBxSuffixOn";
			this.m_ChkBxSuffixOn.Size = new System.Drawing.Size(104, 24);
			this.m_ChkBxSuffixOn.TabIndex = 1;
			this.m_ChkBxSuffixOn.Text = "Suffix On";
			this.m_ChkBxSuffixOn.CheckedChanged += new System.EventHandler(this.OnSuffixEnable_Check);
			// 
			// m_GrpBxTransmit
			// 
			this.m_GrpBxTransmit.Controls.Add(this.m_ChkBxCodeId);
			this.m_GrpBxTransmit.Controls.Add(this.m_ChkBxAimId);
			this.m_GrpBxTransmit.Location = new System.Drawing.Point(232, 208);
			this.m_GrpBxTransmit.Name = "m_GrpBxTransmit";
			this.m_GrpBxTransmit.Size = new System.Drawing.Size(208, 80);
			this.m_GrpBxTransmit.TabIndex = 8;
			this.m_GrpBxTransmit.TabStop = false;
			this.m_GrpBxTransmit.Text = "Transmit";
			// 
			// m_ChkBxCodeId
			// 
			this.m_ChkBxCodeId.Location = new System.Drawing.Point(16, 20);
			this.m_ChkBxCodeId.Name = "m_ChkBxCodeId";
			this.m_ChkBxCodeId.Size = new System.Drawing.Size(104, 24);
			this.m_ChkBxCodeId.TabIndex = 0;
			this.m_ChkBxCodeId.Text = "Code ID";
			this.m_ChkBxCodeId.CheckedChanged += new System.EventHandler(this.OnPrefixCodid_Check);
			// 
			// m_ChkBxAimId
			// 
			this.m_ChkBxAimId.Location = new System.Drawing.Point(16, 48);
			this.m_ChkBxAimId.Name = "m_ChkBxAimId";
			this.m_ChkBxAimId.Size = new System.Drawing.Size(104, 24);
			this.m_ChkBxAimId.TabIndex = 1;
			this.m_ChkBxAimId.Text = "AIM ID";
			this.m_ChkBxAimId.CheckedChanged += new System.EventHandler(this.OnPrefixAimid_Check);
			// 
			// m_pGrpBxFormatterState
			// 
			this.m_pGrpBxFormatterState.Controls.Add(this.m_pRadioBtnOff);
			this.m_pGrpBxFormatterState.Controls.Add(this.m_pRadioBtnOn);
			this.m_pGrpBxFormatterState.Controls.Add(this.m_pRadioBtnRequired);
			this.m_pGrpBxFormatterState.Location = new System.Drawing.Point(8, 208);
			this.m_pGrpBxFormatterState.Name = "m_pGrpBxFormatterState";
			this.m_pGrpBxFormatterState.Size = new System.Drawing.Size(432, 56);
			this.m_pGrpBxFormatterState.TabIndex = 9;
			this.m_pGrpBxFormatterState.TabStop = false;
			this.m_pGrpBxFormatterState.Text = "Data Formatter";
			// 
			// m_pRadioBtnOff
			// 
			this.m_pRadioBtnOff.Location = new System.Drawing.Point(16, 20);
			this.m_pRadioBtnOff.Name = "m_pRadioBtnOff";
			this.m_pRadioBtnOff.Size = new System.Drawing.Size(104, 24);
			this.m_pRadioBtnOff.TabIndex = 0;
			this.m_pRadioBtnOff.Text = "Off";
			// 
			// m_pRadioBtnOn
			// 
			this.m_pRadioBtnOn.Location = new System.Drawing.Point(160, 20);
			this.m_pRadioBtnOn.Name = "m_pRadioBtnOn";
			this.m_pRadioBtnOn.Size = new System.Drawing.Size(104, 24);
			this.m_pRadioBtnOn.TabIndex = 1;
			this.m_pRadioBtnOn.Text = "On";
			// 
			// m_pRadioBtnRequired
			// 
			this.m_pRadioBtnRequired.Location = new System.Drawing.Point(304, 20);
			this.m_pRadioBtnRequired.Name = "m_pRadioBtnRequired";
			this.m_pRadioBtnRequired.Size = new System.Drawing.Size(104, 24);
			this.m_pRadioBtnRequired.TabIndex = 2;
			this.m_pRadioBtnRequired.Text = "Required";
			// 
			// m_pGrpBxAuxFormatterState
			// 
			this.m_pGrpBxAuxFormatterState.Controls.Add(this.m_pRadioBtnAuxOff);
			this.m_pGrpBxAuxFormatterState.Controls.Add(this.m_pRadioBtnAuxOn);
			this.m_pGrpBxAuxFormatterState.Controls.Add(this.m_pRadioBtnAuxRequired);
			this.m_pGrpBxAuxFormatterState.Location = new System.Drawing.Point(8, 208);
			this.m_pGrpBxAuxFormatterState.Name = "m_pGrpBxAuxFormatterState";
			this.m_pGrpBxAuxFormatterState.Size = new System.Drawing.Size(432, 56);
			this.m_pGrpBxAuxFormatterState.TabIndex = 9;
			this.m_pGrpBxAuxFormatterState.TabStop = false;
			this.m_pGrpBxAuxFormatterState.Text = "Aux Data Formatter";
			// 
			// m_pRadioBtnAuxOff
			// 
			this.m_pRadioBtnAuxOff.Location = new System.Drawing.Point(16, 20);
			this.m_pRadioBtnAuxOff.Name = "m_pRadioBtnAuxOff";
			this.m_pRadioBtnAuxOff.Size = new System.Drawing.Size(104, 24);
			this.m_pRadioBtnAuxOff.TabIndex = 0;
			this.m_pRadioBtnAuxOff.Text = "Off";
			// 
			// m_pRadioBtnAuxOn
			// 
			this.m_pRadioBtnAuxOn.Location = new System.Drawing.Point(160, 20);
			this.m_pRadioBtnAuxOn.Name = "m_pRadioBtnAuxOn";
			this.m_pRadioBtnAuxOn.Size = new System.Drawing.Size(104, 24);
			this.m_pRadioBtnAuxOn.TabIndex = 1;
			this.m_pRadioBtnAuxOn.Text = "On";
			// 
			// m_pRadioBtnAuxRequired
			// 
			this.m_pRadioBtnAuxRequired.Location = new System.Drawing.Point(304, 20);
			this.m_pRadioBtnAuxRequired.Name = "m_pRadioBtnAuxRequired";
			this.m_pRadioBtnAuxRequired.Size = new System.Drawing.Size(104, 24);
			this.m_pRadioBtnAuxRequired.TabIndex = 2;
			this.m_pRadioBtnAuxRequired.Text = "Required";
			// 
			// button9
			// 
			this.button9.Location = new System.Drawing.Point(408, 336);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(80, 24);
			this.button9.TabIndex = 1;
			this.button9.Text = "OK";
			this.button9.Click += new System.EventHandler(this.OnDataFormatterOK_Click);
			// 
			// button10
			// 
			this.button10.Location = new System.Drawing.Point(496, 336);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(80, 24);
			this.button10.TabIndex = 2;
			this.button10.Text = "Cancel";
			this.button10.Click += new System.EventHandler(this.OnDataFormatterCancel_Click);
			// 
			// FormDataFormatter
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button10;
			this.ClientSize = new System.Drawing.Size(584, 369);
			this.Controls.Add(this.button10);
			this.Controls.Add(this.button9);
			this.Controls.Add(this.m_TabCntrlDataFormatter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDataFormatter";
			this.ShowInTaskbar = false;
			this.Text = "Data Formatter";
			this.Load += new System.EventHandler(this.FormDataFormatter_Load);
			this.m_TabCntrlDataFormatter.ResumeLayout(false);
			this.PrefixSuffixTabPage.ResumeLayout(false);
			this.DataFormatTabPage.ResumeLayout(false);
			this.AuxPreSufTabPage.ResumeLayout(false);
			this.AuxDataFormatTabPage.ResumeLayout(false);
			this.m_GrpBxDataEnable.ResumeLayout(false);
			this.m_GrpBxTransmit.ResumeLayout(false);
			this.m_pGrpBxFormatterState.ResumeLayout(false);
			this.m_pGrpBxAuxFormatterState.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_DgBxPrefix)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pDGDataFormat)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows the incoming states: check boxes, the formatter radios (a "HIDE_BUTTON" state
		/// hides its group), the lists, and the Aux tabs only when the device has an aux port.
		/// </summary>
		private void FormDataFormatter_Load(object sender, System.EventArgs e) {
			Text = m_pStrFormCaption;
			// A fixed-width font lines up the columns that the Fill methods pad with
			// String.Format.
			m_LstBxPrefix.Font = m_pLstBxDataFormat.Font = m_pLstBxAuxSymbology.Font = m_pLstBxAuxTermId.Font = m_Font;
			// The CheckedChanged handlers are already wired, so setting Checked here fires them
			// and they write "1" back into the same strings.
			UpdateCheckBoxes();
			SetFormatterRadios(m_pStrFormatState, m_pGrpBxFormatterState, m_pRadioBtnOff, m_pRadioBtnOn, m_pRadioBtnRequired);
			SetFormatterRadios(m_pStrAuxFormatState, m_pGrpBxAuxFormatterState, m_pRadioBtnAuxOff, m_pRadioBtnAuxOn, m_pRadioBtnAuxRequired);
			// The aux radios and lists are still set up when the tabs are removed; OK still reads
			// the aux radios.
			if (!m_bAuxPresent) {
				m_TabCntrlDataFormatter.TabPages.Remove(AuxPreSufTabPage);
				m_TabCntrlDataFormatter.TabPages.Remove(AuxDataFormatTabPage);
			}
			UpdatePrefixListBox();
			UpdateFormatListBox();
			UpdateAuxPrefixListBox();
			UpdateAuxFormatListBox();
		}

		/// <summary>
		/// A state other than "0", "1" or "2" leaves all three radios unchecked, so OK then keeps
		/// the old string; "HIDE_BUTTON" also hides the group.
		/// </summary>
		private static void SetFormatterRadios(string f_pStrState, GroupBox f_pGrpBx, RadioButton f_pRadioBtnOff, RadioButton f_pRadioBtnOn, RadioButton f_pRadioBtnRequired) {
			f_pGrpBx.Visible = f_pStrState != "HIDE_BUTTON";
			f_pRadioBtnOff.Checked = f_pStrState == "0";
			f_pRadioBtnOn.Checked = f_pStrState == "1";
			f_pRadioBtnRequired.Checked = f_pStrState == "2";
		}
		
		private void button1_Click(object sender, System.EventArgs e) {
		}
		
		private void OnOk_Click(object sender, System.EventArgs e) {
			
		}


		/// <summary>
		/// Starts the prefix/suffix wizard with the symbologies that have no entry yet; when every
		/// symbology already has one, nothing opens. ShowDialog blocks until the first page closes,
		/// and all later pages open from OnNext_Click inside that call.
		/// </summary>
		private void OnPrefixSuffixAdd_Click(object sender, System.EventArgs e) {
			bool bRet ;
			StringCollection pStrarraySymbology = new StringCollection();
			bRet = SymbologiesToAdd(ref pStrarraySymbology);
			if(bRet) {
				PreSufEntry pPrefixSuffix = new PreSufEntry();
				m_pPrefixSuffix = pPrefixSuffix;
				CreatePrefixSuffixPages(ref pStrarraySymbology, ref pPrefixSuffix);
				m_nCurrentChildFormIndex = 0;
				((Form)m_pDataFormatterChildForms[0]).ShowDialog();						
			}
		}

		public void OnBack_Click(object sender, System.EventArgs e)  {
			int nIndex = m_nCurrentChildFormIndex - 1;
			// On the first page nIndex is -1 and Back is ignored. Otherwise the current page is
			// closed and the index moves to the previous page.
			if(nIndex != -1 ) {
				Form pDataSheetDlg = (Form)m_pDataFormatterChildForms[m_nCurrentChildFormIndex];
				// Closing the top page ends its ShowDialog inside the previous page's
				// OnNext_Click, which sees the lowered index and leaves that page open.
				pDataSheetDlg.Close();
				m_nCurrentChildFormIndex = nIndex ;
			}
		}

		/// <summary>
		/// Closes every page of the chain, top or not, and clears m_bAux; Finish ends through this
		/// same method. Example: Cancel on page 3 of 5 closes all five, and each OnNext_Click
		/// waiting below then returns.
		/// </summary>
		public void OnCancel_Click(object sender, System.EventArgs e)  {
			int nIndex = 0;
			if(0 < m_pDataFormatterChildForms.Count) {
				do {
					Form pForm = m_pDataFormatterChildForms[nIndex] as Form;
	                pForm.Close();
					nIndex++;
				} while(nIndex < m_pDataFormatterChildForms.Count);
			}
			m_bAux = false;
		}

		/// <summary>
		/// Next shows the following page over the current one, at its place. On the last page
		/// (Finish) the entry takes the pages' choices, a new entry joins its list, and the wizard
		/// closes; data left empty keeps the wizard open.
		/// </summary>
		public void OnNext_Click(object sender, System.EventArgs e)  {
			int nIndex = m_nCurrentChildFormIndex + 1;
			if(nIndex < m_pDataFormatterChildForms.Count) {
				Form pPage = (Form)m_pDataFormatterChildForms[m_nCurrentChildFormIndex];
				Form pNextPage = (Form)m_pDataFormatterChildForms[nIndex];
				// Manual start position makes the form use the Location copied next instead of its
				// default placement.
				pNextPage.StartPosition = FormStartPosition.Manual;
				pNextPage.Location = pPage.Location;
				m_nCurrentChildFormIndex = nIndex;
				pNextPage.ShowDialog();
				// Back leaves the index on this page. After Finish or Cancel this page closes too:
				// a modal page under the top one only ends once its own turn comes.
				if(m_nCurrentChildFormIndex != nIndex - 1) {
					pPage.Close();
				}
				return;
			}

			// The first page's type tells which wizard is running: prefix/suffix or data format.
			if(m_pDataFormatterChildForms[0] is PreSufSymbologyDlg) {
				PreSufEntry pPreSufEntry = m_bAux ? m_pAuxPrefixSuffix : m_pPrefixSuffix;
				PreSufSelectDlg pSelectPage = m_bAux ? m_pAuxPreSufSelect : m_pPreSufSelect;
				PreSufSelectDataDlg pDataPage = m_bAux ? m_pAuxPreSufData : m_pPreSufData;
				// A prefix or suffix with no data at all is refused, and the wizard stays on its
				// last page; the message uses the data page as owner so it shows above it.
				if(pDataPage.m_pStrData.Length == 0) {
					MessageBox.Show(pDataPage, GetStringLiteral("IDS_DATAFORMATTER_NO_DATA"), pDataPage.Text);
					return;
				}
				// Each page field holds what the user chose there, so these must still be the page
				// objects created for this run.
				pPreSufEntry.SetSymbology(m_pPreSufSymbology.m_pStrSymbology);
				pPreSufEntry.SetIsAPrefix(pSelectPage.m_bPrefix);
				pPreSufEntry.SetData(pDataPage.m_pStrData, pDataPage.m_pStrLeftData, pDataPage.m_pStrRightData);
				// The prefix/suffix wizard only adds, so its entry is always appended.
				if(m_bAux) {
					m_pObArrayAuxPrefixSuffix.Add(pPreSufEntry);
					UpdateAuxPrefixListBox();
				} else {
					m_pObArrayPrefixSuffix.Add(pPreSufEntry);
					UpdatePrefixListBox();
				}
			} else {
				FormatKeyEntry pFormatKey = m_bAux ? m_pAuxFormatKey : m_pFormatKey;
				DataSelectionDlg pDataPage = m_bAux ? m_pAuxFormatDataPage : m_pFormatDataPage;
				// For formats, data of only spaces counts as empty too: "   " is refused here,
				// while a prefix of " " would pass the check above.
				if(pDataPage.m_pStrData.Trim().Length == 0) {
					MessageBox.Show(pDataPage, GetStringLiteral("IDS_DATAFORMATTER_NO_DATA"), pDataPage.Text);
					return;
				}
				pFormatKey.SetTermID((m_bAux ? m_pAuxFormatTermIDPage : m_pFormatTermIDPage).m_pStrTermID);
				pFormatKey.SetSymbology((m_bAux ? m_pAuxFormatSymbolPage : m_pFormatSymbolPage).m_pStrSymbology);
				pFormatKey.SetCodeLength((m_bAux ? m_pAuxFormatLengthPage : m_pFormatLengthPage).m_pStrCodeLength);
				pFormatKey.SetPrimary((m_bAux ? m_pAuxFormatAltPage : m_pFormatAltPage).m_pStrPrimary);
				// Format entries take no left or right data, so both are passed as empty strings.
				pFormatKey.SetData(pDataPage.m_pStrData, "", "");
				// A new format joins the list; an edited one is already in it.
				if(m_bPreSufAdded) {
					(m_bAux ? m_pObArrayAuxFormat : m_pObArrayFormat).Add(pFormatKey);
				}
				if(m_bAux) {
					UpdateAuxFormatListBox();
				} else {
					UpdateFormatListBox();
				}
			}
			// Finish closes every page and clears m_bAux through the Cancel path.
			OnCancel_Click(sender, e);
		}

		/// <summary>
		/// Prefix/suffix wizard: symbology (of those still without an entry), prefix or suffix,
		/// data. Finish stores f_pPrefixSuffix in the prefix/suffix list.
		/// </summary>
		private void CreatePrefixSuffixPages(ref StringCollection f_pStrarraySymbology, ref PreSufEntry f_pPrefixSuffix) {
			m_bAux = false;
			m_pPrefixSuffix = f_pPrefixSuffix;
			// The symbology page lists only the filtered collection built by SymbologiesToAdd.
			m_pPreSufSymbology = new PreSufSymbologyDlg(f_pStrarraySymbology);
			m_pPreSufSelect = new PreSufSelectDlg();
			m_pPreSufData = new PreSufSelectDataDlg(m_pStrCodeID);
			AddWizardPages(m_pPreSufSymbology, m_pPreSufSelect, m_pPreSufData);
		}

		/// <summary>
		/// Same pages as CreatePrefixSuffixPages but sets m_bAux and the aux page fields, so Finish
		/// fills m_pAuxPrefixSuffix and the aux list; the symbology page field is shared with the
		/// main wizard.
		/// </summary>
		private void CreateAuxPrefixSuffixPages(ref StringCollection f_pStrarraySymbology, ref PreSufEntry f_pAuxPrefixSuffix) {
			m_bAux = true;
			m_pAuxPrefixSuffix = f_pAuxPrefixSuffix;
			m_pPreSufSymbology = new PreSufSymbologyDlg(f_pStrarraySymbology);
			m_pAuxPreSufSelect = new PreSufSelectDlg();
			m_pAuxPreSufData = new PreSufSelectDataDlg(m_pStrCodeID);
			AddWizardPages(m_pPreSufSymbology, m_pAuxPreSufSelect, m_pAuxPreSufData);
		}

		/// <summary>
		/// Data format wizard: terminal id, symbology, code length, primary or alternate, command
		/// sequence; the pages start from f_pFormatKey's values. f_bAux chooses the aux lists.
		/// </summary>
		private void CreateDataFormatPages(ref StringCollection f_pStrarraySymbology, ref ArrayList f_pStrarrayTermID, FormatKeyEntry f_pFormatKey, bool f_bAux) {
			m_bAux = f_bAux;
			// Edit passes the list item itself, so Finish changes that item in place.
			m_pFormatKey = f_pFormatKey;
			m_pFormatTermIDPage = new TermIdSelectionDlg(f_pStrarrayTermID);
			m_pFormatSymbolPage = new FormatSymbologySelectionDlg(f_pStrarraySymbology);
			m_pFormatLengthPage = new CodeLengthSelectionDlg();
			m_pFormatAltPage = new PrimAltSelectionDlg();
			m_pFormatDataPage = new DataSelectionDlg();
			SetDataFormatPages(f_pFormatKey, m_pFormatTermIDPage, m_pFormatSymbolPage, m_pFormatLengthPage, m_pFormatAltPage, m_pFormatDataPage);
		}

		/// <summary>
		/// Aux twin of CreateDataFormatPages: fills the aux page fields and m_pAuxFormatKey, and
		/// m_bAux takes f_bAux, which both callers pass as true whenever the aux tab is in use.
		/// </summary>
		private void CreateAuxDataFormatPages(ref StringCollection f_pStrarraySymbology, ref ArrayList f_pStrarrayTermID, FormatKeyEntry f_pAuxFormatKey, bool f_bAux) {
			m_bAux = f_bAux;
			m_pAuxFormatKey = f_pAuxFormatKey;
			m_pAuxFormatTermIDPage = new TermIdSelectionDlg(f_pStrarrayTermID);
			m_pAuxFormatSymbolPage = new FormatSymbologySelectionDlg(f_pStrarraySymbology);
			m_pAuxFormatLengthPage = new CodeLengthSelectionDlg();
			m_pAuxFormatAltPage = new PrimAltSelectionDlg();
			m_pAuxFormatDataPage = new DataSelectionDlg();
			SetDataFormatPages(f_pAuxFormatKey, m_pAuxFormatTermIDPage, m_pAuxFormatSymbolPage, m_pAuxFormatLengthPage, m_pAuxFormatAltPage, m_pAuxFormatDataPage);
		}

		/// <summary>
		/// Preloads the five pages from the entry and hooks each page's location event to
		/// UpdateFormsLocation, so a moved page drags the rest of the chain with it.
		/// </summary>
		private void SetDataFormatPages(FormatKeyEntry f_pFormatKey, TermIdSelectionDlg f_pTermIDPage, FormatSymbologySelectionDlg f_pSymbolPage,
			CodeLengthSelectionDlg f_pLengthPage, PrimAltSelectionDlg f_pAltPage, DataSelectionDlg f_pDataPage) {
			string pStrPrimary = null;
			f_pFormatKey.GetPrimary(ref pStrPrimary);
			f_pTermIDPage.m_pStrTermID = f_pFormatKey.GetTermID();
			f_pSymbolPage.m_pStrSymbology = f_pFormatKey.GetSymbology();
			f_pLengthPage.m_pStrCodeLength = f_pFormatKey.GetCodeLength();
			// An entry with no primary value starts the page at "0", the value the list shows as
			// "Primary".
			f_pAltPage.m_pStrPrimary = pStrPrimary == null ? "0" : pStrPrimary;
			f_pDataPage.m_pStrData = f_pFormatKey.GetData();
			f_pTermIDPage.m_pEventHandler += new TermIdSelectionDlg.FormLocationchangedEventHandler(UpdateFormsLocation);
			f_pSymbolPage.m_pEventHandler += new FormatSymbologySelectionDlg.FormLocationchangedEventHandler(UpdateFormsLocation);
			f_pLengthPage.m_pEventHandler += new CodeLengthSelectionDlg.FormLocationchangedEventHandler(UpdateFormsLocation);
			f_pAltPage.m_pEventHandler += new PrimAltSelectionDlg.FormLocationchangedEventHandler(UpdateFormsLocation);
			f_pDataPage.m_pEventHandler += new DataSelectionDlg.FormLocationchangedEventHandler(UpdateFormsLocation);
			AddWizardPages(f_pTermIDPage, f_pSymbolPage, f_pLengthPage, f_pAltPage, f_pDataPage);
		}

		/// <summary>
		/// The new chain of pages: Back, Next and Cancel wired, no Back on the first page, Finish
		/// on the last.
		/// </summary>
		private void AddWizardPages(params DataFormatterPropertySheet[] f_pPages) {
			// Clearing first drops the previous wizard's pages, so the chain only ever holds the
			// pages of one run.
			m_pDataFormatterChildForms.Clear();
			// Resets m_prevPoint to (0,0), which UpdateFormsLocation treats as not yet set.
			m_prevPoint = new Point();
			foreach(DataFormatterPropertySheet pPage in f_pPages) {
				pPage.m_BtnBack.Click += new System.EventHandler(OnBack_Click);
				pPage.m_BtnNext.Click += new System.EventHandler(OnNext_Click);
				pPage.m_BtnCancel.Click += new System.EventHandler(OnCancel_Click);
				m_pDataFormatterChildForms.Add(pPage);
			}
			// Needs at least one page; the callers pass three or five.
			f_pPages[0].m_BtnBack.Enabled = false;
			f_pPages[f_pPages.Length - 1].m_BtnNext.Text = "Finish";
		}

		/// <summary>
		/// Edits the prefix for the symbology of the selected line, whether that line shows a
		/// prefix or a suffix. Example: with the suffix line of symbology X selected, this opens
		/// X's prefix if the list has one, else a new prefix entry for X.
		/// </summary>
		private void OnEditPrefix()  {
			PreSufEntry pPreSufEntry;
			string pStrSymbology = null;

			if(GetCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(nIndex < m_pObArrayPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry;
                        if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							if(pExistingPreSufEntry.IsAPrefix() == true ) {
								bool bAddNewEntry = false;
								pPreSufEntry = pExistingPreSufEntry;
								// This means that a prefix for this particular symbology already exists. Let's edit
								PreSufDataSheetDlg dlg = new PreSufDataSheetDlg(m_pStrCodeID);
                                dlg.m_pStrData = pPreSufEntry.GetData();
								// Cancel leaves the entry as it was; the list box is refreshed
								// either way.
								if(dlg.ShowDialog() == DialogResult.OK) {
									pPreSufEntry.SetData(dlg.m_pStrData, dlg.m_pStrLeftData, dlg.m_pStrRightData);
									if(bAddNewEntry) {
										m_pObArrayPrefixSuffix.Add(pPreSufEntry);
									}
								}
								UpdatePrefixListBox();
								return ;
							}
						}
						nIndex++;
					} while(nIndex < m_pObArrayPrefixSuffix.Count);
				}
			
				// We are coming here means we never found a match. Let's create a new
				// PreSufEntry pObject and edit it.
				bool bAddNewEntry2 = true;
				// No prefix found: a new prefix entry for the selected symbology, added to the
				// list only when the dialog ends with OK.
				pPreSufEntry = new PreSufEntry();
				pPreSufEntry.SetSymbology(pStrSymbology);
				pPreSufEntry.SetIsAPrefix(true);
				PreSufDataSheetDlg dlg2 = new PreSufDataSheetDlg(m_pStrCodeID);
                dlg2.m_pStrData = pPreSufEntry.GetData();
                if(dlg2.ShowDialog() == DialogResult.OK) {
					pPreSufEntry.SetData(dlg2.m_pStrData, dlg2.m_pStrLeftData, dlg2.m_pStrRightData);
					if(bAddNewEntry2) {
						m_pObArrayPrefixSuffix.Add(pPreSufEntry);
					}
				}
				UpdatePrefixListBox();
			}
			return ;
		}

		/// <summary>
		/// Mirror of OnEditPrefix for suffixes: edits the first suffix entry with the selected
		/// line's symbology, or creates a suffix entry and adds it on OK.
		/// </summary>
		private void OnEditSuffix()  {
			PreSufEntry pPreSufEntry;
			string pStrSymbology = null;

			if(GetCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(nIndex < m_pObArrayPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry;
                        if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							if(pExistingPreSufEntry.IsAPrefix() == false ) {
								bool bAddNewEntry = false;
								pPreSufEntry = pExistingPreSufEntry;

								// This means that a suffix for this particular symbology already exists. Let's edit
								PreSufDataSheetDlg dlg = new PreSufDataSheetDlg(m_pStrCodeID);
                                dlg.m_pStrData = pPreSufEntry.GetData();
								if(dlg.ShowDialog() == DialogResult.OK) {
									pPreSufEntry.SetData(dlg.m_pStrData, dlg.m_pStrLeftData, dlg.m_pStrRightData);
									if(bAddNewEntry) {
										m_pObArrayPrefixSuffix.Add(pPreSufEntry);
									}
								}
								UpdatePrefixListBox();
								return ;
							}
						}
						nIndex++;
					} while(nIndex < m_pObArrayPrefixSuffix.Count);
				}
			
				// We are coming here means we never found a match. Let's create a new
				// PreSufEntry pObject and edit it.
				bool bAddNewEntry2 = true;
				pPreSufEntry = new PreSufEntry();
				pPreSufEntry.SetSymbology(pStrSymbology);
				pPreSufEntry.SetIsAPrefix(false);

				PreSufDataSheetDlg dlg2 = new PreSufDataSheetDlg(m_pStrCodeID);
                dlg2.m_pStrData = pPreSufEntry.GetData();
				if(dlg2.ShowDialog() == DialogResult.OK) {
					pPreSufEntry.SetData(dlg2.m_pStrData, dlg2.m_pStrLeftData, dlg2.m_pStrRightData);
					if(bAddNewEntry2) {
						m_pObArrayPrefixSuffix.Add(pPreSufEntry);
					}
				}
				UpdatePrefixListBox();
			}
			return ;
		}

		/// <summary>
		/// Aux copy of OnEditPrefix, working on the aux list and its list box.
		/// </summary>
		private void OnAuxEditPrefix()  {
			PreSufEntry pPreSufEntry;
			string pStrSymbology = null;

			if(GetAuxCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(nIndex < m_pObArrayAuxPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayAuxPrefixSuffix[nIndex] as PreSufEntry;
                        if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							if(pExistingPreSufEntry.IsAPrefix() == true ) {
								bool bAddNewEntry = false;
								pPreSufEntry = pExistingPreSufEntry;

								// This means that a prefix for this particular symbology already exists. Let's edit
								PreSufDataSheetDlg dlg = new PreSufDataSheetDlg(m_pStrCodeID);
                                dlg.m_pStrData = pPreSufEntry.GetData();
								if(dlg.ShowDialog() == DialogResult.OK) {
									pPreSufEntry.SetData(dlg.m_pStrData, dlg.m_pStrLeftData, dlg.m_pStrRightData);
									if(bAddNewEntry) {
										m_pObArrayAuxPrefixSuffix.Add(pPreSufEntry);
									}
								}
								UpdateAuxPrefixListBox();
								return ;
							}
						}
						nIndex++;
					} while(nIndex < m_pObArrayAuxPrefixSuffix.Count);
				}
			
				// We are coming here means we never found a match. Let's create a new
				// PreSufEntry pObject and edit it.
				bool bAddNewEntry2 = true;
				pPreSufEntry = new PreSufEntry();
				pPreSufEntry.SetSymbology(pStrSymbology);
				pPreSufEntry.SetIsAPrefix(true);

				PreSufDataSheetDlg dlg2 = new PreSufDataSheetDlg(m_pStrCodeID);
                dlg2.m_pStrData = pPreSufEntry.GetData();
				if(dlg2.ShowDialog() == DialogResult.OK) {
					pPreSufEntry.SetData(dlg2.m_pStrData, dlg2.m_pStrLeftData, dlg2.m_pStrRightData);
					if(bAddNewEntry2) {
						m_pObArrayAuxPrefixSuffix.Add(pPreSufEntry);
					}
				}
				UpdateAuxPrefixListBox();
			}
			return ;
		}

		/// <summary>
		/// Aux copy of OnEditSuffix, working on the aux list and its list box.
		/// </summary>
		private void OnAuxEditSuffix()  {
			PreSufEntry pPreSufEntry;
			string pStrSymbology = null;

			if(GetAuxCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(nIndex < m_pObArrayAuxPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayAuxPrefixSuffix[nIndex] as PreSufEntry;
                        if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							if(pExistingPreSufEntry.IsAPrefix() == false ) {
								bool bAddNewEntry = false;
								pPreSufEntry = pExistingPreSufEntry;

								// This means that a suffix for this particular symbology already exists. Let's edit
								PreSufDataSheetDlg dlg = new PreSufDataSheetDlg(m_pStrCodeID);
                                dlg.m_pStrData = pPreSufEntry.GetData();
								if(dlg.ShowDialog() == DialogResult.OK) {
									pPreSufEntry.SetData(dlg.m_pStrData, dlg.m_pStrLeftData, dlg.m_pStrRightData);
									if(bAddNewEntry) {
										m_pObArrayAuxPrefixSuffix.Add(pPreSufEntry);
									}
								}
								UpdateAuxPrefixListBox();
								return ;
							}
						}
						nIndex++;
					} while(nIndex < m_pObArrayAuxPrefixSuffix.Count);
				}
			
				// We are coming here means we never found a match. Let's create a new
				// PreSufEntry pObject and edit it.
				bool bAddNewEntry2 = true;
				pPreSufEntry = new PreSufEntry();
				pPreSufEntry.SetSymbology(pStrSymbology);
				pPreSufEntry.SetIsAPrefix(false);

				PreSufDataSheetDlg dlg2 = new PreSufDataSheetDlg(m_pStrCodeID);
                dlg2.m_pStrData = pPreSufEntry.GetData();
				if(dlg2.ShowDialog() == DialogResult.OK) {
					pPreSufEntry.SetData(dlg2.m_pStrData, dlg2.m_pStrLeftData, dlg2.m_pStrRightData);
					if(bAddNewEntry2) {
						m_pObArrayAuxPrefixSuffix.Add(pPreSufEntry);
					}
				}
				UpdateAuxPrefixListBox();
			}
			return ;
		}

		/// <summary>
		/// Shared by the Add buttons of both format tabs; the selected tab's caption picks the main
		/// or aux wizard, so these strings must match the tab texts set in InitializeComponent.
		/// </summary>
		private void OnDataFormatAdd_Click(object sender, System.EventArgs e) {
			FormatKeyEntry pFormatKey = new FormatKeyEntry();
			// Marks the run as an add so Finish appends the new entry.
			m_bPreSufAdded = true;
			if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Data Format") {
				CreateDataFormatPages(ref m_pStrarraySymbology, ref m_pStrarrayTermID, pFormatKey, m_bAux);
			} else if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Aux Data Format") {
				CreateAuxDataFormatPages(ref m_pStrarraySymbology, ref m_pStrarrayTermID, pFormatKey, m_bAuxPresent);
			}
			// Opens the first page; the rest of the run happens inside this ShowDialog call.
			m_nCurrentChildFormIndex = 0;
			((Form)m_pDataFormatterChildForms[0]).ShowDialog();						
		}

		/// <summary>
		/// Each format tab's Edit button routes here, and the caption sends it to the editor for
		/// its own list.
		/// </summary>
		private void OnDataFormatEdit_Click(object sender, System.EventArgs e) {
			if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Data Format") {
				OnDataforEditButton();
			} else if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Aux Data Format") {
				OnAuxDataforEditButton();
			}
		}

		/// <summary>
		/// Delete All, Move Up, Move Down and Delete use the same caption test, passing true for
		/// the aux tab.
		/// </summary>
		private void OnDataFormatDeleteAll_Click(object sender, System.EventArgs e) {
			if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Aux Data Format") {
				OnDataforDeleteAllButton(true);
			} else if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Data Format")  {
				OnDataforDeleteAllButton(false);
			}
		}

		private void OnDataFormatMoveUp_Click(object sender, System.EventArgs e) {
			if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Aux Data Format") {
				OnDataforMoveupButton(true);
			} else if ( m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Data Format") {
				OnDataforMoveupButton(false);
			}
		}

		private void OnDataFormatMoveDown_Click(object sender, System.EventArgs e) {
			if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Aux Data Format") {
				OnDataforMovedownButton(true);
			} else if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Data Format") {
				OnDataforMovedownButton(false);
			}
		}

		private void OnPreSufDeleteAll_Click(object sender, System.EventArgs e) {
			OnDeleteAll_Click();
		}

		private void OnPreSufEdit_Click(object sender, System.EventArgs e) {
			// Same caption rule as OnAuxPreSufEdit_Click.
			if(((Control)sender).Text == "Edit Prefix") {
				OnEditPrefix();
			} else {
				OnEditSuffix();
			}
		}

		private void OnPreSufDelete_Click(object sender, System.EventArgs e) {
			OnDelete_Click();
		}

		private void OnDataFormatDelete_Click(object sender, System.EventArgs e) {
			if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Aux Data Format") {
				OnDataforDeleteButton(true);
			} else if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Data Format") {
				OnDataforDeleteButton(false);
			}
		}

		/// <summary>
		/// Only here are the radio choices turned back into "0", "1" or "2"; with none checked the
		/// string is kept, such as "HIDE_BUTTON". Setting DialogResult tells the caller's
		/// ShowDialog how the dialog ended.
		/// </summary>
		private void OnDataFormatterOK_Click(object sender, System.EventArgs e) {
			if (m_pRadioBtnOff.Checked)	{
				m_pStrFormatState = "0";
			} else if (m_pRadioBtnOn.Checked)	{
				m_pStrFormatState = "1";
			} else if (m_pRadioBtnRequired.Checked)	{
				m_pStrFormatState = "2";
			}
			if (m_pRadioBtnAuxOff.Checked) {
				m_pStrAuxFormatState = "0";
			} else if (m_pRadioBtnAuxOn.Checked) {
				m_pStrAuxFormatState = "1";
			} else if (m_pRadioBtnAuxRequired.Checked) {
				m_pStrAuxFormatState = "2";
			}
			
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Cancel only sets the result; list changes already made stay in the caller's lists.
		/// </summary>
		private void OnDataFormatterCancel_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnDataFormatterApply_Click(object sender, System.EventArgs e) {

		}

		/// <summary>
		/// Collects into f_pStrarraySymbology each symbology with no main entry, prefix or suffix,
		/// and returns whether any was found. Example: symbologies A, B, C with only a prefix for A
		/// give B and C and true; if all three have entries the result is empty and false.
		/// </summary>
		private bool SymbologiesToAdd( ref StringCollection f_pStrarraySymbology ) {
			int nIndexISymbology, nIndex;
			bool bToAdd = false;

			nIndexISymbology = 0;
			if(0 < m_pStrarraySymbology.Count) {
				do {
					bool bAlreadyAdded = false;
					nIndex = 0;
					if(0 < m_pObArrayPrefixSuffix.Count) {
						do {
							PreSufEntry pPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry ;
							if(m_pStrarraySymbology[nIndexISymbology] == pPreSufEntry.GetSymbology()) {
								// We already have this symbology added to the m_ArrayPrefixSuffix . Let's ignore it
								bAlreadyAdded = true;
								// One match is enough; the rest of the list is skipped.
								break;
							}
							nIndex++;
						} while(nIndex < m_pObArrayPrefixSuffix.Count) ;
					}
				
					if(!bAlreadyAdded) {
						// We never found a match in our m_ArrayPrefixSuffix
						// list. We want to show this symbology in our selection dlg. 
						f_pStrarraySymbology.Add(m_pStrarraySymbology[nIndexISymbology]);
						bToAdd = true;		
					}

					nIndexISymbology++;
				} while(nIndexISymbology < m_pStrarraySymbology.Count);
			}
			return bToAdd ;
		}

		/// <summary>
		/// Same filter against the aux list; a symbology already used on the main list can still be
		/// offered here.
		/// </summary>
		private bool AuxSymbologiesToAdd( ref StringCollection f_pStrarraySymbology ) {
			int nIndexISymbology, nIndex;
			bool bToAdd = false;

			nIndexISymbology = 0;
			if(0 < m_pStrarraySymbology.Count) {
				do {
					bool bAlreadyAdded = false;
					nIndex = 0;
					if(0 < m_pObArrayAuxPrefixSuffix.Count) {
						do {
							PreSufEntry pPreSufEntry = m_pObArrayAuxPrefixSuffix[nIndex] as PreSufEntry ;
							if(m_pStrarraySymbology[nIndexISymbology] == pPreSufEntry.GetSymbology()) {
								// We already have this symbology added to the m_ArrayAuxPrefixSuffix . Let's ignore it
								bAlreadyAdded = true;
								break;
							}
							nIndex++;
						} while(nIndex < m_pObArrayAuxPrefixSuffix.Count) ;
					}
				
					if(!bAlreadyAdded) {
						// We never found a match in our m_ArrayAuxPrefixSuffix
						// list. We want to show this symbology in our selection dlg. 
						f_pStrarraySymbology.Add(m_pStrarraySymbology[nIndexISymbology]);
						bToAdd = true;		
					}

					nIndexISymbology++;
				} while(nIndexISymbology < m_pStrarraySymbology.Count);
			}
			return bToAdd ;
		}

		/// <summary>
		/// For each of the four strings, "1" checks its box and "HIDE_BUTTON" hides it; any other
		/// value leaves the box visible and unchecked. A hidden box never fires its handler, so its
		/// string keeps "HIDE_BUTTON" for the caller.
		/// </summary>
		private void UpdateCheckBoxes() {
			if(m_pStrPrefixOn == "1") {
				m_ChkBxPrefixOn.Checked = true;
			} else if(m_pStrPrefixOn == "HIDE_BUTTON") {
				m_ChkBxPrefixOn.Visible = false;
			}
		
			if(m_pStrSuffixOn == "1") {
				m_ChkBxSuffixOn.Checked = true;
			} else if(m_pStrSuffixOn == "HIDE_BUTTON") {
				m_ChkBxSuffixOn.Visible = false;
			}
		
			if(m_pStrAimIDState == "1") {
				m_ChkBxAimId.Checked = true;
			} else if(m_pStrAimIDState == "HIDE_BUTTON") {
				m_ChkBxAimId.Visible = false;
			}
		
			if(m_pStrCodeIDState == "1") {
				m_ChkBxCodeId.Checked = true;
			} else if(m_pStrCodeIDState == "HIDE_BUTTON") {
				m_ChkBxCodeId.Visible = false;
			}
		}

		/// <summary>
		/// The symbology of the selected prefix/suffix entry; false when none is selected.
		/// </summary>
		private bool GetCurrentSelection(ref string f_pStrSymbology) {
			return GetSelectedSymbology(m_LstBxPrefix, m_pObArrayPrefixSuffix, ref f_pStrSymbology);
		}

		private bool GetAuxCurrentSelection(ref string f_pStrSymbology) {
			return GetSelectedSymbology(m_pLstBxAuxSymbology, m_pObArrayAuxPrefixSuffix, ref f_pStrSymbology);
		}

		/// <summary>
		/// Maps the list box index straight to the list, which holds because the Fill methods add
		/// one line per entry in list order. No selection (-1) or an index past the list gives
		/// false and leaves f_pStrSymbology unchanged.
		/// </summary>
		private static bool GetSelectedSymbology(ListBox f_pLstBx, ArrayList f_pObArray, ref string f_pStrSymbology) {
			int nSel = f_pLstBx.SelectedIndex;
			if(nSel < 0 || nSel >= f_pObArray.Count) {
				return false;
			}
			f_pStrSymbology = ((PreSufEntry)f_pObArray[nSel]).GetSymbology();
			return true;
		}

		private void UpdatePrefixListBox() {
			FillPrefixListBox(m_LstBxPrefix, m_pObArrayPrefixSuffix);
		}

		private void UpdateAuxPrefixListBox() {
			FillPrefixListBox(m_pLstBxAuxSymbology, m_pObArrayAuxPrefixSuffix);
		}

		private void UpdateFormatListBox() {
			FillFormatListBox(m_pLstBxDataFormat, m_pObArrayFormat);
		}

		private void UpdateAuxFormatListBox() {
			FillFormatListBox(m_pLstBxAuxTermId, m_pObArrayAuxFormat);
		}

		/// <summary>
		/// One line per entry, in list order (symbology, prefix or suffix, data); the selection
		/// stays on its line when it still exists.
		/// </summary>
		private static void FillPrefixListBox(ListBox f_pLstBx, ArrayList f_pObArray) {
			// Items.Clear resets the selection, so the old index is saved first.
			int nSel = f_pLstBx.SelectedIndex;
			f_pLstBx.Items.Clear();
			foreach(PreSufEntry pPreSufEntry in f_pObArray) {
				// Padded columns: symbology left-aligned in 20 characters, "Prefix" or "Suffix" in
				// 7, then the data.
				f_pLstBx.Items.Add(String.Format("{0,-20} {1,-7} {2}", pPreSufEntry.GetSymbology(), pPreSufEntry.IsAPrefix() ? "Prefix" : "Suffix", pPreSufEntry.GetData()));
			}
			f_pLstBx.SelectedIndex = Math.Min(nSel, f_pLstBx.Items.Count - 1);
		}

		/// <summary>
		/// One line per format, in list order: terminal, symbology, length, primary or alternate,
		/// commands.
		/// </summary>
		private static void FillFormatListBox(ListBox f_pLstBx, ArrayList f_pObArray) {
			int nSel = f_pLstBx.SelectedIndex;
			f_pLstBx.Items.Clear();
			foreach(FormatKeyEntry pFormatKey in f_pObArray) {
				string pStrPrimary = null;
				pFormatKey.GetPrimary(ref pStrPrimary);
				// A code length of "#" is shown as "Any".
				string pStrLength = pFormatKey.GetCodeLength() == "#" ? "Any" : pFormatKey.GetCodeLength();
				// A primary value of null or "0" shows as "Primary", anything else as "Alternate"
				// plus the value, so "2" gives "Alternate 2".
				f_pLstBx.Items.Add(String.Format("{0,-13} {1,-16} {2,-5} {3,-12} {4}", pFormatKey.GetTermID(), pFormatKey.GetSymbology(), pStrLength,
					pStrPrimary == null || pStrPrimary == "0" ? "Primary" : "Alternate " + pStrPrimary, pFormatKey.GetData()));
			}
			f_pLstBx.SelectedIndex = Math.Min(nSel, f_pLstBx.Items.Count - 1);
		}

		/// <summary>
		/// Removes every entry with the selected line's symbology, so a prefix and a suffix for it
		/// both go.
		/// </summary>
		private void OnDelete_Click()  {
			string pStrSymbology = null;
            if(GetCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(0 < m_pObArrayPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry;
						if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							// Dispose runs before RemoveAt, while the entry is still reachable
							// through the list.
							pExistingPreSufEntry.Dispose();
							m_pObArrayPrefixSuffix.RemoveAt(nIndex);
							// Stepping back after RemoveAt keeps the index on the entry that slid
							// into this slot. Example: [X prefix, X suffix, Y prefix] with X
							// selected removes at index 0 twice, then checks Y at index 0 and
							// stops.
							nIndex--;
						}
						nIndex++;
					} while(nIndex < m_pObArrayPrefixSuffix.Count);
				}
				UpdatePrefixListBox();
			}
		}
		
		/// <summary>
		/// Disposes and removes every main prefix/suffix entry, then refreshes the list box.
		/// </summary>
		private void OnDeleteAll_Click()  {
			int nIndex = 0;
			if(0 < m_pObArrayPrefixSuffix.Count) {
				do {
					PreSufEntry pExistingPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry;
					// Each entry gets Dispose before Clear. After Clear the entries can no longer
					// be reached from this list.
					pExistingPreSufEntry.Dispose();
					nIndex++;
				} while(nIndex < m_pObArrayPrefixSuffix.Count);
			}

			m_pObArrayPrefixSuffix.Clear();
			UpdatePrefixListBox();
		}

		/// <summary>
		/// Stores the box as "1" or "0"; the caller reads it through PrefixOn. The three handlers
		/// below do the same for their own strings.
		/// </summary>
		private void OnPrefixEnable_Check(object sender, System.EventArgs e) {
			int bCheck = ((CheckBox)sender).Checked ? 1 : 0;

			m_pStrPrefixOn = bCheck.ToString();
		}
	
		private void OnSuffixEnable_Check(object sender, System.EventArgs e) {
			int bCheck = ((CheckBox)sender).Checked ? 1 : 0;
			
			m_pStrSuffixOn = bCheck.ToString();
		}
	
		private void OnPrefixCodid_Check(object sender, System.EventArgs e) {
			int bCheck = ((CheckBox)sender).Checked ? 1 : 0;

			m_pStrCodeIDState = bCheck.ToString();
		}
	
		private void OnPrefixAimid_Check(object sender, System.EventArgs e) {
			int bCheck = ((CheckBox)sender).Checked ? 1 : 0;
			
			m_pStrAimIDState = bCheck.ToString();
		}

		/// <summary>
		/// Aux counterpart of OnPrefixSuffixAdd_Click: offers only symbologies without an aux entry
		/// and runs the aux wizard.
		/// </summary>
		private void OnAuxPreSufAdd_Click(object sender, System.EventArgs e) {
			bool bRet ;
			StringCollection pStrarraySymbology = new StringCollection();
			bRet = AuxSymbologiesToAdd(ref pStrarraySymbology);
			if(bRet) {
				PreSufEntry pAuxPrefixSuffix = new PreSufEntry();
				m_pAuxPrefixSuffix = pAuxPrefixSuffix;
				CreateAuxPrefixSuffixPages(ref pStrarraySymbology, ref pAuxPrefixSuffix);
				m_nCurrentChildFormIndex = 0;
				((Form)m_pDataFormatterChildForms[0]).ShowDialog();						
			}
		}

		private void OnAuxPreSufEdit_Click(object sender, System.EventArgs e) {
			// Both Edit buttons of the aux tab share this handler; the caption "Edit Prefix" picks
			// the prefix and any other caption the suffix.
			if(((Control)sender).Text == "Edit Prefix") {
				OnAuxEditPrefix();
			} else {
				OnAuxEditSuffix();
			}
		}

		/// <summary>
		/// Aux counterpart of OnDelete_Click: removes every aux entry with the selected line's
		/// symbology.
		/// </summary>
		private void OnAuxDelete_Click(object sender, System.EventArgs e) {
			string pStrSymbology = null;
            if(GetAuxCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(0 < m_pObArrayAuxPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayAuxPrefixSuffix[nIndex] as PreSufEntry;
						if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							pExistingPreSufEntry.Dispose();
							m_pObArrayAuxPrefixSuffix.RemoveAt(nIndex);
							nIndex--;
						}
						nIndex++;
					} while(nIndex < m_pObArrayAuxPrefixSuffix.Count);
				}
				UpdateAuxPrefixListBox();
			}
		}
		
		/// <summary>
		/// Disposes every aux prefix/suffix entry, then empties the list and the list box.
		/// </summary>
		private void OnAuxDeleteAll_Click(object sender, System.EventArgs e) {
			int nIndex = 0;
			if(0 < m_pObArrayAuxPrefixSuffix.Count) {
				do {
					PreSufEntry pExistingPreSufEntry = m_pObArrayAuxPrefixSuffix[nIndex] as PreSufEntry;
					pExistingPreSufEntry.Dispose();
					nIndex++;
				} while(nIndex < m_pObArrayAuxPrefixSuffix.Count);
			}

			m_pObArrayAuxPrefixSuffix.Clear();
			UpdateAuxPrefixListBox();
		}

		/// <summary>
		/// f_bAuxTabPage picks the list: every format entry in it is disposed, the list emptied and
		/// its list box refreshed.
		/// </summary>
		private void OnDataforDeleteAllButton(bool f_bAuxTabPage) {
			int nIndex;
			if (f_bAuxTabPage) {
				nIndex = 0;
				if (0 < m_pObArrayAuxFormat.Count) {
					do {
						FormatKeyEntry pExistingDataFormatKeyEntry = m_pObArrayAuxFormat[nIndex] as FormatKeyEntry;
						// Every aux format entry gets Dispose before the list is cleared.
						pExistingDataFormatKeyEntry.Dispose();
						nIndex++;
					} while (nIndex < m_pObArrayAuxFormat.Count);
				}

				m_pObArrayAuxFormat.Clear();
				UpdateAuxFormatListBox();
			} else {
				nIndex = 0;
				if (0 < m_pObArrayFormat.Count) {
					do {
						FormatKeyEntry pExistingDataFormatKeyEntry = m_pObArrayFormat[nIndex] as FormatKeyEntry;
						pExistingDataFormatKeyEntry.Dispose();
						nIndex++;
					} while (nIndex < m_pObArrayFormat.Count);
				}

				m_pObArrayFormat.Clear();
				UpdateFormatListBox();
			}
		}

		/// <summary>
		/// Runs the data format wizard on the selected format; Finish changes it in place.
		/// </summary>
		private void OnDataforEditButton() {
			int nSel = m_pLstBxDataFormat.SelectedIndex;
			// Without a valid selection nothing opens.
			if(nSel < 0 || nSel >= m_pObArrayFormat.Count) {
				return;
			}
			m_bPreSufAdded = false;
			// The selected entry itself goes to the wizard, so Finish edits it in place without
			// adding.
			CreateDataFormatPages(ref m_pStrarraySymbology, ref m_pStrarrayTermID, (FormatKeyEntry)m_pObArrayFormat[nSel], false);
			m_nCurrentChildFormIndex = 0;
			((Form)m_pDataFormatterChildForms[0]).ShowDialog();
		}

		/// <summary>
		/// Aux counterpart of OnDataforEditButton, on the aux list box and list.
		/// </summary>
		private void OnAuxDataforEditButton() {
			int nSel = m_pLstBxAuxTermId.SelectedIndex;
			if(nSel < 0 || nSel >= m_pObArrayAuxFormat.Count) {
				return;
			}
			m_bPreSufAdded = false;
			CreateAuxDataFormatPages(ref m_pStrarraySymbology, ref m_pStrarrayTermID, (FormatKeyEntry)m_pObArrayAuxFormat[nSel], true);
			m_nCurrentChildFormIndex = 0;
			((Form)m_pDataFormatterChildForms[0]).ShowDialog();
		}

		/// <summary>
		/// Removes only the selected format; the refill clamps the selection to the new last line
		/// when the removed one was last.
		/// </summary>
		private void OnDataforDeleteButton(bool f_bAuxTabPage) {
			ListBox pLstBx = f_bAuxTabPage ? m_pLstBxAuxTermId : m_pLstBxDataFormat;
			ArrayList pObArrayFormat = f_bAuxTabPage ? m_pObArrayAuxFormat : m_pObArrayFormat;
			int nSel = pLstBx.SelectedIndex;
			if(nSel < 0 || nSel >= pObArrayFormat.Count) {
				return;
			}
			((FormatKeyEntry)pObArrayFormat[nSel]).Dispose();
			pObArrayFormat.RemoveAt(nSel);
			FillFormatListBox(pLstBx, pObArrayFormat);
		}

		/// <summary>
		/// Swaps the selected format with the one before it (up) or after it (down); the selection
		/// follows the format. Nothing happens at either end of the list.
		/// </summary>
		private void OnDataforMoveupButton(bool f_bAuxTabPage) {
			MoveFormat(f_bAuxTabPage, -1);
		}

		private void OnDataforMovedownButton(bool f_bAuxTabPage) {
			MoveFormat(f_bAuxTabPage, 1);
		}

		/// <summary>
		/// Example: with index 2 selected, f_nStep -1 swaps items 1 and 2, refills and selects 1;
		/// index 0 moving up gives nNew -1, and the last index moving down gives nNew equal to
		/// Count, so both return.
		/// </summary>
		private void MoveFormat(bool f_bAuxTabPage, int f_nStep) {
			ListBox pLstBx = f_bAuxTabPage ? m_pLstBxAuxTermId : m_pLstBxDataFormat;
			ArrayList pObArrayFormat = f_bAuxTabPage ? m_pObArrayAuxFormat : m_pObArrayFormat;
			int nSel = pLstBx.SelectedIndex, nNew = nSel + f_nStep;
			if(nSel < 0 || nNew < 0 || nNew >= pObArrayFormat.Count) {
				return;
			}
			object pFormatKey = pObArrayFormat[nSel];
			pObArrayFormat[nSel] = pObArrayFormat[nNew];
			pObArrayFormat[nNew] = pFormatKey;
			FillFormatListBox(pLstBx, pObArrayFormat);
			// Set after the refill, which would otherwise keep the old index and leave the
			// selection on the other format.
			pLstBx.SelectedIndex = nNew;
		}

		/// <summary>
		/// Looks up a message text by its id through the application settings.
		/// </summary>
		private string GetStringLiteral(string f_pStrLiteralId) {
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}

		/// <summary>
		/// Handles the location events of the data format pages only. While
		/// m_nCurrentChildFormIndex is above 0, every page of the chain is set to the new location,
		/// so Back and Next show pages at the same spot; while the first page is on top nothing is
		/// moved.
		/// </summary>
		private void UpdateFormsLocation(object sender, Point form_loc) {
			int nIndex = 0;
			Point pt = new Point();
			Size sz;
			pt = form_loc ;
			Size szInit = new Size();
			if (m_nCurrentChildFormIndex > 0) {
				string pStrName = ((Form)sender).Text;
				sz = ((Form)sender).Size;
				szInit = sz ;
				// A zero X counts as unset, since AddWizardPages resets m_prevPoint to (0,0).
				if (m_prevPoint.X == 0) {
					m_prevPoint = form_loc;
				}
				szInit.Height = szInit.Height - 20;
				szInit.Width = szInit.Width - 20;
				nIndex = 0;
				if (0 < m_pDataFormatterChildForms.Count) {
					do {
						pt = form_loc;
						((Form)m_pDataFormatterChildForms[nIndex]).Location = pt;
						nIndex++;
					} while (nIndex < m_pDataFormatterChildForms.Count) ;
				}
				m_prevPoint = form_loc;
			}
		}

		private void AddValueToDataGrid()  {
		}

		private void PrefixSuffixTabPage_Click(object sender, System.EventArgs e) {	
				
		}

}
}
