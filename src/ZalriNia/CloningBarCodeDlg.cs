/*
 * Shows a configuration's command text as an Aztec bar code, lets the user resize it with a slider
 * from 1 to 8 pixels per module, and prints it with caption lines through CPrintOptions. Each
 * build has the native encoder write a bitmap file in the temporary folder, named with the process
 * id. An in-memory copy of that file goes into m_bmImage, so the file can be deleted and rewritten
 * when the slider moves. The file names are kept as unmanaged ANSI strings from construction until
 * Dispose, which deletes the file and frees them.
 */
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
        /// <summary>
        /// The text that is encoded; set once by the constructor.
        /// </summary>
        public String m_strBarCode;
        public Bitmap m_bmImage;
        /// <summary>
        /// Pixels per module, 1 to 8 from the slider; starts at 3.
        /// </summary>
        public int m_nXDimension;        
        /// <summary>
        /// Printed as the second caption line, below the dialog's title; the dialog itself never
        /// assigns it.
        /// </summary>
        public String m_strDeviceName;
        /// <summary>
        /// Printed as the third caption line.
        /// </summary>
        public String m_strFileName;
        /// <summary>
        /// Unmanaged ANSI copy of the temporary bitmap path, allocated in the constructor, then
        /// freed and nulled in Dispose.
        /// </summary>
        public unsafe sbyte * m_strBitmapFileName;
        public unsafe sbyte * m_strDirectoryPath;


        #endregion
        #region Constructor
        /// <summary>
        /// f_strBarCode: the configuration's commands. The bar code is written as a bitmap file in
        /// the temporary folder, 3 pixels per module to start with.
        /// </summary>
        public unsafe CloningBarCodeDlg(String f_strBarCode)
        {
            m_strBarCode = f_strBarCode;
            m_nXDimension = 3;
            string strDirectory = Path.GetTempPath();
            m_strDirectoryPath = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strDirectory);
            m_strBitmapFileName = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(
                Path.Combine(strDirectory, "CloningBarCode" + System.Diagnostics.Process.GetCurrentProcess().Id + ".bmp"));
            // Runs after m_nXDimension is set, because InitializeComponent reads it for the
            // slider's starting value.
            InitializeComponent();
        }
        #endregion
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_PicBoxBarCode = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_TrackBarCodeSize = new System.Windows.Forms.TrackBar();
            this.m_BtnPrint = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TrackBarCodeSize)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_PicBoxBarCode);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(416, 416);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cloning Bar Code";
            // 
            // m_PicBoxBarCode
            // 
            this.m_PicBoxBarCode.Location = new System.Drawing.Point(8, 16);
            this.m_PicBoxBarCode.Name = "m_PicBoxBarCode";
            this.m_PicBoxBarCode.Size = new System.Drawing.Size(400, 392);
            this.m_PicBoxBarCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_PicBoxBarCode.TabIndex = 0;
            this.m_PicBoxBarCode.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 440);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Smaller";
            // 
            // m_TrackBarCodeSize
            // 
            this.m_TrackBarCodeSize.LargeChange = 1;
            this.m_TrackBarCodeSize.Location = new System.Drawing.Point(56, 432);
            this.m_TrackBarCodeSize.Maximum = 8;
            this.m_TrackBarCodeSize.Minimum = 1;
            this.m_TrackBarCodeSize.Name = "m_TrackBarCodeSize";
            this.m_TrackBarCodeSize.Size = new System.Drawing.Size(320, 45);
            this.m_TrackBarCodeSize.TabIndex = 2;
            this.m_TrackBarCodeSize.Value = m_nXDimension;
            this.m_TrackBarCodeSize.ValueChanged += new System.EventHandler(this.OnTracBarValue_Changed);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(384, 440);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Larger";
            // 
            // m_BtnPrint
            // 
            this.m_BtnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_BtnPrint.Location = new System.Drawing.Point(112, 488);
            this.m_BtnPrint.Name = "m_BtnPrint";
            this.m_BtnPrint.Size = new System.Drawing.Size(80, 24);
            this.m_BtnPrint.TabIndex = 4;
            this.m_BtnPrint.Text = "Print";
            this.m_BtnPrint.Click += new System.EventHandler(this.OnPrint_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button3.Location = new System.Drawing.Point(240, 488);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 24);
            this.button3.TabIndex = 5;
            this.button3.Text = "Cancel";
            this.button3.Click += new System.EventHandler(this.OnCancel_Click);
            // 
            // CloningBarCodeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.button3;
            this.ClientSize = new System.Drawing.Size(432, 520);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.m_BtnPrint);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_TrackBarCodeSize);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloningBarCodeDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cloning Bar Code";
            this.Load += new System.EventHandler(this.CloningBarCodeDlg_Load);
            this.Activated += new System.EventHandler(this.OnCloneBarDlg_Active);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_TrackBarCodeSize)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #region Clean up resources
        /// 
        /// Clean up any resources being used.
        /// 
        /// 
        ///     true if managed resources should be disposed; otherwise, false.
        /// 
        protected override unsafe void Dispose(System.Boolean disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // This cleanup runs whether or not disposing is true, so the temporary file and the
            // unmanaged strings are also released on finalization; nulling the pointer makes a
            // second call skip it.
            if (m_strBitmapFileName != null)
            {
                if (File.Exists(new string(m_strBitmapFileName)))
                    File.Delete(new string(m_strBitmapFileName));
                System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)m_strBitmapFileName);
                System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)m_strDirectoryPath);
                m_strBitmapFileName = null;
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Event Handlers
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
            // A value equal to the current one skips the rebuild.
            if(m_TrackBarCodeSize.Value!=m_nXDimension)
            {
            m_nXDimension=m_TrackBarCodeSize.Value;
            System.Threading.Thread.Sleep(1000);
            GC.Collect();            
            // The old file is deleted before BuildBarCode has the encoder write a new one under
            // the same name.
            if(File.Exists(new string(m_strBitmapFileName)) == true) 
            File.Delete(new string(m_strBitmapFileName)) ;
            BuildBarCode();
            Color bkColor=Color.White;
            m_PicBoxBarCode.BackColor=Color.White;            
            m_PicBoxBarCode.Image=m_bmImage;            
            m_PicBoxBarCode.Refresh();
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
        /// <summary>Prints the bar code with the device's name and the configuration file's name below it.</summary>
        private void OnPrint_Click(System.Object sender, System.EventArgs e)
        {
            if (m_bmImage == null)
                return;
            // The flag overload is used because its page handler is the one that draws the cloning
            // bar code; the three caption parts are joined with newlines so each prints on its own
            // row.
            CPrintOptions pPrintOptions = new CPrintOptions(true);
            pPrintOptions.PrintBarCode(m_bmImage, Text + "\n" + m_strDeviceName + "\n" + m_strFileName, Font, Brushes.Black, true);
        }
        #endregion
        #region private functions
        /// <summary>
        /// Encodes m_strBarCode as an Aztec symbol of m_nXDimension pixels per module into the
        /// bitmap file m_strBitmapFileName and takes a copy of it into m_bmImage, so the file is not
        /// held open (the size slider deletes it). m_bmImage is null when the commands cannot be
        /// encoded.
        /// </summary>
        private unsafe void PrintBarcode()
        {
            m_bmImage = EncodeAztecBitmap(m_strBarCode, m_nXDimension, new string(m_strBitmapFileName));
            if (m_bmImage == null)
                MessageBox.Show(this, GetStringLiteral("IDS_CLONING_BARCODE_NOT_BUILT"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Encodes f_strText as an Aztec bar code of f_nXDimension pixels a module into the bitmap
        /// file f_strFileName and returns a copy of it, so the file is not held open; null when the
        /// bar code cannot be built.
        /// </summary>
        internal static unsafe Bitmap EncodeAztecBitmap(string f_strText, int f_nXDimension, string f_strFileName)
        {
            // The text is turned into bytes with code page 28591 before it goes to the native
            // encoder.
            byte[] pData = System.Text.Encoding.GetEncoding(28591).GetBytes(f_strText);
            IntPtr pFile = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(f_strFileName);
            int nRet;
            // fixed pins the byte array, so the pointer in pInput stays valid for the native call;
            // the struct is used only inside this block.
            fixed (byte* pBytes = pData)
            {
                BarCodeImages.AztecInput_t pInput;
                pInput.pData = (sbyte*)pBytes;
                pInput.nDataLength = pData.Length;
                pInput.nXDimension = f_nXDimension;
                nRet = Module.waAztecEncodeFile(&pInput, (sbyte*)pFile);
            }
            // The path copy is freed after the encoder returns, on success and failure alike.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pFile);
            if (nRet != 0)
                return null;
            // The file-backed bitmap is disposed on leaving the using block, which releases the
            // file; the returned copy lives only in memory.
            using (Bitmap pFileImage = new Bitmap(f_strFileName))
            {
                return new Bitmap(pFileImage);
            }
        }
        private string GetStringLiteral(string f_pStrLiteralId)
        {
            return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
        }
        #endregion  
    }
}
