using System;
using System.IO;
using System.Resources;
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

	/// <summary>
	/// Returns the stored value of f_path (the last segment names the value, the rest is a subkey
	/// of REGPATH), or null when the key or value is missing.
	/// </summary>
	public static String ReadSetting(String f_path)
	{
		int nSep = f_path.LastIndexOf('\\');
		using (RegistryKey key = GetRootKey().OpenSubKey(GetKeyPath(f_path, nSep)))
		{
			Object value = key == null ? null : key.GetValue(f_path.Substring(nSep + 1));
			return value == null ? null : value.ToString();
		}
	}

	public static void WriteSetting(String f_path, int f_value)
	{
		WriteSetting(f_path, (Object)f_value);
	}

	public static void WriteSetting(String f_path, String f_value)
	{
		WriteSetting(f_path, (Object)f_value);
	}

	private static void WriteSetting(String f_path, Object f_value)
	{
		int nSep = f_path.LastIndexOf('\\');
		using (RegistryKey key = GetRootKey().CreateSubKey(GetKeyPath(f_path, nSep)))
		{
			key.SetValue(f_path.Substring(nSep + 1), f_value);
		}
	}

	private static RegistryKey GetRootKey()
	{
		return m_PlaceToLocalMachine ? Registry.LocalMachine : Registry.CurrentUser;
	}

	private static String GetKeyPath(String f_path, int f_nSep)
	{
		return f_nSep < 0 ? REGPATH : REGPATH + "\\" + f_path.Substring(0, f_nSep);
	}

	/// <summary>
	/// The text with the given id from the program's string table (Strings.resx), or the id
	/// itself when the table has no such text.
	/// </summary>
	public static String GetStringLiteral(String f_pStrLiteralId)
	{
		if (m_pStringTable == null)
			m_pStringTable = new ResourceManager("ZalriNia.Strings", typeof(CApplicationSettings).Assembly);
		String pStrText = m_pStringTable.GetString(f_pStrLiteralId);
		return pStrText != null ? pStrText : f_pStrLiteralId;
	}

	private static ResourceManager m_pStringTable;

	public	static	String	GetTemporaryFileName()
	{
		return Path.GetTempFileName();
	}
}
