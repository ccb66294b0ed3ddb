#define _TRACK_IMAGE_

using System;
using System.Security.Permissions;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace ZalriNia
{
    public class CImageTracker
    {
		
		
		public CImageTracker()
        {}
		

		/// <summary>
		/// function CaptureScreen for capturing the screen image
		/// </summary>
		/// <param name="f_Handle"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <returns>function CaptureScreen returns the bitmap image</returns>
		public Bitmap CaptureScreen(IntPtr f_Handle, int width, int height)
		{
			int			 bhdc, hdcSrc, hdcDest, hBitmap;
			hdcSrc	= Module.GetWindowDC(f_Handle.ToInt32());
			hdcDest = Module.CreateCompatibleDC( hdcSrc );
			hBitmap	= Module.CreateCompatibleBitmap(hdcSrc, width, height);
			bhdc	= Module.SelectObject( hdcDest, hBitmap );			
			Module.BitBlt( hdcDest, 0, 0, width, height, hdcSrc,0,0, 0x00CC0020 );			
			// FromHbitmap returns a managed copy, so the GDI bitmap can be deleted in Cleanup
			// straight after.
			Bitmap	bitmap	= new System.Drawing.Bitmap( Image.FromHbitmap( new IntPtr( hBitmap ) )
				, Image.FromHbitmap( new IntPtr( hBitmap ) ).Width
				, Image.FromHbitmap( new IntPtr( hBitmap ) ).Height ); 
			Cleanup( f_Handle, hBitmap, hdcSrc, hdcDest );			
			return bitmap;
		
		}		//End of function   CaptureScreen

		
		/// <summary>
		/// function Cleanup for closing the bitmap handles
		/// </summary>
		/// <param name="f_Handle"></param>
		/// <param name="hBitmap"></param>
		/// <param name="hdcSrc"></param>
		/// <param name="hdcDest"></param>
		public void Cleanup(IntPtr f_Handle, int hBitmap, int hdcSrc, int hdcDest)
		{
			Module.ReleaseDC( f_Handle.ToInt32(), hdcSrc );			
			Module.DeleteDC( hdcDest );			
			Module.DeleteObject( hBitmap );
		}		//End of function   Cleanup
		
	}
}//End of namespace ZalriNia
