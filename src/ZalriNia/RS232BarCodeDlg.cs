/*
 * Shows and prints an Aztec bar code that carries the device's current 232BAD and 232WRD settings.
 * The caller must set m_pDevice before the dialog loads. On Load the commands are joined into one
 * string, encoded into a temporary bitmap file, and the file is deleted. Paint centers the image
 * in the picture box, and Print sends it with a readable caption.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriNia
{
	public partial class RS232BarCodeDlg : Form
	{
		private System.Windows.Forms.PictureBox m_PicBoxRS232BarCode;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		private Bitmap m_pImage = null;
		private System.ComponentModel.Container components = null;
		/// <summary>The device whose port settings the bar code sets; the caller sets it.</summary>
		public Device m_pDevice = null;
		/// <summary>The port commands of the bar code and what their values stand for.</summary>
		private string m_strCommands = "", m_strValues = "";

		public RS232BarCodeDlg()
		{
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

		#region Windows Form Designer generated code

		private void InitializeComponent() 
        {
            m_PicBoxRS232BarCode = new System.Windows.Forms.PictureBox();
            button1 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            SuspendLayout();
            //  
            // m_PicBoxRS232BarCode 
            //  
            m_PicBoxRS232BarCode.Location = new System.Drawing.Point(18, 8);
            m_PicBoxRS232BarCode.Name = "m_PicBoxRS232BarCode";
            m_PicBoxRS232BarCode.Size = new System.Drawing.Size(256, 208);
            m_PicBoxRS232BarCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            m_PicBoxRS232BarCode.TabIndex = 0;
            m_PicBoxRS232BarCode.TabStop = false;
            m_PicBoxRS232BarCode.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPicBox_Paint);
            //  
            // button1 
            //  
            button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            button1.Location = new System.Drawing.Point(42, 232);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(80, 24);
            button1.TabIndex = 1;
            button1.Text = "Print";
            button1.Click += new System.EventHandler(this.OnRS232Print_Click);
            //  
            // button2 
            //  
            button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            button2.Location = new System.Drawing.Point(162, 232);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(80, 24);
            button2.TabIndex = 2;
            button2.Text = "Cancel";
            button2.Click += new System.EventHandler(this.OnCancel_Click);
            //  
            // RS232BarCodeDlg 
            //  
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(292, 269);
            ControlBox = false;
            Controls.Add(this.button2);
            Controls.Add(this.button1);
            Controls.Add(this.m_PicBoxRS232BarCode);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RS232BarCodeDlg";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "RS232 Configuration Barcode";
            Load += new System.EventHandler(this.RS232BarCodeDlg_Load);
            ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Builds m_pImage, the Aztec bar code of the device's current port commands (232BAD and
		/// 232WRD), 6 pixels per module.
		/// </summary>
		private void RS232BarCodeDlg_Load(object sender, System.EventArgs e)
		{
			foreach (string strCmd in new string[] { "232BAD", "232WRD" })
			{
				int nIndex = m_pDevice.GetSettingsTableIndex(strCmd);
				// Commands the device lacks are left out; with neither present there is no bar
				// code.
				if (nIndex < 0)
					continue;
				DeviceSetting pSetting = (DeviceSetting)m_pDevice.m_ObArraySettings[nIndex];
				string strValue = pSetting.GetCurrentValue(m_pDevice);
				// With values "5" and "2", this builds "232BAD5;232WRD2", ending with the "."
				// added below.
				m_strCommands += (m_strCommands.Length > 0 ? ";" : "") + strCmd + strValue;
				int nItem = pSetting.m_strarrayList.IndexOf(strValue);
				// Shows the value's display text when it has one, else the raw value.
				m_strValues += (m_strValues.Length > 0 ? ", " : "") + (nItem >= 0 && nItem < pSetting.m_strarrayFileList.Count ? pSetting.m_strarrayFileList[nItem] : strValue);
			}
			if (m_strCommands.Length == 0)
				return;
			m_strCommands += ".";
			// The process id in the file name keeps instances from sharing one temporary file.
			string strFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "RS232BarCode" + System.Diagnostics.Process.GetCurrentProcess().Id + ".bmp");
			Bitmap pImage = CloningBarCodeDlg.EncodeAztecBitmap(m_strCommands, 6, strFile);
			// With no image, Paint draws nothing and Print does nothing.
			if (pImage == null)
				return;
			m_pImage = pImage;
			System.IO.File.Delete(strFile);
		}

		/// <summary>Draws the bar code in the middle of the picture box.</summary>
		private void OnPicBox_Paint(object sender, PaintEventArgs e)
		{
			if (m_pImage != null)
				e.Graphics.DrawImage(m_pImage, (m_PicBoxRS232BarCode.Width - m_pImage.Width) / 2, (m_PicBoxRS232BarCode.Height - m_pImage.Height) / 2, m_pImage.Width, m_pImage.Height);
		}

		/// <summary>Prints the bar code with its caption: the dialog's title, the commands and their values.</summary>
		private void OnRS232Print_Click(object sender, System.EventArgs e)
		{
			if (m_pImage == null)
				return;
			CPrintOptions pPrintOptions = new CPrintOptions(true);
			pPrintOptions.PrintBarCode(m_pImage, Text + "\n" + m_strCommands + "\n" + m_strValues, Font, Brushes.Black, false);
		}

		private void OnCancel_Click(object sender, System.EventArgs  e) 
		{
			this.Close();			
		}

		
        private string GetStringLiteral(string f_pStrLiteralId)
        {

            return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
        }
	}
}
