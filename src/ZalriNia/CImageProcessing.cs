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
