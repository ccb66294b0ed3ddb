/*
 * Lists commands beside the kind of error each one hit, in a fixed-size dialog with an OK button.
 * The caller fills the three public collections after construction and before the form loads; on
 * Load the list box is rebuilt from them, group by group, each group tagged with its own localized
 * error text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;


namespace ZalriNia
{
	public partial class WriteCommandErrorsDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ListBox m_LstBxCommandErrors;
		public StringCollection m_strarrayCommandList;
		public StringCollection m_strarrayRangeList;
		public StringCollection m_strarrayNoResponseList;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.ComponentModel.Container components;

		public WriteCommandErrorsDlg()
		{
			// Each list starts empty, so a category the caller leaves unfilled adds no rows to the
			// dialog.
			m_strarrayCommandList    = new StringCollection();
			m_strarrayRangeList      = new StringCollection();
			m_strarrayNoResponseList = new StringCollection();
			m_strarrayCommandList.Clear();
			m_strarrayRangeList.Clear();
			m_strarrayNoResponseList.Clear();
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_LstBxCommandErrors = new System.Windows.Forms.ListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_LstBxCommandErrors
			// 
			this.m_LstBxCommandErrors.Location = new System.Drawing.Point(8, 40);
			this.m_LstBxCommandErrors.Name = "m_LstBxCommandErrors";
			this.m_LstBxCommandErrors.Size = new System.Drawing.Size(576, 303);
			this.m_LstBxCommandErrors.TabIndex = 5;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(237, 360);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(120, 24);
			this.button1.TabIndex = 6;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.OnOk_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(8, 16);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(336, 24);
			this.button2.TabIndex = 7;
			this.button2.Text = "Commands";
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(344, 16);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(240, 24);
			this.button3.TabIndex = 8;
			this.button3.Text = "Error";
			// 
			// WriteCommandErrorsDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(594, 399);
			this.ControlBox = false;
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.m_LstBxCommandErrors);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WriteCommandErrorsDlg";
			this.Text = "Command Errors";
			this.Load += new System.EventHandler(this.OnCmdErrorDlg_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lists each command the device refused beside the kind of error: commands it does not
		/// know, values out of range, and commands it did not answer.
		/// </summary>
		private void OnCmdErrorDlg_Load(object sender, System.EventArgs e)
		{
			m_LstBxCommandErrors.Items.Clear();
			// The order of these three calls sets the order of the groups in the list: unknown
			// commands first, then range errors, then commands with no response.
			AddCommandErrors(m_strarrayCommandList, GetStringLiteral("IDS_WRITE_ERROR_COMMAND"));
			AddCommandErrors(m_strarrayRangeList, GetStringLiteral("IDS_WRITE_ERROR_RANGE"));
			AddCommandErrors(m_strarrayNoResponseList, GetStringLiteral("IDS_WRITE_ERROR_NO_RESPONSE"));
		}

		private void AddCommandErrors(StringCollection f_strarrayCommands, string f_strError)
		{
			foreach (string strCommand in f_strarrayCommands)
				m_LstBxCommandErrors.Items.Add(strCommand + "\t" + f_strError);
		}

		private void OnOk_Click(object sender, System.EventArgs e)
		{
			
			// The button's DialogResult already ends a modal ShowDialog; Close also ends the form
			// when it was shown modelessly.
			this.Close();

		}

		private string GetStringLiteral(string f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		
		}


	}
}
