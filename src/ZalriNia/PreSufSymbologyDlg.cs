/*
 * A dialog page that lets the user pick one symbology name from a list supplied by the caller,
 * leaving the choice in m_pStrSymbology for the caller to read. Loading fills the combo box and
 * preselects the first name. A committed selection updates m_pStrSymbology; with an empty list it
 * keeps "All Symbologies".
 */
namespace ZalriNia;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class PreSufSymbologyDlg : DataFormatterPropertySheet
{
    public string m_pStrSymbology;
    private ComboBox m_ComboBxSymbologyList;
    private Label label1;

    //	Declare the array for the symbology strings.
    private System.Collections.Specialized.StringCollection m_pStrarrSymbologyStrings;

    private System.ComponentModel.Container components;

    public PreSufSymbologyDlg(System.Collections.Specialized.StringCollection f_pStrarrSymbologyStrings)
    {
        m_pStrarrSymbologyStrings = new System.Collections.Specialized.StringCollection();

        // The caller's collection replaces the one just created, so names added to it before the
        // form loads still show up.
        m_pStrarrSymbologyStrings = f_pStrarrSymbologyStrings;

        // Stays the result only when the list is empty, since Load overwrites it otherwise.
        m_pStrSymbology = "All Symbologies";

        InitializeComponent();

        this.StartPosition = FormStartPosition.CenterScreen;

    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.m_ComboBxSymbologyList = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();

        this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;

        this.label1.Location = new System.Drawing.Point(8, 16);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(368, 32);
        this.label1.TabIndex = 0;
        this.label1.Text = "Choose a symbology from the following pull-down list. The prefix or suffix will be applied to the symbology you select.";

        this.m_ComboBxSymbologyList.Location = new System.Drawing.Point(8, 64);
        this.m_ComboBxSymbologyList.Name = "m_ComboBxSymbologyList";
        this.m_ComboBxSymbologyList.Size = new System.Drawing.Size(368, 21);
        this.m_ComboBxSymbologyList.TabIndex = 1;
        this.m_ComboBxSymbologyList.Text = "comboBox1";
        this.m_ComboBxSymbologyList.SelectionChangeCommitted += new System.EventHandler(this.OnCmbBxSelection_Changed);

        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(400, 303);
        this.ControlBox = false;
        this.Controls.Add(this.m_ComboBxSymbologyList);
        this.Controls.Add(this.label1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PreSufSymbologyDlg";
        this.Text = "Symbology Selection";
        this.Load += new System.EventHandler(this.OnSymbologySelectionPage_Load);
        this.Activated += new System.EventHandler(this.OnSymbologySelectionPage_Activated);
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Setting SelectedIndex in code does not raise SelectionChangeCommitted, which is why Load
    /// also sets m_pStrSymbology itself.
    /// </summary>
    private void OnSymbologySelectionPage_Load(object sender, System.EventArgs e)
    {
        int i;
        for (i = 0; i < m_pStrarrSymbologyStrings.Count; i++)
        {
            this.m_ComboBxSymbologyList.Items.Add(m_pStrarrSymbologyStrings[i]);
        }

        if (m_pStrarrSymbologyStrings.Count > 0)
        {
            m_ComboBxSymbologyList.SelectedIndex = 0;
            m_pStrSymbology = m_pStrarrSymbologyStrings[0];
        }

    }
    private void OnSymbologySelectionPage_Activated(object sender, System.EventArgs e)
    {

    }

    private void OnCmbBxSelection_Changed(object sender, System.EventArgs e)
    {
        int nSel = m_ComboBxSymbologyList.SelectedIndex;
        // -1 means nothing is selected, and the previous choice is kept.
        if (nSel > -1)
            m_pStrSymbology = m_ComboBxSymbologyList.Items[nSel].ToString();

    }
}
