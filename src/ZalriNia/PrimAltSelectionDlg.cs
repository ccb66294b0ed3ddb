/*
 * The wizard page that chooses the primary data format or one of alternates 1 to 3, kept as the
 * digit string m_pStrPrimary. It also reports its own moves to whoever subscribes to
 * m_pEventHandler.
 */
namespace ZalriNia
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Wizard page: whether the data format is the primary one ("0") or one of the alternate
	/// formats ("1" to "3"). The result is read from m_pStrPrimary.
	/// </summary>
	public class PrimAltSelectionDlg : DataFormatterPropertySheet
	{
		public string m_pStrPrimary = "0";
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton m_RadioBtnPrimary;
		private System.Windows.Forms.RadioButton m_RadioBtnAlternate1;
		private System.Windows.Forms.RadioButton m_RadioBtnAlternate2;
		private System.Windows.Forms.RadioButton m_RadioBtnAlternate3;
		private System.Windows.Forms.RadioButton[] m_RadioBtnFormats;

		public delegate void FormLocationchangedEventHandler(object sender, System.Drawing.Point frm_loc);
		public event FormLocationchangedEventHandler m_pEventHandler;

		public PrimAltSelectionDlg()
		{
			InitializeComponent();
			// A button's position in this array is its format number; both the load handler and
			// the change handler rely on that.
			m_RadioBtnFormats = new System.Windows.Forms.RadioButton[] { m_RadioBtnPrimary, m_RadioBtnAlternate1, m_RadioBtnAlternate2, m_RadioBtnAlternate3 };
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_RadioBtnPrimary = new System.Windows.Forms.RadioButton();
			this.m_RadioBtnAlternate1 = new System.Windows.Forms.RadioButton();
			this.m_RadioBtnAlternate2 = new System.Windows.Forms.RadioButton();
			this.m_RadioBtnAlternate3 = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Choose whether this is the primary data format or one of the alternate formats.";
			// 
			// m_RadioBtnPrimary
			// 
			this.m_RadioBtnPrimary.Location = new System.Drawing.Point(40, 64);
			this.m_RadioBtnPrimary.Name = "m_RadioBtnPrimary";
			this.m_RadioBtnPrimary.Size = new System.Drawing.Size(200, 24);
			this.m_RadioBtnPrimary.TabIndex = 1;
			this.m_RadioBtnPrimary.Text = "Primary format";
			this.m_RadioBtnPrimary.CheckedChanged += new System.EventHandler(this.OnFormatRadio_CheckedChanged);
			// 
			// m_RadioBtnAlternate1
			// 
			this.m_RadioBtnAlternate1.Location = new System.Drawing.Point(40, 92);
			this.m_RadioBtnAlternate1.Name = "m_RadioBtnAlternate1";
			this.m_RadioBtnAlternate1.Size = new System.Drawing.Size(200, 24);
			this.m_RadioBtnAlternate1.TabIndex = 2;
			this.m_RadioBtnAlternate1.Text = "Alternate format 1";
			this.m_RadioBtnAlternate1.CheckedChanged += new System.EventHandler(this.OnFormatRadio_CheckedChanged);
			// 
			// m_RadioBtnAlternate2
			// 
			this.m_RadioBtnAlternate2.Location = new System.Drawing.Point(40, 120);
			this.m_RadioBtnAlternate2.Name = "m_RadioBtnAlternate2";
			this.m_RadioBtnAlternate2.Size = new System.Drawing.Size(200, 24);
			this.m_RadioBtnAlternate2.TabIndex = 3;
			this.m_RadioBtnAlternate2.Text = "Alternate format 2";
			this.m_RadioBtnAlternate2.CheckedChanged += new System.EventHandler(this.OnFormatRadio_CheckedChanged);
			// 
			// m_RadioBtnAlternate3
			// 
			this.m_RadioBtnAlternate3.Location = new System.Drawing.Point(40, 148);
			this.m_RadioBtnAlternate3.Name = "m_RadioBtnAlternate3";
			this.m_RadioBtnAlternate3.Size = new System.Drawing.Size(200, 24);
			this.m_RadioBtnAlternate3.TabIndex = 4;
			this.m_RadioBtnAlternate3.Text = "Alternate format 3";
			this.m_RadioBtnAlternate3.CheckedChanged += new System.EventHandler(this.OnFormatRadio_CheckedChanged);
			// 
			// PrimAltSelectionDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(402, 303);
			this.Controls.Add(this.m_RadioBtnAlternate3);
			this.Controls.Add(this.m_RadioBtnAlternate2);
			this.Controls.Add(this.m_RadioBtnAlternate1);
			this.Controls.Add(this.m_RadioBtnPrimary);
			this.Controls.Add(this.label1);
			this.Name = "PrimAltSelectionDlg";
			this.Text = "Primary or Alternate Format";
			this.Load += new System.EventHandler(this.OnPrimAltSelectionForm_Load);
			this.LocationChanged += new System.EventHandler(this.PrimAltSelectionDlg_LocationChanged);
			this.ResumeLayout(false);
		}
		#endregion

		private void OnPrimAltSelectionForm_Load(object sender, System.EventArgs e)
		{
			int nFormat = Module.ConvertAToI(m_pStrPrimary);
			// Any value outside 0 to 3 is shown as the primary format.
			m_RadioBtnFormats[nFormat >= 0 && nFormat < 4 ? nFormat : 0].Checked = true;
		}

		private void OnFormatRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking also raises CheckedChanged, so only the newly checked button writes a
			// value; choosing Alternate 2 stores "2".
			if (((RadioButton)sender).Checked)
				m_pStrPrimary = Array.IndexOf(m_RadioBtnFormats, sender).ToString();
		}

		private void PrimAltSelectionDlg_LocationChanged(object sender, System.EventArgs e)
		{
			// Subscribers receive the page's new Location.
			if (m_pEventHandler != null)
				m_pEventHandler(sender, this.Location);
		}
	}
}
