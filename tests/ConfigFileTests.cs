/*
 * Tests for configuration files, the settings listing, the cloning bar code and printing. Each
 * test builds an offline Matrix Imager from the shipped data file, with no connection.
 * Device.m_ObArrayPrefixSuffix is static and is shared by all tests, so a test that adds to it
 * clears it again.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace ZalriNia.Tests
{
	public class ConfigFileTests
	{
		/// <summary>A main window with the offline Matrix Imager of the shipped data file.</summary>
		private static frmApplicationWindow NewWindowWithDevice()
		{
			frmApplicationWindow pMain = new frmApplicationWindow();
			// The data file's columns are matched against the window's data file titles, and
			// fields are separated by '|'.
			pMain.m_pDeviceDataFile = new MatrixDeviceDataFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MatrixImager.txt"),
				new ArrayList(frmApplicationWindow.m_strarrayDataFileTitles), "|");
			string strName = "4401 31204826 999";
			pMain.m_pDevice = new MatrixDevice();
			pMain.m_pDevice.LoadSettings(new DeviceName(ref strName), pMain.m_pDeviceDataFile);
			return pMain;
		}

		private static DeviceSetting Setting(frmApplicationWindow f_pMain, string f_strCmd)
		{
			// A setting is found by its command name through its index in the device's settings
			// table.
			return (DeviceSetting)f_pMain.m_pDevice.m_ObArraySettings[f_pMain.m_pDevice.GetSettingsTableIndex(f_strCmd)];
		}

		[Fact]
		public void SaveThenOpenKeepsSettingsStaticTablesAndDescriptionAndRefusesOtherFiles()
		{
			string strFile = Path.GetTempFileName();
			using (frmApplicationWindow pMain = NewWindowWithDevice())
			{
				Device pDevice = pMain.m_pDevice;
				DeviceSetting pBaud = Setting(pMain, "232BAD");
				pBaud.SetCurrentValue(pDevice, "7");
				PreSufEntry pEntry = new PreSufEntry();
				pEntry.SetData("AB", "", "");
				Device.m_ObArrayPrefixSuffix[2].Add(pEntry);
				pMain.m_pConfigurationFileInfo = new ConfigurationFileInfo("Line 3 scanners");
				Assert.Null(pMain.WriteConfigurationFile(strFile));

				// The value and the table are changed after saving, so the assertions below can
				// only pass if reading the file restored them.
				pBaud.SetCurrentValue(pDevice, "5");
				Device.m_ObArrayPrefixSuffix[2].Clear();
				pMain.m_pConfigurationFileInfo = new ConfigurationFileInfo("");
				// Null from ReadConfigurationFile or WriteConfigurationFile means success;
				// otherwise the result is the error text.
				Assert.Null(pMain.ReadConfigurationFile(strFile));
				Assert.Equal("7", pBaud.GetCurrentValue(pDevice));
				Assert.True(pBaud.m_bDefaultModified);
				// Single also proves the read added exactly one entry.
				Assert.Equal("AB", ((PreSufEntry)Device.m_ObArrayPrefixSuffix[2].Cast<object>().Single()).GetData());
				Assert.Equal("Line 3 scanners", pMain.m_pConfigurationFileInfo.m_strFileDescription);

				string strOther = "4500 31204984 999";
				pDevice.m_pDeviceName = new DeviceName(ref strOther);
				// The same file is refused once the device's name no longer matches the one it was
				// saved for.
				Assert.Contains("another device", pMain.ReadConfigurationFile(strFile));
				byte[] pBytes = File.ReadAllBytes(strFile);
				// A file cut to half its length must be reported as damaged, not half applied.
				File.WriteAllBytes(strFile, pBytes.Take(pBytes.Length / 2).ToArray());
				Assert.Contains("damaged", pMain.ReadConfigurationFile(strFile));
				// The static table is emptied so other tests don't see the entry that was read
				// back.
				Device.m_ObArrayPrefixSuffix[2].Clear();
			}
			File.Delete(strFile);
		}

		[Fact]
		public void ListingHasTheWritableSettingsAndTheCloningBarCodeDecodesToTheCommands()
		{
			using (frmApplicationWindow pMain = NewWindowWithDevice())
			{
				Setting(pMain, "232BAD").SetCurrentValue(pMain.m_pDevice, "6");
				StringCollection strarrSetting = new StringCollection(), strarrCurrent = new StringCollection(), strarrRange = new StringCollection();
				pMain.GetConfigurationListing(strarrSetting, strarrCurrent, strarrRange);
				Assert.Equal(new[] { "Setting", "Header commands", "232BAD Baud Rate" }, strarrSetting.Cast<string>().Take(3));
				// The first row is the column header, and the header commands row carries
				// "DEFALT;" as its value.
				Assert.Equal(new[] { "Value", "DEFALT;", "6" }, strarrCurrent.Cast<string>().Take(3));
				// A text setting reports its range as "S-" and its maximum length.
				Assert.Equal("S-20", strarrRange[strarrSetting.IndexOf("DEVNAM Device Name")]);
				// Read-only settings, commands and the enables left at their defaults are not listed.
				Assert.DoesNotContain(strarrSetting.Cast<string>(), s => s.StartsWith("SERNUM") || s.StartsWith("DEFALT") || s.StartsWith("PRE_EN"));

				string strText = pMain.GetCloningBarCodeText();
				// The bar code text is DEFALT followed by the listed settings, joined by ';' and
				// ended by '.'.
				Assert.StartsWith("DEFALT;232BAD6;232WRD2;", strText);
				Assert.EndsWith(";TERMID3.", strText);
				using (CloningBarCodeDlg pDlg = new CloningBarCodeDlg(strText))
				{
					pDlg.Show();
					ZXing.Result pResult = new ZXing.BarcodeReader().Decode(pDlg.m_bmImage);
					// Decoding the dialog's bitmap must give back exactly the text it was built
					// from.
					Assert.Equal(strText, pResult.Text);
				}
			}
		}

		[Fact]
		public void PrintPageLaysTheListingOutInsideTheMarginsOverSeveralPages()
		{
			StringCollection strarrSetting = new StringCollection(), strarrCurrent = new StringCollection(), strarrRange = new StringCollection();
			for (int i = 0; i < 120; i++)
			{
				strarrSetting.Add("SETTING" + i);
				// Row 50 has a 300-character value that cannot fit on one line, so it takes
				// several rows.
				strarrCurrent.Add(i == 50 ? new string('W', 300) : "1");
				strarrRange.Add("0-9");
			}
			CPrintOptions pPrint = new CPrintOptions(true);
			pPrint.SetConfText(strarrSetting, strarrCurrent, strarrRange, new Font(FontFamily.GenericMonospace, 10), Brushes.Black);
			// The margins run from (100, 100) to (750, 1000) on an 850 x 1100 page.
			Rectangle rcMargins = new Rectangle(100, 100, 650, 900);
			int nPages = 0, nInkBottom = 0;
			PrintPageEventArgs pArgs;
			// printConf_PrintPage is called once for each page and carries on from where the
			// previous call stopped. HasMorePages ends the loop, and the cap of ten pages stops a
			// loop that never ends.
			do
			{
				using (Bitmap pPage = new Bitmap(850, 1100, PixelFormat.Format32bppArgb))
				{
					using (Graphics pGraphics = Graphics.FromImage(pPage))
					{
						pGraphics.Clear(Color.White);
						pArgs = new PrintPageEventArgs(pGraphics, rcMargins, new Rectangle(0, 0, 850, 1100), new PageSettings());
						pPrint.printConf_PrintPage(pPrint, pArgs);
					}
					nPages++;
					BitmapData pData = pPage.LockBits(new Rectangle(0, 0, 850, 1100), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
					int[] pPixels = new int[850 * 1100];
					System.Runtime.InteropServices.Marshal.Copy(pData.Scan0, pPixels, 0, pPixels.Length);
					pPage.UnlockBits(pData);
					for (int p = 0; p < pPixels.Length; p++)
					{
						// In 32-bit ARGB the low byte is blue, so a value below 128 on the white
						// page marks dark ink.
						if ((pPixels[p] & 0xFF) < 128)
						{
							// Any ink outside the margins fails the test and names the pixel.
							Assert.True(rcMargins.Contains(p % 850, p / 850), "ink at " + (p % 850) + "," + (p / 850));
							nInkBottom = Math.Max(nInkBottom, p / 850);
						}
					}
				}
			} while (pArgs.HasMorePages && nPages < 10);
			// About 125 rows (the long value takes several) of about 15 pixels need more than one page.
			Assert.InRange(nPages, 2, 4);
			// The last page must report that no pages follow.
			Assert.False(pArgs.HasMorePages);
			// Ink below y = 900 shows a page was filled close to the bottom margin at 1000 before
			// breaking.
			Assert.True(nInkBottom > 900);
		}
	}
}
