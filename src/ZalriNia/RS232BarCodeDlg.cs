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
		/// With ControlBox off the title bar has no close button, so Cancel is the dialog's visible
		/// way to close it.
		/// </summary>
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
