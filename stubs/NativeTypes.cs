// Stand-in for the native C++ types (MFC, ATL, the device and imaging libraries) that the lost
// native half of the program declared. They appear only in signatures of Module's functions and
// are handled through pointers, so each is an empty struct unless code reads its fields.
using System.Runtime.InteropServices;

public struct CDeviceHandler { }
public struct CDeviceSession { }
public struct CCommunicationHandler { }
public struct CSerialCommunicationHandler { }
/// <summary>
/// The base of the program's event handlers: the device layer calls these function pointers
/// (a ReceivedDataDelegate and a progress callback) when data or progress arrives.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct XEventHandler { public System.IntPtr m_pfnOnData; public System.IntPtr m_pfnOnProgress; }
public struct CDib { }
public struct CDibDoc { }
public struct CKim { }
public struct CShipImage { }
public struct CFile { }
public struct CDC { }
public struct CBrush { }
public struct CArchive { }
public struct CDumpContext { }
public struct HSTRING { }
public struct BITSTRING { }
public struct HIMAGE { }
public struct HTAG { }
[StructLayout(LayoutKind.Sequential)]
public struct CSize { public int cx, cy; }
[StructLayout(LayoutKind.Sequential)]
public struct CPoint { public int x, y; }
[StructLayout(LayoutKind.Sequential)]
public struct CRect { public int left, top, right, bottom; }
[StructLayout(LayoutKind.Sequential)]
public struct tagRECT { public int left, top, right, bottom; }
[StructLayout(LayoutKind.Sequential)]
public struct tagSIZE { public int cx, cy; }
public struct _OSVERSIONINFOA { }
/// <summary>How the device takes an image: exposure, gain and the illumination LEDs.</summary>
public struct _tagIMAGE_ACQUISITION { public int nExposure, nGain, nGreenLEDs, nRedLEDs; }
/// <summary>How the device sends an image: the window and the processing applied before sending.</summary>
public struct _tagIMAGE_TRANSFER
{
	public int nLeft, nTop, nRight, nBottom, nJpegQualFactor, bHistogram, nUltraText, nEdgeSharpen;
	public byte ucFlipImage;
	public uint unGamma;
}

namespace ATL
{
	public struct CStringA { }
	public struct CFileTimeSpan { }
	public struct TempBuffer { }
	public struct WideToAnsiBuffer { }
	namespace _ATL_SAFE_ALLOCA_IMPL
	{
		public struct CAtlSafeAllocBufferManager
		{
			public struct CAtlSafeAllocBufferNode { }
		}
	}
}

namespace BarCodeImages
{
	/// <summary>What waAztecEncodeFile encodes: nDataLength bytes at pData, nXDimension pixels per module.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct AztecInput_t { public sbyte* pData; public int nDataLength; public int nXDimension; }
}

/// <summary>The bar-code library's namespace, which CloningBarCodeDlg imports; no type of it is used.</summary>
namespace pmfdig
{
}
