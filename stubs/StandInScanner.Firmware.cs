// Stand-in for the scanner's firmware loader (another part of the stand-in scanner of
// StandInScanner.cs). It takes an image of Intel HEX records, as text (":LLAAAATT<data>CC" lines)
// or in the packed form Intel.Compress makes (':' and the record's bytes), reports its progress
// through the event handler while it receives, checks every record's checksum and runs the image.
// The image carries the scanner's identity as "REVINF<product id> <base number> <revision> <date>"
// ended by a zero byte: product and base number must be the scanner's own, revision and date are
// what REVINF answers from then on. Written to flash, the image restarts the scanner, which drops
// the connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal unsafe partial class StandInScanner
{
    /// <summary>The loader receives 1920 bytes a second (19200 baud) and reports every 64 bytes.</summary>
    private const int FirmwareBytesPerSecond = 1920, FirmwareBlock = 64;

    /// <summary>Firmware starts with the ':' of its first record; commands never do.</summary>
    public static bool IsFirmware(byte[] f_data)
    {
        return f_data.Length > 0 && f_data[0] == ':';
    }

    /// <summary>
    /// Receives, checks and runs a firmware image. f_strResult: the scanner's answer, ended by
    /// ACK when it took the image, by NAK when it refused it; false when refused.
    /// </summary>
    public bool TakeFirmware(byte[] f_data, bool f_bWriteToFlash, out string f_strResult)
    {
        for (int nReceived = 0; nReceived < f_data.Length; )
        {
            int nBlock = Math.Min(FirmwareBlock, f_data.Length - nReceived);
            Thread.Sleep(nBlock * 1000 / FirmwareBytesPerSecond);
            nReceived += nBlock;
            ReportProgress(nBlock, nReceived, f_data.Length);
        }
        List<byte> image = new List<byte>();
        string strError = ReadRecords(Array.TrueForAll(f_data, b => b == ':' || b == '\r' || b == '\n' || Uri.IsHexDigit((char)b))
            ? PackHexText(Encoding.ASCII.GetString(f_data)) : f_data, image);
        string[] identity = null;
        if (strError == null)
        {
            string strImage = Encoding.GetEncoding(28591).GetString(image.ToArray());
            int nStart = strImage.IndexOf("REVINF");
            int nEnd = nStart < 0 ? -1 : strImage.IndexOf('\0', nStart);
            identity = nEnd < 0 ? new string[0] : strImage.Substring(nStart + 6, nEnd - nStart - 6).Split(' ');
            if (identity.Length != 4)
                strError = "no identity in the image";
            else if (identity[0] != this["ProductID"] || identity[1] != this["BaseNumber"])
                strError = "the image is for device " + identity[0] + " " + identity[1];
        }
        if (strError != null)
        {
            f_strResult = strError + NAK;
            return false;
        }
        this["Revision"] = identity[2];
        this["Date"] = identity[3];
        f_strResult = image.Count + " bytes written to " + (f_bWriteToFlash ? "flash" : "RAM") + ", revision " + identity[2] + ACK;
        if (f_bWriteToFlash)
            Disconnect();
        return true;
    }

    /// <summary>Text records to the packed form; a line that is no record gives an empty image.</summary>
    private static byte[] PackHexText(string f_strText)
    {
        List<byte> packed = new List<byte>();
        foreach (string strLine in f_strText.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            byte value;
            if (strLine[0] != ':' || strLine.Length % 2 == 0)
                return new byte[0];
            packed.Add((byte)':');
            for (int i = 1; i < strLine.Length; i += 2)
                packed.Add(byte.TryParse(strLine.Substring(i, 2), NumberStyles.HexNumber, null, out value) ? value : (byte)0);
        }
        return packed.ToArray();
    }

    /// <summary>
    /// Checks the packed records up to the end record (type 1) and collects the data of the data
    /// records (type 0) into f_image; the error, or null.
    /// </summary>
    private static string ReadRecords(byte[] f_packed, List<byte> f_image)
    {
        int nRecord = 1;
        for (int i = 0; i < f_packed.Length; i += f_packed[i + 1] + 6, nRecord++)
        {
            if (i + 6 > f_packed.Length || f_packed[i] != ':' || i + f_packed[i + 1] + 6 > f_packed.Length)
                return "record " + nRecord + " is incomplete";
            int nSum = 0;
            for (int k = 1; k < f_packed[i + 1] + 6; k++)
                nSum += f_packed[i + k];
            if ((nSum & 0xFF) != 0)
                return "checksum error in record " + nRecord;
            if (f_packed[i + 4] == 1)
                return null;
            if (f_packed[i + 4] == 0)
                for (int k = 0; k < f_packed[i + 1]; k++)
                    f_image.Add(f_packed[i + 5 + k]);
        }
        return "the image has no end record";
    }

    /// <summary>Calls the event handler's progress function (a xferdlg.ProgressDelegate), if set.</summary>
    private void ReportProgress(int f_nSinceLastUpdate, int f_nReceived, int f_nTotal)
    {
        XEventHandler* handler = EventHandler;
        if (handler == null || handler->m_pfnOnProgress == IntPtr.Zero)
            return;
        xferdlg.ProgressDelegate onProgress = (xferdlg.ProgressDelegate)Marshal.GetDelegateForFunctionPointer(handler->m_pfnOnProgress, typeof(xferdlg.ProgressDelegate));
        onProgress(0, 0, f_nSinceLastUpdate, f_nReceived, f_nTotal);
    }
}
