/*
 * A base wizard form that supplies a bottom strip with a separator line and Back, Next, Cancel and
 * Help buttons. The buttons are public so callers can hook their own handlers; only Help is wired
 * here, and it shows a fixed how-to message. Derived pages such as CodeLengthSelectionDlg keep the
 * same 303-pixel client height and place their own controls above the separator at y 248.
 */
namespace ZalriNia
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for DataFormatterPropertySheet.
	/// </summary>
	public partial class DataFormatterPropertySheet : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Button m_BtnNext;
		public System.Windows.Forms.Button m_BtnCancel;
		public System.Windows.Forms.Button m_BtnHelp;
		public System.Windows.Forms.Button m_BtnBack;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;

		public DataFormatterPropertySheet()
		{
			//set initial position to center of screen
			InitializeComponent();
			// Set again after InitializeComponent so the form opens centred on the screen.
			StartPosition = FormStartPosition.CenterScreen;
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

		/// <summary>
		/// Tells how the wizard's pages are used.
		/// </summary>
		private void OnDataFormatterWizardHelp_Click(object sender, System.EventArgs e)
		{
			// The box is owned by this form and titled with its current caption, so a derived page
			// shows its own title.
			MessageBox.Show(this, "Make your choice on this page, then click Next > to go on (Finish on the last page stores the entry). "
				+ "< Back returns to the previous page; Cancel leaves the wizard without changes.", Text);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_BtnBack = new System.Windows.Forms.Button();
            this.m_BtnNext = new System.Windows.Forms.Button();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.m_BtnHelp = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_BtnBack
            // 
            this.m_BtnBack.Location = new System.Drawing.Point(24, 272);
            this.m_BtnBack.Name = "m_BtnBack";
            this.m_BtnBack.Size = new System.Drawing.Size(80, 24);
            this.m_BtnBack.TabIndex = 0;
            this.m_BtnBack.Text = "< Back";
            // 
            // m_BtnNext
            // 
            this.m_BtnNext.Location = new System.Drawing.Point(104, 272);
            this.m_BtnNext.Name = "m_BtnNext";
            this.m_BtnNext.Size = new System.Drawing.Size(80, 24);
            this.m_BtnNext.TabIndex = 1;
            this.m_BtnNext.Text = "Next >";
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Location = new System.Drawing.Point(208, 272);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(80, 24);
            this.m_BtnCancel.TabIndex = 2;
            this.m_BtnCancel.Text = "Cancel";
            // 
            // m_BtnHelp
            // 
            this.m_BtnHelp.Location = new System.Drawing.Point(304, 272);
            this.m_BtnHelp.Name = "m_BtnHelp";
            this.m_BtnHelp.Size = new System.Drawing.Size(80, 24);
            this.m_BtnHelp.TabIndex = 3;
            this.m_BtnHelp.Text = "Help";
            this.m_BtnHelp.Click += new System.EventHandler(this.OnDataFormatterWizardHelp_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 248);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(384, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "-----------------------------------------------------------------------------------------------------------------------------------------------------------";
            // 
            // DataFormatterPropertySheet
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(402, 303);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_BtnHelp);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_BtnNext);
            this.Controls.Add(this.m_BtnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataFormatterPropertySheet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DataFormatterPropertySheet";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
