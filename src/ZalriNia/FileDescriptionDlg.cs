/*
 * Fixed dialog that collects a multi-line description for a device configuration file; the caller
 * reads the entered text through FileDescTxtBox after it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriNia
{
	public class FileDescriptionDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox   m_pTxtBxFileDesc;
		private System.ComponentModel.Container components;

		public FileDescriptionDlg()
		{
			InitializeComponent();

			this.ShowInTaskbar = false;
		}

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

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_pTxtBxFileDesc = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Description for this Device Configuration File:";
			// 
			// m_pTxtBxFileDesc
			// 
			this.m_pTxtBxFileDesc.Location = new System.Drawing.Point(8, 24);
			this.m_pTxtBxFileDesc.Multiline = true;
			this.m_pTxtBxFileDesc.Name = "m_pTxtBxFileDesc";
			this.m_pTxtBxFileDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_pTxtBxFileDesc.Size = new System.Drawing.Size(328, 104);
			this.m_pTxtBxFileDesc.TabIndex = 1;
			this.m_pTxtBxFileDesc.Text = "";
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(72, 136);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 24);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.OnOK_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(200, 136);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(72, 24);
			this.button2.TabIndex = 3;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.OnOK_Click);
			// 
			// FileDescriptionDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(344, 165);
			this.ControlBox = false;
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.m_pTxtBxFileDesc);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileDescriptionDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "File Description";
			this.ResumeLayout(false);

		}

		public System.Windows.Forms.TextBox FileDescTxtBox
		{
			get { return m_pTxtBxFileDesc; }
		}

		/// <summary>
		/// OK and Cancel both close here; which one was pressed reaches the caller through each
		/// button's DialogResult.
		/// </summary>
		private void OnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
