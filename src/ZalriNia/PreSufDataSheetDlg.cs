/*
 * A modal editor for prefix or suffix data: the caller fills m_pStrData before showing it, and the
 * text box edits it. Every text change recomputes the split of the data at the cursor. The Control
 * Characters and Code ID buttons splice their text into the box at the cursor through InsertData.
 */
namespace ZalriNia
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Edits the data of an existing prefix or suffix: the caller sets m_pStrData, and after OK
	/// reads m_pStrData, m_pStrLeftData and m_pStrRightData (the data left and right of the cursor).
	/// Control characters and the code id are written as \[0xHH] and inserted at the cursor.
	/// </summary>
	public class PreSufDataSheetDlg : System.Windows.Forms.Form
	{
		public string m_pStrData = "";
		public string m_pStrLeftData = "";
		public string m_pStrRightData = "";
		private string m_pStrCodeID;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_TxtBxData;
		private System.Windows.Forms.Button m_BtnCntrlChar;
		private System.Windows.Forms.Button m_BtnCodeID;
		private System.Windows.Forms.Button m_BtnOK;
		private System.Windows.Forms.Button m_BtnCancel;

		public PreSufDataSheetDlg(string f_pStrCodeID)
		{
			m_pStrCodeID = f_pStrCodeID;
			InitializeComponent();
			StartPosition = FormStartPosition.CenterScreen;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_TxtBxData = new System.Windows.Forms.TextBox();
			this.m_BtnCntrlChar = new System.Windows.Forms.Button();
			this.m_BtnCodeID = new System.Windows.Forms.Button();
			this.m_BtnOK = new System.Windows.Forms.Button();
			this.m_BtnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "Edit the data to send. Click on Control Characters to insert control characters, or on Code ID to insert the code id of the symbology read.";
			// 
			// m_TxtBxData
			// 
			this.m_TxtBxData.Location = new System.Drawing.Point(12, 104);
			this.m_TxtBxData.Name = "m_TxtBxData";
			this.m_TxtBxData.Size = new System.Drawing.Size(376, 20);
			this.m_TxtBxData.TabIndex = 3;
			this.m_TxtBxData.TextChanged += new System.EventHandler(this.OnDataText_Changed);
			// 
			// m_BtnCntrlChar
			// 
			this.m_BtnCntrlChar.Location = new System.Drawing.Point(41, 64);
			this.m_BtnCntrlChar.Name = "m_BtnCntrlChar";
			this.m_BtnCntrlChar.Size = new System.Drawing.Size(134, 24);
			this.m_BtnCntrlChar.TabIndex = 1;
			this.m_BtnCntrlChar.Text = "Control Characters...";
			this.m_BtnCntrlChar.Click += new System.EventHandler(this.OnControlChar_Click);
			// 
			// m_BtnCodeID
			// 
			this.m_BtnCodeID.Location = new System.Drawing.Point(229, 64);
			this.m_BtnCodeID.Name = "m_BtnCodeID";
			this.m_BtnCodeID.Size = new System.Drawing.Size(134, 24);
			this.m_BtnCodeID.TabIndex = 2;
			this.m_BtnCodeID.Text = "Code ID";
			this.m_BtnCodeID.Click += new System.EventHandler(this.OnCodeID_Click);
			// 
			// m_BtnOK
			// 
			this.m_BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_BtnOK.Location = new System.Drawing.Point(112, 144);
			this.m_BtnOK.Name = "m_BtnOK";
			this.m_BtnOK.Size = new System.Drawing.Size(80, 24);
			this.m_BtnOK.TabIndex = 4;
			this.m_BtnOK.Text = "OK";
			// 
			// m_BtnCancel
			// 
			this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_BtnCancel.Location = new System.Drawing.Point(208, 144);
			this.m_BtnCancel.Name = "m_BtnCancel";
			this.m_BtnCancel.Size = new System.Drawing.Size(80, 24);
			this.m_BtnCancel.TabIndex = 5;
			this.m_BtnCancel.Text = "Cancel";
			// 
			// PreSufDataSheetDlg
			// 
			this.AcceptButton = this.m_BtnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_BtnCancel;
			this.ClientSize = new System.Drawing.Size(400, 181);
			this.Controls.Add(this.m_BtnCancel);
			this.Controls.Add(this.m_BtnOK);
			this.Controls.Add(this.m_TxtBxData);
			this.Controls.Add(this.m_BtnCodeID);
			this.Controls.Add(this.m_BtnCntrlChar);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreSufDataSheetDlg";
			this.ShowInTaskbar = false;
			this.Text = "Prefix/Suffix Data";
			this.Load += new System.EventHandler(this.OnPreSufDataSheet_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void OnPreSufDataSheet_Load(object sender, System.EventArgs e)
		{
			// A null m_pStrData shows as an empty box, and the cursor then goes to the end so that
			// inserts append.
			m_TxtBxData.Text = m_pStrData == null ? "" : m_pStrData;
			m_TxtBxData.SelectionStart = m_TxtBxData.Text.Length;
		}

		private void OnDataText_Changed(object sender, System.EventArgs e)
		{
			m_pStrData = m_TxtBxData.Text;
			// The split is taken at SelectionStart, capped by the text length: "AB|CD" gives left
			// "AB" and right "CD".
			m_pStrLeftData = m_pStrData.Substring(0, Math.Min(m_TxtBxData.SelectionStart, m_pStrData.Length));
			m_pStrRightData = m_pStrData.Substring(m_pStrLeftData.Length);
		}

		private void OnControlChar_Click(object sender, System.EventArgs e)
		{
			ControlCharSelectionDlg frm = new ControlCharSelectionDlg(true);
			if (frm.ShowDialog(this) == DialogResult.OK)
				InsertData(frm.m_pStrExpandedAscii);
		}

		private void OnCodeID_Click(object sender, System.EventArgs e)
		{
			InsertData(m_pStrCodeID);
		}

		private void InsertData(string f_pStrInsert)
		{
			int nCursor = m_TxtBxData.SelectionStart;
			// Any selected text is replaced. Example: text "AB", cursor 1, no selection, inserting
			// "\[0x0D]" gives "A\[0x0D]B", with the cursor moved to 8.
			m_TxtBxData.Text = m_TxtBxData.Text.Substring(0, nCursor) + f_pStrInsert + m_TxtBxData.Text.Substring(nCursor + m_TxtBxData.SelectionLength);
			m_TxtBxData.SelectionStart = nCursor + f_pStrInsert.Length;
			// Setting Text already raised TextChanged, but before the cursor moved; calling the
			// handler again makes the left/right split follow the new cursor.
			OnDataText_Changed(m_TxtBxData, EventArgs.Empty);
			m_TxtBxData.Focus();
		}
	}
}
