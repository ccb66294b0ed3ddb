using System;
using System.Windows.Forms;
using System.Text;
using ZalriNia;

/// <summary>
/// Holds native window handles, as uint, for controls of the firmware file dialog, and clears their
/// text with WM_SETTEXT.
/// </summary>
public	class	COpenFirmWareFileDialog
{
	/// <summary>
	/// Win32 message that replaces a window's text; sent with an empty string it empties the
	/// control.
	/// </summary>
	private const uint		WM_SETTEXT = 0x000C;
	/// <summary>
	/// 0 means no dialog handle has been stored yet.
	/// </summary>
	private uint			m_lastDialogHandle;
	private System.Text.StringBuilder m_cfilenameBuild;
	public String				m_cfilename;
	public String				m_pfilename;
	private bool			m_flag;
	private uint			m_lbProduct, m_lbRevision, m_lbDate, m_lbFileDescription;
	/// <summary>
	/// Handles of the edit controls emptied by ClearFields; they stay 0 until assigned.
	/// </summary>
	private uint			m_tbFileDescrition, m_tbProduct, m_tbRevision, m_tbdate;
	bool					m_bIsFromConfigure;	

	private string GetStringLiteral(string f_pStrLiteralId)
	{
		return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
	}
	public COpenFirmWareFileDialog(bool f_bIsFromConfigure)
	{
		
		m_lastDialogHandle = 0;
		m_cfilenameBuild = new StringBuilder(255);
		m_flag = true;
		m_bIsFromConfigure = f_bIsFromConfigure;
	}
	/// <summary>
	/// Leaves the same state as passing false to the other constructor.
	/// </summary>
	public COpenFirmWareFileDialog()
	{
		m_bIsFromConfigure = false;
		m_lastDialogHandle = 0;
		m_cfilenameBuild = new StringBuilder(255);
		m_flag = true;
	}

	//<b>IsEndsWith()</b> is a helper function defined inside for checking whether
	//the file name ends with the given extension
	//Returns TRUE or FALSE based on the file name extension
	public bool IsEndsWith(string f_filename, string f_ext)
	{
		// EndsWith(string) compares case- and culture-sensitively, so ".BIN" does not match
		// ".bin". A null file name throws.
		return f_filename.EndsWith(f_ext);
	}

	//<b>ClearFields()</b> is a helper function defined for clearing all the Edit Controls 
	//displaying the FileDescription, Product, FileReviosion, Date on the
	//FirmWareDownload Dialog Box
	//This function executes depending upon the flag input 
	public void ClearFields(bool f_bIsFromConfigure)
	{
		// From the configure path only the file description is emptied; product, revision and date
		// keep their text.
		if(!f_bIsFromConfigure)
		{
			VXSendMessage(m_tbFileDescrition, WM_SETTEXT, 0, "");
			VXSendMessage(m_tbProduct, WM_SETTEXT, 0, "");
			VXSendMessage(m_tbRevision, WM_SETTEXT, 0, "");
			VXSendMessage(m_tbdate, WM_SETTEXT, 0, "");
		}
		else
		{
			VXSendMessage(m_tbFileDescrition, WM_SETTEXT, 0, "");
		}
	

	}

	//Function for sending some messages to the application-defined or control-defined windows.
	public static uint VXSendMessage(uint Hdc, uint Msg_Const, uint wParam, string lParam)
	{
		// The result of SendMessage is dropped, so this always returns 0 whatever the control
		// answered.
		Module.SendMessage(Hdc, Msg_Const, wParam, lParam);
		return 0;
	}
	//Finds the first child window(control in our case) that matches the specified class and wndow name.
	public static uint VXFindWindowEx(uint hwndParent, uint hwndChildAfter, string lpszClass, string lpszWindow)
	{
		return Module.FindWindowEx(hwndParent, hwndChildAfter, lpszClass, lpszWindow);
	}
	//Changes the size, position and Z order of a child, pop up, or top level window.
	public static uint VXSetWindowPos(uint hwnd, int hwndAfter, int X, int Y, int cx, int cy, uint uFlags)
	{
		return Module.SetWindowPos(hwnd, hwndAfter, X, Y, cx, cy, uFlags);
	}
	//Creates an overlapped, pop-up, or child window with an extended window style.
	//(control in our case)
	public static uint VXCreateWindow(uint ExFlags, String ClassName, String WindowName, uint Style, int X, int Y, int cx, int cy, uint ParentWnd, uint Menu, uint Instance, IntPtr Context)
	{
		IntPtr	tempIntPtr;
		tempIntPtr = new IntPtr(0);
		return Module.CreateWindowEx(ExFlags, ClassName, WindowName, Style, X, Y,
			cx, cy, ParentWnd, Menu, Instance, tempIntPtr);
	}
	//Retrieves information about the specified window (control)
	public static uint VXGetWindowLong(uint hwnd, int index)
	{
		return Module.GetWindowLong(hwnd, index);
	}
	//Retrieves the window handle for a control in a dialog box
	public static uint VXGetDlgItem(uint hwnd, int CtrlId)
	{
		return Module.GetDlgItem(hwnd, CtrlId);
	}
	//Retrieves the text (String Value) of a control in a dialog box.
	public static uint VXGetDlgItemText(uint hwnd, int CtrlId, StringBuilder Text, int Index)
	{
		return Module.GetDlgItemText(hwnd, CtrlId, Text, Index);
	}
	//Creates a logical font that has the specified characteristics.
	public static uint VXCreateFont(int Height, int Width, int escapement, int orientation, uint weight, uint fdwItalic, uint fdwUnderline, uint fdwStrikeOut, uint fdwCharSet, uint fwdOutputPrecision, uint fdwClipPreecision, uint fdwQuality, uint fdwPitchAndFamily, string face)
	{
		return Module.CreateFont(Height, Width, escapement, orientation,
			weight, fdwItalic, fdwUnderline, fdwStrikeOut,
			fdwCharSet, fwdOutputPrecision, fdwClipPreecision,
			fdwQuality, fdwPitchAndFamily, face);
	}

}
