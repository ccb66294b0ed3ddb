/*
 * Tests for the settings configuration path. A pipe-separated data file is loaded into a device,
 * and ConfigureManager builds one form per tree group whose controls show each setting's current
 * value. DeviceSetting range checks are tested, and so is writing changed settings to a connected
 * device through the main window. The errors dialog is filled from a sorted write reply. The
 * helpers All and Find walk a page's control tree and pick the editing controls by their
 * ControlInfo tag, so every check runs against the built forms and not the data file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalriNia.Tests
{
	public class ConfigureTests
	{
		/// <summary>
		/// Returns every descendant of the parent, not the parent itself, depth first, with each
		/// control placed before its own children through Prepend.
		/// </summary>
		private static IEnumerable<Control> All(Control f_pParent)
		{
			return f_pParent.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));
		}

		/// <summary>The controls of a page, in its group boxes too, that edit the command's setting.</summary>
		private static Control[] Find(Control f_pPage, Device f_pDevice, string f_strCmd)
		{
			// Matches the tag's settings-table index against the device's index for the command
			// and drops edit labels and group boxes, so only the controls that edit the value
			// remain; a tag that is not ControlInfo never matches.
			return All(f_pPage).Where(c => c.Tag is ControlInfo pInfo && pInfo.m_nSettingsTableIndex == f_pDevice.GetSettingsTableIndex(f_strCmd)
				&& pInfo.m_nCtrlType != (int)ControlInfo.m_ctrlType.CTRL_EDIT_LABEL && pInfo.m_nCtrlType != (int)ControlInfo.m_ctrlType.CTRL_GROUP_BOX).ToArray();
		}

		[Fact]
		public void PagesAreBuiltPerTreeNodeWithTheSettingsValues()
		{
			string strFile = Path.GetTempFileName();
			// Columns are split on "|" and the second column is the tree group; the Symbologies
			// row produces no page, as the tree assertion below expects.
			File.WriteAllLines(strFile, new[] {
				"BEPPWR|Beeper|Beep|CHECK|Beeper||1|0-1||N|ALL|1|",
				"BEPLVL|Beeper|Volume|RADIO1|Beeper||2|0-2|Off,N/A,Loud|N|ALL|2|0,1,2",
				"|Symbologies|Code 128|SYMBOL|||6A|||N|ALL||",
				"232BAD|RS232|Baud|COMBOBOX|Port||5|0-9|300,9600|N|ALL|3|0,5",
				"232DEL|RS232|Delay|EDIT|Port||7|0-1000||N|ALL|4|",
				"SERNUM|RS232|Serial|EDIT_READONLY|Port||123|0-0||N|ALL|5|",
				"DEFALT|RS232|Defaults|DEFCMD|Commands||||N|ALL|6|" });
			// The column titles come from the main window's static title array, so this file must
			// keep that column order.
			MatrixDeviceDataFile pFile = new MatrixDeviceDataFile(strFile, new ArrayList(frmApplicationWindow.m_strarrayDataFileTitles), "|");
			string strName = "4401 31204826 21";
			Device pDevice = new MatrixDevice();
			// LoadSettings needs a name that DeviceName recognizes; DeviceTests shows this one
			// resolves to the first device list entry.
			pDevice.LoadSettings(new DeviceName(ref strName), pFile);
			ConfigureManager pManager = new ConfigureManager();
			// SetupDeviceFile must come before BuildForms, which reads the device and file it
			// stores.
			pManager.SetupDeviceFile(ref pDevice, ref pFile);
			pManager.BuildForms();

			Assert.Equal(new object[] { "Beeper", "RS232" }, pManager.GetTreeStringArray().ToArray());
			// pManager[0] is the Beeper page and pManager[1] the RS232 page, in tree order.
			Assert.True(Assert.IsType<CheckBox>(Find(pManager[0], pDevice, "BEPPWR").Single()).Checked);
			RadioButton[] pRadios = Find(pManager[0], pDevice, "BEPLVL").OfType<RadioButton>().ToArray();
			// Labels "Off,N/A,Loud" pair with values "0,1,2", but only two radio buttons are
			// built; the current value 2 checks the second button, "Loud".
			Assert.Equal(new[] { "Off", "Loud" }, pRadios.Select(r => r.Text));
			Assert.True(pRadios[1].Checked);
			// Current value 5 is found in the value list "0,5" at position 1, so the combo box
			// shows the second label, "9600".
			Assert.Equal("9600", Assert.IsType<ComboBox>(Find(pManager[1], pDevice, "232BAD").Single()).Text);
			Assert.Equal("7", Assert.IsType<TextBox>(Find(pManager[1], pDevice, "232DEL").Single()).Text);
			Assert.True(Assert.IsType<TextBox>(Find(pManager[1], pDevice, "SERNUM").Single()).ReadOnly);
			Assert.Equal("Defaults", Assert.IsType<Button>(Find(pManager[1], pDevice, "DEFALT").Single()).Text);
			pManager.DeleteAllForms();
		}

		[Fact]
		public void NumbersMustLieInTheRangeAndTextsWithinTheirLength()
		{
			DeviceSetting pSetting = new DeviceSetting { m_nMin = 400, m_nMax = 9000 };
			Assert.True(pSetting.IsValueInRange("9000", false));
			Assert.False(pSetting.IsValueInRange("399", false));
			Assert.False(pSetting.IsValueInRange("4x", false));
			pSetting.m_nMax = 7;
			Assert.True(pSetting.IsValueInRange("SCANNER", true));
			Assert.False(pSetting.IsValueInRange("SCANNERS", true));
		}

		[Fact]
		public void WriteSettingsSendsTheChangedSettingsToTheDevice()
		{
			CApplicationSettings.WriteSetting(@"Preferences\Commport", "COM1");
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			{
				IntPtr hMain = pMain.Handle;
				Assert.True(pMain.ConnectDevice());
				try
				{
					pMain.OpenConfigure();
					FormConfigure pPage = pMain.m_pConfigureManager[0];
					((ComboBox)Find(pPage, pMain.m_pDevice, "232BAD").Single()).SelectedItem = "19200";
					TextBox pDelay = (TextBox)Find(pPage, pMain.m_pDevice, "232DEL").Single();
					pDelay.Text = "50";
					pPage.ActiveControl = pDelay;
					// A text edit is only taken into the setting when the page's leave-focus event
					// sees the box as its active control, so both steps are needed before the
					// write string changes.
					pPage.RaiseLeaveFocusEvent();
					// Only changed settings appear, joined by ";" and ended by "."; the label
					// "19200" is sent as value 6.
					Assert.Equal("232BAD6;232DEL50.", pMain.m_pDevice.GetWriteCommandString(false, true));

					// Each command in the device's reply is followed by \x06 (ACK), and after a
					// successful write nothing is left pending, so the write string is empty.
					pMain.m_mnuDeviceWriteSettings.PerformClick();
					Assert.Equal("232BAD6\x06;232DEL50\x06.", frmApplicationWindow.QueryDevice("232BAD?;232DEL?."));
					Assert.Equal("", pMain.m_pDevice.GetWriteCommandString(false, true));
				}
				finally
				{
					// DEFALT. returns the device to its defaults even when an assertion fails, so
					// later tests start from the same settings.
					frmApplicationWindow.QueryDevice("DEFALT.");
					pMain.DisconnectDevice();
				}
			}
		}

		[Fact]
		public void ErrorsDialogListsEachRefusedCommandWithItsError()
		{
			using (WriteCommandErrorsDlg pDlg = new WriteCommandErrorsDlg())
			{
				// Commands followed by \x06 are dropped, \x05 goes to the unsupported-command
				// list, and \x15 goes to the out-of-range list; the last command has no status, so
				// its first six characters, "BEPFQ1", go to the no-response list.
				new Device().SortWriteReply("232BAD5\x06;AUDMOD3\x05;232WRD99\x15;BEPFQ12.", pDlg.m_strarrayRangeList,
					pDlg.m_strarrayCommandList, pDlg.m_strarrayNoResponseList);
				pDlg.Show();
				ListBox pList = pDlg.Controls.OfType<ListBox>().Single();
				// The list box shows unsupported commands first, then out-of-range commands, then
				// commands with no response, each as command, tab, message.
				Assert.Equal(new[] { "AUDMOD\tCommand not supported", "232WRD\tValue out of range", "BEPFQ1\tNo response" },
					pList.Items.Cast<string>());
			}
		}
	}
}
