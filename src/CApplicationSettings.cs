using System;
using System.IO;
using Microsoft.Win32;


public partial class CApplicationSettings
{
	public static bool m_PlaceToLocalMachine = true;
	public static string REGPATH = "Software\\PellaNo\\Uniflow\\PowerImage"; /*Should be changed if we have different registry path for different applications*/

	private CApplicationSettings()
	{
	}

	/// <summary>
	/// Returns f_default_val only when the stored value is null; any other object comes back
	/// through its ToString.
	/// </summary>
	public static String ReadSetting(String f_path, String f_default_val)
	{
		Object	llResult	= ReadSetting(f_path);
		
		if(llResult != null)
			return llResult.ToString();
		
		return f_default_val;
	}

	public	static	String	GetTemporaryFileName()
	{
		return Path.GetTempFileName();
	}
}
