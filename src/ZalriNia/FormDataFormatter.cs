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

		private System.Drawing.Point m_prevPoint ;
		private System.Collections.ArrayList m_pDataFormatterChildForms = new ArrayList();
		private int m_nCurrentChildFormIndex ;
		private static int MAX_PRE_SUF_DLGS = 3;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button m_BtnAddPrefix;
        private System.Windows.Forms.ListBox m_LstBxPrefix;

		private System.Collections.Specialized.StringCollection m_pStrarraySymbology;
		private System.Collections.ArrayList m_pObArrayPrefixSuffix;
		private ArrayList m_pObArrayFormat;
		private ArrayList m_pObArrayAuxPrefixSuffix;
		private ArrayList m_pObArrayAuxFormat;
		private ArrayList m_pStrarrayTermID;
		private Font m_Font;
		private bool m_bAuxPresent;
		private bool m_bAux;
		private string m_pStrCodeID;
		private string m_pStrFormatState;
        private string m_pStrAuxFormatState;		
		

	private System.Windows.Forms.TabControl m_TabCntrlDataFormatter;

	private System.Windows.Forms.GroupBox m_GrpBxTransmit;

	private System.Windows.Forms.CheckBox m_ChkBxAimId;

	private System.Windows.Forms.CheckBox m_ChkBxCodeId;

	private System.Windows.Forms.GroupBox m_GrpBxDataEnable;

	private System.Windows.Forms.CheckBox m_ChkBxSuffixOn;

	private System.Windows.Forms.CheckBox m_ChkBxPrefixOn;

	private PreSufEntry m_pPrefixSuffix ;

	private FormatKeyEntry m_pFormatKey ;

	public string m_pStrPrefixOn;

	public string m_pStrSuffixOn;

	public string m_pStrCodeIDState;

	public string m_pStrAimIDState;

	private System.Windows.Forms.RadioButton m_pRadioBtnRequired;

	private System.Windows.Forms.RadioButton m_pRadioBtnOn;

	private System.Windows.Forms.RadioButton m_pRadioBtnOff;

	private System.Windows.Forms.GroupBox m_pGrpBxFormatterState;

	private System.Windows.Forms.ListBox m_pLstBxDataFormat;

	public  PreSufSymbologyDlg m_pPreSufSymbology ;

	public  PreSufSelectDlg m_pPreSufSelect ;

	public  PreSufSelectDataDlg m_pPreSufData ;

	public  TermIdSelectionDlg m_pFormatTermIDPage ;

	public  PrimAltSelectionDlg m_pFormatAltPage ;

	public  CodeLengthSelectionDlg m_pFormatLengthPage ;

	public  DataSelectionDlg m_pFormatDataPage ;

	public  FormatSymbologySelectionDlg m_pFormatSymbolPage ;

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

        private bool m_bPreSufAdded;
		private System.ComponentModel.Container components = null;
	
		/// <summary>
		/// Starts from the caller's current settings. The flag strings use "1" for on, and
		/// "HIDE_BUTTON" hides the matching check box.
		/// </summary>
		public FormDataFormatter(string f_pStrCodeID,ref ArrayList f_pObArrayPrefixSuffix, ref ArrayList f_pObArrayFormat,
			ref ArrayList f_pObArrayAuxPrefixSuffix, ref ArrayList f_pObArrayAuxFormat, StringCollection f_pStrarraySymbology, ref ArrayList f_pStrarrayTermID,
			string f_pStrPrefixOn, string f_pStrSuffixOn, string f_pStrCodeIDState, string f_pStrAimIDState, string f_pStrFormatState, string f_pStrAuxFormatState, bool f_bAuxPresent,
			string f_pStrFormCaption ) {
			
			InitializeComponent();
			StartPosition = FormStartPosition.CenterScreen ;
			
			// The lists are held by reference, not copied, so every add, delete and clear made
			// here is seen by the caller. The state strings go back only through the properties.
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
						
		}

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

		public string FormatState
		{
			get { return m_pStrFormatState; }
		}


		protected override void Dispose( bool disposing ){
			if( disposing )	{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void button1_Click(object sender, System.EventArgs e) {
		}
		
		private void OnOk_Click(object sender, System.EventArgs e) {
			
		}


		private void OnPrefixSuffixAdd_Click(object sender, System.EventArgs e) {
			bool bRet ;
			StringCollection pStrarraySymbology = new StringCollection();
			bRet = SymbologiesToAdd(ref pStrarraySymbology);
			// When no symbology is left to offer, no wizard is built or shown.
			if(bRet) {
				PreSufEntry pPrefixSuffix = new PreSufEntry();
				m_pPrefixSuffix = pPrefixSuffix;
				CreatePrefixSuffixPages(ref pStrarraySymbology, ref pPrefixSuffix);
				// Reset before showing the first page so Back steps through the newly built chain
				// from zero.
				m_nCurrentChildFormIndex = 0;
				((Form)m_pDataFormatterChildForms[0]).ShowDialog();						
			}
		}

		public void OnBack_Click(object sender, System.EventArgs e)  {
			int nIndex = m_nCurrentChildFormIndex - 1;
			// On the first page nIndex is -1 and Back is ignored. Otherwise the active page is
			// closed and the index moves to the previous page.
			if(nIndex != -1 ) {
				Form pDataSheetDlg = Form.ActiveForm;
				pDataSheetDlg.Close();
				m_nCurrentChildFormIndex = nIndex ;
			}
		}

		public void OnCancel_Click(object sender, System.EventArgs e)  {
			int nIndex = 0;
			// Closes every page in the chain, not only the active one, so the whole wizard is
			// dismissed at once.
			if(0 < m_pDataFormatterChildForms.Count) {
				do {
					Form pForm = m_pDataFormatterChildForms[nIndex] as Form;
	                pForm.Close();
					nIndex++;
				} while(nIndex < m_pDataFormatterChildForms.Count);
			}
			
		}

		/// <summary>
		/// Edits the prefix for the selected symbology, creating it if none exists. Nothing happens
		/// when there is no selection.
		/// </summary>
		private void OnEditPrefix()  {
			PreSufEntry pPreSufEntry;
			string pStrSymbology = null;

			if(GetCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(nIndex < m_pObArrayPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry;
                        // An existing entry must match both the symbology and the prefix flag. A
                        // suffix for the same symbology is passed over, so it is not overwritten.
                        if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							if(pExistingPreSufEntry.IsAPrefix() == true ) {
								bool bAddNewEntry = false;
								pPreSufEntry = pExistingPreSufEntry;
								// This means that a prefix for this particular symbology already exists. Let's edit
								PreSufDataSheetDlg dlg = new PreSufDataSheetDlg(m_pStrCodeID);
                                dlg.m_pStrData = pPreSufEntry.GetData();
								if(dlg.ShowDialog() == DialogResult.OK) {
									// The existing entry is changed in place, so the change is
									// already in the list and no Add is needed.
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
				// No prefix exists yet for this symbology, so a fresh entry gets its symbology and
				// prefix flag before its data is shown for editing.
				pPreSufEntry = new PreSufEntry();
				pPreSufEntry.SetSymbology(pStrSymbology);
				pPreSufEntry.SetIsAPrefix(true);
				PreSufDataSheetDlg dlg2 = new PreSufDataSheetDlg(m_pStrCodeID);
                dlg2.m_pStrData = pPreSufEntry.GetData();
                // A new entry is added only when the sheet returns OK. Cancelling leaves the list
                // unchanged.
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
								// Prefixes and suffixes share one list, so the suffix path
								// refreshes the prefix list box too.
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

		private void OnDataFormatAdd_Click(object sender, System.EventArgs e) {
			FormatKeyEntry pFormatKey = new FormatKeyEntry();
			m_bPreSufAdded = true;
			// The tab is picked by its caption text, so renaming either tab page stops these
			// buttons from acting on it.
			if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Data Format") {
				CreateDataFormatPages(ref m_pStrarraySymbology, ref m_pStrarrayTermID, pFormatKey, m_bAux);
			} else if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Aux Data Format") {
				CreateAuxDataFormatPages(ref m_pStrarraySymbology, ref m_pStrarrayTermID, pFormatKey, m_bAuxPresent);
			}
			// Reset to the first page so Back counts from zero.
			m_nCurrentChildFormIndex = 0;
			((Form)m_pDataFormatterChildForms[0]).ShowDialog();						
		}

		private void OnDataFormatEdit_Click(object sender, System.EventArgs e) {
			if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Data Format") {
				OnDataforEditButton();
			} else if (m_TabCntrlDataFormatter.SelectedTab.Text.ToString() == "Aux Data Format") {
				OnAuxDataforEditButton();
			}
		}

		/// <summary>
		/// Clears the list that belongs to the selected tab. On any other tab nothing happens.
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

		private void OnDataFormatterOK_Click(object sender, System.EventArgs e) {
			// The state is stored as "0", "1" or "2" for Off, On and Required. If no radio button
			// is checked, the incoming state is kept.
			if (m_pRadioBtnOff.Checked)	{
				m_pStrFormatState = "0";
			} else if (m_pRadioBtnOn.Checked)	{
				m_pStrFormatState = "1";
			} else if (m_pRadioBtnRequired.Checked)	{
				m_pStrFormatState = "2";
			}
			
			Close();
		}

		private void OnDataFormatterCancel_Click(object sender, System.EventArgs e) {
			Close();
		}

		private void OnDataFormatterApply_Click(object sender, System.EventArgs e) {

		}

		/// <summary>
		/// Fills f_pStrarraySymbology with the symbologies that have no entry yet and returns
		/// whether any were found.
		/// </summary>
		private bool SymbologiesToAdd( ref StringCollection f_pStrarraySymbology ) {
			int nIndexISymbology, nIndex;
			bool bToAdd = false;

			nIndexISymbology = 0;
			// Returns false when every symbology already has an entry, and also when the symbology
			// list is empty.
			if(0 < m_pStrarraySymbology.Count) {
				do {
					bool bAlreadyAdded = false;
					nIndex = 0;
					if(0 < m_pObArrayPrefixSuffix.Count) {
						do {
							PreSufEntry pPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry ;
							// Any entry for the symbology, prefix or suffix, counts as already
							// added. Example: symbologies A, B, C with entries for A and C offer
							// only B, and the method returns true.
							if(m_pStrarraySymbology[nIndexISymbology] == pPreSufEntry.GetSymbology()) {
								// We already have this symbology added to the m_ArrayPrefixSuffix . Let's ignore it
								bAlreadyAdded = true;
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
							// Same rule as SymbologiesToAdd, but checked against the aux list. The
							// candidates still come from the shared symbology collection.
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

		private void UpdateCheckBoxes() {
			// "1" checks the box and "HIDE_BUTTON" hides it. Any other value leaves the box as the
			// designer set it.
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
		/// Removes every entry for the selected symbology. With no selection nothing changes.
		/// </summary>
		private void OnDelete_Click()  {
			string pStrSymbology = null;
            if(GetCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(0 < m_pObArrayPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry;
						// Matching is by symbology only, so both the prefix and the suffix entry
						// for the selected symbology are removed.
						if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							// __dtor runs before RemoveAt, while the entry is still reachable
							// through the list.
							pExistingPreSufEntry.__dtor();
							m_pObArrayPrefixSuffix.RemoveAt(nIndex);
							// RemoveAt shifts the next entry into nIndex, so stepping back one
							// makes the following nIndex++ land on it again. Without this, the
							// entry right after a removed match would be skipped.
							nIndex--;
						}
						nIndex++;
					} while(nIndex < m_pObArrayPrefixSuffix.Count);
				}
				UpdatePrefixListBox();
			}
		}
		
		private void OnDeleteAll_Click()  {
			int nIndex = 0;
			if(0 < m_pObArrayPrefixSuffix.Count) {
				do {
					PreSufEntry pExistingPreSufEntry = m_pObArrayPrefixSuffix[nIndex] as PreSufEntry;
					// Each entry gets __dtor before Clear. After Clear the entries can no longer
					// be reached from this list.
					pExistingPreSufEntry.__dtor();
					nIndex++;
				} while(nIndex < m_pObArrayPrefixSuffix.Count);
			}

			m_pObArrayPrefixSuffix.Clear();
			UpdatePrefixListBox();
		}

		private void OnPrefixEnable_Check(object sender, System.EventArgs e) {
			// Stored as "1" or "0", the same encoding UpdateCheckBoxes reads.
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

		private void OnAuxPreSufAdd_Click(object sender, System.EventArgs e) {
			bool bRet ;
			StringCollection pStrarraySymbology = new StringCollection();
			bRet = AuxSymbologiesToAdd(ref pStrarraySymbology);
			// Same as the primary add. The aux list decides which symbologies are offered, and
			// nothing opens when none remain.
			if(bRet) {
				PreSufEntry pAuxPrefixSuffix = new PreSufEntry();
				m_pAuxPrefixSuffix = pAuxPrefixSuffix;
				CreateAuxPrefixSuffixPages(ref pStrarraySymbology, ref pAuxPrefixSuffix);
				m_nCurrentChildFormIndex = 0;
				((Form)m_pDataFormatterChildForms[0]).ShowDialog();						
			}
		}

		private void OnAuxPreSufEdit_Click(object sender, System.EventArgs e) {
			// The button caption chooses the path. Any caption other than "Edit Prefix" edits a
			// suffix.
			if(((Control)sender).Text == "Edit Prefix") {
				OnAuxEditPrefix();
			} else {
				OnAuxEditSuffix();
			}
		}

		private void OnAuxDelete_Click(object sender, System.EventArgs e) {
			string pStrSymbology = null;
            if(GetAuxCurrentSelection(ref pStrSymbology)) {
				int nIndex = 0;
				if(0 < m_pObArrayAuxPrefixSuffix.Count) {
					do {
						PreSufEntry pExistingPreSufEntry = m_pObArrayAuxPrefixSuffix[nIndex] as PreSufEntry;
						if(pStrSymbology == pExistingPreSufEntry.GetSymbology()) {
							pExistingPreSufEntry.__dtor();
							m_pObArrayAuxPrefixSuffix.RemoveAt(nIndex);
							// Stepping back after RemoveAt re-examines the entry that slid into
							// this slot, so adjacent prefix and suffix entries for one symbology
							// are both removed.
							nIndex--;
						}
						nIndex++;
					} while(nIndex < m_pObArrayAuxPrefixSuffix.Count);
				}
				UpdateAuxPrefixListBox();
			}
		}
		
		private void OnAuxDeleteAll_Click(object sender, System.EventArgs e) {
			int nIndex = 0;
			if(0 < m_pObArrayAuxPrefixSuffix.Count) {
				do {
					PreSufEntry pExistingPreSufEntry = m_pObArrayAuxPrefixSuffix[nIndex] as PreSufEntry;
					pExistingPreSufEntry.__dtor();
					nIndex++;
				} while(nIndex < m_pObArrayAuxPrefixSuffix.Count);
			}

			m_pObArrayAuxPrefixSuffix.Clear();
			UpdateAuxPrefixListBox();
		}

		/// <summary>
		/// The flag selects the aux or the primary format list. Only the matching list box is
		/// refreshed.
		/// </summary>
		private void OnDataforDeleteAllButton(bool f_bAuxTabPage) {
			int nIndex;
			if (f_bAuxTabPage) {
				nIndex = 0;
				if (0 < m_pObArrayAuxFormat.Count) {
					do {
						FormatKeyEntry pExistingDataFormatKeyEntry = m_pObArrayAuxFormat[nIndex] as FormatKeyEntry;
						// Every aux format entry gets __dtor before the list is cleared.
						pExistingDataFormatKeyEntry.__dtor();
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
						pExistingDataFormatKeyEntry.__dtor();
						nIndex++;
					} while (nIndex < m_pObArrayFormat.Count);
				}

				m_pObArrayFormat.Clear();
				UpdateFormatListBox();
			}
		}

		private string GetStringLiteral(string f_pStrLiteralId) {
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}

		private void UpdateFormsLocation(object sender, Point form_loc) {
			int nIndex = 0;
			Point pt = new Point();
			Size sz;
			pt = form_loc ;
			Size szInit = new Size();
			// Only pages after the first are moved. Every page in the chain is given the same
			// location, so each page opens at the point passed in.
			if (m_nCurrentChildFormIndex > 0) {
				string pStrName = Form.ActiveForm.Text;
				sz = Form.ActiveForm.Size;
				szInit = sz ;
				// m_prevPoint is taken from the first location seen while its X is still zero.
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
