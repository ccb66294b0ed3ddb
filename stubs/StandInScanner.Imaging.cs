// Stand-in for the scanner's imager (part of the stand-in scanner, not rebuilt): it takes an
// 8-bit grayscale picture of a fixed scene (a label with bars on a page) on a sensor of
// ImageWidth x ImageHeight pixels ([Scanner] in StandInScanner.ini, 640x480 by default).
// Brightness follows the image settings it holds as commands (IMGEXP exposure, IMGGAN gain,
// IMGLED illumination); a capture returns the requested window, subsampled, as grayscale or black
// and white, and when asked to process it applies the transfer settings before sending:
// IMGHST histogram stretch, IMGGAM gamma (percent), IMGDOC document filter (percent), IMGEDG edge
// sharpen (percent), IMGFLP flip by 180 degrees, then JPEG compression at IMGJPQ quality.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal unsafe partial class StandInScanner
{
	/// <summary>The last image taken, one byte per pixel, rows top to bottom.</summary>
	public byte[] m_pImage;
	public int m_nImageWidth, m_nImageHeight;
	private int m_nCaptures;

	public int SensorWidth { get { int n; return int.TryParse(this["ImageWidth"], out n) ? n : 640; } }
	public int SensorHeight { get { int n; return int.TryParse(this["ImageHeight"], out n) ? n : 480; } }

	private int ImageSetting(string f_strName)
	{
		Setting setting = m_Settings.Find(s => s.Name == f_strName);
		int value;
		return setting != null && int.TryParse(setting.Value, out value) ? value : 0;
	}

	/// <summary>
	/// Takes an image of the window (f_nLeft, f_nTop)-(f_nRight, f_nBottom), sensor pixels,
	/// inclusive, every f_nSubsample-th pixel; f_nDepth 1 makes it black and white. False when not
	/// connected or the window lies outside the sensor.
	/// </summary>
	public bool CaptureImage(int f_nLeft, int f_nTop, int f_nRight, int f_nBottom, int f_nDepth, int f_nSubsample, bool f_bProcess)
	{
		f_nLeft = Math.Max(f_nLeft, 0);
		f_nTop = Math.Max(f_nTop, 0);
		f_nRight = Math.Min(f_nRight, SensorWidth - 1);
		f_nBottom = Math.Min(f_nBottom, SensorHeight - 1);
		f_nSubsample = Math.Max(f_nSubsample, 1);
		if (!IsConnected || f_nRight < f_nLeft || f_nBottom < f_nTop)
			return false;
		int w = (f_nRight - f_nLeft) / f_nSubsample + 1, h = (f_nBottom - f_nTop) / f_nSubsample + 1;
		// the sensor saturates: 400 units (about 50 msecs) at gain 0 gives the scene's own levels
		double dLight = (1 - Math.Exp(-ImageSetting("IMGEXP") / 400.0 * (1 + 0.5 * ImageSetting("IMGGAN")))) / (1 - Math.Exp(-1));
		double dLeds = ImageSetting("IMGLED") != 0 ? 40 : 0;
		Random noise = new Random(++m_nCaptures);
		int nDrift = m_nCaptures % 24 - 12;
		byte[] image = new byte[w * h];
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++)
			{
				double r = Reflectance(f_nLeft + x * f_nSubsample - nDrift, f_nTop + y * f_nSubsample);
				int v = (int)(r * (255 * dLight + dLeds)) + noise.Next(-3, 4);
				if (f_nDepth == 1)
					v = v >= 128 ? 255 : 0;
				image[y * w + x] = (byte)Math.Max(0, Math.Min(255, v));
			}
		if (f_bProcess)
			image = Process(image, w, h);
		m_pImage = image;
		m_nImageWidth = w;
		m_nImageHeight = h;
		return true;
	}

	/// <summary>The scene, 0 (black) to 1 (white): a page darker towards its edges, a white label with bars.</summary>
	private double Reflectance(int x, int y)
	{
		double dx = (x - SensorWidth / 2.0) / SensorWidth, dy = (y - SensorHeight / 2.0) / SensorHeight;
		int lx = x - SensorWidth / 4, ly = y - SensorHeight * 3 / 10;
		if (lx < 0 || ly < 0 || lx >= SensorWidth / 2 || ly >= SensorHeight * 2 / 5)
			return 0.7 - 0.8 * (dx * dx + dy * dy);
		bool bBars = lx >= 24 && lx < SensorWidth / 2 - 24 && ly >= 24 && ly < SensorHeight / 4;
		return bBars && ((lx / 4) * 7 % 5 < 2) ? 0.08 : 0.92;
	}

	private byte[] Process(byte[] f_pImage, int w, int h)
	{
		byte[] p = (byte[])f_pImage.Clone();
		if (ImageSetting("IMGHST") != 0)
		{
			int min = 255, max = 0;
			foreach (byte b in p) { min = Math.Min(min, b); max = Math.Max(max, b); }
			for (int i = 0; max > min && i < p.Length; i++)
				p[i] = (byte)((p[i] - min) * 255 / (max - min));
		}
		double gamma = 1 / (1 + ImageSetting("IMGGAM") / 100.0), doc = ImageSetting("IMGDOC") / 100.0, edge = ImageSetting("IMGEDG") / 100.0;
		bool bFlip = ImageSetting("IMGFLP") != 0;
		double mean = 0;
		foreach (byte b in p) mean += b;
		mean /= p.Length;
		byte[] q = new byte[p.Length];
		for (int i = 0; i < p.Length; i++)
		{
			double v = 255 * Math.Pow(p[i] / 255.0, gamma);
			v += doc * ((v >= mean ? 255 : 0) - v);
			q[i] = (byte)Math.Max(0, Math.Min(255, Math.Round(v)));
		}
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++)
			{
				int i = y * w + x, v = q[i];
				if (x > 0 && y > 0 && x < w - 1 && y < h - 1)
					v += (int)Math.Round(edge * (4 * q[i] - q[i - 1] - q[i + 1] - q[i - w] - q[i + w]));
				p[bFlip ? p.Length - 1 - i : i] = (byte)Math.Max(0, Math.Min(255, v));
			}
		return SendAsJpeg(p, w, h, Math.Max(1, ImageSetting("IMGJPQ")));
	}

	/// <summary>What arrives after the image went through JPEG compression at f_nQuality.</summary>
	private static byte[] SendAsJpeg(byte[] f_pImage, int w, int h, int f_nQuality)
	{
		using (Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb))
		using (MemoryStream stream = new MemoryStream())
		{
			CopyPixels(bitmap, f_pImage, true);
			EncoderParameters parameters = new EncoderParameters(1);
			parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)f_nQuality);
			bitmap.Save(stream, Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
			stream.Position = 0;
			using (Bitmap received = new Bitmap(stream))
			using (Bitmap copy = received.Clone(new Rectangle(0, 0, w, h), PixelFormat.Format24bppRgb))
			{
				byte[] image = new byte[w * h];
				CopyPixels(copy, image, false);
				return image;
			}
		}
	}

	/// <summary>Copies gray levels into (f_bToBitmap) or out of the red channel of a 24-bit bitmap.</summary>
	private static void CopyPixels(Bitmap f_pBitmap, byte[] f_pImage, bool f_bToBitmap)
	{
		int w = f_pBitmap.Width, h = f_pBitmap.Height;
		BitmapData data = f_pBitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
		for (int y = 0; y < h; y++)
		{
			byte* row = (byte*)data.Scan0 + y * data.Stride;
			for (int x = 0; x < w; x++)
				if (f_bToBitmap)
					row[3 * x] = row[3 * x + 1] = row[3 * x + 2] = f_pImage[y * w + x];
				else
					f_pImage[y * w + x] = row[3 * x + 2];
		}
		f_pBitmap.UnlockBits(data);
	}
}
