/*
 * Holds public references to the controls of an image settings panel: labels, track bars, check
 * boxes, buttons, a combo box, radio buttons, group boxes, a tab page and a panel. The class
 * creates none of them. Its constructor is empty, so every field is null until other code assigns
 * it, and any reader must set or check a field before using it.
 */
using System.Windows.Forms;
using ZalriNia;
namespace ZalriNia
{
	public class CImageSettings
	{
		/// <summary>
		/// Does nothing, so a new instance starts with every control field null.
		/// </summary>
		public CImageSettings()
		{
			
		}
		/// <summary>
		/// Fields are public and writable, so the instance shares control references with whatever
		/// code assigns them rather than owning them.
		/// </summary>
		public System.Windows.Forms.Label m_pLblUncompressed;
		public System.Windows.Forms.Label m_pLblCompressed;
		public System.Windows.Forms.Label m_pLblImgQuality;
		public System.Windows.Forms.Label m_pLblRatio;
		public System.Windows.Forms.TrackBar m_pTbrImgQuality;
		public System.Windows.Forms.TrackBar m_pTbrExposure;
		public System.Windows.Forms.TrackBar m_pTbrGain;
		public System.Windows.Forms.CheckBox m_pChkLedDuringCapture;
		public System.Windows.Forms.ComboBox m_pCmbImageProfile;
		public System.Windows.Forms.Label m_pLblExposureSec;
		public System.Windows.Forms.Label m_pLblGain;
		public System.Windows.Forms.Label m_pLblExposure;
		public System.Windows.Forms.CheckBox m_pChkHistogram;
		public System.Windows.Forms.CheckBox m_pChkFlipImage;
		public System.Windows.Forms.Label m_pLblGammPer;
		public System.Windows.Forms.Label m_pLblDocFilterPer;
		public System.Windows.Forms.Label m_pLblEdgeSharpPer;
		public System.Windows.Forms.TrackBar m_pTbrGamma;
		public System.Windows.Forms.TrackBar m_pTbrDocumentFilter;
		public System.Windows.Forms.TrackBar m_pTbrEdgeSharp;
		public System.Windows.Forms.Button m_pBtnCaptureImage;
		public System.Windows.Forms.Button m_pBtnCaptureProcess;
		public System.Windows.Forms.Button m_pBtnSnapShot;
		public System.Windows.Forms.Button m_pBtnPreviewMode;
		public System.Windows.Forms.Button m_pBtnRestoreDefault;
		public System.Windows.Forms.Label m_pLblCropRect;
		public System.Windows.Forms.Label m_pLblCropRectDisplay;
		public System.Windows.Forms.Label m_pLblImgPath;
		public System.Windows.Forms.Label m_pLblQualityPer;
		/// <summary>
		/// Nothing here adds the radio buttons to this group box; any layout or parent-child wiring
		/// belongs to the code that assigns these fields.
		/// </summary>
		public System.Windows.Forms.GroupBox m_pGrpImageType;
		public System.Windows.Forms.RadioButton m_pOptGrayScale;
		public System.Windows.Forms.RadioButton m_pOptBlackWhite;
		public System.Windows.Forms.TabPage m_pTbpEnable;
		public System.Windows.Forms.GroupBox m_pGrpProcessEnableTest;
		public System.Windows.Forms.Button m_pBtnStop;
		public System.Windows.Forms.Button m_pBtnPause;
		public System.Windows.Forms.Button m_pBtnPlay;
		public System.Windows.Forms.TrackBar m_pTbrCycleSpeed;
		public System.Windows.Forms.Label m_pLblCycleSpeed;
		public System.Windows.Forms.CheckBox m_pChkEdgeSharp;
		public System.Windows.Forms.CheckBox m_pChkDocFilter;
		public System.Windows.Forms.CheckBox m_pChkGammCorrection;
		public System.Windows.Forms.CheckBox m_pChkHistogramst;
		public System.Windows.Forms.Label m_pLblHistogramTest;
		public System.Windows.Forms.Label m_pLblGammaTest;
		public System.Windows.Forms.Label m_pLblDocTest;
		public System.Windows.Forms.Label m_pLblEdgeTest;
		/// <summary>
		/// The panel is held like the other controls; nothing here places the controls inside it.
		/// </summary>
		public System.Windows.Forms.Panel m_pImageSettings;
	}

}
