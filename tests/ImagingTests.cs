/*
 * Tests image processing and the imaging view. Known 3×3 gray images are run through each filter
 * of ApplyImageSettings. A bitmap is saved to and reopened from the KIM format. A capture through
 * the device layer drives the size, compression and ratio labels. Settings are written to and read
 * back from an INI file, and the crop lines are dragged. Private view fields and methods are
 * reached by reflection through Field and Call. Tests that change the view call
 * btnRestoreDefault_Click before and after, so leftover settings don't carry across tests.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace ZalriNia.Tests
{
	public class ImagingTests
	{
		private static Bitmap GrayImage(int w, int h, params byte[] f_pPixels)
		{
			// 8-bit indexed with a palette where entry i is gray level i, so each pixel's index
			// equals its gray value.
			Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format8bppIndexed);
			ColorPalette palette = bitmap.Palette;
			for (int i = 0; i < 256; i++)
				palette.Entries[i] = Color.FromArgb(i, i, i);
			bitmap.Palette = palette;
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			for (int y = 0; y < h; y++)
				Marshal.Copy(f_pPixels, y * w, data.Scan0 + y * data.Stride, w);
			bitmap.UnlockBits(data);
			return bitmap;
		}

		private static byte[] Pixels(Bitmap f_pBitmap)
		{
			Assert.Equal(PixelFormat.Format8bppIndexed, f_pBitmap.PixelFormat);
			byte[] p = new byte[f_pBitmap.Width * f_pBitmap.Height];
			for (int y = 0; y < f_pBitmap.Height; y++)
				for (int x = 0; x < f_pBitmap.Width; x++)
					p[y * f_pBitmap.Width + x] = f_pBitmap.GetPixel(x, y).R;
			return p;
		}

		private static object Field(object f_pObject, string f_strName, object f_pValue = null)
		{
			FieldInfo field = f_pObject.GetType().GetField(f_strName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			// A null value means read only, so Field can't set a field to null; it returns the
			// value after any write.
			if (f_pValue != null)
				field.SetValue(f_pObject, f_pValue);
			return field.GetValue(f_pObject);
		}

		private static object Call(object f_pObject, string f_strName, params object[] f_pArgs)
		{
			// Only non-public instance methods are found, and the argument types must match the
			// method's parameters.
			return f_pObject.GetType().GetMethod(f_strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f_pObject, f_pArgs);
		}

		[Fact]
		public void EachFilterOfApplyImageSettingsChangesAKnownImage()
		{
			CImageProcessing pProcessing = new CImageProcessing();
			Bitmap pImage = GrayImage(3, 3, 50, 100, 50, 100, 150, 100, 50, 100, 64);
			CImageProcessing.ImageSettingAttribute attributes = new CImageProcessing.ImageSettingAttribute();
			// Default attributes turn on no filter, so the pixels come back unchanged.
			Assert.Equal(Pixels(pImage), Pixels(pProcessing.ApplyImageSettings(pImage, attributes)));

			attributes.bHistogram = attributes.bHistogramStretch = true;
			// The stretch maps 50 to 0 and 150 to 255 and truncates: 100 gives 127 (127.5), and 64
			// gives 14/100*255 = 35.7, so 35.
			Assert.Equal(new byte[] { 0, 127, 0, 127, 255, 127, 0, 127, 35 }, Pixels(pProcessing.ApplyImageSettings(pImage, attributes)));
			attributes.bHistogram = attributes.bHistogramStretch = false;

			// 100 percent gamma takes the square root: 64 -> 128
			attributes.bGammaCorrection = true;
			attributes.dGamma = 100;
			Assert.Equal(128, Pixels(pProcessing.ApplyImageSettings(pImage, attributes))[8]);
			attributes.bGammaCorrection = false;

			// a full document filter leaves black and white, split at the mean (84.9)
			attributes.bDocumentFilter = true;
			attributes.nUltraText = 100;
			Assert.Equal(new byte[] { 0, 255, 0, 255, 255, 255, 0, 255, 0 }, Pixels(pProcessing.ApplyImageSettings(pImage, attributes)));
			attributes.bDocumentFilter = false;

			// only the centre has four neighbours: 150 + 0.5 * (600 - 400) = 250
			attributes.bEdgeSharpen = true;
			attributes.nEdgeSharpen = 50;
			Assert.Equal(new byte[] { 50, 100, 50, 100, 250, 100, 50, 100, 64 }, Pixels(pProcessing.ApplyImageSettings(pImage, attributes)));
			attributes.bEdgeSharpen = false;

			attributes.bFlipImage = true;
			// The whole pixel order is reversed, which is a 180-degree turn; a flip along one axis
			// alone would not give this result.
			Assert.Equal(new byte[] { 64, 100, 50, 100, 150, 100, 50, 100, 50 }, Pixels(pProcessing.ApplyImageSettings(pImage, attributes)));
		}

		[Fact]
		public void KimImageSavedFromABitmapOpensWithItsPixels()
		{
			string strBitmap = Path.GetTempFileName(), strKim = Path.GetTempFileName();
			try
			{
				GrayImage(2, 2, 10, 20, 30, 40).Save(strBitmap, System.Drawing.Imaging.ImageFormat.Bmp);
				CImageProcessing pProcessing = new CImageProcessing();
				// OpenImage returns a status code that tells which kind of file was opened.
				Assert.Equal((short)CImageProcessing.FileOpenStatus.IMAGE_8BIT_BMP_OPEN, pProcessing.OpenImage(strBitmap, 0));
				Assert.True(pProcessing.SaveToKimImage(strBitmap, strKim));
				// The KIM layout is "KIM1", then width and height as 32-bit little-endian numbers,
				// then one byte per pixel, row by row.
				Assert.Equal(new byte[] { (byte)'K', (byte)'I', (byte)'M', (byte)'1', 2, 0, 0, 0, 2, 0, 0, 0, 10, 20, 30, 40 }, File.ReadAllBytes(strKim));

				Assert.Equal((short)CImageProcessing.FileOpenStatus.IMAGE_OPEN_KIM, pProcessing.OpenImage(strKim, 0));
				// Opening a KIM file writes a bitmap to m_pStrKimBitmapFile, which the test
				// deletes afterwards.
				using (Bitmap pOpened = new Bitmap(pProcessing.m_pStrKimBitmapFile))
					Assert.Equal(new byte[] { 10, 20, 30, 40 }, Pixels(pOpened));
				File.Delete(pProcessing.m_pStrKimBitmapFile);
				File.WriteAllText(strKim, "KIM1 but no image");
				// A KIM header without image data fails to open.
				Assert.Equal((short)CImageProcessing.FileOpenStatus.IMAGE_OPEN_FAIL, pProcessing.OpenImage(strKim, 0));
			}
			finally
			{
				File.Delete(strBitmap);
				File.Delete(strKim);
			}
		}

		/// <summary>Captures through the device layer, then reads the size labels for the crop and the JPEG quality.</summary>
		[Fact]
		public void CaptureShowsTheDeviceImageAndCompressSizeFollowsCropAndQuality()
		{
			CApplicationSettings.WriteSetting(@"Preferences\Commport", "COM1");
			using (frmApplicationWindow pMain = new frmApplicationWindow())
			using (frmImagingView pView = new frmImagingView())
			{
				// Restored first, so settings left by another test don't change the sizes below.
				pView.btnRestoreDefault_Click();
				Assert.True(pMain.ConnectDevice());
				try
				{
					Call(pView, "btnCaptureImage_Click", pView, EventArgs.Empty);
				}
				finally
				{
					frmApplicationWindow.QueryDevice("DEFALT.");
					pMain.DisconnectDevice();
				}
				Image pImage = ((PictureBox)Field(pView, "m_pPicImageView")).Image;
				Assert.Equal(new Size(640, 480), pImage.Size);
				Assert.Equal(PixelFormat.Format8bppIndexed, pImage.PixelFormat);
				Label pUncompressed = (Label)Field(pView, "m_pLblUncompressed"), pCompressed = (Label)Field(pView, "m_pLblCompressed");
				// 640 × 480 at one byte per pixel is 307200 bytes.
				Assert.Equal("Uncompressed: 307200 bytes", pUncompressed.Text);

				// Right 319 and bottom 239 with origin (0,0) give a 320 × 240 crop, 76800 bytes;
				// the labels are read only after the quality change below.
				Field(pView, "m_nRightLineX", 319);
				Field(pView, "m_nBottomLineY", 239);
				((TrackBar)Field(pView, "m_pTbrImgQuality")).Value = 90;
				Assert.Equal("Uncompressed: 76800 bytes", pUncompressed.Text);
				Assert.Equal("(0,0),(319,239)", ((Label)Field(pView, "m_pLblCropRectDisplay")).Text);
				// The second word of the compressed label is the byte count.
				long nHigh = long.Parse(pCompressed.Text.Split(' ')[1]);
				((TrackBar)Field(pView, "m_pTbrImgQuality")).Value = 20;
				long nLow = long.Parse(pCompressed.Text.Split(' ')[1]);
				Assert.True(nLow < nHigh);
				// The ratio is the uncompressed crop size divided by the compressed size, with one
				// decimal.
				Assert.Equal("Ratio: " + (76800.0 / nLow).ToString("0.0") + " : 1", ((Label)Field(pView, "m_pLblRatio")).Text);
				pView.btnRestoreDefault_Click();
			}
		}

		[Fact]
		public void SettingsWrittenToAnIniFileReadBack()
		{
			string strIni = Path.GetTempFileName();
			using (frmImagingView pView = new frmImagingView())
			{
				pView.btnRestoreDefault_Click();
				((TrackBar)Field(pView, "m_pTbrGamma")).Value = 8;
				((TrackBar)Field(pView, "m_pTbrImgQuality")).Value = 35;
				((CheckBox)Field(pView, "m_pChkEdgeSharp")).Checked = true;
				((RadioButton)Field(pView, "m_pOptBlackWhite")).Checked = true;
				Field(pView, "m_nRightLineX", 300);
				// A capture profile value is written too, to check that the profile array is
				// saved.
				pView.m_ArrCaptureProfile[2].nExposure = 156;
				Call(pView, "WriteSettingsFile", strIni);

				// Resetting before the read proves the values come from the file and not from the
				// view's state; the gamma default is 0.
				pView.btnRestoreDefault_Click();
				Assert.Equal(0, ((TrackBar)Field(pView, "m_pTbrGamma")).Value);
				Call(pView, "ReadSettingsFile", strIni);
				Assert.Equal(8, ((TrackBar)Field(pView, "m_pTbrGamma")).Value);
				// Reading the file also refreshes the gamma label, which shows "20%" for a value
				// of 8.
				Assert.Equal("20%", ((Label)Field(pView, "m_pLblGammPer")).Text);
				Assert.Equal(35, ((TrackBar)Field(pView, "m_pTbrImgQuality")).Value);
				Assert.True(((CheckBox)Field(pView, "m_pChkEdgeSharp")).Checked);
				Assert.True(((RadioButton)Field(pView, "m_pOptBlackWhite")).Checked);
				Assert.Equal(300, Field(pView, "m_nRightLineX"));
				Assert.Equal(156, pView.m_ArrCaptureProfile[2].nExposure);
				pView.btnRestoreDefault_Click();
			}
			File.Delete(strIni);
		}

		[Fact]
		public void CropLinesKeepTheirOrderAndStayInTheImage()
		{
			using (frmImagingView pView = new frmImagingView())
			{
				// The moving-line enum is a non-public nested type, so its values are parsed
				// through reflection.
				Type tLine = typeof(frmImagingView).GetNestedType("MovingLine", BindingFlags.NonPublic);
				// Each drag sets both line positions and the selected line, then calls
				// MoveSelectedLines with the pointer position.
				Action<string, int, int, int, int> drag = (line, x, y, left, right) =>
				{
					Field(pView, "m_nLeftLineX", left);
					Field(pView, "m_nRightLineX", right);
					Field(pView, "m_MovingLine", Enum.Parse(tLine, line));
					Call(pView, "MoveSelectedLines", x, y);
				};
				// the left line dragged past the right one stops one pixel short of it
				drag("LeftLine", 350, 10, 100, 300);
				Assert.Equal(299, Field(pView, "m_nLeftLineX"));
				drag("RightLine", 640, 10, 100, 300);
				// The right line may reach 640, the image width.
				Assert.Equal(640, Field(pView, "m_nRightLineX"));
				drag("LeftLine", -5, 10, 100, 300);
				// A drag past the left edge is clamped to 1.
				Assert.Equal(1, Field(pView, "m_nLeftLineX"));
				// both lines collapsed on the left edge: the drag moves the right line
				drag("LeftLine", 200, 10, 2, 2);
				Assert.Equal(2, Field(pView, "m_nLeftLineX"));
				Assert.Equal(200, Field(pView, "m_nRightLineX"));
				// the top line dragged below the bottom one stops one pixel above it
				Field(pView, "m_nBottomLineY", 200);
				Field(pView, "m_canMove2", Enum.Parse(tLine, "None"));
				drag("TopLine", 10, 250, 1, 640);
				Assert.Equal(199, Field(pView, "m_nTopLineY"));
				// Restores defaults so the changed crop lines don't reach other tests.
				pView.btnRestoreDefault_Click();
			}
		}
	}
}
