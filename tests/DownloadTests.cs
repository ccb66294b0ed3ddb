/*
 * Tests firmware handling. Intel packs a hex file into a native buffer and rejects a bad checksum,
 * CFirmWareInformationExtractor reads the header fields that come before the records, and
 * ImageDevice flashes a connected scanner. A flash that packs successfully comes back
 * reconnectable with the file's revision, while a file that fails to pack sends nothing.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace ZalriNia.Tests
{
	public class DownloadTests
	{
		/// <summary>
		/// The sample firmware file is expected next to the test assembly.
		/// </summary>
		static readonly string SampleFile = Path.Combine(Path.GetDirectoryName(typeof(Device).Assembly.Location), "SampleFirmware.hex");

		[Fact]
		public unsafe void CompressKeepsThePackedRecordsAndRefusesABadChecksum()
		{
			string strFile = Path.GetTempFileName();
			// Checksum trace: 02+00+10+00+AB+CD = 0x18A, and the two's complement of its low byte
			// 0x8A is 0x76; the header line is not packed.
			File.WriteAllText(strFile, "Revision=9\r\n:02001000ABCD76\r\n:00000001FF\r\n");
			using (FormConfigureProgressBar pProgress = new FormConfigureProgressBar(1, false))
			{
				Intel pIntel = new Intel(strFile);
				Assert.True(pIntel.Compress(pProgress));
				byte[] packed = new byte[pIntel.GetCompressedSize()];
				Marshal.Copy((IntPtr)pIntel.m_pCompressedIntel, packed, 0, packed.Length);
				// The packed buffer is native memory, so it is released after the copy.
				Module.delete(pIntel.m_pCompressedIntel);
				// Each record keeps its ":" and turns each hex pair into one byte; line breaks are
				// dropped.
				Assert.Equal(new byte[] { (byte)':', 2, 0, 0x10, 0, 0xAB, 0xCD, 0x76, (byte)':', 0, 0, 0, 1, 0xFF }, packed);

				// the file is closed again, so it can be rewritten
				File.WriteAllText(strFile, ":02001000ABCD77\r\n:00000001FF\r\n");
				// The checksum 77 doesn't match the record's sum, so Compress fails.
				Assert.False(new Intel(strFile).Compress(pProgress));
			}
			File.Delete(strFile);
		}

		[Fact]
		public void FirmwareFileFieldsAreReadFromTheLinesBeforeTheRecords()
		{
			CFirmWareInformationExtractor pInfo = new CFirmWareInformationExtractor(SampleFile);
			Assert.Equal("4401", pInfo.GetProduct());
			Assert.Equal("22", pInfo.GetRevision());
			Assert.Equal("2007-01-15", pInfo.GetDate());
			Assert.Equal("Sample firmware for the stand-in scanner", pInfo.GetDescription());
			// A missing file gives a null revision.
			Assert.Null(new CFirmWareInformationExtractor(SampleFile + ".missing").GetRevision());
		}

		[Fact]
		public unsafe void FlashingReachesTheScannerWhichComesBackWithTheFilesRevision()
		{
			CApplicationSettings.WriteSetting(@"Preferences\Commport", "COM1");
			string strBadFile = Path.GetTempFileName() + ".hex";
			// Changing the end record's checksum from FF to FE makes the copy fail to pack.
			File.WriteAllText(strBadFile, File.ReadAllText(SampleFile).Replace(":00000001FF", ":00000001FE"));
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			{
				Assert.True(pMain.ConnectDevice());
				pMain.m_mnuDeviceDownload.PerformClick();
				ImageDevice pDevice = (ImageDevice)pMain.m_pDevice;
				// A fresh progress bar is installed so the test can read its range and value.
				pDevice.m_pDownloadPrgBar = new FormConfigureProgressBar(1, false);
				ProgressBar pBar = pDevice.m_pDownloadPrgBar.PrgBar;
				string strResult = "";
				bool bReconnect = false;
				try
				{
					Assert.False(pDevice.FlashFirmWareFile(ref strResult, strBadFile, 1, &bReconnect, true, true));
					Assert.Contains("nothing was sent", strResult);
					// After the failed attempt, the bar's maximum is the file length divided by
					// 100.
					Assert.Equal((int)new FileInfo(strBadFile).Length / 100, pBar.Maximum);	// only the packing moved it

					Assert.True(pDevice.FlashFirmWareFile(ref strResult, SampleFile, 1, &bReconnect, true, true));
					Assert.Equal("2048 bytes written to flash, revision 22\x06", strResult);
					Assert.Equal(128 * 22 + 6, pBar.Maximum);
					// A successful flash leaves the bar full.
					Assert.Equal(pBar.Maximum, pBar.Value);
					// The flag tells the caller to reconnect; after reconnecting, the status bar
					// shows revision 22.
					Assert.True(bReconnect);
					pMain.DisconnectDevice();
					Assert.True(pMain.ConnectDevice());
					Assert.Equal("Matrix Imager 4x01 Rev 22", pMain.m_sbpDevice.Text);
				}
				finally
				{
					// Resets the scanner instance's Revision and Date, so later tests connect to
					// revision 21 again.
					StandInScanner.Instance["Revision"] = "21";
					StandInScanner.Instance["Date"] = "2006-05-12";
					pMain.DisconnectDevice();
					File.Delete(strBadFile);
				}
			}
		}
	}
}
