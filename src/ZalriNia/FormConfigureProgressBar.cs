/*
 * Shows a fixed dialog with a column of text lines and, unless it is a message, a progress bar
 * under them. Lines are added before the bar, so Controls index i is the i-th line from the top,
 * and the bar, when present, sits at the index equal to the number of lines. Callers step through
 * the lines with HighlightItem and UnHighlightItem and move the bar with SetRange and SetPos.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriNia
{
	public class FormConfigureProgressBar : System.Windows.Forms.Form
	{
		static int LABEL_SEPARATION_HEIGHT = 8;
		private System.Windows.Forms.ProgressBar m_pPrgBar;
		private System.Drawing.Font m_pHighlightFont;
		private System.Drawing.Font m_pUnHighlightFont;
		private System.ComponentModel.Container components;

		/// <summary>
		/// f_nNumberOfLabels lines of text above a progress bar, or text only for a message
		/// (f_bIsMsg).
		/// </summary>
		public FormConfigureProgressBar(int f_nNumberOfLabels, bool f_bIsMsg)
		{
			m_pHighlightFont = new Font("Arial", 9F, FontStyle.Bold);
			m_pUnHighlightFont = new Font("Arial", 9F, FontStyle.Regular);
			InitializeComponent();
			CreateControls(f_nNumberOfLabels, f_bIsMsg);
		}

		public System.Windows.Forms.ProgressBar PrgBar
		{
			get{ return m_pPrgBar; }
		}

		/// <summary>
		/// Returns null for an index past the last control and for the bar's index, which holds a
		/// ProgressBar rather than a Label.
		/// </summary>
		public Label this[int f_nItemIndex]
		{
			get
			{
				Label pLabel=null;

				if(f_nItemIndex<Controls.Count)
					pLabel = Controls[f_nItemIndex] as Label;

				return pLabel;
			}
		}

		public void HighlightItem(int f_nItemIndex)
		{
			if(f_nItemIndex != 0)
			{
				int nPrevIndex = f_nItemIndex - 1;		// Previous line must be unhighlighted
				Controls[nPrevIndex].Font = m_pUnHighlightFont;
				Controls[nPrevIndex].ForeColor = SystemColors.ControlText;
			}
	
			Controls[f_nItemIndex].Font = m_pHighlightFont;
			Controls[f_nItemIndex].ForeColor = SystemColors.Highlight;

			this.Refresh();
		}

		public void UnHighlightItem(int f_nItemIndex)
		{
			Controls[f_nItemIndex].Font = m_pUnHighlightFont;
			Controls[f_nItemIndex].ForeColor = SystemColors.ControlText;	

			this.Refresh();
		}

		/// <summary>
		/// For a form built with f_bIsMsg true, m_pPrgBar stays null, so this and SetPos throw
		/// NullReferenceException and PrgBar returns null.
		/// </summary>
		public void SetRange(int f_nMin, int f_nMax)
		{
			m_pPrgBar.Minimum = f_nMin;
			m_pPrgBar.Maximum = f_nMax;
		}

		public void SetPos(int f_nStep)
		{
			// Need to reset because progress bar can't reach the max value, actually only
			// reaches Step - 1
			if(m_pPrgBar.Value >= m_pPrgBar.Maximum)
				m_pPrgBar.Value = 0;
			m_pPrgBar.Value = f_nStep;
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

		protected void CreateControls(int f_nNumberOfLabels, bool f_bIsMsg)
		{
			int nBottom = 8;
				
			for(int i=f_nNumberOfLabels; i > 0; i--)
			{
				Label pLabel = new Label();
				pLabel.Left = 8;
				pLabel.Top = nBottom;
				pLabel.Width = 272;
				pLabel.Height = 16;
				Controls.Add(pLabel);
				// Each line takes 16 pixels plus an 8-pixel gap, so with two labels the tops are 8
				// and 32 and nBottom ends at 56, where the bar goes.
				nBottom += LABEL_SEPARATION_HEIGHT + 16;
			}

			if(!f_bIsMsg) // Avoid PrgBar for messages
			{
				m_pPrgBar = new ProgressBar();
				m_pPrgBar.Left = 8;
				m_pPrgBar.Top = nBottom;
				m_pPrgBar.Width = 272;
				m_pPrgBar.Height = 24;
				m_pPrgBar.Step = 5;
				m_pPrgBar.Maximum = 200;
				Controls.Add(m_pPrgBar);
			}

			// Replaces the size set in InitializeComponent, which runs first; two labels give 24 *
			// 2 + 74 = 122.
			Height = (LABEL_SEPARATION_HEIGHT + 16) * f_nNumberOfLabels + 74;
		}

		private void InitializeComponent()
		{
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(288, 149);
			ControlBox = false;
			Font = new Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormConfigureProgressBar";
			Text = "Progress Bar";
		}
	}
}
