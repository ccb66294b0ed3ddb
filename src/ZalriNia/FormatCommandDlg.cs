/*
 * Lists the titles of the formatting commands and turns the one the user picks into a command
 * string. Load fills the list from FormatCommands. OK or a double click calls SetFormatCommand,
 * which copies the command's length limits, numeric flags and texts from FormatCommands into a
 * DataFormatCmdDlg, shows that dialog, and joins the title with the entered values. The dialog
 * closes with OK only when that succeeds; otherwise m_pStrTotalData stays empty for the caller.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriNia
{
	/// <summary>
	/// Summary description for FormatCommandDlg.
	/// </summary>
	public partial class FormatCommandDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ListBox m_LstBxFormatCmd;
		private FormatCommands m_pFormatCommands;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public string m_pStrTotalData = "";

		public FormatCommandDlg()
		{
			InitializeComponent();
			// Mono frames a form by the style its ClientSize was set under: set it again now that
			// the control box is off, or the OK and Cancel row is cut off.
			ClientSize = ClientSize;
			StartPosition = FormStartPosition.CenterScreen;
			m_pFormatCommands = new FormatCommands();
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
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.m_LstBxFormatCmd = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(512, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Double click on one of the following commands to select a command and see a compl" +
                "ete description:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(164, 352);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 24);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.OnOK_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(284, 352);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 24);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.OnCancel_Click);
            // 
            // m_LstBxFormatCmd
            // 
            this.m_LstBxFormatCmd.Location = new System.Drawing.Point(8, 24);
            this.m_LstBxFormatCmd.Name = "m_LstBxFormatCmd";
            this.m_LstBxFormatCmd.Size = new System.Drawing.Size(512, 316);
            this.m_LstBxFormatCmd.TabIndex = 4;
            this.m_LstBxFormatCmd.DoubleClick += new System.EventHandler(this.OnLstBxFormatCmdSel_DblClick);
            // 
            // FormatCommandDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(528, 381);
            this.ControlBox = false;
            this.Controls.Add(this.m_LstBxFormatCmd);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormatCommandDlg";
            this.Text = "Format Commands";
            this.Load += new System.EventHandler(this.OnFormatCmdForm_Load);
            this.ResumeLayout(false);

        }
		#endregion

		private void OnOK_Click(object sender, System.EventArgs e)
		{
			if( SetFormatCommand() )
			{
				this.DialogResult = DialogResult.OK;
				this.Close();		
			}
		}
			
		/// <summary>
		/// button2 also carries DialogResult.Cancel, so clicking it ends the modal dialog with
		/// Cancel.
		/// </summary>
		private void OnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}
		private void OnLstBxFormatCmdSel_DblClick(object sender, System.EventArgs e)
		{
			if( SetFormatCommand() )
			{
				this.DialogResult = DialogResult.OK;
				this.Close();					
			}
		}

		private void OnFormatCmdForm_Load(object sender, System.EventArgs e)
		{
			int ii;
			System.Collections.ArrayList strTitleList = null;

			strTitleList = new System.Collections.ArrayList();
			// Titles are added in the order GetAllTitleStrings returns them; the selected title is
			// later the key for every lookup in SetFormatCommand.
			m_pFormatCommands.GetAllTitleStrings( ref strTitleList );
				
			for( ii = 0; ii < strTitleList.Count; ii ++ )
			{
				m_LstBxFormatCmd.Items.Add( strTitleList[ ii ] );
			} // for
		}

		/// <summary>
		/// Asks for the values of the selected command (DataFormatCmdDlg) and puts the command with
		/// its values into m_pStrTotalData: numbers as typed, characters as two hex digits each.
		/// False when nothing is selected or the values were cancelled.
		/// </summary>
		private bool SetFormatCommand()
		{
			// OK or a double click with nothing selected shows a message and keeps the dialog
			// open.
			if( m_LstBxFormatCmd.SelectedIndex < 0 )
			{
				MessageBox.Show( this, GetStringLiteral( "IDS_FMTCMD_SELECT" ), Text );
				return false;
			}
			string pStrCommand = m_LstBxFormatCmd.SelectedItem.ToString();
			DataFormatCmdDlg pCmdDlg = new DataFormatCmdDlg();
			pCmdDlg.m_pStrTitle = pStrCommand;
			// pStrCommand is passed by ref to each lookup, so the prefix of m_pStrTotalData is
			// whatever it holds after these calls.
			pCmdDlg.m_nLengthData1 = m_pFormatCommands.GetLengthData1( ref pStrCommand );
			pCmdDlg.m_nLengthData2 = m_pFormatCommands.GetLengthData2( ref pStrCommand );
			pCmdDlg.m_bNumeric1 = m_pFormatCommands.GetNumeric1( ref pStrCommand );
			pCmdDlg.m_bNumeric2 = m_pFormatCommands.GetNumeric2( ref pStrCommand );
			// The description and box labels go straight into the dialog's public fields; an empty
			// label hides that box in the dialog.
			m_pFormatCommands.GetTexts( ref pStrCommand, ref pCmdDlg.m_pStrDescription, ref pCmdDlg.m_pStrBox1, ref pCmdDlg.m_pStrBox2 );
			if( pCmdDlg.ShowDialog( this ) != DialogResult.OK )
				return false;

			// The title comes first, then the first box's value, then the second's, with no
			// separator between them.
			m_pStrTotalData = pStrCommand
				+ ( pCmdDlg.m_bNumeric1 ? pCmdDlg.m_pStrData1 : Device.GetHexData( pCmdDlg.m_pStrData1 ) )
				+ ( pCmdDlg.m_bNumeric2 ? pCmdDlg.m_pStrData2 : Device.GetHexData( pCmdDlg.m_pStrData2 ) );
			return true;
		}

		private string GetStringLiteral( string f_pStrLiteralId )
		{
			return CApplicationSettings.GetStringLiteral( f_pStrLiteralId );
		}

	} // FormatCommandDlg
}
