/*
 * A wizard page that asks whether a data format applies to bar codes of any length or to one given
 * length, and keeps the answer as text in m_pStrCodeLength. Every edit in the text box is copied
 * into that field. Ticking the checkbox writes the "#" marker into the box, and that edit reaches
 * the field too. On activation an empty value becomes "#" and ticks the box, and each move of the
 * form is passed on to subscribers of m_pEventHandler.
 */
namespace ZalriNia
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	/// <summary>
	/// Summary description for CodeLengthSelectionDlg.
	/// </summary>
	public class CodeLengthSelectionDlg : DataFormatterPropertySheet
	{
		// These values are constant to all instances of the dialog
		private string m_pStrANY_LENGTH_CODE = "#";

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Read by callers after the page is used: "#" means any length, and any other text is
		/// whatever the user typed, unchecked.
		/// </summary>
		public string m_pStrCodeLength = "";
		private System.Windows.Forms.TextBox m_pTxtBxCodeLength;
		private System.Windows.Forms.CheckBox m_pChkBxApplyFormatToAnyLength;
		private System.Windows.Forms.Label label1;

        public delegate void FormLocationchangedEventHandler(object sender, System.Drawing.Point frm_loc);
        public event FormLocationchangedEventHandler m_pEventHandler;

		public CodeLengthSelectionDlg()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.m_pTxtBxCodeLength = new System.Windows.Forms.TextBox();
            this.m_pChkBxApplyFormatToAnyLength = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(376, 56);
            this.label1.TabIndex = 0;
            this.label1.Text = "If you wish to apply this data format to any length bar code, leave the check mar" +
                "k in the checkbox below.  If you wish to restrict application of this data forma" +
                "t to a particular data bar code, remove the check mark, and enter the length in " +
                "the text box:";
            // 
            // m_pTxtBxCodeLength
            // 
            this.m_pTxtBxCodeLength.Location = new System.Drawing.Point(132, 88);
            this.m_pTxtBxCodeLength.Name = "m_pTxtBxCodeLength";
            this.m_pTxtBxCodeLength.Size = new System.Drawing.Size(84, 20);
            this.m_pTxtBxCodeLength.TabIndex = 1;
            this.m_pTxtBxCodeLength.Text = "";
            this.m_pTxtBxCodeLength.TextChanged += new System.EventHandler(this.OnCodeLengthText_Changed);
            // 
            // m_pChkBxApplyFormatToAnyLength
            // 
            this.m_pChkBxApplyFormatToAnyLength.Location = new System.Drawing.Point(82, 144);
            this.m_pChkBxApplyFormatToAnyLength.Name = "m_pChkBxApplyFormatToAnyLength";
            this.m_pChkBxApplyFormatToAnyLength.Size = new System.Drawing.Size(184, 24);
            this.m_pChkBxApplyFormatToAnyLength.TabIndex = 2;
            this.m_pChkBxApplyFormatToAnyLength.Text = "Apply format to any length code";
            this.m_pChkBxApplyFormatToAnyLength.CheckStateChanged += new System.EventHandler(this.OnApplyFormatToAnyLengthChkState_Changed);
            // 
            // CodeLengthSelectionDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(400, 303);
            this.ControlBox = false;
            this.Controls.Add(this.m_pChkBxApplyFormatToAnyLength);
            this.Controls.Add(this.m_pTxtBxCodeLength);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CodeLengthSelectionDlg";
            this.Text = "Code Length Selection";
            this.Activated += new System.EventHandler(this.OnCodeLengthSelectionForm_Activated);
            this.LocationChanged += new System.EventHandler(this.CodeLengthSelectionDlg_LocationChanged);
            this.ResumeLayout(false);

		}
		#endregion

		private void OnApplyFormatToAnyLengthChkState_Changed(object sender, System.EventArgs e)
		{
			if(m_pChkBxApplyFormatToAnyLength.Checked)
			{
				m_pTxtBxCodeLength.Enabled=false;
				// Setting the text fires OnCodeLengthText_Changed, so m_pStrCodeLength becomes "#"
				// as well.
				m_pTxtBxCodeLength.Text=m_pStrANY_LENGTH_CODE;
				m_pChkBxApplyFormatToAnyLength.Focus();
			}
			else
			{
				m_pTxtBxCodeLength.Enabled=true;
				// The "#" stays in the box after unticking, so selecting it lets the first
				// keystroke replace it.
				m_pTxtBxCodeLength.SelectAll();
				m_pTxtBxCodeLength.Focus();
			}
		}

		private void OnCodeLengthSelectionForm_Activated(object sender, System.EventArgs e)
		{
			if(m_pStrCodeLength.Length==0)
			{
				m_pStrCodeLength=m_pStrANY_LENGTH_CODE;
			}
			// This also fires OnCodeLengthText_Changed, which writes the same value back.
			m_pTxtBxCodeLength.Text=m_pStrCodeLength;
			if(m_pStrCodeLength==m_pStrANY_LENGTH_CODE)
			{
				m_pTxtBxCodeLength.Enabled=false;
				m_pChkBxApplyFormatToAnyLength.Checked=true;
				m_pChkBxApplyFormatToAnyLength.Focus();
			}
		}

		private void OnCodeLengthText_Changed(object sender, System.EventArgs e)
		{
			m_pStrCodeLength = m_pTxtBxCodeLength.Text;
		}

        private void CodeLengthSelectionDlg_LocationChanged(object sender, EventArgs e)
        {
            Point frm_pos = this.Location;
            // Raised only when a handler has subscribed, with the form's new screen location.
            if (this.m_pEventHandler != null)
            {
                m_pEventHandler(sender, frm_pos);
            }

        }
	}
}
