/*
 * Collects the program's native interop in one static partial class: Win32, GDI, INI-file and C
 * runtime imports, plus extern entry points for native objects such as the device handler, image,
 * string and bitmap types, which callers drive through raw pointers. Small managed helpers rebuild
 * native object idioms over raw memory. Constructors write fields at fixed byte offsets, dispose
 * helpers destroy an object and free it only on request, and temporary buffers keep their data
 * pointer in the first 4 bytes with an inline area after it. Native failures are handed to the AFX
 * throw functions through ThrowLastError and ThrowHResult. InitThunk caches an OS check in two
 * shared statics on its first call, and ConvertAToI and RemoveWhiteSpaces parse and trim managed
 * strings.
 */
#pragma warning disable 1591
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Net.Sockets;
using System.Timers;
using Object = System.Object;
using System.Collections.Generic;


partial class Module {
    /// <summary>
    /// Bit 0 is set by InitThunk once isWin9x has been computed; no other bit is written in this
    /// class.
    /// </summary>
    public static uint thunkInitFlags;
    /// <summary>
    /// Written by InitThunk from bit 31 of GetVersion, and meaningful only after bit 0 of
    /// thunkInitFlags is set; it picks which function pointer InitThunk stores.
    /// </summary>
    public static bool isWin9x;
    /// <summary>True while the scan data window is the current module.</summary>
    public static bool g_bScanModule;
    /// <summary>Offset into a printed line that continues on the next page.</summary>
    public static int g_nLineOffset;
    /// <summary>The string set (0..9) the String Set Modifier shows first.</summary>
    public static int StringCheckFlag;

    /// <summary>
    /// C atoi: skips leading white space, takes an optional sign and the digits that follow;
    /// 0 when no digit comes first.
    /// </summary>
    public static int ConvertAToI(string f_pStrValue)
    {
        // nSign keeps the sign found before the digits, and nValue accumulates the digits.
        int i = 0, nSign = 1, nValue = 0;
        while (i < f_pStrValue.Length && char.IsWhiteSpace(f_pStrValue[i])) i++;
        // Only one sign character is accepted, and only right after the leading white space; "+"
        // leaves nSign at 1, and a sign with no digit after it yields 0.
        if (i < f_pStrValue.Length && (f_pStrValue[i] == '-' || f_pStrValue[i] == '+'))
            nSign = f_pStrValue[i++] == '-' ? -1 : 1;
        // Scanning stops at the first non-digit, so " -42abc" gives -42 and "abc" gives 0; a null
        // string throws on its Length.
        while (i < f_pStrValue.Length && f_pStrValue[i] >= '0' && f_pStrValue[i] <= '9')
            nValue = unchecked(nValue * 10 + (f_pStrValue[i++] - '0'));
        // The sign is applied only after every digit is summed, and the unchecked loop lets
        // "2147483648" wrap to int.MinValue instead of throwing.
        return nSign * nValue;
    }

    /// <summary>
    /// Numeric form of SendMessageA, with wParam and lParam as plain integers; the bool return is
    /// the message result collapsed to nonzero or zero.
    /// </summary>
    [DllImport("User32.dll", EntryPoint = "SendMessageA", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern bool SendMessageA(IntPtr hwnd, uint msg, uint wParam, uint lParam);

    /// <summary>
    /// Reads an integer for a section and key of an INI file through the ANSI API; f_nDef comes
    /// back when the key is missing.
    /// </summary>
    [DllImport("kernel32", EntryPoint = "GetPrivateProfileIntA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
    public static extern int
        GetPrivateProfileIntA(string f_pStrSection,
        string f_pStrKey,
        int f_nDef,
        string f_pStrFileName);
    /// <summary>
    /// Copies the value for a section and key into f_pStrBuild, at most f_lSize characters
    /// including the terminator, or copies f_pStrDef when the key is missing; the builder needs a
    /// capacity of at least f_lSize.
    /// </summary>
    [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
    public static extern void
        GetPrivateProfileStringA(string f_pStrSection, string f_pStrKey, string f_pStrDef, StringBuilder f_pStrBuild, int f_lSize, string f_pStrFileName);

    /// <summary>
    /// JPEG entry point from a native library named jpeg; the buffer is passed as a reference to
    /// its first byte, so the native side sees the array from there on, and the int pointer and ref
    /// Size let it write a length and an image size back.
    /// </summary>
    [DllImport("jpeg", EntryPoint = "JpegDecompressData", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
    public static extern unsafe int JpegDecompressData(ref byte puchBuff, int dwBuffBytes, int dwBuffLen, int* pdwUncompressedLen, ref Size pImgSize);
    /// <summary>
    /// Compressing counterpart: the same first-byte reference for the buffer, a pointer for the
    /// resulting length, and the quality factor and method passed by value.
    /// </summary>
    [DllImport("jpeg", EntryPoint = "JpegCompressData", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
    public static extern unsafe int JpegCompressData(ref byte puchBuff, int dwBuffLen, int* pdwCompressedLen, ref Size pImgSize, int dwQfactor, int jpegMethod);
    /// <summary>
    /// C runtime memset from msvcr71; in C's argument order the second value is the fill value, of
    /// which only the low byte is written, and the third is a count of bytes, not of int elements.
    /// </summary>
    [DllImport("msvcr71", EntryPoint = "memset", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
    public static extern int
        memset(int[] f_pVoidSection, int f_pStrKey, int f_nDef);
    /// <summary>
    /// C memcpy: copies the third argument's count of bytes from the second reference to the first;
    /// passing array elements by ref hands over their addresses, and by the C rule the two regions
    /// must not overlap.
    /// </summary>
    [DllImport("msvcr71", EntryPoint = "memcpy", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
    public static extern int
        memcpy(ref byte f_pVoidSection, ref byte f_pStrKey, int f_nDef);

    /// <summary>
    /// These GDI and window-DC imports carry handles as plain int, so callers pass handle values
    /// cast to int.
    /// </summary>
    [DllImport("GDI32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern bool DeleteObject(int hObject);
    [DllImport("GDI32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern bool DeleteDC(int hdc);
    /// <summary>
    /// A DC obtained from GetWindowDC is given back here, with the same window handle it came from.
    /// </summary>
    [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern int ReleaseDC(int hWnd, int hDC);

    /// <summary>
    /// Copies a rectangle of pixels from hdcSrc to hdcDest; dwRop is the raster operation that
    /// combines source and destination.
    /// </summary>
    [DllImport("GDI32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern bool BitBlt(int hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, int hdcSrc, int nXSrc, int nYSrc, int dwRop);

    /// <summary>
    /// Selects hgdiobj into the DC and returns the object that was selected before, which is what
    /// must be selected back before the new object is deleted.
    /// </summary>
    [DllImport("GDI32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern int SelectObject(int hdc, int hgdiobj);

    /// <summary>
    /// Makes a bitmap in the format of hdc; it is freed with DeleteObject.
    /// </summary>
    [DllImport("GDI32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern int CreateCompatibleBitmap(int hdc, int nWidth, int nHeight);

    /// <summary>
    /// Makes a memory DC matching hdc; it is freed with DeleteDC, not ReleaseDC.
    /// </summary>
    [DllImport("GDI32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern int CreateCompatibleDC(int hdc);

    /// <summary>
    /// Returns a DC covering the whole window, non-client area included; it is given back with
    /// ReleaseDC.
    /// </summary>
    [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern int GetWindowDC(int hWnd);
    /// <summary>
    /// With ExactSpelling false and CharSet.Auto the runtime picks the A or W entry point; the font
    /// handle comes back as UInt32 and is freed with DeleteObject.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = false, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern UInt32 CreateFont(int Height, int Width, int escapement, int orientation, UInt32 wieght, UInt32 fdwItalic, UInt32 fdwUnderline, UInt32 fdwStrikeOut, UInt32 fdwCharSet, UInt32 fwdOutputPrecision, UInt32 fdwClipPreecision, UInt32 fdwQuality, uint fdwPitchAndFamily, string face);

    /// <summary>
    /// Copies the text of control CtrlId into Text; the parameter named Index is the buffer size in
    /// characters, and the return value is the number of characters copied.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = false, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern UInt32 GetDlgItemText(UInt32 hwnd, int CtrlId, StringBuilder Text, int Index);
    /// <summary>
    /// Returns the handle of control CtrlId inside the dialog hwnd, or zero when there is none.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = false, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern UInt32 GetDlgItem(UInt32 hwnd, int CtrlId);

    /// <summary>
    /// Reads the window value at the given index, returned as UInt32.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = false, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern UInt32 GetWindowLong(UInt32 hwnd, int index);
    /// <summary>
    /// Creates a window and returns its handle as UInt32; Context travels to the new window as its
    /// creation parameter.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = false, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern UInt32 CreateWindowEx(UInt32 ExFlags, string ClassName, string WindowName, UInt32 Style, int X, int Y, int cx, int cy, UInt32 ParentWnd, UInt32 Menu, UInt32 Instance, IntPtr Context);
    /// <summary>
    /// Moves, sizes or re-orders hwnd; uFlags choose which of position, size and z-order apply.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = false, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern UInt32 SetWindowPos(UInt32 hwnd, int hwndAfter, int X, int Y, int cx, int cy, UInt32 uFlags);
    /// <summary>
    /// Searches the children of hwndParent that follow hwndChildAfter; a null class or window name
    /// matches any.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "FindWindowExA", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = false, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern UInt32 FindWindowEx(UInt32 hwndParent, UInt32 hwndChildAfter, string lpszClass, string lpszWindow);
    /// <summary>
    /// Second binding of SendMessageA, with lParam as a string marshalled to an ANSI pointer; it
    /// lives beside the numeric import because the parameter lists differ.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = false, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    public static extern UInt32 SendMessage(UInt32 Hdc, UInt32 Msg_Const, UInt32 wParam, string lParam);

    /// <summary>
    /// With revert zero it returns the handle of the window menu so items can be changed; a nonzero
    /// revert resets the menu instead.
    /// </summary>
    [DllImport("user32", EntryPoint = "GetSystemMenu", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
    public static extern int
        GetSystemMenu(int hwnd, int revert);

    /// <summary>
    /// enable carries the flags that select enabled, grayed or disabled and whether ideEnableItem
    /// is a command or a position; the previous state is returned.
    /// </summary>
    [DllImport("user32", EntryPoint = "EnableMenuItem", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
    public static extern int
        EnableMenuItem(int menu, int ideEnableItem, int enable);

    /// <summary>
    /// Same API as GetPrivateProfileStringA but bound by its base name; without ExactSpelling and
    /// with CharSet.Ansi the runtime resolves it to the A entry point.
    /// </summary>
    [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = false)]
    public static extern void
        ReadProfileString(string f_pStrSection, string f_pStrKey, string f_pStrDef, StringBuilder f_pStrBuild, int f_lSize, string f_pStrFileName);

    /// <summary>
    /// From here most externs have no DllImport; PreserveSig keeps each native return value as it
    /// is, and SuppressUnmanagedCodeSecurity drops the security stack walk on every call.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int __CxxQueryExceptionSize();

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int __CxxDetectRethrow(
        void* ms_exc);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int __CxxExceptionFilter(
        void* ppExcept,
        void* pRN,
        int forceCatch,
        void* pfnDN);

    /// <summary>
    /// C malloc; a failed allocation returns null.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void* malloc(uint nSize);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void free(void* pMem);


    /// <summary>
    /// Thin wrapper: the malloc result is not checked here, so a null reaches the caller.
    /// </summary>
    public static unsafe void* Allocate(uint nBytes)
    {
        return malloc(nBytes);
    }


    /// <summary>
    /// Only memory from malloc or Allocate belongs here.
    /// </summary>
    public static unsafe void Free(void* p)
    {
        free(p);
    }

    /// <summary>
    /// Passes the slot and the new pointer as 32-bit ints to InterlockedExchange and casts the
    /// previous value back to a pointer.
    /// </summary>
    public static unsafe void* InterlockedExchangePointer(void** pp, void* pNew)
    {
        return (void*)InterlockedExchange((int*)pp, (int)pNew);
    }


    /// <summary>
    /// Always returns 3, without reading the thread locale or the ANSI code page.
    /// </summary>
    public static unsafe uint GetConversionCodePage()
    {
        return 2U | 1U;
    }

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int _resetstkoflw();


    /// <summary>
    /// Atomically stores Value at Target and returns what was there before.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int InterlockedExchange(int* Target, int Value);


    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint GetACP();

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int GetLocaleInfoA(
        uint Locale,
        uint LCType,
        sbyte* lpLCData,
        int cchData);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint GetThreadLocale();

    /// <summary>
    /// By the Win32 rule the size field of the structure must be filled in before the call.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int GetVersionExA(
        _OSVERSIONINFOA* lpVersionInformation);

    /// <summary>
    /// A cbMultiByte of -1 converts up to and including the terminator; the return is the count of
    /// wide characters written, or 0 on failure.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int MultiByteToWideChar(
        uint CodePage,
        uint dwFlags,
        sbyte* lpMultiByteStr,
        int cbMultiByte,
        ushort* lpWideCharStr,
        int cchWideChar);

    /// <summary>
    /// Return is the count of bytes written, or 0 on failure; ConversionBufferInit relies on that
    /// zero.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int WideCharToMultiByte(
        uint CodePage,
        uint dwFlags,
        ushort* lpWideCharStr,
        int cchWideChar,
        sbyte* lpMultiByteStr,
        int cbMultiByte,
        sbyte* lpDefaultChar,
        int* lpUsedDefaultChar);

    /// <summary>
    /// ThrowHResult ends here for every code other than the memory code.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void AfxThrowOleException(int
        sc);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void AfxThrowMemoryException();


    /// <summary>
    /// ThrowLastError reads this right away, before any other native call can overwrite it.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint GetLastError();

    /// <summary>
    /// InitThunk tests bit 31 of this value.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint GetVersion();


    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int lstrcmpiA(sbyte* lpString1, sbyte* lpString2);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int lstrlenW(ushort* lpString);


    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern ushort* wcscpy(
ushort* s1,
ushort* s2);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int lstrlenA(sbyte* lpString);


    /// <summary>
    /// Converts the string in place and returns the same pointer.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern sbyte* CharLowerA(
        sbyte* lpsz);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern sbyte* CharUpperA(
        sbyte* lpsz);

    /// <summary>
    /// Builds an ATL string in the memory at param0; ArchiveCopy uses it on a field at byte offset
    /// 20.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern ATL.CStringA* StringConstruct(
        ATL.CStringA* param0);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DibDocSetPathName(
        CDibDoc* pThis,
        sbyte* lpszPathName,
        int bReplace);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void ShipImageDestroy(
        CShipImage* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void DcDrawDragRect(
        CDC* pThis,
        tagRECT* rcTarget,
        tagSIZE sizeTargetDev,
        tagRECT* rcSource,
        tagSIZE sizeSourceDev,
        CBrush* pBrush,
        CBrush* pBackBrush);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern CDC* DcConstruct(
        CDC* param0);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int ShipImageResample(
        CShipImage* pThis,
        CDib* pDibNew,
        CRect ResampleRect,
        int nQuality,
        int nFlags);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern CFile* FileConstruct(
        CFile* param0);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern CShipImage* ShipImageConstruct(
        CShipImage* param0);

    /// <summary>
    /// Every DeviceHandler entry point takes the native handler object as its first argument,
    /// pThis.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerLock(
        CDeviceHandler* pThis,
        bool bEventThreadContext,
        int _timeout,
        int _delayInMicroSec,
        int nDevLock);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int CompareStringA(
        uint Locale,
        uint dwCmpFlags,
        sbyte* lpString1,
        int cchCount1,
        sbyte* lpString2,
        int cchCount2);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern uint GetEnvironmentVariableA(
        sbyte* lpVariableName,
        sbyte* lpBuffer,
        uint nBufferSize);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int GetStringTypeExA(
        uint Locale,
        uint dwInfoType,
        sbyte* lpSrcStr,
        int cchSrc,
        ushort* lpCharType);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern CCommunicationHandler* DeviceHandlerGetCommunicationHandler(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerUnlock(
        CDeviceHandler* pThis);

    /// <summary>
    /// Three overloads build an HSTRING from an ANSI string; C# picks among them by the number and
    /// kinds of arguments.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern HSTRING* HStringConstruct(
        HSTRING* pThis,
        sbyte* s,
        bool bCheckScriptTag,
        bool bParseData);

    /// <summary>
    /// Overload that builds an HSTRING from a number instead of text.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern HSTRING* HStringConstruct(
        HSTRING* pThis,
        uint value,
        bool bCheckScriptTag);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerTransact(
        CDeviceHandler* pThis,
        sbyte* p0,
        sbyte* p1,
        int* p2,
        int p3,
        bool p4,
        bool p5);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void HStringDestroy(
        HSTRING* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern HSTRING* HStringConstruct(
        HSTRING* pThis,
        sbyte* s,
        bool bCheckScriptTag,
        bool bParseData,
        bool bAddOn);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerReadReply(
        CDeviceHandler* pThis,
        ushort* p0,
        int* p1,
        int* p2);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerExecute(
        CDeviceHandler* pThis,
        bool p0,
        ushort* p1,
        int p2,
        sbyte* p3,
        int* p4,
        bool p5,
        bool p6,
        int* p7);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerStartScan(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerStopScan(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerTriggerScan(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void DeviceHandlerSetScanOptions(
        CDeviceHandler* pThis,
        bool ScanEnable,
        bool Beep,
        bool LEDConfirmScan,
        bool Enter,
        bool Tab,
        bool EnterFirst);


    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerGetStatus(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerGetVersion(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerSaveSettings(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerRestoreSettings(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerRestoreDefaults(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerSetConfigStatus(
        CDeviceHandler* pThis,
        int nCDCConfigStatus);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerApplyConfigStatus(
        CDeviceHandler* pThis,
        int nCDCConfigStatus);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerReadData(
        CDeviceHandler* pThis,
        int p0,
        void* p1);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerSetIdentification(
        CDeviceHandler* pThis,
        sbyte* p0,
        sbyte* p1,
        sbyte* p2,
        sbyte* p3,
        sbyte* p4);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerSetMode(
        CDeviceHandler* pThis,
        int p0);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern BITSTRING* BitStringConstruct(
        BITSTRING* pThis,
        uint uStrID,
        bool bRaiseExceptions);

    /// <summary>
    /// The U1 marshalling reads the native one-byte bool, so only that byte decides true or false;
    /// the other HStringAppend overloads do the same.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool HStringAppend(
        HSTRING* pThis,
        sbyte* s,
        uint nStrLen);

    /// <summary>
    /// Overload without the exception switch of the one above.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern BITSTRING* BitStringConstruct(
        BITSTRING* pThis,
        uint uStrID);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void BitStringDestroy(
        BITSTRING* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void ReleaseLibrary();

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void Sleep(
        uint dwMilliseconds);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerSetErrorHandler(
        CDeviceHandler* pThis,
        XEventHandler* pErrorHandler);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerCancel(
        CDeviceHandler* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int DeviceHandlerReadResponse(
        CDeviceHandler* pThis,
        ushort* pwchResponseBuffer,
        int nProposedReadTimeout);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern CDib* DibConstruct(
        CDib* pThis,
        CDib* param0);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern CKim* KimConstruct(
        CKim* param0);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern CKim* KimConstruct(
        CKim* pThis,
        CDib* param0);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void HImageDestroy(
        HIMAGE* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void StringDestroy(
        ATL.CStringA* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void DibDocSetSnapshot(
        CDibDoc* pThis,
        CDib* pDibSnap);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void DibDocPromptFileName(
        CDibDoc* pThis,
        BITSTRING* strTitle,
        HSTRING* str,
        HSTRING* szFilter);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool HStringAppend(
        HSTRING* pThis,
        HSTRING* s);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool HImageSetBits(
        HIMAGE* pThis,
        int iAppBits);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool HStringAppend(
        HSTRING* pThis,
        sbyte* s);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern ATL.CStringA* StringAssign(
        ATL.CStringA* pThis,
        sbyte* lpsz);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool HStringSetCell(
        HSTRING* pThis,
        int iCol,
        uint uRow);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern void BitStringEmpty(
        BITSTRING* pThis);

    /// <summary>
    /// Returns a one-byte native bool, marshalled as U1.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool CreateKIMFile(
        BITSTRING* filename,
        BITSTRING* cdcConfig_package_file,
        int devWidth,
        int devHeight);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool HImageIsValid(
        HIMAGE* pThis);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int AfxMessageBox(sbyte* lpszText, uint uType, uint nHelpID);


    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern int HTagGetAttribute(HTAG* pThis, HSTRING* sName);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern HIMAGE* HImageConstruct(
        HIMAGE* param0);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public unsafe static extern HSTRING* HStringConstruct(
        HSTRING* param0,
        HSTRING* s,
        bool bCheckScriptTag,
        bool bParseData);

    [MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern uint _WinMainCRTStartup();

    /// <summary>
    /// Maps an HRESULT to an AFX exception.
    /// </summary>
    public static void ThrowHResult(int hr)
    {
        // This code goes to AfxThrowMemoryException; ConversionBufferInit and
        // TempBufferAllocateHeap pass the same value when malloc fails.
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        // No else guards this call, so every code that gets this far, including the memory code
        // should that throw return, goes to AfxThrowOleException.
        AfxThrowOleException(hr);
    }

    public static void ThrowLastError()
    {
        // Read first, before any other native call can replace the thread's last error.
        uint error = GetLastError();
        uint hr;
        // Seen as signed, 0 and values with the top bit set are treated as already in HRESULT form
        // and pass through unchanged.
        if ((int)error <= 0)
        {
            hr = error;
        }
        else
        {
            // A positive Win32 code keeps its low 16 bits under the 0x8007 prefix, the
            // HRESULT_FROM_WIN32 form, so error 5 becomes 0x80070005.
            hr = (error & 0xFFFFU) | 0x80070000U;
        }
        ThrowHResult((int)hr);
    }

    /// <summary>
    /// Stores either the Win9x or the NT function pointer in the slot at ppThunk.
    /// </summary>
    public static unsafe void InitThunk(void** ppThunk, void* pfnWin9x, void* pfnNT)
    {
        // The version test runs only on the first call; later calls reuse the cached isWin9x.
        if ((thunkInitFlags & 1U) == 0U)
        {
            thunkInitFlags |= 1U;
            // GetVersion sets bit 31 on the Windows 9x family, so shifting by 31 and masking
            // yields that flag.
            isWin9x = ((GetVersion() >> 31) & 1U) != 0U;
        }
        void* pfn;
        if (isWin9x)
        {
            pfn = pfnWin9x;
        }
        else
        {
            pfn = pfnNT;
        }
        // The exchange stores the chosen pointer atomically, so a thread reading the slot sees
        // either the old or the new pointer; the previous value is dropped.
        InterlockedExchange((int*)ppThunk, (int)pfn);
    }

    /// <summary>
    /// Copies the span's 8 bytes as one long.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.CFileTimeSpan* FileTimeSpanCopy(ATL.CFileTimeSpan* pThis, ATL.CFileTimeSpan* span)
    {
        *(long*)pThis = *(long*)span;
        // Returns pThis so the copy can be chained like an assignment.
        return pThis;
    }

    /// <summary>
    /// Lays out a size as cx at byte offset 0 and cy at offset 4.
    /// </summary>
    [SpecialName]
    public static unsafe CSize* SizeConstruct(CSize* pThis, int initCX, int initCY)
    {
        *(int*)pThis = initCX;
        *(int*)((byte*)pThis + 4) = initCY;
        return pThis;
    }

    /// <summary>
    /// Writes left, top, right and bottom at byte offsets 0, 4, 8 and 12, the field order of a
    /// Win32 RECT.
    /// </summary>
    [SpecialName]
    public static unsafe CRect* RectConstruct(CRect* pThis, int l, int t, int r, int b)
    {
        *(int*)pThis = l;
        *(int*)((byte*)pThis + 4) = t;
        *(int*)((byte*)pThis + 8) = r;
        *(int*)((byte*)pThis + 12) = b;
        return pThis;
    }

    public static unsafe void OperatorDelete(void* p)
    {
        delete(p);
    }

    public static unsafe void* OperatorNew(uint nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Constructs the ATL string that sits at byte offset 20 of the target archive.
    /// </summary>
    [SpecialName]
    public static unsafe CArchive* ArchiveCopy(CArchive* pThis, CArchive* arSrc)
    {
        StringConstruct((ATL.CStringA*)((byte*)pThis + 20));
        return pThis;
    }

    [SpecialName]
    public static unsafe CDumpContext* DumpContextCopy(CDumpContext* pThis, CDumpContext* dcSrc)
    {
        return pThis;
    }

    /// <summary>
    /// Runs the native destructor, then frees the memory only when bit 0 of flags is set, so flags
    /// 0 destroys in place and 1 destroys and deletes; the pointer comes back either way.
    /// </summary>
    public static unsafe void* ShipImageDispose(CShipImage* pThis, uint flags)
    {
        ShipImageDestroy(pThis);
        if ((flags & 1U) != 0U)
        {
            delete((void*)pThis);
        }
        return (void*)pThis;
    }

    /// <summary>
    /// The first int is the head of the node list, so 0 means no blocks are held yet.
    /// </summary>
    [SpecialName]
    public static unsafe ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager* SafeAllocManagerConstruct(ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    /// <summary>
    /// Allocates a block with an 8-byte header and pushes it on the manager's list.
    /// </summary>
    public static unsafe void* SafeAllocManagerAllocate(ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager* pThis, uint nRequestedSize)
    {
        // The header takes 8 bytes, so a request for 100 bytes calls malloc with 108.
        ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode* node = (ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode*)malloc(nRequestedSize + 8U);
        // On a failed malloc the list is left unchanged and null comes back.
        if (node == null)
        {
            return null;
        }
        *(int*)node = *(int*)pThis;
        *(int*)pThis = (int)node;
        // The node's first int now holds the old head and the manager points to the node, so a
        // walk from the head reaches every block; the caller gets the address just past the
        // header, the same one SafeAllocNodeGetData computes.
        return (void*)((byte*)node + 8);
    }

    /// <summary>
    /// The data pointer stays 0 until an allocate call sets it.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.TempBuffer* TempBufferConstruct(ATL.TempBuffer* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    /// <summary>
    /// The first int is the data pointer, and the inline area begins at byte offset 4.
    /// </summary>
    public static unsafe void TempBufferDestroy(ATL.TempBuffer* pThis)
    {
        // Only a heap pointer is freed; data kept in the inline area belongs to the buffer itself.
        if (*(int*)pThis != (int)((byte*)pThis + 4))
        {
            TempBufferFree(pThis);
        }
    }

    public static unsafe sbyte* TempBufferGet(ATL.TempBuffer* pThis)
    {
        // Returns whatever pointer the last allocation stored.
        return (sbyte*)*(int*)pThis;
    }

    public static unsafe sbyte* TempBufferAllocate(ATL.TempBuffer* pThis, uint nElements)
    {
        // Requests up to 128 use the inline area at offset 4, and 129 or more go to the heap.
        if (nElements > 128U)
        {
            TempBufferAllocateHeap(pThis, nElements);
        }
        else
        {
            *(int*)pThis = (int)((byte*)pThis + 4);
        }
        // Returns the data pointer in both cases; a failed heap allocation has already thrown
        // before this point.
        return (sbyte*)*(int*)pThis;
    }

    public static unsafe void ConversionBufferDestroy(ATL.WideToAnsiBuffer* pThis)
    {
        // Same layout as the temp buffer: the data pointer in the first 4 bytes, inline storage
        // from offset 4.
        int allocated = *(int*)pThis;
        // Frees only when the pointer is not the inline area.
        if (allocated != (int)((byte*)pThis + 4))
        {
            free((void*)allocated);
        }
    }

    public static unsafe sbyte* ConversionBufferGet(ATL.WideToAnsiBuffer* pThis)
    {
        return (sbyte*)*(int*)pThis;
    }

    /// <summary>
    /// Byte-count twin of TempBufferAllocate with the same 128 threshold.
    /// </summary>
    public static unsafe sbyte* TempBufferAllocateBytes(ATL.TempBuffer* pThis, uint nBytes)
    {
        if (nBytes > 128U)
        {
            TempBufferAllocateHeap(pThis, nBytes);
        }
        else
        {
            *(int*)pThis = (int)((byte*)pThis + 4);
        }
        return (sbyte*)*(int*)pThis;
    }

    /// <summary>
    /// Frees the stored pointer with no inline check; TempBufferDestroy makes that check before
    /// calling here.
    /// </summary>
    public static unsafe void TempBufferFree(ATL.TempBuffer* pThis)
    {
        free((void*)*(int*)pThis);
    }

    /// <summary>
    /// Converts a wide string to the code page nCodePage into the buffer.
    /// </summary>
    public static unsafe void ConversionBufferInit(ATL.WideToAnsiBuffer* pThis, ushort* psz, uint nCodePage)
    {
        // A null input leaves the data pointer at 0 and converts nothing.
        if (psz == null)
        {
            *(int*)pThis = 0;
        }
        else
        {
            // The length counts the terminator, so it is converted as well.
            int wideLength = lstrlenW(psz) + 1;
            // Room is doubled to leave space for double-byte characters: "abc" gives 4 wide
            // characters and 8 bytes.
            int ansiLength = wideLength << 1;
            // 64 characters give 65 wide characters and 130 bytes, so the heap is used; 63
            // characters give exactly 128 and do not use it.
            if (ansiLength > 128)
            {
                int allocated = (int)malloc((uint)ansiLength);
                *(int*)pThis = allocated;
                // The pointer is stored before this test, so after a failed malloc it holds 0 when
                // the memory code is thrown.
                if (allocated == 0)
                {
                    ThrowHResult(-2147024882);
                }
            }
            // A zero return means the conversion failed, and it is turned into an exception from
            // GetLastError.
            if (WideCharToMultiByte(nCodePage, 0U, psz, wideLength, (sbyte*)*(int*)pThis, ansiLength, null, null) == 0)
            {
                ThrowLastError();
            }
        }
    }

    public static unsafe void* SafeAllocNodeGetData(ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode* pThis)
    {
        // Data starts just past the 8-byte header that holds the list link.
        return (void*)((byte*)pThis + 8);
    }

    public static unsafe void TempBufferAllocateHeap(ATL.TempBuffer* pThis, uint nBytes)
    {
        sbyte* memory = (sbyte*)malloc(nBytes);
        // Throws instead of returning null, so the pointer is only stored after a successful
        // malloc.
        if (memory == null)
        {
            ThrowHResult(-2147024882);
        }
        *(int*)pThis = (int)memory;
    }

    /// <summary>
    /// Same destroy-then-maybe-delete pattern as ShipImageDispose, driven by bit 0 of flags.
    /// </summary>
    public static unsafe void* HStringDispose(HSTRING* pThis, uint flags)
    {
        HStringDestroy(pThis);
        if ((flags & 1U) != 0U)
        {
            delete((void*)pThis);
        }
        return (void*)pThis;
    }

    /// <summary>
    /// Always returns 1 and ignores both byte counts.
    /// </summary>
    public static unsafe int ApplicationEventHandlerOnProgress(ZalriNia.frmApplicationWindow.ApplicationEventHandler* pThis, uint f_iTotalBytesTransmitted, uint f_iTotalBytesToBeSent)
    {
        return 1;
    }

    /// <summary>
    /// Same destroy-then-maybe-delete pattern, for a BITSTRING.
    /// </summary>
    public static unsafe void* BitStringDispose(BITSTRING* pThis, uint flags)
    {
        BitStringDestroy(pThis);
        if ((flags & 1U) != 0U)
        {
            delete((void*)pThis);
        }
        return (void*)pThis;
    }

    /// <summary>
    /// Same pattern, going through ApplicationEventHandlerDestroy.
    /// </summary>
    public static unsafe void* ApplicationEventHandlerDispose(ZalriNia.frmApplicationWindow.ApplicationEventHandler* pThis, uint flags)
    {
        ApplicationEventHandlerDestroy(pThis);
        if ((flags & 1U) != 0U)
        {
            delete((void*)pThis);
        }
        return (void*)pThis;
    }

    public static unsafe void ApplicationEventHandlerDestroy(ZalriNia.frmApplicationWindow.ApplicationEventHandler* pThis)
    {
        // Passes the same pointer, cast to XEventHandler, to EventHandlerDestroy.
        EventHandlerDestroy((XEventHandler*)pThis);
    }

    /// <summary>
    /// Lays out a point as x at byte offset 0 and y at offset 4.
    /// </summary>
    [SpecialName]
    public static unsafe CPoint* PointConstruct(CPoint* pThis, int initX, int initY)
    {
        *(int*)pThis = initX;
        *(int*)((byte*)pThis + 4) = initY;
        return pThis;
    }

    public static string RemoveWhiteSpaces(string f_pStrInput)
    {
        // Works on a copy; string.Copy throws ArgumentNullException for a null input.
        string result = string.Copy(f_pStrInput);
        int found = -1;
        int lastIndex = result.Length - 1;
        int position = lastIndex;
        // Strings shorter than 3 characters, the empty string included, come back unchanged.
        if (lastIndex > 1)
        {
            // Walks back from the end; found ends on the first character of the trailing
            // white-space run, and the loop stops on reaching index 0 without testing it.
            while (char.IsWhiteSpace(result, position))
            {
                found = position;
                position = position - 1;
                if (position == 0)
                {
                    break;
                }
            }
            if (found != -1)
            {
                // "ab  " sets found to 2, and Substring(0, 2) leaves "ab".
                result = result.Substring(0, found);
            }

            // The leading pass runs on the already shortened string.
            position = 0;
            found = -1;
            while (position < result.Length && char.IsWhiteSpace(result, position))
            {
                found = position;
                position = position + 1;
                // This compares with lastIndex, which was taken from the length before trimming.
                if (position == lastIndex)
                {
                    break;
                }
            }
            if (found != -1)
            {
                // "  ab" sets found to 1, and Remove(0, 2) leaves "ab"; an all-blank "   " becomes
                // " " in the first pass and "" here.
                result = result.Remove(0, found + 1);
            }
        }
        return result;
    }
}
