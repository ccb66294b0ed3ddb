/*
 * Collects up to two values for one data formatting command in a modal dialog. The caller sets the
 * public fields before ShowDialog, and Load copies them into the labels and hides the boxes that
 * have no label. Each edit passes through CheckData, which removes what a box may not hold and
 * keeps m_pStrData1 and m_pStrData2 in step with the boxes. The Control Characters button appends
 * to whichever box last had focus. OK closes the dialog only when every labelled box has a value;
 * the caller then reads the two stored values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriNia
{
	/// <summary>
	/// Summary description for DataFormatCmdDlg.
	/// </summary>
	public partial class DataFormatCmdDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_pLabFormatCmd;
		private System.Windows.Forms.Label m_pLabFormatCmdDesc;
		private System.Windows.Forms.Label m_pLabBox1Desc;
		private System.Windows.Forms.TextBox m_pTxtBxData1;
		private System.Windows.Forms.Label m_pLabBox2Desc;
		private System.Windows.Forms.Button m_pBtnCntrlChar;
		private System.Windows.Forms.TextBox m_pTxtBxData2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// m_pStrData1 and m_pStrData2 track the two boxes and are what the caller reads after OK.
		/// The four strings after them are shown on Load, and an empty box label hides that box.
		/// </summary>
		public string m_pStrData1 = "";
		public string m_pStrData2 = "";
		public string m_pStrTitle = "";
		public string m_pStrDescription = "";
		public string m_pStrBox1 = "";
		public string m_pStrBox2 = "";
		/// <summary>
		/// Maximum number of tokens CheckData keeps per box, where a \[0xHH] sequence counts as
		/// one; zero or less means no limit.
		/// </summary>
		public int m_nLengthData1 = 0;
		public int m_nLengthData2 = 0;
		/// <summary>
		/// A numeric box keeps digits only, and the Control Characters button is disabled while it
		/// has focus.
		/// </summary>
		public bool m_bNumeric1;
		public bool m_bNumeric2;
		/// <summary>
		/// Chooses the box the Control Characters button appends to. Each box's Enter event sets
		/// it, and it starts on the first box.
		/// </summary>
		public int m_pFocus = (int) FOCUSED_TXT_BOX.TxtBx_DATA1;

		public enum FOCUSED_TXT_BOX
		{
			TxtBx_DATA1 = 0,
			TxtBx_DATA2 = 1,
		};

		public DataFormatCmdDlg()
		{
			InitializeComponent();
			// Mono frames a form by the style its ClientSize was set under: set it again now that
			// the control box is off, or the button row is cut off.
			ClientSize = ClientSize;
			StartPosition = FormStartPosition.CenterScreen;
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
		private void InitializeComponent()
		{
            this.m_pLabFormatCmd = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_pLabFormatCmdDesc = new System.Windows.Forms.Label();
            this.m_pLabBox1Desc = new System.Windows.Forms.Label();
            this.m_pTxtBxData1 = new System.Windows.Forms.TextBox();
            this.m_pLabBox2Desc = new System.Windows.Forms.Label();
            this.m_pTxtBxData2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.m_pBtnCntrlChar = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_pLabFormatCmd
            // 
            this.m_pLabFormatCmd.Location = new System.Drawing.Point(8, 8);
            this.m_pLabFormatCmd.Name = "m_pLabFormatCmd";
            this.m_pLabFormatCmd.Size = new System.Drawing.Size(512, 16);
            this.m_pLabFormatCmd.TabIndex = 0;
            this.m_pLabFormatCmd.Text = "label1";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(512, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------";
            // 
            // m_pLabFormatCmdDesc
            // 
            this.m_pLabFormatCmdDesc.Location = new System.Drawing.Point(8, 56);
            this.m_pLabFormatCmdDesc.Name = "m_pLabFormatCmdDesc";
            this.m_pLabFormatCmdDesc.Size = new System.Drawing.Size(512, 192);
            this.m_pLabFormatCmdDesc.TabIndex = 2;
            this.m_pLabFormatCmdDesc.Text = "label3";
            // 
            // m_pLabBox1Desc
            // 
            this.m_pLabBox1Desc.Location = new System.Drawing.Point(8, 264);
            this.m_pLabBox1Desc.Name = "m_pLabBox1Desc";
            this.m_pLabBox1Desc.Size = new System.Drawing.Size(512, 16);
            this.m_pLabBox1Desc.TabIndex = 3;
            this.m_pLabBox1Desc.Text = "label4";
            // 
            // m_pTxtBxData1
            // 
            this.m_pTxtBxData1.Location = new System.Drawing.Point(8, 288);
            this.m_pTxtBxData1.Name = "m_pTxtBxData1";
            this.m_pTxtBxData1.Size = new System.Drawing.Size(512, 20);
            this.m_pTxtBxData1.TabIndex = 4;
            this.m_pTxtBxData1.Text = "";
            this.m_pTxtBxData1.TextChanged += new System.EventHandler(this.OnTxtBxData1Text_Changed);
            this.m_pTxtBxData1.Enter += new System.EventHandler(this.OnTxtBoxData1_GotFocus);
            // 
            // m_pLabBox2Desc
            // 
            this.m_pLabBox2Desc.Location = new System.Drawing.Point(8, 320);
            this.m_pLabBox2Desc.Name = "m_pLabBox2Desc";
            this.m_pLabBox2Desc.Size = new System.Drawing.Size(512, 16);
            this.m_pLabBox2Desc.TabIndex = 5;
            this.m_pLabBox2Desc.Text = "label5";
            // 
            // m_pTxtBxData2
            // 
            this.m_pTxtBxData2.Location = new System.Drawing.Point(8, 344);
            this.m_pTxtBxData2.Name = "m_pTxtBxData2";
            this.m_pTxtBxData2.Size = new System.Drawing.Size(512, 20);
            this.m_pTxtBxData2.TabIndex = 6;
            this.m_pTxtBxData2.Text = "";
            this.m_pTxtBxData2.TextChanged += new System.EventHandler(this.OnTxtBxData2Text_Changed);
            this.m_pTxtBxData2.Enter += new System.EventHandler(this.OnTxtBoxData2_GotFocus);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(56, 384);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 24);
            this.button1.TabIndex = 7;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.OnOK_Click);
            // 
            // m_pBtnCntrlChar
            // 
            this.m_pBtnCntrlChar.Location = new System.Drawing.Point(208, 384);
            this.m_pBtnCntrlChar.Name = "m_pBtnCntrlChar";
            this.m_pBtnCntrlChar.Size = new System.Drawing.Size(112, 24);
            this.m_pBtnCntrlChar.TabIndex = 8;
            this.m_pBtnCntrlChar.Text = "Control Characters";
            this.m_pBtnCntrlChar.Click += new System.EventHandler(this.OnControlChar_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(360, 384);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(112, 24);
            this.button3.TabIndex = 9;
            this.button3.Text = "Cancel";
            this.button3.Click += new System.EventHandler(this.OnCancel_Click);
            // 
            // DataFormatCmdDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(528, 413);
            this.ControlBox = false;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.m_pBtnCntrlChar);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.m_pTxtBxData2);
            this.Controls.Add(this.m_pTxtBxData1);
            this.Controls.Add(this.m_pLabBox2Desc);
            this.Controls.Add(this.m_pLabBox1Desc);
            this.Controls.Add(this.m_pLabFormatCmdDesc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_pLabFormatCmd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataFormatCmdDlg";
            this.Text = "Data Formatter Command";
            this.Load += new System.EventHandler(this.OnDataFormatCmd_Load);
            this.ResumeLayout(false);

        }
		#endregion

		private void OnControlChar_Click(object sender, System.EventArgs e)
		{
			// Nothing changes unless the selection is confirmed. The chosen text is appended to
			// the stored value and written into the box, which raises TextChanged, so CheckData
			// applies the length limit to it.
			ControlCharSelectionDlg frm = new ControlCharSelectionDlg( false );
			if( frm.ShowDialog() == DialogResult.OK )
			{
				switch( m_pFocus )
				{
					case (int) FOCUSED_TXT_BOX.TxtBx_DATA1 : 
					{
						m_pStrData1 += frm.m_pStrExpandedAscii;
						m_pTxtBxData1.Text = m_pStrData1;
					} break;
					case (int) FOCUSED_TXT_BOX.TxtBx_DATA2 : 
					{
						m_pStrData2 += frm.m_pStrExpandedAscii;
						m_pTxtBxData2.Text = m_pStrData2;
					} break;
				}
			}
		}

		private void OnOK_Click(object sender, System.EventArgs e)
		{
			if( OnOKButton() )
			{
				this.DialogResult = DialogResult.OK;
				this.Close();		
			}
		}

		private void OnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing a modal form without setting DialogResult leaves the result as Cancel, so
			// the caller sees a result that is not OK.
			this.Close();		
		}

		private void OnDataFormatCmd_Load(object sender, System.EventArgs e)
		{
			System.Drawing.Color color;

			m_pLabFormatCmd.Text = m_pStrTitle;
			color = System.Drawing.SystemColors.ActiveCaption;
			m_pLabFormatCmd.ForeColor = color;
			m_pLabFormatCmdDesc.Text = m_pStrDescription;
			m_pLabBox1Desc.Text = m_pStrBox1;
			m_pLabBox2Desc.Text = m_pStrBox2;
			// Three layouts: with no labels both boxes are hidden and the button disabled; with
			// only a first label the second box is hidden; otherwise both boxes show.
			if( m_pStrBox1.Length == 0 && m_pStrBox2.Length == 0 )
			{
				m_pTxtBxData1.Visible = false;
				m_pTxtBxData2.Visible = false;
				m_pLabBox1Desc.Visible = false;
				m_pLabBox2Desc.Visible = false;
				m_pBtnCntrlChar.Enabled = false;
			}
			else if( m_pStrBox1.Length != 0 && m_pStrBox2.Length == 0 )
			{
				m_pTxtBxData2.Visible = false;
				m_pLabBox2Desc.Visible = false;
				m_pTxtBxData1.Focus();
			}
			else
			{
				m_pTxtBxData1.Focus();				
			}
		}

		private void OnTxtBoxData2_GotFocus(object sender, System.EventArgs e)
		{
			m_pFocus = (int) FOCUSED_TXT_BOX.TxtBx_DATA2;
			if( m_bNumeric2 )
			{
				m_pBtnCntrlChar.Enabled = false;
			}
			else
			{
				m_pBtnCntrlChar.Enabled = true;
			}
		}

		private void OnTxtBoxData1_GotFocus(object sender, System.EventArgs e)
		{
			m_pFocus = (int) FOCUSED_TXT_BOX.TxtBx_DATA1;
			if( m_bNumeric1 )
			{
				m_pBtnCntrlChar.Enabled = false;
			}
			else
			{
				m_pBtnCntrlChar.Enabled = true;
			}
		}

		private void OnTxtBxData1Text_Changed(object sender, System.EventArgs e)
		{
			// When CheckData removes characters it sets the box text, which raises this handler
			// again, so the nested call stores the filtered text. A numeric value shorter than two
			// characters is padded in the stored copy only: typing 7 stores 07 while the box still
			// shows 7.
			m_pStrData1 = m_pTxtBxData1.Text;
			if( m_pStrData1.Length != 0 )
			{
				CheckData( ref m_pStrData1, m_nLengthData1, m_bNumeric1, m_pTxtBxData1 );
				if( m_bNumeric1 && m_pStrData1.Length < 2 )
				{
					m_pStrData1 = m_pStrData1.Insert( 0, "0" );
				}
			}
		}

		private void OnTxtBxData2Text_Changed(object sender, System.EventArgs e)
		{
			// Works like the first box's handler, using the second box's length limit and numeric
			// flag.
			m_pStrData2 = m_pTxtBxData2.Text;
			if( m_pStrData2.Length != 0 )
			{
				CheckData( ref m_pStrData2, m_nLengthData2, m_bNumeric2, m_pTxtBxData2 );
				if( m_bNumeric2 && m_pStrData2.Length < 2 )
				{
					m_pStrData2 = m_pStrData2.Insert( 0, "0" );
				}
			}
		}

		/// <summary>
		/// Refuses what a box may not hold: in a number box every character that is not a digit,
		/// and anything past f_nLength characters (a control character written as \[0xHH] counts
		/// as one). The refused part is taken out of f_pStrData and the box; returns false then,
		/// true when the data was acceptable.
		/// </summary>
		public bool CheckData( ref string f_pStrData, int f_nLength, bool f_bNumeric, TextBox f_pTxtBx )
		{
			System.Text.StringBuilder pStrValid = new System.Text.StringBuilder();
			int nCount = 0, nIndex = 0;
			// Walks the text one token at a time, where a token is either a seven-character
			// \[0xHH] sequence or a single character. A token is kept only if the box allows it
			// and fewer than f_nLength tokens are already kept. With f_nLength 2, AB\[0x41] keeps
			// A and B and drops the sequence. In a numeric box 1x2 becomes 12, and a sequence is
			// always dropped because it is never a single digit.
			while( nIndex < f_pStrData.Length )
			{
				int nLength = IsControlChar( f_pStrData, nIndex ) ? 7 : 1;
				bool bDigit = nLength == 1 && Char.IsDigit( f_pStrData[ nIndex ] );
				if( ( !f_bNumeric || bDigit ) && ( f_nLength <= 0 || nCount < f_nLength ) )
				{
					pStrValid.Append( f_pStrData, nIndex, nLength );
					nCount++;
				}
				nIndex += nLength;
			}
			// Only kept tokens are copied, so equal lengths mean nothing was dropped, and the box
			// is left as it is.
			if( pStrValid.Length == f_pStrData.Length )
				return true;

			f_pStrData = pStrValid.ToString();
			f_pTxtBx.Text = f_pStrData;
			// Puts the caret at the end of the replaced text.
			f_pTxtBx.SelectionStart = f_pTxtBx.Text.Length;
			return false;
		}

		private static bool IsControlChar( string f_pStrData, int f_nIndex )
		{
			// The length test comes first so that Substring and the indexing stay inside the
			// string; hex digits may be upper or lower case.
			return f_nIndex + 7 <= f_pStrData.Length && f_pStrData.Substring( f_nIndex, 4 ) == "\\[0x" && f_pStrData[ f_nIndex + 6 ] == ']'
				&& Uri.IsHexDigit( f_pStrData[ f_nIndex + 4 ] ) && Uri.IsHexDigit( f_pStrData[ f_nIndex + 5 ] );
		}

		/// <summary>
		/// Every box the command shows needs a value; otherwise the user is told and the dialog stays.
		/// </summary>
		private bool OnOKButton()
		{
			TextBox pTxtBxEmpty = null;
			string pStrBox = null;
			// A box is required only when its label is non-empty. The first box is checked before
			// the second, so at most one empty box is reported per click.
			if( m_pStrBox1.Length != 0 && m_pTxtBxData1.Text.Length == 0 )
			{
				pTxtBxEmpty = m_pTxtBxData1;
				pStrBox = m_pStrBox1;
			}
			else if( m_pStrBox2.Length != 0 && m_pTxtBxData2.Text.Length == 0 )
			{
				pTxtBxEmpty = m_pTxtBxData2;
				pStrBox = m_pStrBox2;
			}
			if( pTxtBxEmpty == null )
				return true;

			// The empty box's label is the format argument of the message, and focus moves to that
			// box.
			MessageBox.Show( this, String.Format( GetStringLiteral( "IDS_FMTCMD_ENTER_VALUE" ), pStrBox ), Text );
			pTxtBxEmpty.Focus();
			return false;
		}

		private string GetStringLiteral( string f_pStrLiteralId )
		{
			return CApplicationSettings.GetStringLiteral( f_pStrLiteralId );
		}

	} // DataFormatCmdDlg
}
