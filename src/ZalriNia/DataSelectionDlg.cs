/*
 * Builds a sequence of data formatting commands in a multiline text box. m_pStrData mirrors the
 * box: typing writes it through TextChanged. Select Command appends the text produced by
 * FormatCommandDlg, and Erase clears it; both then copy it back into the box, and activating the
 * form copies it in again. Each move of the form is passed to the subscribers of m_pEventHandler
 * with the new location.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriNia
{
	/// <summary>
	/// Summary description for DataSelectionDlg.
	/// </summary>
	public partial class DataSelectionDlg : DataFormatterPropertySheet
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_TxtBxCurrSeq;
		private System.Windows.Forms.Button m_BtnSelectCmd;
		private System.Windows.Forms.Button m_BtnEraseCurrSeq;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public string m_pStrData = "";

		public delegate void FormLocationchangedEventHandler( object sender, System.Drawing.Point frm_loc );
		/// <summary>
		/// Raised with the form's new location whenever it moves; it is null while nothing
		/// subscribes.
		/// </summary>
		public event FormLocationchangedEventHandler m_pEventHandler;
		public DataSelectionDlg()
		{
			m_pEventHandler = null;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The form opens wherever its Location is set rather than at a computed position.
			base.StartPosition = FormStartPosition.Manual;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.m_TxtBxCurrSeq = new System.Windows.Forms.TextBox();
            this.m_BtnSelectCmd = new System.Windows.Forms.Button();
            this.m_BtnEraseCurrSeq = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(392, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "Click on Select Command to view a list of data formatting commands.  You may also" +
                " enter data formatting commands directly in the text box below.  To erase the co" +
                "ntents of the text box, click on Erase Current Sequence.";
            // 
            // m_TxtBxCurrSeq
            // 
            this.m_TxtBxCurrSeq.Location = new System.Drawing.Point(12, 88);
            this.m_TxtBxCurrSeq.Multiline = true;
            this.m_TxtBxCurrSeq.Name = "m_TxtBxCurrSeq";
            this.m_TxtBxCurrSeq.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_TxtBxCurrSeq.Size = new System.Drawing.Size(380, 96);
            this.m_TxtBxCurrSeq.TabIndex = 1;
            this.m_TxtBxCurrSeq.Text = "";
            this.m_TxtBxCurrSeq.TextChanged += new System.EventHandler(this.OnCurrSeqText_Changed);
            // 
            // m_BtnSelectCmd
            // 
            this.m_BtnSelectCmd.Location = new System.Drawing.Point(41, 56);
            this.m_BtnSelectCmd.Name = "m_BtnSelectCmd";
            this.m_BtnSelectCmd.Size = new System.Drawing.Size(134, 24);
            this.m_BtnSelectCmd.TabIndex = 2;
            this.m_BtnSelectCmd.Text = "Select Command...";
            this.m_BtnSelectCmd.Click += new System.EventHandler(this.OnCommandSelect_Click);
            // 
            // m_BtnEraseCurrSeq
            // 
            this.m_BtnEraseCurrSeq.Location = new System.Drawing.Point(229, 56);
            this.m_BtnEraseCurrSeq.Name = "m_BtnEraseCurrSeq";
            this.m_BtnEraseCurrSeq.Size = new System.Drawing.Size(138, 24);
            this.m_BtnEraseCurrSeq.TabIndex = 3;
            this.m_BtnEraseCurrSeq.Text = "Erase Current Sequence";
            this.m_BtnEraseCurrSeq.Click += new System.EventHandler(this.OnEraseCurrSeq_Click);
            // 
            // DataSelectionDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(408, 303);
            this.ControlBox = false;
            this.Controls.Add(this.m_BtnEraseCurrSeq);
            this.Controls.Add(this.m_BtnSelectCmd);
            this.Controls.Add(this.m_TxtBxCurrSeq);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataSelectionDlg";
            this.Text = "Data Selection";
            this.Activated += new System.EventHandler(this.OnDataSelectionForm_Activated);
            this.LocationChanged += new System.EventHandler(this.DataSelectionDlg_LocationChanged);
            this.ResumeLayout(false);

        }
		#endregion

		private void OnCommandSelect_Click(object sender, System.EventArgs e)
		{
			FormatCommandDlg frmFormatCmdDlg = new FormatCommandDlg ();
			this.TopMost = false;
			frmFormatCmdDlg.ShowDialog();

			// m_pStrTotalData stays empty unless a command was confirmed, so a cancelled dialog
			// appends nothing.
			m_pStrData += frmFormatCmdDlg.m_pStrTotalData;
			UpdateEditBox();
		}

		private void OnEraseCurrSeq_Click(object sender, System.EventArgs e)
		{
			m_pStrData = "";
			UpdateEditBox();
		}

		private void OnDataSelectionForm_Activated(object sender, System.EventArgs e)
		{
			UpdateEditBox();
		}

		private void OnCurrSeqText_Changed(object sender, System.EventArgs e)
		{
			m_pStrData = m_TxtBxCurrSeq.Text;
		}

		private void UpdateEditBox()
		{
			// Setting the box text raises TextChanged, which writes the same value back into
			// m_pStrData.
			m_TxtBxCurrSeq.Text = m_pStrData;
		}

		private void DataSelectionDlg_LocationChanged( object sender, System.EventArgs e )
		{
			System.Drawing.Point loc = this.Location;
			if( m_pEventHandler != null )
				m_pEventHandler( sender, loc );

		} // DataSelectionDlg_LocationChanged

	} // class DataSelectionDlg
}
