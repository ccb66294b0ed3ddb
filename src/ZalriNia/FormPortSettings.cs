/*
 * Shows a fixed-layout serial port dialog whose lists are filled from a device's command parser
 * and whose buttons talk to the native device handler. On load, every 232BAD and 232WRD variant is
 * parsed, and the baud, parity, data and stop bit values it yields are added without duplicates.
 * The device's current settings for those two commands then pick the shown values. The button
 * handlers pass ANSI name/value strings to the device handler, and the load and both button
 * handlers end by re-reading the CTS line into the status label.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;

namespace ZalriNia
{
    public partial class FormPortSettings : Form
    {
        private Label m_pLblPortNo;
        private ComboBox m_pCmbPortNo;
        private Label m_pLblBaudRate;
        private ComboBox m_pCmbBaudRate;
        private Label m_pLblParity;
        private ComboBox m_pCmbParity;
        private Label m_pLblDataBits;
        private ComboBox m_pCmbDataBits;
        private Label m_pLblStopBits;
        private ComboBox m_pCmbStopBits;
        private Label m_pLblHandShaking;
        private ComboBox m_pCmbHandShaking;
        private Button m_pBtnPortFree;
        private Button m_pBtnRtsActive;
        private Label m_pCTSStatus;
        private Container components;

        public FormPortSettings() => InitializeComponent();

        protected override void Dispose(bool@disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_pLblPortNo = new Label();
            m_pCmbPortNo = new ComboBox();
            m_pLblBaudRate = new Label();
            m_pCmbBaudRate = new ComboBox();
            m_pLblParity = new Label();
            m_pCmbParity = new ComboBox();
            m_pLblDataBits = new Label();
            m_pCmbDataBits = new ComboBox();
            m_pLblStopBits = new Label();
            m_pCmbStopBits = new ComboBox();
            m_pLblHandShaking = new Label();
            m_pCmbHandShaking = new ComboBox();
            m_pBtnPortFree = new Button();
            m_pBtnRtsActive = new Button();
            m_pCTSStatus = new Label();
            SuspendLayout();
            m_pLblPortNo.Location = new Point(16, 8);
            m_pLblPortNo.Name = "m_pLblPortNo";
            m_pLblPortNo.Size = new Size(96, 16);
            m_pLblPortNo.TabIndex = 0;
            m_pLblPortNo.Text = "Port Number:";
            m_pCmbPortNo.Location = new Point(16, 24);
            m_pCmbPortNo.Name = "m_pCmbPortNo";
            m_pCmbPortNo.Size = new Size(104, 21);
            m_pCmbPortNo.TabIndex = 1;
            m_pLblBaudRate.Location = new Point(16, 64);
            m_pLblBaudRate.Name = "m_pLblBaudRate";
            m_pLblBaudRate.Size = new Size(104, 16);
            m_pLblBaudRate.TabIndex = 2;
            m_pLblBaudRate.Text = "Baud Rate:";
            m_pCmbBaudRate.Location = new Point(16, 80);
            m_pCmbBaudRate.Name = "m_pCmbBaudRate";
            m_pCmbBaudRate.Size = new Size(104, 21);
            m_pCmbBaudRate.TabIndex = 3;
            m_pLblParity.Location = new Point(16, 120);
            m_pLblParity.Name = "m_pLblParity";
            m_pLblParity.Size = new Size(104, 16);
            m_pLblParity.TabIndex = 4;
            m_pLblParity.Text = "Parity";
            m_pCmbParity.Location = new Point(16, 136);
            m_pCmbParity.Name = "m_pCmbParity";
            m_pCmbParity.Size = new Size(104, 21);
            m_pCmbParity.TabIndex = 5;
            m_pLblDataBits.Location = new Point(16, 168);
            m_pLblDataBits.Name = "m_pLblDataBits";
            m_pLblDataBits.Size = new Size(80, 16);
            m_pLblDataBits.TabIndex = 6;
            m_pLblDataBits.Text = "Data Bits:";
            m_pCmbDataBits.Location = new Point(16, 192);
            m_pCmbDataBits.Name = "m_pCmbDataBits";
            m_pCmbDataBits.Size = new Size(104, 21);
            m_pCmbDataBits.TabIndex = 7;
            m_pLblStopBits.Location = new Point(16, 232);
            m_pLblStopBits.Name = "m_pLblStopBits";
            m_pLblStopBits.Size = new Size(104, 16);
            m_pLblStopBits.TabIndex = 8;
            m_pLblStopBits.Text = "Stop Bits:";
            m_pCmbStopBits.Location = new Point(16, 256);
            m_pCmbStopBits.Name = "m_pCmbStopBits";
            m_pCmbStopBits.Size = new Size(104, 21);
            m_pCmbStopBits.TabIndex = 9;
            m_pLblHandShaking.Location = new Point(16, 288);
            m_pLblHandShaking.Name = "m_pLblHandShaking";
            m_pLblHandShaking.Size = new Size(104, 16);
            m_pLblHandShaking.TabIndex = 10;
            m_pLblHandShaking.Text = "Hand Shaking";
            m_pCmbHandShaking.Location = new Point(16, 304);
            m_pCmbHandShaking.Name = "m_pCmbHandShaking";
            m_pCmbHandShaking.Size = new Size(104, 21);
            m_pCmbHandShaking.TabIndex = 11;
            m_pBtnPortFree.Location = new Point(16, 344);
            m_pBtnPortFree.Name = "m_pBtnPortFree";
            m_pBtnPortFree.Size = new Size(104, 24);
            m_pBtnPortFree.TabIndex = 12;
            m_pBtnPortFree.Text = "Port Free";
            m_pBtnRtsActive.Location = new Point(16, 384);
            m_pBtnRtsActive.Name = "m_pBtnRtsActive";
            m_pBtnRtsActive.Size = new Size(104, 24);
            m_pBtnRtsActive.TabIndex = 13;
            m_pBtnRtsActive.Text = "RTS Active";
            m_pCTSStatus.BorderStyle = BorderStyle.Fixed3D;
            m_pCTSStatus.Location = new Point(16, 424);
            m_pCTSStatus.Name = "m_pCTSStatus";
            m_pCTSStatus.Size = new Size(104, 24);
            m_pCTSStatus.TabIndex = 14;
            m_pCTSStatus.Text = "CTS ?";
            m_pCTSStatus.TextAlign = ContentAlignment.MiddleCenter;
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(160, 469);
            ControlBox = false;
            Controls.Add(m_pCTSStatus);
            Controls.Add(m_pBtnRtsActive);
            Controls.Add(m_pBtnPortFree);
            Controls.Add(m_pCmbHandShaking);
            Controls.Add(m_pLblHandShaking);
            Controls.Add(m_pCmbStopBits);
            Controls.Add(m_pLblStopBits);
            Controls.Add(m_pCmbDataBits);
            Controls.Add(m_pLblDataBits);
            Controls.Add(m_pCmbParity);
            Controls.Add(m_pLblParity);
            Controls.Add(m_pCmbBaudRate);
            Controls.Add(m_pLblBaudRate);
            Controls.Add(m_pCmbPortNo);
            Controls.Add(m_pLblPortNo);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormPortSettings";
            Text = "Port Setting Window";
            Load += FormPortSettings_Load;
            m_pBtnPortFree.Click += m_pBtnPortFree_Click;
            m_pBtnRtsActive.Click += m_pBtnRtsActive_Click;
            ResumeLayout(false);
        }

        /// <summary>The device whose port settings are shown; null shows the lists only.</summary>
        public Device m_pDevice;

        /// <summary>
        /// Fills the lists with what the device's 232BAD (0-9) and 232WRD (0-14) values stand for,
        /// as Device.RemoveCommCommands maps them, and selects the device's current ones.
        /// </summary>
        private void FormPortSettings_Load(object sender, System.EventArgs e)
        {
            // With no device set, a new Device is used only to parse the commands. The selection
            // step below needs a set device.
            Device pDevice = m_pDevice ?? new Device();
            // Port names are fixed to COM1 through COM8 rather than read from the system.
            for (int i = 1; i <= 8; i++)
                m_pCmbPortNo.Items.Add("COM" + i);
            for (int i = 0; i <= 9; i++)
                AddPortValues(pDevice, "232BAD" + i + ".");
            for (int i = 0; i <= 14; i++)
                AddPortValues(pDevice, "232WRD" + i + ".");
            // Handshaking choices are fixed here, and "None" is preselected whatever the device
            // holds.
            m_pCmbHandShaking.Items.AddRange(new object[] { "None", "RTS/CTS" });
            m_pCmbHandShaking.SelectedIndex = 0;
            if (m_pDevice != null)
            {
                // The combo keeps its default editable style, so a port string outside COM1-COM8
                // still shows as text.
                m_pCmbPortNo.Text = m_pDevice.GetCommPort();
                foreach (string strCmd in new string[] { "232BAD", "232WRD" })
                {
                    // A negative index means the device has no such setting, and that command is
                    // skipped. Example: a current 232BAD value of 3 selects the values parsed from
                    // "232BAD3.".
                    int nIndex = m_pDevice.GetSettingsTableIndex(strCmd);
                    if (nIndex >= 0)
                        SelectPortValues(pDevice, strCmd + ((DeviceSetting)m_pDevice.m_ObArraySettings[nIndex]).GetCurrentValue(m_pDevice) + ".");
                }
            }
            UpdateCTSStatus();
        }

        /// <summary>The baud rate, parity, data and stop bits a 232BAD or 232WRD command stands for (0 for none).</summary>
        private static unsafe void GetPortValues(Device f_pDevice, string f_strCommand, out uint f_dwBaud, out sbyte f_chParity, out int f_nDataBits, out int f_nStopBits)
        {
            // The locals start at 0, so any field the parser does not write comes back as 0, which
            // callers read as "none".
            uint dwBaud = 0; sbyte chParity = 0; int nDataBits = 0, nStopBits = 0;
            string strOutput = "", strTermID = "";
            // The parser writes its results through pointers, so the addresses of the stack locals
            // are passed. The output and terminal strings it fills are ignored here.
            f_pDevice.RemoveCommCommands(ref f_strCommand, ref strOutput, ref strTermID, &dwBaud, &chParity, &nDataBits, &nStopBits);
            f_dwBaud = dwBaud;
            f_chParity = chParity;
            f_nDataBits = nDataBits;
            f_nStopBits = nStopBits;
        }

        private void AddPortValues(Device f_pDevice, string f_strCommand)
        {
            uint dwBaud; sbyte chParity; int nDataBits, nStopBits;
            GetPortValues(f_pDevice, f_strCommand, out dwBaud, out chParity, out nDataBits, out nStopBits);
            // Zero values become null, so AddOnce skips them and a command that carries only a
            // baud rate adds nothing to the other lists.
            AddOnce(m_pCmbBaudRate, dwBaud == 0 ? null : dwBaud.ToString());
            AddOnce(m_pCmbParity, chParity == 0 ? null : ((char)chParity).ToString());
            AddOnce(m_pCmbDataBits, nDataBits == 0 ? null : nDataBits.ToString());
            AddOnce(m_pCmbStopBits, nStopBits == 0 ? null : nStopBits.ToString());
        }

        private static void AddOnce(ComboBox f_pCombo, string f_strValue)
        {
            // Contains compares by string equality, so "9600" produced by two commands is listed
            // once. List order follows the order in which values first appear.
            if (f_strValue != null && !f_pCombo.Items.Contains(f_strValue))
                f_pCombo.Items.Add(f_strValue);
        }

        private void SelectPortValues(Device f_pDevice, string f_strCommand)
        {
            uint dwBaud; sbyte chParity; int nDataBits, nStopBits;
            GetPortValues(f_pDevice, f_strCommand, out dwBaud, out chParity, out nDataBits, out nStopBits);
            if (dwBaud != 0)
                m_pCmbBaudRate.Text = dwBaud.ToString();
            // Data and stop bits follow parity. With parity 0 they keep their current selection;
            // with parity set they are written even if they are 0.
            if (chParity != 0)
            {
                m_pCmbParity.Text = ((char)chParity).ToString();
                m_pCmbDataBits.Text = nDataBits.ToString();
                m_pCmbStopBits.Text = nStopBits.ToString();
            }
        }

        /// <summary>Frees the serial port for other programs: the device layer closes it.</summary>
        private unsafe void m_pBtnPortFree_Click(object sender, System.EventArgs e)
        {
            Module.DeviceHandlerDisconnect(Module.GetDeviceHandler());
            UpdateCTSStatus();
        }

        /// <summary>Switches the RTS line of the port on or off.</summary>
        private void m_pBtnRtsActive_Click(object sender, System.EventArgs e)
        {
            // The state is read back from the device handler rather than from the button text.
            // Only "1" counts as on, so a failed read (an empty string) is treated as off and the
            // click turns RTS on.
            bool bActive = GetPortParameter("RTS") == "1";
            SetPortParameter("RTS", bActive ? "0" : "1");
            // The caption names what the next click does. After RTS is switched off it reads "RTS
            // Active".
            m_pBtnRtsActive.Text = bActive ? "RTS Active" : "RTS Inactive";
            UpdateCTSStatus();
        }

        /// <summary>Sets a parameter of the device layer's port (Port, RTS).</summary>
        internal static unsafe void SetPortParameter(string f_strName, string f_strValue)
        {
            // Both strings are copied to unmanaged ANSI memory for the native call and released
            // right after it returns.
            IntPtr pName = Marshal.StringToHGlobalAnsi(f_strName), pValue = Marshal.StringToHGlobalAnsi(f_strValue);
            Module.DeviceHandlerSetParameter(Module.GetDeviceHandler(), (sbyte*)pName, (sbyte*)pValue);
            Marshal.FreeHGlobal(pName);
            Marshal.FreeHGlobal(pValue);
        }

        private unsafe string GetPortParameter(string f_strName)
        {
            // The value is written into a 256-byte buffer on this frame's stack. A zero return
            // from the handler yields an empty string, which never equals "1".
            sbyte* pValue = stackalloc sbyte[256];
            IntPtr pName = Marshal.StringToHGlobalAnsi(f_strName);
            int nRet = Module.DeviceHandlerGetParameter(Module.GetDeviceHandler(), (sbyte*)pName, pValue);
            Marshal.FreeHGlobal(pName);
            return nRet != 0 ? new string(pValue) : "";
        }

        /// <summary>Shows the CTS line the device holds.</summary>
        private void UpdateCTSStatus()
        {
            m_pCTSStatus.Text = GetPortParameter("CTS") == "1" ? "CTS On" : "CTS Off";
        }
    }
}
