/*
 * Drives the string set dialog against an ini file and checks what a save writes, what a reopen
 * loads, and how each set keeps its own edits when the selection changes.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalriNia;

namespace ZalriNia.Tests
{
	public class StringSetTests
	{
		/// <summary>
		/// The static flag on Module is set only while Show runs and is then reset to 0, so it
		/// picks the first selected set without affecting later dialogs.
		/// </summary>
		static StringSetModifier OpenDialog(string f_pStrIniFile, int f_nFirstSet)
		{
			StringSetModifier pDlg = new StringSetModifier();
			typeof(StringSetModifier).GetField("m_pStrIniFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pDlg, f_pStrIniFile);
			FieldInfo pFirstSet = typeof(StringSetModifier).Assembly.GetType("Module").GetField("StringCheckFlag");
			pFirstSet.SetValue(null, f_nFirstSet);
			pDlg.Show();
			pFirstSet.SetValue(null, 0);
			return pDlg;
		}

		[Fact]
		public void SaveThenLoadKeepsNamesFlagsAndStringsAndTheOtherSections()
		{
			string pStrIni = Path.GetTempFileName();
			File.WriteAllText(pStrIni, "[Settings]\r\nTextColorR=10\r\n[StringSet1]\r\nF2=kept\r\n[StringSet3]\r\nF6=old\r\n");
			// A value of 2 opens the third set, so F6 shows "old" from the StringSet3 section.
			StringSetModifier pDlg = OpenDialog(pStrIni, 2);
			Assert.Equal("old", pDlg.Controls["m_txtF6"].Text);
			pDlg.Controls["m_txtF2"].Text = "hello world";
			pDlg.Controls["m_txtF5"].Text = "five";
			pDlg.Controls["m_txtF6"].Text = "";
			pDlg.Controls["m_cmbStrSet"].Text = "Gate A";
			((CheckBox)pDlg.Controls["m_chkComments"]).Checked = true;
			((Button)pDlg.Controls["m_btnSave"]).PerformClick();
			// Saving disposes the dialog, but its Strings table can still be read.
			Assert.True(pDlg.IsDisposed);
			// The row is the set index and the column is the field number minus two: F5 in set 2
			// is (2, 3), and F2 in StringSet1 is (0, 0).
			Assert.Equal("five", pDlg.Strings.GetValue(2, 3));
			Assert.Equal("kept", pDlg.Strings.GetValue(0, 0));

			pDlg = OpenDialog(pStrIni, 2);
			Assert.Equal("Gate A", pDlg.Controls["m_cmbStrSet"].Text);
			Assert.True(((CheckBox)pDlg.Controls["m_chkComments"]).Checked);
			Assert.Equal("hello world", pDlg.Controls["m_txtF2"].Text);
			Assert.Equal("five", pDlg.Controls["m_txtF5"].Text);
			// A field cleared before the save reloads empty instead of keeping "old".
			Assert.Equal("", pDlg.Controls["m_txtF6"].Text);
			Assert.Equal("String Set 1", ((ComboBox)pDlg.Controls["m_cmbStrSet"]).Items[0]);
			pDlg.Dispose();
			// The save keeps the Settings section first and leaves its key unchanged.
			Assert.Equal(new string[] { "[Settings]", "TextColorR=10", "[StringSet1]" }, File.ReadAllLines(pStrIni).Take(3));
			File.Delete(pStrIni);
		}

		[Fact]
		public void SwitchingTheSetKeepsEachSetsEditsInItsOwnRow()
		{
			// The file is not created here, so the final check shows that closing without a save
			// writes nothing.
			string pStrIni = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			StringSetModifier pDlg = OpenDialog(pStrIni, 0);
			ComboBox pCmbSet = (ComboBox)pDlg.Controls["m_cmbStrSet"];
			pDlg.Controls["m_txtF2"].Text = "first";
			// Changing the selection stores the text in the current set's row and loads the new
			// set's row.
			pCmbSet.SelectedIndex = 1;
			Assert.Equal("", pDlg.Controls["m_txtF2"].Text);
			pDlg.Controls["m_txtF2"].Text = "second";
			pCmbSet.SelectedIndex = 0;
			Assert.Equal("first", pDlg.Controls["m_txtF2"].Text);
			pCmbSet.SelectedIndex = 1;
			Assert.Equal("second", pDlg.Controls["m_txtF2"].Text);
			pDlg.Dispose();
			Assert.False(File.Exists(pStrIni));
		}
	}
}
