/*
 * Edits ten string sets in a dialog. Each set has a name, a comments-allowed flag and eleven
 * strings for keys F2 to F12, stored in the INI file next to the executable. Load reads every set
 * from the file into m_strTempStringSet and shows one set in the text boxes. Switching the combo
 * box writes the boxes back into the row of the set being left, then fills them from the new set.
 * Save, or Yes in the closing prompt, writes all sets back to the file and copies the strings into
 * the static array exposed by Strings; m_bIsTextIsUpdating keeps the code's own loads from
 * counting as edits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO ;

using ZalriNia;

namespace ZalriNia
{
	public partial class StringSetModifier : System.Windows.Forms.Form
	{
		System.ComponentModel.Container m_components = null;
		
		private System.Windows.Forms.Label      m_lSetName                  ;
		private System.Windows.Forms.ComboBox   m_cmbStrSet                 ;
 		private System.Windows.Forms.CheckBox   m_chkComments               ;
		
		private System.Windows.Forms.Label      m_lF2            ;
		private System.Windows.Forms.Label      m_lF3            ;
		private System.Windows.Forms.Label      m_lF4            ;
		private System.Windows.Forms.Label      m_lF5            ;
		private System.Windows.Forms.Label      m_lF6           ;
		private System.Windows.Forms.Label      m_lF7           ;
		private System.Windows.Forms.Label      m_lF8            ;
		private System.Windows.Forms.Label      m_lF9          ;
		private System.Windows.Forms.Label      m_lF10          ;
		private System.Windows.Forms.Label      m_lF11           ;
		private System.Windows.Forms.Label      m_lF12          ;

		
		private System.Windows.Forms.TextBox      m_txtF2           ;
		private System.Windows.Forms.TextBox      m_txtF3           ;
		private System.Windows.Forms.TextBox      m_txtF4           ;
		private System.Windows.Forms.TextBox      m_txtF5           ;
		private System.Windows.Forms.TextBox      m_txtF6           ;
		private System.Windows.Forms.TextBox		m_txtF8           ;
		private System.Windows.Forms.TextBox      m_txtF9           ;
		private System.Windows.Forms.TextBox      m_txtF10          ;
		private System.Windows.Forms.TextBox      m_txtF11           ;
		private System.Windows.Forms.TextBox      m_txtF12          ;
		private System.Windows.Forms.TextBox		m_txtF7           ;

		private System.Windows.Forms.Button m_btnClear;
		private System.Windows.Forms.Button m_btnSave;
		private System.Windows.Forms.Button m_btnCancel;
		
		/// <summary>
		/// Name of the set chosen at load, put into the combo text once loading is done.
		/// </summary>
		private string m_pStrCombText ;
		/// <summary>
		/// Static, so any instance can read the strings through Strings, even after the dialog
		/// closes. Rows are sets 0 to 9, columns 0 to 10 hold F2 to F12, and column 11 is never
		/// written here.
		/// </summary>
		private static System.Array m_TempStringArray;
        /// <summary>
        /// Working copy indexed [set, key], with key 0 for F2 and key 10 for F12; edits stay here
        /// until saved.
        /// </summary>
        private string[,] m_strTempStringSet;
		private string[] m_pStrStringSetName ; 
		
		/// <summary>
		/// One comments flag per set, indexed like the combo items.
		/// </summary>
		private bool[] m_bCommentsAllowed ;
		/// <summary>
		/// Set by typing in the text boxes or the combo and cleared after the INI file is written;
		/// the closing prompt appears only while it is true.
		/// </summary>
		private bool m_bIsStringModified ;
		/// <summary>
		/// True while UpdateDisplay fills the boxes, so their TextChanged events don't mark the set
		/// modified.
		/// </summary>
		private bool m_bIsTextIsUpdating ;

		private System.IO.FileStream	m_fileStream	;
		private System.IO.StreamWriter	m_streamWriter	;
		private System.IO.StreamReader	m_streamReader	;
		/// <summary>The program's INI file next to the exe, one section per string set.</summary>
		private string m_pStrIniFileName = Path.Combine(Path.GetDirectoryName(typeof(StringSetModifier).Assembly.Location), "ZalriNia.ini") ;

		/// <summary>
		/// Set whose strings are in the text boxes; -1 means none, so SaveStrings stores nothing.
		/// </summary>
		public int m_nTempIndex ; 

		public StringSetModifier()
		{
			InitializeComponent();

			// Allocated here rather than in Load because the check box handler indexes it during
			// the first selection.
			m_bCommentsAllowed = new Boolean[10] ; 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_components != null)
					m_components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Null until the form has loaded; filled by SetArrayValue on Save, on Cancel or on Yes at
		/// closing.
		/// </summary>
		public System.Array Strings
		{
			get
			{ 	
				return m_TempStringArray ; 
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
			this.m_lSetName = new System.Windows.Forms.Label();
			this.m_cmbStrSet = new System.Windows.Forms.ComboBox();
			this.m_chkComments = new System.Windows.Forms.CheckBox();
			this.m_txtF2 = new System.Windows.Forms.TextBox();
			this.m_lF2 = new System.Windows.Forms.Label();
			this.m_txtF3 = new System.Windows.Forms.TextBox();
			this.m_lF3 = new System.Windows.Forms.Label();
			this.m_txtF4 = new System.Windows.Forms.TextBox();
			this.m_lF4 = new System.Windows.Forms.Label();
			this.m_txtF5 = new System.Windows.Forms.TextBox();
			this.m_lF5 = new System.Windows.Forms.Label();
			this.m_txtF6 = new System.Windows.Forms.TextBox();
			this.m_lF6 = new System.Windows.Forms.Label();
			this.m_txtF7 = new System.Windows.Forms.TextBox();
			this.m_lF7 = new System.Windows.Forms.Label();
			this.m_txtF8 = new System.Windows.Forms.TextBox();
			this.m_lF8 = new System.Windows.Forms.Label();
			this.m_txtF9 = new System.Windows.Forms.TextBox();
			this.m_lF9 = new System.Windows.Forms.Label();
			this.m_txtF10 = new System.Windows.Forms.TextBox();
			this.m_lF10 = new System.Windows.Forms.Label();
			this.m_lF11 = new System.Windows.Forms.Label();
			this.m_lF12 = new System.Windows.Forms.Label();
			this.m_txtF11 = new System.Windows.Forms.TextBox();
			this.m_txtF12 = new System.Windows.Forms.TextBox();
			this.m_btnClear = new System.Windows.Forms.Button();
			this.m_btnSave = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lSetName
			// 
			this.m_lSetName.Location = new System.Drawing.Point(16, 24);
			this.m_lSetName.Name = "m_lSetName";
			this.m_lSetName.Size = new System.Drawing.Size(64, 24);
			this.m_lSetName.TabIndex = 0;
			this.m_lSetName.Text = "Set Name:";
			this.m_lSetName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_cmbStrSet
			// 
			this.m_cmbStrSet.Items.AddRange(new object[] {
															 "String Set 1",
															 "String Set 2",
															 "String Set 3",
															 "String Set 4",
															 "String Set 5",
															 "String Set 6",
															 "String Set 7",
															 "String Set 8",
															 "String Set 9",
															 "String Set 10"});
			this.m_cmbStrSet.Location = new System.Drawing.Point(88, 24);
			this.m_cmbStrSet.Name = "m_cmbStrSet";
			this.m_cmbStrSet.Size = new System.Drawing.Size(152, 21);
			this.m_cmbStrSet.TabIndex = 1;
			this.m_cmbStrSet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_cmbStrSet_KeyPress);
			this.m_cmbStrSet.SelectedIndexChanged += new System.EventHandler(this.m_cmbStrSet_SelectedIndexChanged);
			this.m_cmbStrSet.SelectionChangeCommitted += new System.EventHandler(this.m_cmbStrSet_SelectionChangeCommitted);
			// 
			// m_chkComments
			// 
			this.m_chkComments.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_chkComments.Location = new System.Drawing.Point(256, 24);
			this.m_chkComments.Name = "m_chkComments";
			this.m_chkComments.Size = new System.Drawing.Size(128, 24);
			this.m_chkComments.TabIndex = 2;
			this.m_chkComments.Text = "Comments Allowed";
			this.m_chkComments.CheckedChanged += new System.EventHandler(this.m_chkComments_CheckedChanged);
			// 
			// m_txtF2
			// 
			this.m_txtF2.Location = new System.Drawing.Point(56, 56);
			this.m_txtF2.Name = "m_txtF2";
			this.m_txtF2.Size = new System.Drawing.Size(312, 20);
			this.m_txtF2.TabIndex = 6;
			this.m_txtF2.Text = "";
			this.m_txtF2.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF2
			// 
			this.m_lF2.Location = new System.Drawing.Point(16, 56);
			this.m_lF2.Name = "m_lF2";
			this.m_lF2.Size = new System.Drawing.Size(24, 23);
			this.m_lF2.TabIndex = 5;
			this.m_lF2.Text = "F2:";
			// 
			// m_txtF3
			// 
			this.m_txtF3.Location = new System.Drawing.Point(56, 80);
			this.m_txtF3.Name = "m_txtF3";
			this.m_txtF3.Size = new System.Drawing.Size(312, 20);
			this.m_txtF3.TabIndex = 8;
			this.m_txtF3.Text = "";
			this.m_txtF3.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF3
			// 
			this.m_lF3.Location = new System.Drawing.Point(16, 80);
			this.m_lF3.Name = "m_lF3";
			this.m_lF3.Size = new System.Drawing.Size(24, 23);
			this.m_lF3.TabIndex = 7;
			this.m_lF3.Text = "F3:";
			// 
			// m_txtF4
			// 
			this.m_txtF4.Location = new System.Drawing.Point(56, 104);
			this.m_txtF4.Name = "m_txtF4";
			this.m_txtF4.Size = new System.Drawing.Size(312, 20);
			this.m_txtF4.TabIndex = 10;
			this.m_txtF4.Text = "";
			this.m_txtF4.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF4
			// 
			this.m_lF4.Location = new System.Drawing.Point(16, 104);
			this.m_lF4.Name = "m_lF4";
			this.m_lF4.Size = new System.Drawing.Size(24, 23);
			this.m_lF4.TabIndex = 9;
			this.m_lF4.Text = "F4:";
			// 
			// m_txtF5
			// 
			this.m_txtF5.Location = new System.Drawing.Point(56, 128);
			this.m_txtF5.Name = "m_txtF5";
			this.m_txtF5.Size = new System.Drawing.Size(312, 20);
			this.m_txtF5.TabIndex = 12;
			this.m_txtF5.Text = "";
			this.m_txtF5.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF5
			// 
			this.m_lF5.Location = new System.Drawing.Point(16, 128);
			this.m_lF5.Name = "m_lF5";
			this.m_lF5.Size = new System.Drawing.Size(24, 23);
			this.m_lF5.TabIndex = 11;
			this.m_lF5.Text = "F5:";
			// 
			// m_txtF6
			// 
			this.m_txtF6.Location = new System.Drawing.Point(56, 152);
			this.m_txtF6.Name = "m_txtF6";
			this.m_txtF6.Size = new System.Drawing.Size(312, 20);
			this.m_txtF6.TabIndex = 14;
			this.m_txtF6.Text = "";
			this.m_txtF6.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF6
			// 
			this.m_lF6.Location = new System.Drawing.Point(16, 152);
			this.m_lF6.Name = "m_lF6";
			this.m_lF6.Size = new System.Drawing.Size(24, 23);
			this.m_lF6.TabIndex = 13;
			this.m_lF6.Text = "F6:";
			// 
			// m_txtF7
			// 
			this.m_txtF7.Location = new System.Drawing.Point(56, 176);
			this.m_txtF7.Name = "m_txtF7";
			this.m_txtF7.Size = new System.Drawing.Size(312, 20);
			this.m_txtF7.TabIndex = 16;
			this.m_txtF7.Text = "";
			this.m_txtF7.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF7
			// 
			this.m_lF7.Location = new System.Drawing.Point(16, 176);
			this.m_lF7.Name = "m_lF7";
			this.m_lF7.Size = new System.Drawing.Size(24, 23);
			this.m_lF7.TabIndex = 15;
			this.m_lF7.Text = "F7:";
			// 
			// m_txtF8
			// 
			this.m_txtF8.Location = new System.Drawing.Point(56, 200);
			this.m_txtF8.Name = "m_txtF8";
			this.m_txtF8.Size = new System.Drawing.Size(312, 20);
			this.m_txtF8.TabIndex = 18;
			this.m_txtF8.Text = "";
			this.m_txtF8.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF8
			// 
			this.m_lF8.Location = new System.Drawing.Point(16, 200);
			this.m_lF8.Name = "m_lF8";
			this.m_lF8.Size = new System.Drawing.Size(24, 23);
			this.m_lF8.TabIndex = 17;
			this.m_lF8.Text = "F8:";
			// 
			// m_txtF9
			// 
			this.m_txtF9.Location = new System.Drawing.Point(56, 224);
			this.m_txtF9.Name = "m_txtF9";
			this.m_txtF9.Size = new System.Drawing.Size(312, 20);
			this.m_txtF9.TabIndex = 20;
			this.m_txtF9.Text = "";
			this.m_txtF9.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF9
			// 
			this.m_lF9.Location = new System.Drawing.Point(16, 224);
			this.m_lF9.Name = "m_lF9";
			this.m_lF9.Size = new System.Drawing.Size(24, 23);
			this.m_lF9.TabIndex = 19;
			this.m_lF9.Text = "F9:";
			// 
			// m_txtF10
			// 
			this.m_txtF10.Location = new System.Drawing.Point(56, 248);
			this.m_txtF10.Name = "m_txtF10";
			this.m_txtF10.Size = new System.Drawing.Size(312, 20);
			this.m_txtF10.TabIndex = 22;
			this.m_txtF10.Text = "";
			this.m_txtF10.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_lF10
			// 
			this.m_lF10.Location = new System.Drawing.Point(16, 248);
			this.m_lF10.Name = "m_lF10";
			this.m_lF10.Size = new System.Drawing.Size(32, 23);
			this.m_lF10.TabIndex = 21;
			this.m_lF10.Text = "F10:";
			// 
			// m_lF11
			// 
			this.m_lF11.Location = new System.Drawing.Point(16, 272);
			this.m_lF11.Name = "m_lF11";
			this.m_lF11.Size = new System.Drawing.Size(32, 23);
			this.m_lF11.TabIndex = 26;
			this.m_lF11.Text = "F11:";
			// 
			// m_lF12
			// 
			this.m_lF12.Location = new System.Drawing.Point(16, 296);
			this.m_lF12.Name = "m_lF12";
			this.m_lF12.Size = new System.Drawing.Size(32, 23);
			this.m_lF12.TabIndex = 27;
			this.m_lF12.Text = "F12:";
			// 
			// m_txtF11
			// 
			this.m_txtF11.Location = new System.Drawing.Point(56, 272);
			this.m_txtF11.Name = "m_txtF11";
			this.m_txtF11.Size = new System.Drawing.Size(312, 20);
			this.m_txtF11.TabIndex = 28;
			this.m_txtF11.Text = "";
			this.m_txtF11.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_txtF12
			// 
			this.m_txtF12.Location = new System.Drawing.Point(56, 296);
			this.m_txtF12.Name = "m_txtF12";
			this.m_txtF12.Size = new System.Drawing.Size(312, 20);
			this.m_txtF12.TabIndex = 29;
			this.m_txtF12.Text = "";
			this.m_txtF12.TextChanged += new System.EventHandler(this.m_txtFn_TextChanged);
			// 
			// m_btnClear
			// 
			this.m_btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_btnClear.Location = new System.Drawing.Point(56, 336);
			this.m_btnClear.Name = "m_btnClear";
			this.m_btnClear.TabIndex = 30;
			this.m_btnClear.Text = "&Clear All";
			this.m_btnClear.Click += new System.EventHandler(this.Clear_Click);
			// 
			// m_btnSave
			// 
			this.m_btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_btnSave.Location = new System.Drawing.Point(208, 336);
			this.m_btnSave.Name = "m_btnSave";
			this.m_btnSave.TabIndex = 31;
			this.m_btnSave.Text = "&Save";
			this.m_btnSave.Click += new System.EventHandler(this.Save_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_btnCancel.Location = new System.Drawing.Point(304, 336);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.TabIndex = 32;
			this.m_btnCancel.Text = "&Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// StringSetModifier
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 375);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnSave);
			this.Controls.Add(this.m_btnClear);
			this.Controls.Add(this.m_txtF12);
			this.Controls.Add(this.m_txtF11);
			this.Controls.Add(this.m_txtF10);
			this.Controls.Add(this.m_txtF9);
			this.Controls.Add(this.m_txtF8);
			this.Controls.Add(this.m_txtF7);
			this.Controls.Add(this.m_txtF6);
			this.Controls.Add(this.m_txtF5);
			this.Controls.Add(this.m_txtF4);
			this.Controls.Add(this.m_txtF3);
			this.Controls.Add(this.m_txtF2);
			this.Controls.Add(this.m_lF12);
			this.Controls.Add(this.m_lF11);
			this.Controls.Add(this.m_lF10);
			this.Controls.Add(this.m_lF9);
			this.Controls.Add(this.m_lF8);
			this.Controls.Add(this.m_lF7);
			this.Controls.Add(this.m_lF6);
			this.Controls.Add(this.m_lF5);
			this.Controls.Add(this.m_lF4);
			this.Controls.Add(this.m_lF3);
			this.Controls.Add(this.m_lF2);
			this.Controls.Add(this.m_chkComments);
			this.Controls.Add(this.m_cmbStrSet);
			this.Controls.Add(this.m_lSetName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StringSetModifier";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "String Set Modifier";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.StringSetModifier_Closing);
			this.Load += new System.EventHandler(this.StringSetModifier_Load);
			this.Closed += new System.EventHandler(this.StringSetModifier_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void StringSetModifier_Closed(object f_pSender, System.EventArgs f_pE)
		{

		}

		/// <summary>
		/// With unsaved changes, asks first: Yes saves as the Save button does, No closes without
		/// saving and Cancel keeps the dialog open.
		/// </summary>
		private void StringSetModifier_Closing(object f_pSender, CancelEventArgs f_pE)
		{
			if (m_bIsStringModified == false)
			{
				return ;
			}
			// No lets the close go ahead without writing anything.
			switch (MessageBox.Show(this, GetStringLiteral("IDS_STRINGSET_SAVE_CHANGES"), this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					// Takes any name typed into the combo as the current set's name before saving.
					this.m_cmbStrSet.Items[m_nTempIndex] = this.m_cmbStrSet.Text.ToString() ;
					SaveStrings(m_nTempIndex) ;
					for (int nSet = 0; nSet < 10; nSet++)
					{
						SetArrayValue(nSet) ;
					}
					SaveINIFile() ;
					break ;
				case DialogResult.Cancel:
					f_pE.Cancel = true ;
					break ;
			}
		}

		/// <summary>
		/// Copies the held strings of all ten sets into Strings, then closes; the Closing handler
		/// still asks about unsaved edits.
		/// </summary>
		private void Cancel_Click(object f_pSender, System.EventArgs f_pE)
		{
			
			SetArrayValue(0) ;
			SetArrayValue(1) ;
			SetArrayValue(2) ;
			SetArrayValue(3) ;
			SetArrayValue(4) ;
			SetArrayValue(5) ;
			SetArrayValue(6) ;
			SetArrayValue(7) ;
			SetArrayValue(8) ;
			SetArrayValue(9) ;
			this.Close() ; 
		}

		/// <summary>
		/// Clearing a box that had text raises TextChanged while m_bIsTextIsUpdating is false, so
		/// the dialog counts as modified.
		/// </summary>
		private void Clear_Click(object f_pSender, System.EventArgs f_pE)
		{
			
			this.m_txtF2.Clear() ; 
			this.m_txtF3.Clear() ; 
			this.m_txtF4.Clear() ; 
			this.m_txtF5.Clear() ; 
			this.m_txtF6.Clear() ; 
			this.m_txtF7.Clear() ; 
			this.m_txtF8.Clear() ; 
			this.m_txtF9.Clear() ; 
			this.m_txtF10.Clear() ; 
			this.m_txtF11.Clear() ; 
			this.m_txtF12.Clear() ;
		}

		/// <summary>
		/// The arrays must exist before GetIntialSettings fills them and before its selection
		/// change raises SelectedIndexChanged, which reads them.
		/// </summary>
		private void StringSetModifier_Load(object f_pSender, System.EventArgs f_pE)
		{	
			//initialise the array & string variables;
			m_TempStringArray = System.Array.CreateInstance(typeof(string),10,12);
			m_strTempStringSet = new string[10,11] ;
			m_pStrStringSetName = new string[10];
			
			// Module.StringCheckFlag picks the set shown first; it must be 0 to 9, or the combo
			// item lookup throws.
			GetIntialSettings(Module.StringCheckFlag) ; 
			m_nTempIndex = this.m_cmbStrSet.SelectedIndex ;
			this.m_cmbStrSet.Text = this.m_pStrCombText;
			if (m_nTempIndex == -1) 
			{
				m_nTempIndex = 0;
			}
			UpdateDisplay(Module.StringCheckFlag) ; 

			// Reset after the loads above, so only the user's later edits trigger the closing
			// prompt.
			m_bIsStringModified = false ; 

			m_pStrStringSetName[0] 	= "String Set 1" ;		
			m_pStrStringSetName[1] 	= "String Set 2" ;	
			m_pStrStringSetName[2] 	= "String Set 3" ;	
			m_pStrStringSetName[3] 	= "String Set 4" ;	
			m_pStrStringSetName[4] 	= "String Set 5" ;	
			m_pStrStringSetName[5] 	= "String Set 6" ;	
			m_pStrStringSetName[6] 	= "String Set 7" ;	
			m_pStrStringSetName[7] 	= "String Set 8" ;	
			m_pStrStringSetName[8] 	= "String Set 9" ;	
			m_pStrStringSetName[9] 	= "String Set 10";	
			m_bIsTextIsUpdating 	= false ; 
		}

		/// <summary>
		/// Reads names, flags and strings of the ten sets from the INI file (a set missing there
		/// keeps its default name, no comments and empty strings) and selects the set given.
		/// </summary>
		private void GetIntialSettings(int f_nIndex)
		{
			// Capacity 1024 bounds each value read.
			System.Text.StringBuilder pStrValue = new System.Text.StringBuilder(1024) ;
			for (int nSet = 0; nSet < 10; nSet++)
			{
				string pStrSection = "StringSet" + (nSet + 1) ;
				// The current combo item text is the default, so a set missing from the file keeps
				// its "String Set n" name.
				Module.GetPrivateProfileString(pStrSection, "Name", this.m_cmbStrSet.Items[nSet].ToString(), pStrValue, pStrValue.Capacity, m_pStrIniFileName) ;
				this.m_cmbStrSet.Items[nSet] = pStrValue.ToString() ;
				Module.GetPrivateProfileString(pStrSection, "CommentsAllowed", "0", pStrValue, pStrValue.Capacity, m_pStrIniFileName) ;
				// Only the exact value "1" turns comments on.
				m_bCommentsAllowed[nSet] = pStrValue.ToString() == "1" ;
				for (int nKey = 0; nKey < 11; nKey++)
				{
					// nKey 0 reads key "F2" and nKey 10 reads "F12", matching the columns of
					// m_strTempStringSet.
					Module.GetPrivateProfileString(pStrSection, "F" + (nKey + 2), "", pStrValue, pStrValue.Capacity, m_pStrIniFileName) ;
					m_strTempStringSet[nSet, nKey] = pStrValue.ToString() ;
				}
			}
			m_pStrCombText = this.m_cmbStrSet.Items[f_nIndex].ToString() ;
			// No set is tracked yet, so the selection change stores nothing before it loads.
			m_nTempIndex = -1 ;
			// Changing the selection raises SelectedIndexChanged, which fills the boxes and the
			// check box for this set.
			this.m_cmbStrSet.SelectedIndex = f_nIndex ;
		}

		private void Save_Click(object f_pSender, System.EventArgs f_pE)
		{
			
			// Stores the typed name and the current boxes before copying all sets, so the shown
			// set's last edits are included. SaveINIFile clears the modified flag, so Close skips
			// the prompt.
			this.m_cmbStrSet.Items[m_nTempIndex] = this.m_cmbStrSet.Text.ToString() ;
			SaveStrings(m_nTempIndex) ;	

			SetArrayValue(0) ;
			SetArrayValue(1) ;
			SetArrayValue(2) ;
			SetArrayValue(3) ;
			SetArrayValue(4) ;
			SetArrayValue(5) ;
			SetArrayValue(6) ;
			SetArrayValue(7) ;
			SetArrayValue(8) ;
			SetArrayValue(9) ;
			SaveINIFile();
			this.Close() ; 
		}

		/// <summary>
		/// Writes names, flags and strings of the ten sets to the INI file, keeping its other
		/// sections as they are.
		/// </summary>
		private void SaveINIFile()
		{
			// Lines outside string set sections, kept in file order.
			System.Collections.ArrayList pArrOtherLines = new System.Collections.ArrayList() ;
			if (File.Exists(m_pStrIniFileName))
			{
				m_streamReader = new StreamReader(m_pStrIniFileName) ;
				bool bInStringSet = false ;
				for (string pStrLine = m_streamReader.ReadLine(); pStrLine != null; pStrLine = m_streamReader.ReadLine())
				{
					// A header switches the mode: "[StringSet3]" starts skipping lines and
					// "[Options]" starts keeping them. Lines before any header are kept.
					if (pStrLine.Trim().StartsWith("["))
					{
						bInStringSet = pStrLine.Trim().StartsWith("[StringSet", StringComparison.OrdinalIgnoreCase) ;
					}
					if (bInStringSet == false)
					{
						pArrOtherLines.Add(pStrLine) ;
					}
				}
				m_streamReader.Close() ;
			}
			// FileMode.Create truncates the existing file. The kept lines go first, then the ten
			// sets as sections StringSet1 to StringSet10.
			m_fileStream = new FileStream(m_pStrIniFileName, FileMode.Create, FileAccess.Write) ;
			m_streamWriter = new StreamWriter(m_fileStream) ;
			foreach (string pStrLine in pArrOtherLines)
			{
				m_streamWriter.WriteLine(pStrLine) ;
			}
			for (int nSet = 0; nSet < 10; nSet++)
			{
				m_streamWriter.WriteLine("[StringSet" + (nSet + 1) + "]") ;
				m_streamWriter.WriteLine("Name=" + this.m_cmbStrSet.Items[nSet]) ;
				m_streamWriter.WriteLine("CommentsAllowed=" + (m_bCommentsAllowed[nSet] ? "1" : "0")) ;
				for (int nKey = 0; nKey < 11; nKey++)
				{
					m_streamWriter.WriteLine("F" + (nKey + 2) + "=" + m_strTempStringSet[nSet, nKey]) ;
				}
			}
			m_streamWriter.Close() ;
			m_bIsStringModified = false ;
		}

		/// <summary>
		/// The previous set is stored before the display is replaced; otherwise the new set's text
		/// would overwrite the old row. m_nTempIndex changes before Checked is assigned, so the
		/// check box handler writes to the new set. Exceptions are shown in a message box.
		/// </summary>
		private void m_cmbStrSet_SelectedIndexChanged(object f_pSender, System.EventArgs f_pE)
		{ 
			try
			{
				SaveStrings(m_nTempIndex) ;
				UpdateDisplay(m_cmbStrSet.SelectedIndex) ;
				m_nTempIndex =  m_cmbStrSet.SelectedIndex ;
				m_cmbStrSet.Text  = m_cmbStrSet.Items[m_nTempIndex].ToString() ;
				m_chkComments.Checked = m_bCommentsAllowed[m_cmbStrSet.SelectedIndex] ; 
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message.ToString()) ; 
			}
		}

		private void m_cmbStrSet_SelectionChangeCommitted(object f_pSender, System.EventArgs f_pE)
		{
			// m_cmbStrSet_SelectedIndexChanged already stores and reloads the sets.
		}

		/// <summary>
		/// Copies the eleven text boxes into row f_nIndex; -1 is skipped, which happens on the
		/// first selection at load.
		/// </summary>
		private void SaveStrings(int f_nIndex)
		{
			if (f_nIndex != -1)
			{ 
				m_strTempStringSet[f_nIndex,0] = this.m_txtF2.Text as string;
				m_strTempStringSet[f_nIndex,1] = this.m_txtF3.Text as string;
				m_strTempStringSet[f_nIndex,2] = this.m_txtF4.Text as string;
				m_strTempStringSet[f_nIndex,3] = this.m_txtF5.Text as string;
				m_strTempStringSet[f_nIndex,4] = this.m_txtF6.Text as string;
				m_strTempStringSet[f_nIndex,5] = this.m_txtF7.Text as string;
				m_strTempStringSet[f_nIndex,6] = this.m_txtF8.Text as string;
				m_strTempStringSet[f_nIndex,7] = this.m_txtF9.Text as string;
				m_strTempStringSet[f_nIndex,8] = this.m_txtF10.Text as string;
				m_strTempStringSet[f_nIndex,9] = this.m_txtF11.Text as string;
				m_strTempStringSet[f_nIndex,10] = this.m_txtF12.Text as string;
			}			
		}
		/// <summary>
		/// Fills the boxes from row f_nIndex with the updating flag raised; the index must be 0 to
		/// 9.
		/// </summary>
		private void UpdateDisplay(int f_nIndex)
		{	
			m_bIsTextIsUpdating = true ;
			m_txtF2.Text = m_strTempStringSet[f_nIndex,0] ;
			m_txtF3.Text = m_strTempStringSet[f_nIndex,1] ;
			m_txtF4.Text = m_strTempStringSet[f_nIndex,2] ;
			m_txtF5.Text = m_strTempStringSet[f_nIndex,3] ;
			m_txtF6.Text = m_strTempStringSet[f_nIndex,4] ;
			m_txtF7.Text = m_strTempStringSet[f_nIndex,5] ;
			m_txtF8.Text = m_strTempStringSet[f_nIndex,6] ;
			m_txtF9.Text = m_strTempStringSet[f_nIndex,7] ;
			m_txtF10.Text = m_strTempStringSet[f_nIndex,8] ;
			m_txtF11.Text = m_strTempStringSet[f_nIndex,9] ;
			m_txtF12.Text = m_strTempStringSet[f_nIndex,10] ;
			m_bIsTextIsUpdating = false ;
		}
		/// <summary>
		/// Copies row f_nIndex of the working copy into columns 0 to 10 of the shared array.
		/// </summary>
		private void SetArrayValue(int f_nIndex)
		{
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,0], f_nIndex, 0) ;
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,1], f_nIndex, 1);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,2], f_nIndex, 2);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,3], f_nIndex, 3);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,4], f_nIndex, 4);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,5], f_nIndex, 5);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,6], f_nIndex, 6);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,7], f_nIndex, 7);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,8], f_nIndex, 8);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,9], f_nIndex, 9);
			m_TempStringArray.SetValue(m_strTempStringSet[f_nIndex,10], f_nIndex, 10);
		}


		/// <summary>
		/// Handles TextChanged for all eleven boxes.
		/// </summary>
		private void m_txtFn_TextChanged(object sender, System.EventArgs e)
		{
			if (m_bIsTextIsUpdating == false)
			{
				m_bIsStringModified = true ;
			}
		}

		#region handling string literals

		private string GetStringLiteral(string f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral (f_pStrLiteralId) ;
		}

		#endregion
		/// <summary>
		/// Any key typed into the combo, such as when renaming a set, counts as an edit.
		/// </summary>
		private void m_cmbStrSet_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			m_bIsStringModified = true ; 
		}

		private void m_chkComments_CheckedChanged(object sender, System.EventArgs e)
		{
			// Also runs when SelectedIndexChanged loads a set's flag, writing the same value back.
			m_bCommentsAllowed[m_nTempIndex] = m_chkComments.Checked ; 
		}


	}
}
