// Stand-in for the DIB/KIM image library (outside code) behind Module's File*, Dib*, DibDoc* and
// SaveDibImage functions, and for the device layer's image functions (capture, image size, the
// device session that extracts the image, reading its bytes), which pass on to the stand-in
// scanner (StandInScanner.Imaging.cs). The native objects are handles into a managed table: a
// CFile names a file, a CDib and a CDibDoc hold an 8-bit grayscale image. KIM, the device's image
// format, is plain here: the four bytes "KIM1", width and height as little-endian 32-bit integers,
// then one byte per pixel, rows top to bottom.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

partial class Module
{
	private class DibImage
	{
		public int m_nWidth, m_nHeight;
		public byte[] m_pBits = new byte[0];
	}

	/// <summary>Handle -> file name (CFile) or DibImage (CDib, CDibDoc).</summary>
	private static readonly Dictionary<IntPtr, object> s_DibObjects = new Dictionary<IntPtr, object>();
	private static readonly byte[] s_KimSignature = Encoding.ASCII.GetBytes("KIM1");

	public unsafe static CFile* FileConstruct(
		CFile* pThis,
		sbyte* szFileName,
		uint nOpenFlags)
	{
		lock (s_DibObjects)
			s_DibObjects[(IntPtr)pThis] = new string(szFileName);
		return pThis;
	}

	/// <summary>An empty DIB; DibCopyBits gives it its pixels.</summary>
	public unsafe static CDib* DibConstruct(
		CDib* pThis)
	{
		lock (s_DibObjects)
			s_DibObjects[(IntPtr)pThis] = new DibImage();
		return pThis;
	}

	/// <summary>A DIB read from a KIM file or any picture file (turned to gray); null when it cannot be read.</summary>
	public unsafe static CDib* DibConstruct(
		CDib* pThis,
		CFile* param0)
	{
		object file;
		lock (s_DibObjects)
			s_DibObjects.TryGetValue((IntPtr)param0, out file);
		DibImage image = file is string ? ReadDibFile((string)file) : null;
		if (image == null)
			return null;
		lock (s_DibObjects)
			s_DibObjects[(IntPtr)pThis] = image;
		return pThis;
	}

	/// <summary>Copies size.cx x size.cy pixels to (nDestX, nDestY), growing the DIB to hold them; returns the bytes copied.</summary>
	public unsafe static int DibCopyBits(
		CDib* pThis,
		byte* pBits,
		CSize size,
		int nDestX,
		int nDestY)
	{
		DibImage image = GetDibImage(pThis);
		if (image == null || pBits == null)
			return 0;
		int w = Math.Max(image.m_nWidth, nDestX + size.cx), h = Math.Max(image.m_nHeight, nDestY + size.cy);
		byte[] bits = new byte[w * h];
		for (int y = 0; y < image.m_nHeight; y++)
			Array.Copy(image.m_pBits, y * image.m_nWidth, bits, y * w, image.m_nWidth);
		for (int y = 0; y < size.cy; y++)
			for (int x = 0; x < size.cx; x++)
				bits[(nDestY + y) * w + nDestX + x] = pBits[y * size.cx + x];
		image.m_nWidth = w;
		image.m_nHeight = h;
		image.m_pBits = bits;
		return size.cx * size.cy;
	}

	/// <summary>A document holding a copy of the DIB's image.</summary>
	public unsafe static CDibDoc* DibDocConstruct(
		CDibDoc* pThis,
		CDib* param0)
	{
		DibImage image = GetDibImage(param0);
		if (image == null)
			return null;
		lock (s_DibObjects)
			s_DibObjects[(IntPtr)pThis] = new DibImage { m_nWidth = image.m_nWidth, m_nHeight = image.m_nHeight, m_pBits = (byte[])image.m_pBits.Clone() };
		return pThis;
	}

	/// <summary>
	/// Writes the document's image as KIM (nFormat 0), JPEG (6) or an 8-bit BMP (8); 1 when written,
	/// 0 for another format, an empty document or a file that cannot be written.
	/// </summary>
	public unsafe static int SaveDibImage(CDibDoc* pThis, sbyte* lpszPathName, int nFormat)
	{
		DibImage image = GetDibImage(pThis);
		if (image == null || image.m_pBits.Length == 0 || lpszPathName == null || (nFormat != 0 && nFormat != 6 && nFormat != 8))
			return 0;
		string strFile = new string(lpszPathName);
		try
		{
			if (nFormat == 0)
			{
				using (BinaryWriter writer = new BinaryWriter(File.Create(strFile)))
				{
					writer.Write(s_KimSignature);
					writer.Write(image.m_nWidth);
					writer.Write(image.m_nHeight);
					writer.Write(image.m_pBits);
				}
				return 1;
			}
			using (Bitmap bitmap = new Bitmap(image.m_nWidth, image.m_nHeight, PixelFormat.Format8bppIndexed))
			{
				ColorPalette palette = bitmap.Palette;
				for (int i = 0; i < 256; i++)
					palette.Entries[i] = Color.FromArgb(i, i, i);
				bitmap.Palette = palette;
				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, image.m_nWidth, image.m_nHeight), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
				for (int y = 0; y < image.m_nHeight; y++)
					System.Runtime.InteropServices.Marshal.Copy(image.m_pBits, y * image.m_nWidth, data.Scan0 + y * data.Stride, image.m_nWidth);
				bitmap.UnlockBits(data);
				bitmap.Save(strFile, nFormat == 6 ? ImageFormat.Jpeg : ImageFormat.Bmp);
			}
			return 1;
		}
		catch (Exception)
		{
			return 0;
		}
	}

	private unsafe static DibImage GetDibImage(void* f_pHandle)
	{
		object image;
		lock (s_DibObjects)
			s_DibObjects.TryGetValue((IntPtr)f_pHandle, out image);
		return image as DibImage;
	}

	private static DibImage ReadDibFile(string f_strFile)
	{
		try
		{
			byte[] content = File.ReadAllBytes(f_strFile);
			if (content.Length >= 12 && Encoding.ASCII.GetString(content, 0, 4) == "KIM1")
			{
				int w = BitConverter.ToInt32(content, 4), h = BitConverter.ToInt32(content, 8);
				if (w <= 0 || h <= 0 || (long)w * h != content.Length - 12)
					return null;
				DibImage kim = new DibImage { m_nWidth = w, m_nHeight = h, m_pBits = new byte[w * h] };
				Array.Copy(content, 12, kim.m_pBits, 0, w * h);
				return kim;
			}
			using (Bitmap bitmap = new Bitmap(new MemoryStream(content)))
			{
				DibImage image = new DibImage { m_nWidth = bitmap.Width, m_nHeight = bitmap.Height, m_pBits = new byte[bitmap.Width * bitmap.Height] };
				for (int y = 0; y < bitmap.Height; y++)
					for (int x = 0; x < bitmap.Width; x++)
					{
						Color c = bitmap.GetPixel(x, y);
						image.m_pBits[y * bitmap.Width + x] = (byte)((c.R * 299 + c.G * 587 + c.B * 114) / 1000);
					}
				return image;
			}
		}
		catch (Exception)
		{
			return null;
		}
	}

	// The device layer's image functions, passed on to the stand-in scanner.

	/// <summary>
	/// Takes an image: p0..p3 the window (left, top, right, bottom; sensor pixels, inclusive),
	/// p4 the depth (8 grayscale, 1 black and white), p5 the subsampling, p6 whether the device
	/// processes it with its transfer settings. 1 when an image was taken.
	/// </summary>
	public unsafe static int DeviceHandlerCaptureImage(
		CDeviceHandler* pThis,
		int p0,
		int p1,
		int p2,
		int p3,
		int p4,
		int p5,
		bool p6)
	{
		return StandInScanner.Instance.CaptureImage(p0, p1, p2, p3, p4, p5, p6) ? 1 : 0;
	}

	/// <summary>Width and height of the image last taken; 0 when there is none.</summary>
	public unsafe static int DeviceHandlerGetImageSize(
		CDeviceHandler* pThis,
		int* p0,
		int* p1)
	{
		StandInScanner scanner = StandInScanner.Instance;
		*p0 = scanner.m_pImage != null ? scanner.m_nImageWidth : 0;
		*p1 = scanner.m_pImage != null ? scanner.m_nImageHeight : 0;
		return scanner.m_pImage != null ? 1 : 0;
	}

	public unsafe static int DeviceSessionOpen(
		CDeviceSession* pThis)
	{
		return StandInScanner.Instance.IsConnected ? 1 : 0;
	}

	/// <summary>True when the image data received is an image of nWidth x nHeight pixels of nDepth bits.</summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool DeviceSessionExtractImage(
		CDeviceSession* pThis,
		bool bTryOldExtraction,
		int nWidth,
		int nHeight,
		int nDepth)
	{
		StandInScanner scanner = StandInScanner.Instance;
		return scanner.m_pImage != null && nDepth == 8 && scanner.m_nImageWidth == nWidth && scanner.m_nImageHeight == nHeight;
	}

	/// <summary>Copies p1 bytes of the image data, from offset p0, into p2; returns the bytes copied.</summary>
	public unsafe static int DeviceHandlerReadDataBlock(
		CDeviceHandler* pThis,
		int p0,
		int p1,
		void* p2)
	{
		byte[] image = StandInScanner.Instance.m_pImage;
		if (image == null || p0 < 0)
			return 0;
		int n = Math.Max(0, Math.Min(p1, image.Length - p0));
		System.Runtime.InteropServices.Marshal.Copy(image, p0, (IntPtr)p2, n);
		return n;
	}
}
