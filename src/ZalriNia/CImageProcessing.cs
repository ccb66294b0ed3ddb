using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
namespace ZalriNia
{
	public partial class CImageProcessing
    {
		
			
		/// <summary>
		/// IMAGE_FORMATS comes last, so its value (10) equals the number of formats listed before
		/// it.
		/// </summary>
		public enum FileFormat { IMAGE_KIM , IMAGE_JPEG , IMAGE_BMP , IMAGE_TIF_BINARY , IMAGE_TIF_GRP , IMAGE_TIF_GRAYSCALE , IMAGE_UNFORMATTED_BINARY , IMAGE_UNFORMATTED_GRAYSCALE , IMAGE_OUTLINED_IMAGE , IMAGE_HUFFMAN , IMAGE_FORMATS };
		public enum FileOpenStatus { IMAGE_8BIT_BMP_OPEN, IMAGE_OPEN_SUCCESSFULLY , IMAGE_OPEN_KIM , IMAGE_OPEN_FAIL };
		public static bool m_bIsBmpImage = false;
		public enum ImageStatus { JPEG_SUCCESS , JPEG_ERR_PARAMETER , JPEG_ERR_MEMORY , JPEG_ERR_COMPRESS_FAILED , JPEG_ERR_DECOMPRESS_FAILED , JPEG_ERR_BUFFER_TOO_SMALL };
		public	enum	Result_t		{ RESULT_ADDRESS_OKAY , RESULT_ADDRESS_NULL , RESULT_ADDRESS_INVALID };
		public	enum	JPEG_METHOD		{ JPEG_INT_SLOW , JPEG_INT_FAST , JPEG_FLOAT };
		
		public struct ImageSettingAttribute
		{
			public double	dGamma				;
			public bool		bHistogram			;
			public bool		bHistogramStretch	;
			public int		nUltraText			;
			public bool		bGammaCorrection	;
			public bool		bDocumentFilter		;
			public bool		bEdgeSharpen		;
			public int		nEdgeSharpen		;
			public bool		bFlipImage			;
			public int		nJpegQualFactor		;
		}

		/// <summary>
		/// Each value is a count of quarter turns: 1 is 90, 2 is 180 and 3 is 270 degrees.
		/// </summary>
		public	enum	ImageRotation_t { ROTATE_270=3 , ROTATE_180=2 , ROTATE_90=1};

		private bool m_bIsFileNotFound;


		/////////////////////////////////////////////////////////////////
		// Module Name     : OpenImage
		// Class Name      : ZalriNia   CImageProcessing.cs
		// Purpose		   : To open the image; falls back to a KIM image
		//                   when the grayscale check fails
		// Argument        : f_pStrFileName
		//			         f_fileFormat
		// Return type     : short
		// CallTo          : CheckImageFor8BitGrayScale, OpenKimImage
		// Return value    : FileOpenStatus value
		///////////////////////////////////////////////////////////////////
		public short OpenImage(String f_pStrFileName,int f_fileFormat )
		{
			// The result is a FileOpenStatus value cast to short.
			short sResult = CheckImageFor8BitGrayScale(f_pStrFileName);
			if (sResult == (short)FileOpenStatus.IMAGE_OPEN_FAIL)
			{
				// The KIM fallback runs only after a failed grayscale check with m_bIsFileNotFound
				// false. If the KIM open also fails, IMAGE_OPEN_FAIL is returned unchanged.
				if (this.m_bIsFileNotFound == false)
				{					
					if(true == OpenKimImage( f_pStrFileName ))
					{
						sResult =  (short)FileOpenStatus.IMAGE_OPEN_KIM;
					}
				}
			}	
			return sResult;
		}
		/// <summary>
		/// Applies the enabled filters to an 8-bit grayscale bitmap, in this order: histogram
		/// stretch (bHistogram and bHistogramStretch), gamma (dGamma percent), document filter
		/// (nUltraText percent), edge sharpen (nEdgeSharpen percent), flip by 180 degrees. Returns a
		/// new 8-bit grayscale bitmap; any other bitmap is returned unchanged.
		/// </summary>
		public unsafe System.Drawing.Bitmap ApplyImageSettings(System.Drawing.Bitmap f_pBitmap, ImageSettingAttribute f_ImgAttributes)
		{
			if (f_pBitmap.PixelFormat != PixelFormat.Format8bppIndexed)
				return f_pBitmap;
			int w = f_pBitmap.Width, h = f_pBitmap.Height;
			byte[] p = new byte[w * h];
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, w, h);
			BitmapData data = f_pBitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
			for (int y = 0; y < h; y++)
				System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, p, y * w, w);
			f_pBitmap.UnlockBits(data);

			if (f_ImgAttributes.bHistogram && f_ImgAttributes.bHistogramStretch)
			{
				int nMin = 255, nMax = 0;
				foreach (byte b in p) { nMin = Math.Min(nMin, b); nMax = Math.Max(nMax, b); }
				for (int i = 0; nMax > nMin && i < p.Length; i++)
					p[i] = (byte)((p[i] - nMin) * 255 / (nMax - nMin));
			}
			if (f_ImgAttributes.bGammaCorrection)
			{
				double dExponent = 1 / (1 + f_ImgAttributes.dGamma / 100);
				for (int i = 0; i < p.Length; i++)
					p[i] = (byte)Math.Round(255 * Math.Pow(p[i] / 255.0, dExponent));
			}
			if (f_ImgAttributes.bDocumentFilter)
			{
				// pulls each pixel towards black or white, split at the mean gray level
				double dMean = 0, dAmount = f_ImgAttributes.nUltraText / 100.0;
				foreach (byte b in p) dMean += b;
				dMean /= p.Length;
				for (int i = 0; i < p.Length; i++)
					p[i] = (byte)Math.Round(p[i] + dAmount * ((p[i] >= dMean ? 255 : 0) - p[i]));
			}
			if (f_ImgAttributes.bEdgeSharpen)
			{
				// adds the difference to the four neighbours; the border stays as it is
				byte[] q = (byte[])p.Clone();
				double dAmount = f_ImgAttributes.nEdgeSharpen / 100.0;
				for (int y = 1; y < h - 1; y++)
					for (int x = 1; x < w - 1; x++)
					{
						int i = y * w + x;
						double v = q[i] + dAmount * (4 * q[i] - q[i - 1] - q[i + 1] - q[i - w] - q[i + w]);
						p[i] = (byte)Math.Max(0, Math.Min(255, Math.Round(v)));
					}
			}
			if (f_ImgAttributes.bFlipImage)
				Array.Reverse(p);

			System.Drawing.Bitmap pResult = new System.Drawing.Bitmap(w, h, PixelFormat.Format8bppIndexed);
			ColorPalette palette = pResult.Palette;
			for (int i = 0; i < 256; i++)
				palette.Entries[i] = System.Drawing.Color.FromArgb(i, i, i);
			pResult.Palette = palette;
			data = pResult.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			for (int y = 0; y < h; y++)
				System.Runtime.InteropServices.Marshal.Copy(p, y * w, data.Scan0 + y * data.Stride, w);
			pResult.UnlockBits(data);
			return pResult;
		}

		/// <summary>
		/// IMAGE_8BIT_BMP_OPEN for an 8-bit picture with a gray palette, IMAGE_OPEN_SUCCESSFULLY for
		/// any other picture System.Drawing reads, IMAGE_OPEN_FAIL otherwise (m_bIsFileNotFound tells
		/// whether the file is missing). m_bIsBmpImage tells whether it is a BMP file.
		/// </summary>
		public short CheckImageFor8BitGrayScale(String f_pStrFileName)
		{
			m_bIsFileNotFound = !System.IO.File.Exists(f_pStrFileName);
			m_bIsBmpImage = false;
			try
			{
				using (System.Drawing.Bitmap pImage = new System.Drawing.Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(f_pStrFileName))))
				{
					m_bIsBmpImage = pImage.RawFormat.Guid == ImageFormat.Bmp.Guid;
					if (pImage.PixelFormat != PixelFormat.Format8bppIndexed)
						return (short)FileOpenStatus.IMAGE_OPEN_SUCCESSFULLY;
					foreach (System.Drawing.Color c in pImage.Palette.Entries)
						if (c.R != c.G || c.G != c.B)
							return (short)FileOpenStatus.IMAGE_OPEN_SUCCESSFULLY;
					return (short)FileOpenStatus.IMAGE_8BIT_BMP_OPEN;
				}
			}
			catch (Exception)
			{
				return (short)FileOpenStatus.IMAGE_OPEN_FAIL;
			}
		}

		/// <summary>The 8-bit BMP file a KIM image was opened into by OpenKimImage.</summary>
		public string m_pStrKimBitmapFile;

		/// <summary>
		/// Reads a KIM image through the image library and writes it as an 8-bit grayscale BMP to a
		/// new temporary file, m_pStrKimBitmapFile. False when the file cannot be read.
		/// </summary>
		public unsafe bool OpenKimImage(String f_pStrFileName)
		{
			string pStrBitmapFile = System.IO.Path.GetTempFileName();
			bool bResult = ConvertImage(f_pStrFileName, pStrBitmapFile, (int)frmImagingView.ImageFormat.BMP_FORMAT);
			m_pStrKimBitmapFile = bResult ? pStrBitmapFile : null;
			if (!bResult)
				System.IO.File.Delete(pStrBitmapFile);
			return bResult;
		}

		/// <summary>Writes the picture file f_pStrBitmapFile as the KIM image f_pStrKimFile.</summary>
		public unsafe bool SaveToKimImage(String f_pStrBitmapFile, String f_pStrKimFile)
		{
			return ConvertImage(f_pStrBitmapFile, f_pStrKimFile, (int)frmImagingView.ImageFormat.KIM_FORMAT);
		}

		/// <summary>Reads an image file into a DIB document and saves that in f_nFormat.</summary>
		private unsafe bool ConvertImage(String f_pStrSource, String f_pStrTarget, int f_nFormat)
		{
			IntPtr pSource = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(f_pStrSource);
			IntPtr pTarget = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(f_pStrTarget);
			CFile* pFile = Module.FileConstruct((CFile*)Module.@new((uint)sizeof(CFile)), (sbyte*)pSource, 0U);
			CDib* pDib = (CDib*)Module.@new((uint)sizeof(CDib));
			CDibDoc* pDibDoc = (CDibDoc*)Module.@new((uint)sizeof(CDibDoc));
			bool bResult = Module.DibConstruct(pDib, pFile) != null && Module.DibDocConstruct(pDibDoc, pDib) != null
				&& Module.SaveDibImage(pDibDoc, (sbyte*)pTarget, f_nFormat) != 0;
			Module.delete(pDibDoc);
			Module.delete(pDib);
			Module.delete(pFile);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pSource);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pTarget);
			return bResult;
		}

		public CImageProcessing()
		{
			this.m_bIsFileNotFound = false;
		}		//End of constructor

		private string GetStringLiteral(string f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}
    }//End of class CImageProcessing

}//End of namespace ZalriNia
