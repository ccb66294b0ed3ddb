/*
 * Device classes for imagers and matrix readers, plus two small forms. ImageDevice hands firmware
 * flashing and progress reporting to Device and adds whether the device must be reconnected;
 * MatrixDevice chooses a header command by device type, and MatrixRFBaseDevice bounds the current
 * table index. FormChooseDevice lists product names added by PopulateListBox and leaves the chosen
 * row in m_nIndex, and DeviceRevision shows a background image from resources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using A = System.Xml;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.Xml.Serialization;
namespace ZalriNia
{
	[Serializable]
	public class ImageDevice : Device
	{
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool SelectFirmWareFile(
			string strResult, ref string strFilename,
			int CodeCompressionMode,
			bool *DeviceRequiresReconnect,
			[MarshalAs(UnmanagedType.U1)] bool WaitForSecondACK,
			[MarshalAs(UnmanagedType.U1)] bool WriteToFlash)
		{
			return true;
		}
			
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public virtual bool FlashFirmWareFile(
			ref string strResult, string strFilename,
			int CodeCompressionMode,
			bool * DeviceRequiresReconnect,
			[MarshalAs(UnmanagedType.U1)] bool WaitForSecondACK,
			[MarshalAs(UnmanagedType.U1)] bool WriteToFlash)
		{
			// Device's method takes no reconnect pointer, so the flag is set afterwards: true only
			// when flashing succeeded and the handler then reports no connection (0). The pointer
			// must be valid, as it is always written.
			bool bRet = base.FlashFirmWareFile(ref strResult, strFilename, CodeCompressionMode, WaitForSecondACK, WriteToFlash);
			// An imager restarts on firmware written to its flash and drops the connection.
			*DeviceRequiresReconnect = bRet && Module.DeviceHandlerIsConnected(Module.GetDeviceHandler()) == 0;
			return bRet;
		}
		/// <summary>
		/// Shows the progress as Device does.
		/// </summary>
		public override int ReportProgress(
			int f_iTransferType,
			int f_iEventType,
			int f_iNumberOfBytesSentSinceLastUpdate,
			int f_iTotalBytesTransmitted,
			int f_iTotalBytesToBeSent)
		{
			return base.ReportProgress(f_iTransferType, f_iEventType, f_iNumberOfBytesSentSinceLastUpdate, f_iTotalBytesTransmitted, f_iTotalBytesToBeSent);
		}
	}

	[Serializable]
	public class MatrixDevice : ImageDevice
	{
		private int m_FirmWareFileSize;
		/// <summary>
		/// Left out when the device is serialized, so it is null after deserializing.
		/// </summary>
		[NonSerialized()] public System.Windows.Forms.OpenFileDialog m_openFileDlg;
		private string GetStringLiteral(string f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}
		/// <summary>
		/// The command text depends on whether the device name reports a linear device.
		/// </summary>
		public override string GetRequiredHeaderCommandsToPrint()
		{
			if(m_pDeviceName.IsDeviceLinear())
			{
				return ("~DEFALT.\u0082");
			}
			return "DEFALT;";
		}
	}
	[Serializable]
	public class MatrixRFBaseDevice : MatrixDevice 
	{
		public MatrixRFBaseDevice():base()
		{
		}
		/// <summary>
		/// Makes table f_nTable (from 0) the one whose values the settings show and write.
		/// </summary>
		public override bool SetCurrentTableIndex(uint f_nTable, bool f_bOffline)
		{
			// The index is unsigned, so one comparison rejects every bad value: with 3 tables only
			// 0 to 2 are stored.
			if(f_nTable >= GetNumberOfTables())
				return false;
			m_nCurrentTable = (int)f_nTable;
			return true;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool DisplayTableBox()
		{
			return true;
		}
	}
	public partial class FormChooseDevice : System.Windows.Forms.Form
	{
		/// <summary>
		/// Row chosen in the list, read by the caller after closing; -1 until a row is selected and
		/// after Cancel.
		/// </summary>
		public int m_nIndex;
		private System.Windows.Forms.ListBox m_pLstDeviceList;
		private System.Windows.Forms.Button m_pCmdOK;
		private System.Windows.Forms.Button m_pCmdCancel;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		public FormChooseDevice()
		{
			InitializeComponent();
			m_nIndex = -1;
		}

		/// <summary>
		/// Rows keep call order, so m_nIndex counts names in the order they were added.
		/// </summary>
		public void PopulateListBox(string f_pStrProductName)
		{
			m_pLstDeviceList.Items.Add(f_pStrProductName);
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

		private void InitializeComponent()
		{
			this.m_pLstDeviceList = new System.Windows.Forms.ListBox();
			this.m_pCmdOK = new System.Windows.Forms.Button();
			this.m_pCmdCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_pLstDeviceList
			// 
			this.m_pLstDeviceList.Location = new System.Drawing.Point(24, 48);
			this.m_pLstDeviceList.Name = "m_pLstDeviceList";
			this.m_pLstDeviceList.Size = new System.Drawing.Size(152, 264);
			this.m_pLstDeviceList.TabIndex = 0;
			this.m_pLstDeviceList.DoubleClick += new System.EventHandler(this.m_pLstDeviceList_DoubleClick);
			this.m_pLstDeviceList.SelectedIndexChanged += new System.EventHandler(this.m_pLstDeviceList_SelectedIndexChanged);
			// 
			// m_pCmdOK
			// 
			this.m_pCmdOK.Location = new System.Drawing.Point(200, 32);
			this.m_pCmdOK.Name = "m_pCmdOK";
			this.m_pCmdOK.Size = new System.Drawing.Size(80, 24);
			this.m_pCmdOK.TabIndex = 1;
			this.m_pCmdOK.Text = "OK";
			this.m_pCmdOK.Click += new System.EventHandler(this.m_pCmdOK_Click);
			// 
			// m_pCmdCancel
			// 
			this.m_pCmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_pCmdCancel.Location = new System.Drawing.Point(200, 64);
			this.m_pCmdCancel.Name = "m_pCmdCancel";
			this.m_pCmdCancel.Size = new System.Drawing.Size(80, 24);
			this.m_pCmdCancel.TabIndex = 2;
			this.m_pCmdCancel.Text = "Cancel";
			this.m_pCmdCancel.Click += new System.EventHandler(this.m_pCmdCancel_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Product Name";
			// 
			// FormChooseDevice
			// 
			this.AcceptButton = this.m_pCmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_pCmdCancel;
			this.ClientSize = new System.Drawing.Size(298, 333);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_pCmdCancel);
			this.Controls.Add(this.m_pCmdOK);
			this.Controls.Add(this.m_pLstDeviceList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChooseDevice";
			this.Text = "Choose a Device";
			this.Load += new System.EventHandler(this.FormChooseDevice_Load);
			this.ResumeLayout(false);

		}
		private void FormChooseDevice_Load(object sender, System.EventArgs e)
		{
	
		}

		/// <summary>
		/// Closes with the chosen row in m_nIndex, as a double-click does.
		/// </summary>
		private void m_pCmdOK_Click(object sender, System.EventArgs e)
		{
			// Close on a modal form with no DialogResult makes ShowDialog return Cancel, so
			// callers must judge the choice by m_nIndex.
			this.Close();
		}

		private void m_pCmdCancel_Click(object sender, System.EventArgs e)
		{
			// Clearing the index tells Cancel from OK even after a row was selected; Escape runs
			// this too through CancelButton.
			m_nIndex = -1;
			this.Close();
		}

		private void m_pLstDeviceList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_nIndex = m_pLstDeviceList.SelectedIndex;

		}

		private void m_pLstDeviceList_DoubleClick(object sender, System.EventArgs e)
		{
			// The first click of the double-click already stored the row in m_nIndex.
			this.Close();
		}
	}
	public class DeviceRevision : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container m_Components = null;

		public DeviceRevision()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_Components != null)
				{
					m_Components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceRevision));
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(608, 317);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeviceRevision";
			this.Text = "DeviceRevision";

		}
	}
}
