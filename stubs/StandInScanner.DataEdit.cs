// Stand-in for the scanner's prefix/suffix and data format tables (part of the stand-in scanner,
// stubs/StandInScanner.cs). Every PREBK2 or SUFBK2 "<code id><data in hex>" and DFMBK3
// "<primary><terminal id><code id><length><commands>" it is sent is kept as one entry of its
// table; an entry with the same key (code id; primary, terminal, code id and length for a format)
// replaces the older one. PREDFT, SUFDFT and DFMDFT empty their table, DEFALT all three;
// "<name>?" answers the table's entries separated by ','. A value that is no such entry is left
// to the plain text setting of that name.
using System;
using System.Collections.Generic;

internal unsafe partial class StandInScanner
{
    private readonly Dictionary<string, List<string>> m_DataEditTables = new Dictionary<string, List<string>>();

    /// <summary>Handles the table commands; false leaves the command to the settings.</summary>
    private bool ExecuteDataEdit(string f_strName, string f_strValue, out string f_strReply)
    {
        f_strReply = null;
        if (f_strName == "DEFALT")
            m_DataEditTables.Clear();
        string table = f_strName == "PREDFT" ? "PREBK2" : f_strName == "SUFDFT" ? "SUFBK2" : f_strName == "DFMDFT" ? "DFMBK3" : f_strName;
        if ((table != "PREBK2" && table != "SUFBK2" && table != "DFMBK3") || f_strValue == "*" || f_strValue == "^")
            return false;
        List<string> entries;
        if (!m_DataEditTables.TryGetValue(table, out entries))
            m_DataEditTables[table] = entries = new List<string>();
        int keyLength = table == "DFMBK3" ? 10 : 2;
        if (table != f_strName)
        {
            entries.Clear();
            f_strReply = f_strName + ACK;
        }
        else if (f_strValue == "?")
            f_strReply = f_strName + string.Join(",", entries.ToArray()) + ACK;
        else if (!IsDataEditEntry(f_strValue, keyLength, table == "DFMBK3"))
            return false;
        else
        {
            entries.RemoveAll(entry => string.CompareOrdinal(entry, 0, f_strValue, 0, keyLength) == 0);
            entries.Add(f_strValue);
            f_strReply = f_strName + f_strValue + ACK;
        }
        return true;
    }

    /// <summary>
    /// A key of f_nKeyLength characters (a format's: 1 digit, 3 digits, 2 hex digits, 4 digits)
    /// followed by data: hex pairs for a prefix or suffix, commands for a format; 200 characters
    /// at most.
    /// </summary>
    private static bool IsDataEditEntry(string f_strValue, int f_nKeyLength, bool f_bFormat)
    {
        if (f_strValue.Length <= f_nKeyLength || f_strValue.Length > 200 || (!f_bFormat && f_strValue.Length % 2 != 0))
            return false;
        for (int i = 0; i < f_strValue.Length; i++)
        {
            bool digitOnly = f_bFormat && i < f_nKeyLength && (i < 4 || i >= 6);
            if (digitOnly ? !char.IsDigit(f_strValue[i]) : !Uri.IsHexDigit(f_strValue[i]))
                return false;
        }
        return true;
    }
}
