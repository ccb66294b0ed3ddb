/*
 * The wizard page that chooses between prefix and suffix: m_bPrefix is shown when the page loads
 * and then follows the radio buttons.
 */
namespace ZalriNia
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Wizard page: whether the new entry is a prefix or a suffix. The result is read from
	/// m_bPrefix when the wizard finishes.
	/// </summary>
	public class PreSufSelectDlg : DataFormatterPropertySheet
	{
		public bool m_bPrefix = true;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton m_RadioBtnPrefix;
		private System.Windows.Forms.RadioButton m_RadioBtnSuffix;

		public PreSufSelectDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_RadioBtnPrefix = new System.Windows.Forms.RadioButton();
			this.m_RadioBtnSuffix = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Choose whether the data is sent before the bar code data (prefix) or after it (suffix).";
			// 
			// m_RadioBtnPrefix
			// 
			this.m_RadioBtnPrefix.Location = new System.Drawing.Point(40, 64);
			this.m_RadioBtnPrefix.Name = "m_RadioBtnPrefix";
			this.m_RadioBtnPrefix.Size = new System.Drawing.Size(160, 24);
			this.m_RadioBtnPrefix.TabIndex = 1;
			this.m_RadioBtnPrefix.Text = "Prefix";
			this.m_RadioBtnPrefix.CheckedChanged += new System.EventHandler(this.OnPrefixRadio_CheckedChanged);
			// 
			// m_RadioBtnSuffix
			// 
			this.m_RadioBtnSuffix.Location = new System.Drawing.Point(40, 96);
			this.m_RadioBtnSuffix.Name = "m_RadioBtnSuffix";
			this.m_RadioBtnSuffix.Size = new System.Drawing.Size(160, 24);
			this.m_RadioBtnSuffix.TabIndex = 2;
			this.m_RadioBtnSuffix.Text = "Suffix";
			// 
			// PreSufSelectDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(402, 303);
			this.Controls.Add(this.m_RadioBtnSuffix);
			this.Controls.Add(this.m_RadioBtnPrefix);
			this.Controls.Add(this.label1);
			this.Name = "PreSufSelectDlg";
			this.Text = "Prefix or Suffix";
			this.Load += new System.EventHandler(this.OnPreSufSelectForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void OnPreSufSelectForm_Load(object sender, System.EventArgs e)
		{
			m_RadioBtnPrefix.Checked = m_bPrefix;
			m_RadioBtnSuffix.Checked = !m_bPrefix;
		}

		private void OnPrefixRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only Prefix is wired: checking Suffix unchecks Prefix, which raises this handler
			// too, so m_bPrefix follows either choice.
			m_bPrefix = m_RadioBtnPrefix.Checked;
		}
	}
}
