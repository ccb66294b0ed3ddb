using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using pmfdig;
namespace ZalriNia
{
	public partial class CloningBarCodeDlg:Form
	{
        #region Private Member Vars
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button m_BtnPrint;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TrackBar m_TrackBarCodeSize;
        private System.Windows.Forms.PictureBox m_PicBoxBarCode;
        /// 
        /// Required designer variable.
        /// 
        private System.ComponentModel.Container components;
        #endregion 
        #region public Member Vars
        public String m_strBarCode;
        public Bitmap m_bmImage;
        public int m_nXDimension;        
        public String m_strDeviceName;
        public String m_strFileName;
        public unsafe sbyte * m_strBitmapFileName;
        public unsafe sbyte * m_strDirectoryPath;


        #endregion
        #region Clean up resources
        /// 
        /// Clean up any resources being used.
        /// 
        /// 
        ///     true if managed resources should be disposed; otherwise, false.
        /// 
        protected override void Dispose(System.Boolean disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// The picture box shows m_bmImage right after this call, so PrintBarcode has to leave the
        /// current bitmap there.
        /// </summary>
        private void BuildBarCode()
        {
		    PrintBarcode(); 
        }
        private void CloningBarCodeDlg_Load(System.Object sender, System.EventArgs e)
        {
            BuildBarCode();
            Color bkColor=Color.White;
            m_PicBoxBarCode.BackColor=Color.White;
            
            m_PicBoxBarCode.Image=m_bmImage;


        }
        private unsafe void OnTracBarValue_Changed(System.Object sender, System.EventArgs e)
        {
            // The barcode is rebuilt only when the size really changed.
            if(m_TrackBarCodeSize.Value!=m_nXDimension)
            {
            m_nXDimension=m_TrackBarCodeSize.Value;
            // The pause and collection come before the delete so that unreferenced Bitmap objects
            // still holding the file open can be released first.
            System.Threading.Thread.Sleep(1000);
            GC.Collect();            
            // m_strBitmapFileName must point to a null-terminated string, since new string(sbyte*)
            // reads up to the first zero byte.
            if(File.Exists(new string(m_strBitmapFileName)) == true) 
            File.Delete(new string(m_strBitmapFileName)) ;
            BuildBarCode();
            Color bkColor=Color.White;
            m_PicBoxBarCode.BackColor=Color.White;            
            m_PicBoxBarCode.Image=m_bmImage;            
            m_PicBoxBarCode.Refresh();
            // Refreshing the whole dialog redraws the picture box with the new bitmap straight
            // away.
            this.Refresh();
            }
        }
        private void OnCloneBarDlg_Active(System.Object sender, System.EventArgs e)
        {
            

        }
        private void OnCancel_Click(System.Object sender, System.EventArgs e)
        {
            GC.Collect();
            this.Close();
        }
        #endregion
        #region private functions
        private string GetStringLiteral(string f_pStrLiteralId)
        {
            return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
        }
        #endregion  
    }
}
