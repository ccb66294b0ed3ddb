/*
 * A modal picker of the 32 control codes and DEL: each list row shows a name and its hex code. On
 * OK the selected rows become a string of \[0xHH] escapes, which the caller reads from
 * m_pStrExpandedAscii after ShowDialog returns OK. The row index is the character code, except for
 * the last row, which stands for 0x7F.
 */
namespace ZalriNia
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Lets the user pick control characters (0x00 to 0x1F and DEL). After OK, m_pStrExpandedAscii
	/// holds the picked characters written as \[0xHH], in list order. With f_bMultiSelect false
	/// only one character can be picked.
	/// </summary>
	public class ControlCharSelectionDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// The 33 names in code order; the last one, DEL, is shown and written as 0x7F rather than
		/// 32.
		/// </summary>
		private static readonly string[] m_pStrarrayNames = { "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL",
			"BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI", "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB",
			"CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US", "DEL" };

		public string m_pStrExpandedAscii = "";
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox m_LstBxControlChars;
		private System.Windows.Forms.Button m_BtnOK;
		private System.Windows.Forms.Button m_BtnCancel;

		public ControlCharSelectionDlg(bool f_bMultiSelect)
		{
			InitializeComponent();
			m_LstBxControlChars.SelectionMode = f_bMultiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
			for (int i = 0; i < m_pStrarrayNames.Length; i++)
				m_LstBxControlChars.Items.Add(String.Format("{0,-4} 0x{1:X2}", m_pStrarrayNames[i], i < 32 ? i : 0x7F));
			StartPosition = FormStartPosition.CenterScreen;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_LstBxControlChars = new System.Windows.Forms.ListBox();
			this.m_BtnOK = new System.Windows.Forms.Button();
			this.m_BtnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(224, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select the control character(s) to insert:";
			// 
			// m_LstBxControlChars
			// 
			this.m_LstBxControlChars.Font = new System.Drawing.Font("Courier New", 9F);
			this.m_LstBxControlChars.IntegralHeight = false;
			this.m_LstBxControlChars.Location = new System.Drawing.Point(8, 40);
			this.m_LstBxControlChars.Name = "m_LstBxControlChars";
			this.m_LstBxControlChars.Size = new System.Drawing.Size(224, 240);
			this.m_LstBxControlChars.TabIndex = 1;
			this.m_LstBxControlChars.DoubleClick += new System.EventHandler(this.OnOK_Click);
			// 
			// m_BtnOK
			// 
			this.m_BtnOK.Location = new System.Drawing.Point(24, 292);
			this.m_BtnOK.Name = "m_BtnOK";
			this.m_BtnOK.Size = new System.Drawing.Size(80, 24);
			this.m_BtnOK.TabIndex = 2;
			this.m_BtnOK.Text = "OK";
			this.m_BtnOK.Click += new System.EventHandler(this.OnOK_Click);
			// 
			// m_BtnCancel
			// 
			this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_BtnCancel.Location = new System.Drawing.Point(136, 292);
			this.m_BtnCancel.Name = "m_BtnCancel";
			this.m_BtnCancel.Size = new System.Drawing.Size(80, 24);
			this.m_BtnCancel.TabIndex = 3;
			this.m_BtnCancel.Text = "Cancel";
			// 
			// ControlCharSelectionDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_BtnCancel;
			this.ClientSize = new System.Drawing.Size(240, 325);
			this.Controls.Add(this.m_BtnCancel);
			this.Controls.Add(this.m_BtnOK);
			this.Controls.Add(this.m_LstBxControlChars);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ControlCharSelectionDlg";
			this.ShowInTaskbar = false;
			this.Text = "Control Characters";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Closes with OK only when at least one character is selected.
		/// </summary>
		private void OnOK_Click(object sender, System.EventArgs e)
		{
			m_pStrExpandedAscii = "";
			// SelectedIndices come in row order, so picking CR and then LF still gives
			// "\[0x0A]\[0x0D]". A double click on the list also lands here.
			foreach (int nIndex in m_LstBxControlChars.SelectedIndices)
				m_pStrExpandedAscii += String.Format("\\[0x{0:X2}]", nIndex < 32 ? nIndex : 0x7F);
			// With nothing selected the dialog stays open and the string stays empty.
			if (m_pStrExpandedAscii.Length == 0)
				return;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
