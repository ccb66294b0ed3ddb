// Stand-in for the Windows profile (INI file) readers of kernel32 that Module declares: reads
// "[section]" headers and "key=value" lines of a plain text INI file, keys and sections
// compared without regard to case.
using System;
using System.IO;
using System.Text;

partial class Module
{
    public static int
        GetPrivateProfileString(string section,
        string key,
        string def,
        StringBuilder retVal,
        int size,
        string filePath)
    {
        // A null section or key finds nothing here and gives the default, unlike Windows, which
        // then copies the names of all sections or keys.
        string value = ReadProfileValue(section, key, filePath);
        if (value == null)
            value = def ?? "";
        if (value.Length > size - 1)
            value = value.Substring(0, Math.Max(0, size - 1));
        retVal.Length = 0;
        retVal.Append(value);
        return value.Length;
    }

    public static int
        GetPrivateProfileInt(string f_pStrSection,
        string f_pStrKey,
        int f_nDef,
        string f_pStrFileName)
    {
        string value = ReadProfileValue(f_pStrSection, f_pStrKey, f_pStrFileName);
        if (value == null || value.Length == 0 || !(char.IsDigit(value[0]) || value[0] == '-' || value[0] == '+'))
            return f_nDef;
        return ConvertAToI(value);
    }

    private static string ReadProfileValue(string section, string key, string filePath)
    {
        // A file name without a path is looked up from the current directory here, whereas Windows
        // looks for it in the Windows directory.
        if (!File.Exists(filePath))
            return null;
        bool inSection = false;
        foreach (string raw in File.ReadAllLines(filePath))
        {
            string line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
                inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
            else if (inSection && line.IndexOf('=') > 0
                && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                return line.Substring(line.IndexOf('=') + 1).Trim();
        }
        return null;
    }
}
