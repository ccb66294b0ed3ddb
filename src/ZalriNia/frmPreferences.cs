/*
 * Preferences dialog for a port choice and three on/off options. When the form loads, it fills the
 * port list and sets each control from CApplicationSettings. OK writes the port text and each flag
 * as 1 or 0, and Cancel closes without writing. MultipleWindow lets the caller read the new-window
 * box after the dialog closes.
 */
#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
#endregion
namespace ZalriNia
{
	public class frmPreferences : System.Windows.Forms.Form
	{
		Microsoft.Win32.RegistryKey reg;
		private System.Windows.Forms.Label m_lCommport;
		private System.Windows.Forms.ComboBox m_cbCommPort;
		private System.Windows.Forms.CheckBox m_chkAutoDetect;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.GroupBox m_gbStartSettings;
		private System.Windows.Forms.CheckBox m_chkCreatImgWind;
		private System.Windows.Forms.GroupBox m_pGrpScanData;
		private System.Windows.Forms.GroupBox m_pGrpImaging;
		private System.Windows.Forms.CheckBox m_pChkPromptOnUpdate;
	
		private System.ComponentModel.Container components = null;

		public frmPreferences()
		{
			// Creates the controls and hooks the Load and button handlers, so it must run before
			// the form is shown.
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>

		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the component container; a finalizer call skips it
			// and goes straight to the base form.
			if( disposing )
			{
				if( components != null )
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
			this.m_lCommport = new System.Windows.Forms.Label();
			this.m_cbCommPort = new System.Windows.Forms.ComboBox();
			this.m_chkAutoDetect = new System.Windows.Forms.CheckBox();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_gbStartSettings = new System.Windows.Forms.GroupBox();
			this.m_chkCreatImgWind = new System.Windows.Forms.CheckBox();
			this.m_pGrpScanData = new System.Windows.Forms.GroupBox();
			this.m_pGrpImaging = new System.Windows.Forms.GroupBox();
			this.m_pChkPromptOnUpdate = new System.Windows.Forms.CheckBox();
			this.m_gbStartSettings.SuspendLayout();
			this.m_pGrpScanData.SuspendLayout();
			this.m_pGrpImaging.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lCommport
			// 
			this.m_lCommport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_lCommport.Location = new System.Drawing.Point(16, 24);
			this.m_lCommport.Name = "m_lCommport";
			this.m_lCommport.Size = new System.Drawing.Size(64, 16);
			this.m_lCommport.TabIndex = 0;
			this.m_lCommport.Text = "Comm Port :";
			// 
			// m_cbCommPort
			// 
			this.m_cbCommPort.Location = new System.Drawing.Point(88, 22);
			this.m_cbCommPort.Name = "m_cbCommPort";
			this.m_cbCommPort.Size = new System.Drawing.Size(88, 21);
			this.m_cbCommPort.TabIndex = 1;
			// 
			// m_chkAutoDetect
			// 
			this.m_chkAutoDetect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_chkAutoDetect.Location = new System.Drawing.Point(8, 24);
			this.m_chkAutoDetect.Name = "m_chkAutoDetect";
			this.m_chkAutoDetect.Size = new System.Drawing.Size(176, 24);
			this.m_chkAutoDetect.TabIndex = 6;
			this.m_chkAutoDetect.Text = "Auto Detect Device On Launch";
			// 
			// m_btnOk
			// 
			this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnOk.Location = new System.Drawing.Point(32, 288);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(72, 24);
			this.m_btnOk.TabIndex = 12;
			this.m_btnOk.Text = "OK";
			this.m_btnOk.Click += new System.EventHandler(this.OnOk_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnCancel.Location = new System.Drawing.Point(128, 288);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(72, 24);
			this.m_btnCancel.TabIndex = 13;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.OnCancel_Click);
			// 
			// m_gbStartSettings
			// 
			this.m_gbStartSettings.Controls.Add(this.m_chkAutoDetect);
			this.m_gbStartSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_gbStartSettings.Location = new System.Drawing.Point(16, 56);
			this.m_gbStartSettings.Name = "m_gbStartSettings";
			this.m_gbStartSettings.Size = new System.Drawing.Size(208, 64);
			this.m_gbStartSettings.TabIndex = 15;
			this.m_gbStartSettings.TabStop = false;
			this.m_gbStartSettings.Text = "Startup Settings";
			// 
			// m_chkCreatImgWind
			// 
			this.m_chkCreatImgWind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_chkCreatImgWind.Location = new System.Drawing.Point(8, 24);
			this.m_chkCreatImgWind.Name = "m_chkCreatImgWind";
			this.m_chkCreatImgWind.Size = new System.Drawing.Size(192, 16);
			this.m_chkCreatImgWind.TabIndex = 15;
			this.m_chkCreatImgWind.Text = "Always Create New Image Window";
			// 
			// m_pGrpScanData
			// 
			this.m_pGrpScanData.Controls.Add(this.m_chkCreatImgWind);
			this.m_pGrpScanData.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_pGrpScanData.Location = new System.Drawing.Point(16, 140);
			this.m_pGrpScanData.Name = "m_pGrpScanData";
			this.m_pGrpScanData.Size = new System.Drawing.Size(208, 56);
			this.m_pGrpScanData.TabIndex = 16;
			this.m_pGrpScanData.TabStop = false;
			this.m_pGrpScanData.Text = "Scan Data";
			// 
			// m_pGrpImaging
			// 
			this.m_pGrpImaging.Controls.Add(this.m_pChkPromptOnUpdate);
			this.m_pGrpImaging.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_pGrpImaging.Location = new System.Drawing.Point(16, 216);
			this.m_pGrpImaging.Name = "m_pGrpImaging";
			this.m_pGrpImaging.Size = new System.Drawing.Size(208, 56);
			this.m_pGrpImaging.TabIndex = 17;
			this.m_pGrpImaging.TabStop = false;
			this.m_pGrpImaging.Text = "Imaging";
			// 
			// m_pChkPromptOnUpdate
			// 
			this.m_pChkPromptOnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_pChkPromptOnUpdate.Location = new System.Drawing.Point(8, 24);
			this.m_pChkPromptOnUpdate.Name = "m_pChkPromptOnUpdate";
			this.m_pChkPromptOnUpdate.Size = new System.Drawing.Size(192, 16);
			this.m_pChkPromptOnUpdate.TabIndex = 0;
			this.m_pChkPromptOnUpdate.Text = "Prompt Before Updating Images";
			// 
			// frmPreferences
			// 
			this.AcceptButton = this.m_btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(242, 328);
			this.Controls.Add(this.m_pGrpImaging);
			this.Controls.Add(this.m_pGrpScanData);
			this.Controls.Add(this.m_gbStartSettings);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_cbCommPort);
			this.Controls.Add(this.m_lCommport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPreferences";
			this.Text = "Preferences";
			this.Load += new System.EventHandler(this.frmPreferences_Load);
			this.m_gbStartSettings.ResumeLayout(false);
			this.m_pGrpScanData.ResumeLayout(false);
			this.m_pGrpImaging.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads the check box as it stands, not the stored setting, so after Cancel it can differ
		/// from what was saved.
		/// </summary>
		public bool MultipleWindow
		{
			get
			{
				return m_chkCreatImgWind.Checked;
			}
		}

		/// <summary>
		/// Shows the stored preferences: the port (COM1 when none is stored) and the three flags.
		/// </summary>
		private void frmPreferences_Load(object sender, System.EventArgs e)
		{
			for(int i = 1; i <= 8; i++)
				m_cbCommPort.Items.Add("COM" + i);
			// Sets Text rather than a selected item, so a stored port outside COM1 to COM8 is
			// still shown and kept.
			m_cbCommPort.Text = CApplicationSettings.ReadSetting(@"Preferences\Commport", "COM1");
			// Any stored value other than "1" leaves the box unchecked.
			m_chkAutoDetect.Checked = CApplicationSettings.ReadSetting(@"Preferences\AutoDetectDevice", "0") == "1";
			m_chkCreatImgWind.Checked = CApplicationSettings.ReadSetting(@"Preferences\NewWindow", "0") == "1";
			m_pChkPromptOnUpdate.Checked = CApplicationSettings.ReadSetting(@"Preferences\PromptBeforeImageUpdate", "0") == "1";
		}

		private void OnOk_Click(object sender, System.EventArgs e)
		{
			String strCommport = m_cbCommPort.Text;

			if(strCommport!=null) 
				CApplicationSettings.WriteSetting( @"Preferences\Commport", strCommport);
			// The OK button carries DialogResult.OK, so a modal dialog closes after this handler
			// returns without an explicit Close.
			if(m_chkAutoDetect.Checked)
			{
				CApplicationSettings.WriteSetting( @"Preferences\AutoDetectDevice", 1 );
			}
			
			else
			{
				CApplicationSettings.WriteSetting( @"Preferences\AutoDetectDevice", 0 );
			}

			if(m_chkCreatImgWind.Checked)
			{
				CApplicationSettings.WriteSetting( @"Preferences\NewWindow", 1 );

			}
			else
			{
				CApplicationSettings.WriteSetting( @"Preferences\NewWindow", 0 );
			}

			if(m_pChkPromptOnUpdate.Checked)
			{
				CApplicationSettings.WriteSetting( @"Preferences\PromptBeforeImageUpdate", 1 );
			}
			else
			{
				CApplicationSettings.WriteSetting( @"Preferences\PromptBeforeImageUpdate", 0 );
			}
		}

		private void OnCancel_Click(object sender, System.EventArgs e)
		{
			// Closes the form even when it is shown modeless; no setting is written.
			this.Close();
		}

		

	}
}
