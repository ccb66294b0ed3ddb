/*
 * Tests the image child window. It checks the zoom steps on a small bitmap, and a capture that
 * opens its own window, asks before closing unsaved, and on close deletes its temporary file and
 * Window menu entry. Answer clicks the next message box from a timer, because Close blocks while
 * the box is shown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalriNia.Tests
{
	public class ImageWindowTests
	{
		[Fact]
		public void ZoomStepsDoubleAndHalveBetween25And800Percent()
		{
			using (ChildForm pChild = new ChildForm())
			{
				// At 100% the width is 8. Zooming in doubles it up to 64 (800%) and then stops;
				// zooming out halves it down to 2 (25%), where the height is 1.
				pChild.m_Img = new Bitmap(8, 4);
				foreach (int nWidth in new[] { 16, 32, 64, 64 })
				{
					pChild.UpdateZoomWindow(ChildForm.ZOOMTYPE.ZOOMIN);
					Assert.Equal(nWidth, pChild.m_nZoomWd);
				}
				Assert.Equal(800, pChild.m_zoomPer);
				Assert.Equal(new Size(64, 32), pChild.m_picDisplayImg.Size);
				foreach (int nWidth in new[] { 32, 16, 8, 4, 2, 2 })
				{
					pChild.UpdateZoomWindow(ChildForm.ZOOMTYPE.ZOOMOUT);
					Assert.Equal(nWidth, pChild.m_nZoomWd);
				}
				Assert.Equal(25, pChild.m_zoomPer);
				Assert.Equal(1, pChild.m_nZoomHt);
			}
		}

		/// <summary>Clicks the button of the message box that shows next.</summary>
		private static void Answer(string f_strButton)
		{
			// Polls every 200 ms until any open form has a button with that text, with "&"
			// mnemonic markers removed, then clicks it once and stops.
			Timer pTimer = new Timer { Interval = 200 };
			pTimer.Tick += delegate
			{
				foreach (Form pForm in Application.OpenForms.Cast<Form>().ToArray())
					foreach (Button pButton in pForm.Controls.OfType<Button>())
						if (pButton.Text.Replace("&", "") == f_strButton)
						{
							pTimer.Stop();
							pButton.PerformClick();
							return;
						}
			};
			pTimer.Start();
		}

		/// <summary>A capture with "Always Create New Image Window" on opens an image window; closing it unsaved asks first.</summary>
		[Fact]
		public void CapturedImageWindowAsksBeforeClosingUnsavedAndDeletesItsFile()
		{
			CApplicationSettings.WriteSetting(@"Preferences\Commport", "COM1");
			// With this preference set to 1, a capture opens a new image child window.
			CApplicationSettings.WriteSetting(@"Preferences\NewWindow", 1);
			string strKim = Path.GetTempFileName();
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			{
				pMain.Show();
				pMain.ShowImagingView();
				Assert.True(pMain.ConnectDevice());
				try
				{
					// The capture handler is private, so it is called through reflection with the
					// main window as sender.
					typeof(frmImagingView).GetMethod("btnCaptureImage_Click", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(pMain.m_frmImagingView, new object[] { pMain, EventArgs.Empty });
				}
				finally
				{
					// The preference and the device are reset in finally, so other tests see the
					// default single-window behavior.
					CApplicationSettings.WriteSetting(@"Preferences\NewWindow", 0);
					frmApplicationWindow.QueryDevice("DEFALT.");
					pMain.DisconnectDevice();
				}
				ChildForm pChild = pMain.MdiChildren.OfType<ChildForm>().Single();
				// The capture's temporary file name is kept before closing, to check its deletion
				// afterwards.
				string strTemp = frmImagingView.m_pStrFileName;
				Assert.Equal(new Size(640, 480), pChild.m_Img.Size);
				Assert.Single(pMain.m_mnuWindow.MenuItems.Cast<MenuItem>(), m => m.Text == pChild.Text);

				// Armed before Close, because Close shows the unsaved-image prompt modally; Cancel
				// keeps the window open.
				Answer("Cancel");
				pChild.Close();
				Assert.False(pChild.IsDisposed);

				pChild.SaveImageToDisk(strKim, 0);
				// The KIM file is a 12-byte header plus one byte per pixel.
				Assert.Equal(12 + 640 * 480, new FileInfo(strKim).Length);
				// Once saved, Close asks nothing and disposes the window.
				pChild.Close();
				Assert.True(pChild.IsDisposed);
				Assert.False(File.Exists(strTemp));
				Assert.DoesNotContain(pMain.m_mnuWindow.MenuItems.Cast<MenuItem>(), m => m.Text == pChild.Text);
			}
			File.Delete(strKim);
		}
	}
}
