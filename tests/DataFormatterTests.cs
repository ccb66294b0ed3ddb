/*
 * Drives the data formatter dialog as a user would. Wizards started by Add... are answered page by
 * page from a UI timer while the button's click blocks. The prefix/suffix and format ArrayLists
 * are handed to the formatter by ref, and the tests read them afterwards to check what the
 * wizards, Delete and Move Up/Down did. CheckData's trimming of typed data is tested on its own.
 * With a connected device, OK must store the tables and let the device accept their commands,
 * while Cancel leaves the tables as they were.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Xunit;

namespace ZalriNia.Tests
{
	public class DataFormatterTests
	{
		/// <summary>
		/// The formatter edits these lists in place, so the assertions read them directly instead
		/// of the dialog's list box.
		/// </summary>
		private ArrayList m_pPrefixSuffix = new ArrayList(), m_pFormat = new ArrayList(), m_pAuxPrefixSuffix = new ArrayList(), m_pAuxFormat = new ArrayList();
		private ArrayList m_pTermIDs = new ArrayList { "PC AT", "USB Keyboard" };

		private FormDataFormatter CreateFormatter()
		{
			StringCollection pSymbologies = new StringCollection();
			pSymbologies.AddRange(new[] { "All Symbologies", "Code 128" });
			FormDataFormatter pFormatter = new FormDataFormatter("\\[0x80]", ref m_pPrefixSuffix, ref m_pFormat, ref m_pAuxPrefixSuffix, ref m_pAuxFormat,
				pSymbologies, ref m_pTermIDs, "1", "1", "0", "0", "1", "HIDE_BUTTON", false, "Data Formatter");
			// Shown modeless because Find only returns visible controls, and controls stay
			// invisible until the form is shown.
			pFormatter.Show();
			return pFormatter;
		}

		/// <summary>
		/// Depth-first search that tests a control before its children and also descends into
		/// controls that don't match; a null text matches any text, and null is returned when
		/// nothing visible matches.
		/// </summary>
		private static T Find<T>(Control f_pParent, string f_strText) where T : Control
		{
			foreach (Control pControl in f_pParent.Controls)
			{
				if (pControl is T && (f_strText == null || pControl.Text == f_strText) && pControl.Visible)
					return (T)pControl;
				T pFound = Find<T>(pControl, f_strText);
				if (pFound != null)
					return pFound;
			}
			return null;
		}

		/// <summary>
		/// Clicks f_pButton; while the wizard's pages are up, each new page is answered by
		/// f_pOnPage and then its Next (Finish) is clicked, as a user would.
		/// </summary>
		private static void RunWizard(Button f_pButton, Action<Form> f_pOnPage)
		{
			// Records the pages already answered, so a page still visible on the next tick is not
			// answered or advanced twice.
			HashSet<Form> pDone = new HashSet<Form>();
			// A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
			// loop that PerformClick enters.
			Timer pTimer = new Timer { Interval = 50 };
			pTimer.Tick += (s, e) =>
			{
				// A snapshot of the open forms, so forms opening or closing while the handler runs
				// can't disturb the enumeration.
				foreach (Form pForm in new ArrayList(Application.OpenForms))
				{
					DataFormatterPropertySheet pPage = pForm as DataFormatterPropertySheet;
					if (pPage != null && pPage.Visible && pDone.Add(pPage))
					{
						f_pOnPage(pPage);
						// posted: the next page's modal loop must not run inside this Tick
						pPage.BeginInvoke(new MethodInvoker(pPage.m_BtnNext.PerformClick));
						// Only one page is handled per tick; the next page is found on a later
						// tick once it is shown.
						return;
					}
				}
			};
			pTimer.Start();
			// Blocks until the last wizard page closes, so the timer can be disposed right after.
			f_pButton.PerformClick();
			pTimer.Dispose();
		}

		[Fact]
		public void PrefixSuffixWizardAddsEntriesAndDeleteRemovesTheSelectedOne()
		{
			using (FormDataFormatter pFormatter = CreateFormatter())
			{
				RunWizard(Find<Button>(pFormatter, "Add..."), pPage =>
				{
					if (pPage is PreSufSelectDlg)
						Find<RadioButton>(pPage, "Suffix").Checked = true;
					if (pPage is PreSufSelectDataDlg)
						Find<TextBox>(pPage, null).Text = "\\[0x0D]";
				});
				// only the symbology without an entry is offered the second time
				RunWizard(Find<Button>(pFormatter, "Add..."), pPage =>
				{
					if (pPage is PreSufSelectDataDlg)
						Find<TextBox>(pPage, null).Text = "AB";
				});
				// The second run leaves the wizard's type choice at its default, which these
				// assertions show to be prefix.
				Assert.Equal(2, m_pPrefixSuffix.Count);
				PreSufEntry pSuffix = (PreSufEntry)m_pPrefixSuffix[0], pPrefix = (PreSufEntry)m_pPrefixSuffix[1];
				Assert.Equal(new object[] { "All Symbologies", false, "\\[0x0D]" }, new object[] { pSuffix.GetSymbology(), pSuffix.IsAPrefix(), pSuffix.GetData() });
				Assert.Equal(new object[] { "Code 128", true, "AB" }, new object[] { pPrefix.GetSymbology(), pPrefix.IsAPrefix(), pPrefix.GetData() });

				ListBox pList = Find<ListBox>(pFormatter, null);
				Assert.Equal(2, pList.Items.Count);
				pList.SelectedIndex = 0;
				Find<Button>(pFormatter, "Delete").PerformClick();
				// Deleting list index 0 removes the suffix entry from both the list box and the
				// shared ArrayList.
				Assert.Same(pPrefix, Assert.Single(m_pPrefixSuffix));
				Assert.Single(pList.Items);

				Find<Button>(pFormatter, "Cancel").PerformClick();
				Assert.Equal(DialogResult.Cancel, pFormatter.DialogResult);
			}
		}

		[Fact]
		public void DataFormatWizardAddsAFormatAndMoveUpAndDownChangeTheOrder()
		{
			FormatKeyEntry pFirst = new FormatKeyEntry();
			pFirst.SetData("E902", "", "");
			// An existing entry makes the added format the second one, so the order moves below
			// have something to swap with.
			m_pFormat.Add(pFirst);
			using (FormDataFormatter pFormatter = CreateFormatter())
			{
				// Find skips hidden controls, so the second tab must be selected for "Add..." to
				// find that tab's visible button rather than the prefix tab's.
				Find<TabControl>(pFormatter, null).SelectedIndex = 1;
				RunWizard(Find<Button>(pFormatter, "Add..."), pPage =>
				{
					if (pPage is TermIdSelectionDlg)
						((TermIdSelectionDlg)pPage).m_pStrTermID = "USB Keyboard";
					if (pPage is FormatSymbologySelectionDlg)
						((FormatSymbologySelectionDlg)pPage).m_pStrSymbology = "Code 128";
					if (pPage is CodeLengthSelectionDlg)
						((CodeLengthSelectionDlg)pPage).m_pStrCodeLength = "12";
					if (pPage is PrimAltSelectionDlg)
						Find<RadioButton>(pPage, "Alternate format 1").Checked = true;
					if (pPage is DataSelectionDlg)
						((DataSelectionDlg)pPage).m_pStrData = "F141";
				});
				Assert.Equal(2, m_pFormat.Count);
				FormatKeyEntry pAdded = (FormatKeyEntry)m_pFormat[1];
				string strPrimary = null;
				pAdded.GetPrimary(ref strPrimary);
				Assert.Equal(new[] { "USB Keyboard", "Code 128", "12", "1", "F141" },
					new[] { pAdded.GetTermID(), pAdded.GetSymbology(), pAdded.GetCodeLength(), strPrimary, pAdded.GetData() });

				ListBox pList = Find<ListBox>(pFormatter, null);
				pList.SelectedIndex = 1;
				// Move Up swaps the selected entry with the one above it in the ArrayList, and the
				// selection follows it to index 0.
				Find<Button>(pFormatter, "Move Up").PerformClick();
				Assert.Equal(new object[] { pAdded, pFirst }, m_pFormat.ToArray());
				Assert.Equal(0, pList.SelectedIndex);
				// A second Move Up at the top leaves the order unchanged.
				Find<Button>(pFormatter, "Move Up").PerformClick();
				Assert.Same(pAdded, m_pFormat[0]);
				Find<Button>(pFormatter, "Move Down").PerformClick();
				Assert.Equal(new object[] { pFirst, pAdded }, m_pFormat.ToArray());
				// Each list line is built from fixed-width columns: terminal ID, symbology,
				// length, format name and data.
				Assert.StartsWith("USB Keyboard  Code 128         12    Alternate 1  F141", (string)pList.Items[1]);
			}
		}

		[Fact]
		public void CheckDataRefusesNonDigitsInNumberBoxesAndCharactersPastTheLength()
		{
			using (DataFormatCmdDlg pDlg = new DataFormatCmdDlg())
			using (TextBox pBox = new TextBox())
			{
				string strData = "1a2b3";
				// With the digits flag and a length of 2, "1a2b3" loses its letters to become
				// "123" and is cut to "12"; false signals the change, and the box text is
				// rewritten to match.
				Assert.False(pDlg.CheckData(ref strData, 2, true, pBox));
				Assert.Equal("12", strData);
				Assert.Equal("12", pBox.Text);
				strData = "\\[0x0D]";
				// An escape such as "\[0x0D]" counts as one character, so it fits a length of 1.
				Assert.True(pDlg.CheckData(ref strData, 1, false, pBox));
				strData = "AB";
				// Plain text past the length is cut, so "AB" becomes "A".
				Assert.False(pDlg.CheckData(ref strData, 1, false, pBox));
				Assert.Equal("A", strData);
			}
		}

		[Fact]
		public void FormatterOkStoresTheTableWhoseCommandsTheDeviceTakesAndCancelLeavesIt()
		{
			// The port preference is written before the main window is created, so ConnectDevice
			// uses COM1.
			CApplicationSettings.WriteSetting(@"Preferences\Commport", "COM1");
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			{
				Assert.True(pMain.ConnectDevice());
				Device pDevice = pMain.m_pDevice;
				try
				{
					PreSufEntry pSuffix = new PreSufEntry(), pPrefix = new PreSufEntry();
					pSuffix.SetSymbology("All Symbologies");
					pSuffix.SetData("\\[0x0D]", "", "");
					pPrefix.SetSymbology("Code 128");
					pPrefix.SetIsAPrefix(true);
					// The prefix data is "A" followed by the device's code ID string.
					pPrefix.SetData("A" + pDevice.GetPrefixSuffixCodeIDString(), "", "");
					FormatKeyEntry pFormat = new FormatKeyEntry();
					pFormat.SetTermID("USB Keyboard");
					pFormat.SetSymbology("Code 128");
					pFormat.SetCodeLength("12");
					pFormat.SetPrimary("1");
					pFormat.SetData("F1 41", "", "");
					// The formatter starts from these static Device tables, so the entries must be
					// added before it opens.
					Device.m_ObArrayPrefixSuffix[0].AddRange(new[] { pSuffix, pPrefix });
					Device.m_ObArrayFormat[0].Add(pFormat);

					Assert.True(ShowFormatter(pMain, pFormatter => Find<CheckBox>(pFormatter, "Prefix On").Checked = false, "OK"));
					DeviceSetting pPrefixOn = (DeviceSetting)pDevice.m_ObArraySettings[pDevice.GetSettingsTableIndex("PRE_EN")];
					// Unchecking "Prefix On" and pressing OK stores 0 in the PRE_EN setting.
					Assert.Equal("0", pPrefixOn.GetCurrentValue(pDevice));
					string strCommands = pDevice.GetDataEditCommands(false);
					// The three default-reset commands come first, followed by one block command
					// per entry; the spaced data "F1 41" is sent as "F141".
					Assert.Equal("PREDFT;SUFDFT;DFMDFT;SUFBK2990D;PREBK26A4180;DFMBK311246A0012F141", strCommands);
					Assert.Equal(strCommands.Replace(";", "\x06;") + "\x06.", frmApplicationWindow.QueryDevice(strCommands + "."));
					// Querying the blocks with "?" returns the stored values, which shows the
					// device kept them.
					Assert.Equal("SUFBK2990D\x06;DFMBK311246A0012F141\x06.", frmApplicationWindow.QueryDevice("SUFBK2?;DFMBK3?."));

					// Delete All followed by Cancel makes ShowDataFormatter return false and
					// leaves both static entries in place.
					Assert.False(ShowFormatter(pMain, pFormatter => Find<Button>(pFormatter, "Delete All").PerformClick(), "Cancel"));
					Assert.Equal(2, Device.m_ObArrayPrefixSuffix[0].Count);
				}
				finally
				{
					// Clears the static tables and resets the device, so entries and stored blocks
					// do not leak into later tests.
					pDevice.DefaultDataEditCmds(true);
					frmApplicationWindow.QueryDevice("DEFALT.");
					pMain.DisconnectDevice();
				}
			}
		}

		private static bool ShowFormatter(frmApplicationWindow f_pMain, Action<Form> f_pAction, string f_strButton)
		{
			// Stops once the visible formatter is found, so the action and the button click happen
			// only once.
			Timer pTimer = new Timer { Interval = 50 };
			pTimer.Tick += (s, e) =>
			{
				foreach (Form pForm in Application.OpenForms)
				{
					if (pForm is FormDataFormatter && pForm.Visible)
					{
						pTimer.Stop();
						f_pAction(pForm);
						Find<Button>(pForm, f_strButton).PerformClick();
						return;
					}
				}
			};
			pTimer.Start();
			// ShowDataFormatter blocks while the dialog is modal and returns whether it closed
			// with OK.
			bool bOk = f_pMain.ShowDataFormatter();
			pTimer.Dispose();
			return bOk;
		}
	}
}
