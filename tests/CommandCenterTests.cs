/*
 * Three xUnit tests: the command history combo of CommandCenter, the control-character view of
 * ScanDataForm, and a full round trip in which commands go from the main window to the connected
 * device and the replies come back into the scan data window. The third test changes device state,
 * so it restores it in a finally block.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalriNia.Tests
{
	public class CommandCenterTests
	{
		[Fact]
		public void HistoryKeepsSentCommandsNewestFirstWithoutDuplicates()
		{
			using (CommandCenter pCommandCenter = new CommandCenter())
			{
				ComboBox pHistory = pCommandCenter.m_cmbComm;
				foreach (string strCmd in new[] { "232BAD5", "XYZ", "232BAD5" })
				{
					pHistory.Text = strCmd;
					// StoreCmd returns true only when the text was taken into the history.
					Assert.True(pCommandCenter.StoreCmd());
				}
				pHistory.Text = "  ";
				Assert.False(pCommandCenter.StoreCmd());
				// With "232BAD5", "XYZ" and "232BAD5" stored, newest first and without duplicates,
				// the list is 232BAD5 then XYZ.
				Assert.Equal(new object[] { "232BAD5", "XYZ" }, new object[] { pHistory.Items[0], pHistory.Items[1] });
				Assert.Equal(2, pHistory.Items.Count);
			}
		}

		[Fact]
		public void ExpandControlCharsShowsThemByNameAndBack()
		{
			using (ScanDataForm pScanData = new ScanDataForm())
			{
				pScanData.m_rtbScanData.Text = "A1<B>\r\n232BAD5\x06.";
				pScanData.m_chkScanDataCheckBox.Checked = true;
				// CR and ACK are shown by name, and LF is shown as <LF> with its line break kept;
				// the literal "<B>" is left as it is.
				Assert.Equal("A1<B><CR><LF>\n232BAD5<ACK>.", pScanData.m_rtbScanData.Text);
				pScanData.m_chkScanDataCheckBox.Checked = false;
				// Unchecking must restore the exact original bytes, including the literal "<B>".
				Assert.Equal("A1<B>\r\n232BAD5\x06.", pScanData.m_rtbScanData.Text);
			}
		}

		[Fact]
		public void SentCommandsReachTheDeviceAndRepliesShowInTheScanDataWindow()
		{
			// The port preference is written before the window is created so that ConnectDevice
			// opens this port.
			CApplicationSettings.WriteSetting(@"Preferences\Commport", "COM1");
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			{
				pMain.Show();
				Assert.True(pMain.ConnectDevice());
				try
				{
					pMain.ShowCommandCenter();
					pMain.m_frmCommandCenter.ExecuteCommand("232BAD3.");
					// A reply is the name and value, then ACK, then the command's own '.', which
					// shows the value 3 was stored.
					Assert.Equal("232BAD3\x06.", frmApplicationWindow.QueryDevice("232BAD?."));

					// Display All Settings: the reply arrives through the device's event handler
					// and opens the scan data window.
					Button pDisplayAll = (Button)typeof(CommandCenter).GetField("m_btnDispalyAllSetting",
						BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pMain.m_frmCommandCenter);
					pDisplayAll.PerformClick();
					DateTime end = DateTime.Now.AddSeconds(3);
					// The reply arrives on the device's event handler, so the loop pumps messages
					// until the last setting's reply (TERMID) appears, and fails after three
					// seconds.
					while (pMain.m_frmScanData == null || !pMain.m_frmScanData.m_rtbScanData.Text.EndsWith("TERMID3\x06."))
					{
						Assert.True(DateTime.Now < end);
						Application.DoEvents();
					}
					Assert.StartsWith("232BAD3\x06.232BAD3\x06;232WRD2\x06;", pMain.m_frmScanData.m_rtbScanData.Text);
					Assert.True(pMain.m_frmScanData.m_bIsScanDataWindow);
					pMain.m_frmScanData.m_bScanDataFlag = false;
				}
				finally
				{
					// DEFALT returns every setting to its default, so later tests start from the
					// same state even if an assertion failed.
					frmApplicationWindow.QueryDevice("DEFALT.");
					pMain.DisconnectDevice();
				}
			}
		}
	}
}
