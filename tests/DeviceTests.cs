/*
 * Tests the device layer. Connecting identifies the attached scanner and reads its settings,
 * replies are sorted into error lists, device names are matched against the product list, data
 * file rows are parsed, and port commands are split off a command string. The connected tests go
 * through frmApplicationWindow, write a port preference first, and reset the device with DEFALT.
 * before disconnecting. ReplyDevice subclasses Device only to call its protected reply sorter.
 */
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using Xunit;

namespace ZalriNia.Tests
{
	public class DeviceTests
	{
		/// <summary>Reaches Device's protected reply sorter.</summary>
		private class ReplyDevice : Device
		{
			public void Sort(string f_strReply, StringCollection f_range, StringCollection f_command, StringCollection f_none)
			{
				// GetResponseError takes its arguments by ref, so the parameters are passed
				// through as locals.
				GetResponseError(ref f_strReply, ref f_range, ref f_command, ref f_none);
			}
		}

		[Fact]
		public void ConnectIdentifiesTheDeviceAndReadsItsSettings()
		{
			// Written before the window is created, so ConnectDevice opens COM1.
			CApplicationSettings.WriteSetting(@"Preferences\Commport", "COM1");
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			{
				Assert.True(pMain.ConnectDevice());
				try
				{
					Assert.IsType<MatrixDevice>(pMain.m_pDevice);
					// The revision is the last field of the device name, here 21.
					Assert.Equal(21U, pMain.m_pDevice.m_pDeviceName.GetRevNumber());
					Assert.Equal("Matrix Imager 4x01 Rev 21", pMain.m_sbpDevice.Text);
					int nIndex = pMain.m_pDevice.GetSettingsTableIndex("232BAD");
					DeviceSetting pSetting = (DeviceSetting)pMain.m_pDevice.m_ObArraySettings[nIndex];
					Assert.Equal("232BAD4\x06.", frmApplicationWindow.QueryDevice("232BAD4."));
					// "232?." asks for the whole RS232 group, and SetValuesFromReply copies the
					// returned values into the settings, so the setting now reads 4.
					pMain.m_pDevice.SetValuesFromReply(frmApplicationWindow.QueryDevice("232?."));
					Assert.Equal("4", pSetting.GetCurrentValue(pMain.m_pDevice));
				}
				finally
				{
					frmApplicationWindow.QueryDevice("DEFALT.");
					pMain.DisconnectDevice();
				}
				// DisconnectDevice clears m_pDevice.
				Assert.Null(pMain.m_pDevice);
			}
		}

		[Fact]
		public void DeviceRepliesAreSortedIntoRangeCommandAndNoResponseErrors()
		{
			CApplicationSettings.WriteSetting(@"Preferences\Commport", "COM1");
			string strReply;
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			{
				Assert.True(pMain.ConnectDevice());
				// The raw reply is kept and sorted after the window is gone; sorting needs no
				// connection.
				strReply = frmApplicationWindow.QueryDevice("232BAD5;XYZABC1;232WRD99;PREDFT;BEPLVL1.");
				pMain.DisconnectDevice();
			}
			Assert.Equal("232BAD5\x06;XYZABC1\x05;232WRD99\x15;PREDFT\x06;BEPLVL1\x06.", strReply);
			StringCollection range = new StringCollection(), command = new StringCollection(), none = new StringCollection();
			// The appended "BEPFQ12;" has no status byte and lands in the no-response list under
			// its first six characters; \x06 replies land in no list.
			new ReplyDevice().Sort(strReply + "BEPFQ12;", range, command, none);
			Assert.Equal(new[] { "232WRD" }, Cast(range));
			Assert.Equal(new[] { "XYZABC" }, Cast(command));
			Assert.Equal(new[] { "BEPFQ1" }, Cast(none));
		}

		private static string[] Cast(StringCollection f_strings)
		{
			// StringCollection has no ToArray, so its items are copied into an array for
			// comparison.
			string[] strarray = new string[f_strings.Count];
			f_strings.CopyTo(strarray, 0);
			return strarray;
		}

		[Fact]
		public void DeviceListMatchesProductIdsWithWildcards()
		{
			string strName = "4401 31204826 21";
			DeviceName pName = new DeviceName(ref strName);
			// The first device list entry matches this product and part number.
			Assert.Equal(0, pName.GetDeviceIndex());
			Assert.Equal("Matrix Imager 4x01", pName.GetItem("Name"));

			strName = "3811 31205082 5";
			Assert.Equal(1, new DeviceName(ref strName).GetDeviceIndex());

			strName = "4401 31205082 21";	// right product, other base number
			Assert.False(new DeviceName(ref strName).IsValid());
			// Product 4501 has no entry, so the name is invalid.
			strName = "4501 31204826 21";
			Assert.False(new DeviceName(ref strName).IsValid());

			// IsProdIDMatch returns 1 or 0, and "?" matches any character; "14" matches the
			// pattern, while "1501" fails on its second character.
			Assert.Equal(1, pName.IsProdIDMatch("?4?1", "14"));
			Assert.Equal(0, pName.IsProdIDMatch("?4?1", "1501"));
		}

		[Fact]
		public void GetRowReadsEveryColumnOfARow()
		{
			string strFile = Path.GetTempFileName();
			// The first column loses its space ("A 1" becomes "A1"), the other columns are
			// trimmed, the blank line is skipped, and the last column keeps any "|" after the
			// third separator.
			File.WriteAllText(strFile, "A 1| left |TYPE X|tail\r\n\r\nB2||T|last column, with | bar\r\n");
			MatrixDeviceDataFile pFile = new MatrixDeviceDataFile(strFile, new ArrayList { "Command", "Label", "Group", "Type" }, "|");
			Assert.Equal(2, pFile.GetNumTableEntries());

			ArrayList strarrayRow = new ArrayList();
			// GetRow appends the row's columns to the list it is given, so each read uses a new
			// list.
			Assert.True(pFile.GetRow(0, ref strarrayRow));
			Assert.Equal(new object[] { "A1", "left", "TYPE X", "tail" }, strarrayRow.ToArray());

			strarrayRow = new ArrayList();
			pFile.GetRow(1, ref strarrayRow);
			Assert.Equal(new object[] { "B2", "", "T", "last column, with | bar" }, strarrayRow.ToArray());
		}

		[Fact]
		public unsafe void RemoveCommCommandsTakesOutThePortCommands()
		{
			string strInput = "BEPPWR1;232BAD5;232WRD3;TERMID124;BEPLVL2.";
			string strOutput = "", strTermID = "";
			uint dwBaud = 0; sbyte chParity = 0; int nDataBits = 0, nStopBits = 0;
			// The outputs are passed as pointers, so the test is unsafe. Port commands move to
			// strOutput, each ending in ";", and TERMID is returned alone with ".".
			Assert.True(new Device().RemoveCommCommands(ref strInput, ref strOutput, ref strTermID, &dwBaud, &chParity, &nDataBits, &nStopBits));
			Assert.Equal("BEPPWR1;BEPLVL2.", strInput);
			Assert.Equal("232BAD5;232WRD3;", strOutput);
			Assert.Equal("TERMID124.", strTermID);
			// As asserted, 232BAD5 gives 9600 baud and 232WRD3 gives even parity, 7 data bits and
			// 1 stop bit.
			Assert.Equal(9600U, dwBaud);
			Assert.Equal('E', (char)chParity);
			Assert.Equal(7, nDataBits);
			Assert.Equal(1, nStopBits);
		}
	}
}
