/*
 * Shows the program's about box, or a splash screen that fades in and out on a thread of its own.
 * The constructor fills the labels from the assembly, and Load reads the background picture and
 * the text color from ZalriNia.ini beside the assembly. ShowSplashScreen starts an STA background
 * thread, and ShowForm runs the form made by GetSplashScreenInstance in that thread's message
 * loop. timer1_Tick then raises the opacity each tick. CloseForm makes the static step negative,
 * so the same tick fades the form out and closes it. The static instance, thread and step fields
 * are shared between the calling thread and the splash thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace ZalriNia
{
	public partial class AboutDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// The single splash instance. It is created by GetSplashScreenInstance on the splash
		/// thread, polled by ShowSplashScreen on the calling thread and cleared by CloseForm.
		/// </summary>
		public static AboutDlg m_pAboutDlg = null;
		private System.Windows.Forms.Label m_lRelease;
		private System.Windows.Forms.Label m_lLicence;
		private System.Windows.Forms.Label m_lhhpDcrp_2;
		private	static	Thread		m_pSlashThread				= null;
		public	System.Windows.Forms.Button m_btnOK;
		/// <summary>
		/// Opacity step added on each tick: positive fades in, and CloseForm sets it to the
		/// negative of the decrement to fade out.
		/// </summary>
		static private double m_dblOpacityIncrement				= 0.05;
		static private double m_dblOpacityDecrement				= 0.08;
		/// <summary>
		/// Tick period in milliseconds: at 0.05 per tick the fade-in takes 20 ticks, about one
		/// second, and at 0.08 the fade-out takes about 13 ticks.
		/// </summary>
		static private int TIMER_INTERVAL						= 50;
		private System.Windows.Forms.Label m_lemailid;
		private string m_ApplicationPath;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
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
			this.components = new System.ComponentModel.Container();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_lemailid = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.m_lRelease = new System.Windows.Forms.Label();
			this.m_lLicence = new System.Windows.Forms.Label();
			this.m_lhhpDcrp_2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_btnOK
			// 
			this.m_btnOK.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_btnOK.Location = new System.Drawing.Point(360, 200);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.TabIndex = 0;
			this.m_btnOK.Text = "OK";
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_lemailid
			// 
			this.m_lemailid.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lemailid.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_lemailid.Location = new System.Drawing.Point(295, 224);
			this.m_lemailid.Name = "m_lemailid";
			this.m_lemailid.Size = new System.Drawing.Size(140, 16);
			this.m_lemailid.TabIndex = 38;
			this.m_lemailid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// m_lRelease
			// 
			this.m_lRelease.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lRelease.Location = new System.Drawing.Point(8, 224);
			this.m_lRelease.Name = "m_lRelease";
			this.m_lRelease.Size = new System.Drawing.Size(217, 16);
			this.m_lRelease.TabIndex = 39;
			this.m_lRelease.Text = "label1";
			this.m_lRelease.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_lLicence
			// 
			this.m_lLicence.Location = new System.Drawing.Point(235, 250);
			this.m_lLicence.Name = "m_lLicence";
			this.m_lLicence.Size = new System.Drawing.Size(200, 16);
			this.m_lLicence.TabIndex = 41;
			this.m_lLicence.Text = "label1";
			this.m_lLicence.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_lhhpDcrp_2
			// 
			this.m_lhhpDcrp_2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(10)), ((System.Byte)(16)), ((System.Byte)(106)));
			this.m_lhhpDcrp_2.Location = new System.Drawing.Point(8, 242);
			this.m_lhhpDcrp_2.Name = "m_lhhpDcrp_2";
			this.m_lhhpDcrp_2.Size = new System.Drawing.Size(224, 24);
			this.m_lhhpDcrp_2.TabIndex = 40;
			this.m_lhhpDcrp_2.Text = "label1";
			this.m_lhhpDcrp_2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// AboutDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(448, 272);
			this.ControlBox = false;
			this.Controls.Add(this.m_lLicence);
			this.Controls.Add(this.m_lhhpDcrp_2);
			this.Controls.Add(this.m_lRelease);
			this.Controls.Add(this.m_lemailid);
			this.Controls.Add(this.m_btnOK);
			this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(10)), ((System.Byte)(16)), ((System.Byte)(106)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "AboutDlg";
			this.Load += new System.EventHandler(this.AboutDlg_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.AboutDlg_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// f_bIsSplash hides OK: the dialog then only fades in and out at start.
		/// </summary>
		public AboutDlg(bool f_bIsSplash)
		{
			InitializeComponent();

			m_ApplicationPath = System.IO.Path.GetDirectoryName(typeof(AboutDlg).Assembly.Location);
			m_btnOK.Visible = !f_bIsSplash;
			System.Reflection.Assembly pAssembly = typeof(AboutDlg).Assembly;
			m_lRelease.Text = "Release " + pAssembly.GetName().Version;
			m_lhhpDcrp_2.Text = ((System.Reflection.AssemblyProductAttribute)Attribute.GetCustomAttribute(
				pAssembly, typeof(System.Reflection.AssemblyProductAttribute))).Product;
			m_lLicence.Text = ((System.Reflection.AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(
				pAssembly, typeof(System.Reflection.AssemblyCopyrightAttribute))).Copyright;
			m_lemailid.Text = ((System.Reflection.AssemblyCompanyAttribute)Attribute.GetCustomAttribute(
				pAssembly, typeof(System.Reflection.AssemblyCompanyAttribute))).Company;
		}

		/// <summary>
		/// Reads a value of the program's INI file, or "" when it is not there.
		/// </summary>
		public string IniReadValue(string f_pStrSection, string f_pStrKey)
		{
			// Values longer than the 255-character buffer come back cut short. The INI file is
			// looked up in the assembly's folder, not the working directory.
			System.Text.StringBuilder pStrValue = new System.Text.StringBuilder(255);
			Module.GetPrivateProfileString(f_pStrSection, f_pStrKey, "", pStrValue, 255,
				System.IO.Path.Combine(m_ApplicationPath, "ZalriNia.ini"));
			return pStrValue.ToString();
		}

		/// <summary>
		/// Volatile because the splash thread sets it while ShowSplashScreen reads it on the
		/// calling thread.
		/// </summary>
		private volatile bool m_bPainted;

		private void AboutDlg_Paint(object sender, PaintEventArgs e)
		{
			m_bPainted = true;
			// Width and height less one keep the right and bottom edges of the one-pixel border
			// inside the client area.
			e.Graphics.DrawRectangle(new Pen(this.ForeColor), 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
		}

		/// <summary>
		/// Shows the splash on a thread of its own while the main window is built.
		/// </summary>
		public static void ShowSplashScreen()
		{
			// A splash that is already running is left alone; CloseForm clears this field so that
			// a later call starts a new one.
			if (m_pSlashThread != null)
				return;
			// CloseForm leaves the step negative, so it is set back to a fade-in step first.
			m_dblOpacityIncrement = 0.05;
			m_pSlashThread = new Thread(new ThreadStart(ShowForm));
			// A background thread does not keep the process alive, and a Windows Forms message
			// loop needs a single-threaded apartment.
			m_pSlashThread.IsBackground = true;
			m_pSlashThread.SetApartmentState(ApartmentState.STA);
			// After the start, the caller waits at most 100 times 20 ms, two seconds, for the
			// first paint.
			m_pSlashThread.Start();
			// The text and font libraries under the forms are not safe to start from two threads
			// at once: the main window is built only after the splash has painted.
			for (int nWait = 0; nWait < 100 && (m_pAboutDlg == null || !m_pAboutDlg.m_bPainted); nWait++)
				Thread.Sleep(20);
		}

		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void AboutDlg_Load(object sender, System.EventArgs e)
		{
			this.m_lRelease.BackColor = System.Drawing.Color.Transparent;
			this.m_lhhpDcrp_2.BackColor = System.Drawing.Color.Transparent;
			this.m_lemailid.BackColor = System.Drawing.Color.Transparent;
			this.m_lLicence.BackColor = System.Drawing.Color.Transparent;
			// The background is the file named by ProductImage in the Settings section, taken
			// relative to the program folder.
			this.BackgroundImage = Image.FromFile( System.IO.Path.Combine( m_ApplicationPath, IniReadValue( "Settings", "ProductImage" ) ) );
			
			// The defaults match the designer's text color. A missing value reads as an empty
			// string, so Int16.Parse throws and all three defaults come back. A value out of
			// range, for example 300, also resets all three, so the byte casts below never wrap.
			int nTextColorR = 10;
			int nTextColorG = 16; 
			int nTextColorB = 106;
			try
			{
				string  sTextColorR = IniReadValue( "Settings", "TextColorR" );
				string  sTextColorG = IniReadValue( "Settings", "TextColorG" );
				string  sTextColorB = IniReadValue( "Settings", "TextColorB" );
				nTextColorR = Int16.Parse( sTextColorR );
				nTextColorG = Int16.Parse( sTextColorG );
				nTextColorB = Int16.Parse( sTextColorB );
				if( ( nTextColorR < 0 ) || 
					( nTextColorR > 255 ) ||
					( nTextColorG < 0 ) || 
					( nTextColorG > 255 ) ||
					( nTextColorB < 0 ) || 
					( nTextColorB > 255 ) )
				{
					nTextColorR = 10;
					nTextColorG = 16;
					nTextColorB = 106;
				}
			}
			catch( Exception )
			{
				nTextColorR = 10;
				nTextColorG = 16;
				nTextColorB = 106;
			}
			
			byte  byb	= (byte) nTextColorB;
			byte  byg	= (byte) nTextColorG;
			byte  byr	= (byte) nTextColorR;

			this.m_lRelease.ForeColor = System.Drawing.Color.FromArgb( byr, byg, byb );
			this.m_lhhpDcrp_2.ForeColor = System.Drawing.Color.FromArgb(byr , byg, byb );
			this.m_lemailid.ForeColor= System.Drawing.Color.FromArgb( byr, byg, byb );
			this.m_lLicence.ForeColor = System.Drawing.Color.FromArgb( byr, byg, byb );
			// The form's own ForeColor changes too, because Paint draws the border in it.
			this.ForeColor = System.Drawing.Color.FromArgb(byr , byg, byb );
		}

		public	static	AboutDlg	GetSplashScreenInstance()
		{
			if(m_pAboutDlg == null)
				m_pAboutDlg = new AboutDlg(true);
			
			// Each call restarts the fade from fully transparent.
			m_pAboutDlg.Opacity =	0;
			m_pAboutDlg.timer1.Interval = TIMER_INTERVAL;
			m_pAboutDlg.timer1.Start();
			m_pAboutDlg.m_btnOK.Visible = false;
			return m_pAboutDlg;
		}

		private	static	void	ShowForm()
		{
			// Blocks this thread in the splash's own message loop until the form closes.
			Application.Run( GetSplashScreenInstance() );
		}
		
		public	static	void	CloseForm()
		{
			// Only starts the fade-out; timer1_Tick closes the form on the splash thread once the
			// opacity reaches 0.
			if(m_pAboutDlg != null && m_pAboutDlg.IsDisposed == false)
				m_dblOpacityIncrement = -m_dblOpacityDecrement;

			// Clearing both fields lets ShowSplashScreen start a new splash later.
			m_pSlashThread	= null;
			m_pAboutDlg	= null;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// We need to make the Opacity ramp up until the
			// form is completely opaque.
			// When the fade out has finished, the form is closed.
			if(m_dblOpacityIncrement > 0)
			{
				if(Opacity < 1)
					Opacity += m_dblOpacityIncrement;
			}
			else
			{
				if(Opacity > 0)
					Opacity += m_dblOpacityIncrement;
				else
					Close();
			}
		}
	}
}
