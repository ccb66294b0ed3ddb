/*
 * Builds the main MDI window and checks its menus, toolbar buttons and status bar panels at fixed
 * indexes. It also shows the about dialog against an ini file in a temporary folder to check that
 * the text colour comes from the ini, with a fixed fallback colour when a component is not
 * numeric.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalriNia;

namespace ZalriNia.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void MainWindowHasTheLayoutTheChildrenLookUpByIndex()
		{
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			{
				Assert.True(pMain.IsMdiContainer);
				Menu.MenuItemCollection pMenus = pMain.Menu.MenuItems;
				Assert.Equal("&File", pMenus[0].Text);
				Assert.True(pMenus[1].MenuItems.Count >= 4);
				Assert.Equal("&View", pMenus[2].Text);
				Assert.True(pMenus[2].MenuItems.Count >= 10);
				Assert.Equal("&Window", pMenus[5].Text);
				Assert.Equal("&Help", pMenus[pMenus.Count - 1].Text);

				ToolBar pToolBar = null;
				StatusBar pStatusBar = null;
				foreach (Control pControl in pMain.Controls)
				{
					// Matching the exact type skips subclasses, and the null check fails the test
					// if a second toolbar or status bar is found.
					if (pControl.GetType() == typeof(ToolBar)) { Assert.Null(pToolBar); pToolBar = (ToolBar)pControl; }
					if (pControl.GetType() == typeof(StatusBar)) { Assert.Null(pStatusBar); pStatusBar = (StatusBar)pControl; }
				}
				Assert.Equal("Zoom In", pToolBar.Buttons[4].Text);
				Assert.Equal("Zoom Out", pToolBar.Buttons[5].Text);
				Assert.Equal(ToolBarButtonStyle.Separator, pToolBar.Buttons[6].Style);
				Assert.True(pStatusBar.Panels.Count >= 4);
			}
		}

		[Fact]
		public void AboutBoxReadsItsColourFromTheIniAndFallsBackOnText()
		{
			// A random temporary folder keeps the test's ini and image apart from the files next
			// to the assembly.
			string pStrDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(pStrDir);
			string pStrExeDir = Path.GetDirectoryName(typeof(AboutDlg).Assembly.Location);
			File.Copy(Path.Combine(pStrExeDir, "AboutDlg.png"), Path.Combine(pStrDir, "AboutDlg.png"));
			// The private folder field is set after construction but before Show, so the dialog
			// reads the ini and image from the temporary folder.
			FieldInfo pPath = typeof(AboutDlg).GetField("m_ApplicationPath", BindingFlags.NonPublic | BindingFlags.Instance);

			File.WriteAllText(Path.Combine(pStrDir, "ZalriNia.ini"),
				"[Settings]\r\nProductImage=AboutDlg.png\r\nTextColorR=200\r\nTextColorG=100\r\nTextColorB=50\r\n");
			using (AboutDlg pDlg = new AboutDlg(false))
			{
				pPath.SetValue(pDlg, pStrDir);
				Assert.Equal("50", pDlg.IniReadValue("Settings", "TextColorB"));
				// Showing the dialog is what reads the colour and image.
				pDlg.Show();
				Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), pDlg.ForeColor.ToArgb());
				Assert.NotNull(pDlg.BackgroundImage);
			}

			// A component of "red" cannot be read as a number, so the dialog falls back to its
			// fixed colour, which is checked below.
			File.WriteAllText(Path.Combine(pStrDir, "ZalriNia.ini"),
				"[Settings]\r\nProductImage=AboutDlg.png\r\nTextColorR=red\r\nTextColorG=100\r\nTextColorB=50\r\n");
			using (AboutDlg pDlg = new AboutDlg(false))
			{
				pPath.SetValue(pDlg, pStrDir);
				pDlg.Show();
				Assert.Equal(Color.FromArgb(10, 16, 106).ToArgb(), pDlg.ForeColor.ToArgb());
			}
		}
	}
}
