/*
 * The wizard page that chooses a terminal id from the ArrayList the caller passes. On load it
 * fills a drop-down list from that ArrayList, shows the stored id or else the first entry, and
 * writes the shown entry back to m_pStrTermID. The page's moves are reported through
 * m_pEventHandler.
 */
namespace ZalriNia
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Wizard page: the terminal the data format is for, from the device's terminal list. The
	/// result is read from m_pStrTermID; the shown entry counts as chosen.
	/// </summary>
	public class TermIdSelectionDlg : DataFormatterPropertySheet
	{
		public string m_pStrTermID;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox m_pCmbBxTermIDList;
		private ArrayList m_pStrarrayTermID;

		public delegate void FormLocationchangedEventHandler(object sender, System.Drawing.Point frm_loc);
		public event FormLocationchangedEventHandler m_pEventHandler;

		public TermIdSelectionDlg(ArrayList f_pStrarrayTermID)
		{
			m_pStrarrayTermID = f_pStrarrayTermID;
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_pCmbBxTermIDList = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Choose the terminal from the following pull-down list. The data format will be applied when the device is attached to this terminal.";
			// 
			// m_pCmbBxTermIDList
			// 
			this.m_pCmbBxTermIDList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_pCmbBxTermIDList.Location = new System.Drawing.Point(16, 64);
			this.m_pCmbBxTermIDList.Name = "m_pCmbBxTermIDList";
			this.m_pCmbBxTermIDList.Size = new System.Drawing.Size(360, 21);
			this.m_pCmbBxTermIDList.TabIndex = 1;
			this.m_pCmbBxTermIDList.SelectionChangeCommitted += new System.EventHandler(this.OnCmbBxSelection_Changed);
			// 
			// TermIdSelectionDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(402, 303);
			this.Controls.Add(this.m_pCmbBxTermIDList);
			this.Controls.Add(this.label1);
			this.Name = "TermIdSelectionDlg";
			this.Text = "Terminal ID Selection";
			this.Load += new System.EventHandler(this.OnTermIdSelectionForm_Load);
			this.LocationChanged += new System.EventHandler(this.TermIdSelectionDlg_LocationChanged);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows the stored terminal, or the first one when none is stored yet.
		/// </summary>
		private void OnTermIdSelectionForm_Load(object sender, System.EventArgs e)
		{
			// The list is cleared first so that a second load does not add every entry twice.
			m_pCmbBxTermIDList.Items.Clear();
			foreach (object pTermID in m_pStrarrayTermID)
				m_pCmbBxTermIDList.Items.Add(pTermID.ToString());
			// An empty list leaves m_pStrTermID as the caller set it, null included.
			if (m_pCmbBxTermIDList.Items.Count == 0)
				return;
			// A null id is looked up as ""; when nothing matches, the first entry is selected.
			int nIndex = m_pCmbBxTermIDList.Items.IndexOf(m_pStrTermID == null ? "" : m_pStrTermID);
			m_pCmbBxTermIDList.SelectedIndex = nIndex >= 0 ? nIndex : 0;
			m_pStrTermID = m_pCmbBxTermIDList.SelectedItem.ToString();
		}

		private void OnCmbBxSelection_Changed(object sender, System.EventArgs e)
		{
			// SelectionChangeCommitted fires only for the user's choices, not for the
			// SelectedIndex set on load.
			if (m_pCmbBxTermIDList.SelectedIndex >= 0)
				m_pStrTermID = m_pCmbBxTermIDList.SelectedItem.ToString();
		}

		private void TermIdSelectionDlg_LocationChanged(object sender, System.EventArgs e)
		{
			if (m_pEventHandler != null)
				m_pEventHandler(sender, this.Location);
		}
	}
}
