// Stand-in for the Aztec bar-code encoder library (azten32.dll): the encoding is handed on to the
// Aztec writer of the ZXing.Net package, and the symbol is written as a bitmap file.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using ZXing;
using ZXing.Aztec;
using ZXing.Common;

partial class Module
{
    /// <summary>
    /// Encodes the pIn->nDataLength bytes at pIn->pData (ISO-8859-1 text) as an Aztec symbol, each
    /// module pIn->nXDimension pixels square (at least 1), black on white with a quiet zone of two
    /// modules, and writes it as a BMP file named by the null-terminated ANSI string pszFileName.
    /// 0 when the file was written, -1 when the data cannot be encoded or the file not written.
    /// </summary>
    public static unsafe int waAztecEncodeFile(BarCodeImages.AztecInput_t* pIn, sbyte* pszFileName)
    {
        try
        {
            string text = new string(pIn->pData, 0, pIn->nDataLength, Encoding.GetEncoding(28591));
            BitMatrix matrix = new AztecWriter().encode(text, BarcodeFormat.AZTEC, 0, 0);
            int x = Math.Max(pIn->nXDimension, 1), quiet = 2;
            using (Bitmap bitmap = new Bitmap((matrix.Width + 2 * quiet) * x, (matrix.Height + 2 * quiet) * x))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    for (int row = 0; row < matrix.Height; row++)
                        for (int column = 0; column < matrix.Width; column++)
                            if (matrix[column, row])
                                graphics.FillRectangle(Brushes.Black, (column + quiet) * x, (row + quiet) * x, x, x);
                }
                bitmap.Save(new string(pszFileName), ImageFormat.Bmp);
            }
            return 0;
        }
        catch (Exception)
        {
            return -1;
        }
    }
}
