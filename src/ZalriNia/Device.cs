/*
 * Device holds one device's configuration: the settings read from its device data file, the
 * symbology/code id and terminal name/number lists, and the prefix/suffix and data format tables
 * (nine per-table lists plus one aux list of each). LoadSettings fills the settings and lists.
 * Device replies (SetValuesFromReply) and user edits then update each setting's per-table current
 * values, which GetWriteCommandString and GetDataEditCommands turn into device command strings;
 * SortWriteReply sorts the answer to a write. The nine table arrays are static, so every Device
 * instance shares them, and m_nCurrentTable picks which table's values are read and written.
 * WriteMemory sends a firmware file through the device layer, and ReportProgress shows transfer
 * progress in m_pDownloadPrgBar.
 */
namespace ZalriNia;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime;
using System.Windows;
using System.Windows.Forms;
using Microsoft;
using Microsoft.VisualBasic;

[Serializable]
public partial class Device : IDisposable
{
    /// <summary>
    /// Only written by SetCommPort and read by GetCommPort here.
    /// </summary>
    protected string m_strCommPort;
    /// <summary>
    /// DeviceSetting objects in data file row order, at most one per command because LoadSettings
    /// skips repeats; GetSettingsTableIndex searches it front to back.
    /// </summary>
    public ArrayList m_ObArraySettings;

    //Prefix/Suffix table entries	(one per table)
    public static ArrayList[] m_ObArrayPrefixSuffix;
    /// <summary>
    /// A single list, not one per table, of PreSufEntry objects for the aux port;
    /// GetDataEditCommands emits it only when IsAuxPortPresent is true.
    /// </summary>
    public ArrayList m_ObArrayAuxPrefixSuffix;

    //Keyboard Formatting table entries (one per table)
    public static ArrayList[] m_ObArrayFormat;
    /// <summary>
    /// FormatKeyEntry objects for the aux port, handled like m_ObArrayAuxPrefixSuffix.
    /// </summary>
    public ArrayList m_ObArrayAuxFormat;

    /// <summary>
    /// Parallel to m_strarrayTerminalName by index: AddDataEditCommands replaces a format key's
    /// terminal name with the number at the same index.
    /// </summary>
    public ArrayList m_strarrayTerminalNumber;	//103 byte 0x83 through 0xFF
    public string m_strEORCharacter;			//132 byte 0x84

    //Code Ids
    //Input - One 3-char code id per entry
    //Output - Code Id string is stored here for each table.
    public System.Collections.Specialized.StringCollection m_strarraySymbolName;
    /// <summary>
    /// Parallel to m_strarraySymbolName: the code id at index i belongs to the symbology name at
    /// index i, and GetCodeID looks it up by that name.
    /// </summary>
    public System.Collections.Specialized.StringCollection m_strarrayCodeID;
    /// <summary>
    /// Filled from TERMINAL rows in the same order as m_strarrayTerminalNumber.
    /// </summary>
    public System.Collections.Specialized.StringCollection m_strarrayTerminalName;
    /// <summary>
    /// Indexes each setting's m_strarrayCurrent, which has m_nTables entries, and the nine static
    /// tables, so it must stay below both counts.
    /// </summary>
    public int m_nCurrentTable = 0;	//Set by the Edit Field/Tables button 
    /// <summary>
    /// The constructor sets 1, and LoadSettings never leaves it below 1; it decides how many
    /// current values each setting keeps.
    /// </summary>
    public int m_nTables;
    /// <summary>
    /// Set by SetDataEditWizardMode at the end of LoadSettings.
    /// </summary>
    public bool m_bDataEditWizardMode = false;
    public bool m_bNewCodeIdSupport = false;
    public int m_nDeviceType;
    /// <summary>
    /// Set by LoadSettings; IsRevisionCompatible dereferences it, so settings must be loaded first.
    /// </summary>
    public DeviceName m_pDeviceName;

    /// <summary>
    /// Kept out of serialization because it is a window; it stays null until a caller assigns it,
    /// and SetFocus dereferences it.
    /// </summary>
    [NonSerialized()]
    public FormConfigureProgressBar m_pDownloadPrgBar;

    /// <summary>
    /// Only the nine slots are created here; the lists in them are created by LoadDataEditDefaults
    /// when the first instance is constructed.
    /// </summary>
    static Device()
    {
        m_ObArrayPrefixSuffix = new ArrayList[9];
        m_ObArrayFormat = new ArrayList[9];
    }

    /// <summary>
    /// The final LoadDataEditDefaults(true) allocates any missing table lists and also empties all
    /// nine static tables, so constructing a Device clears tables that other instances share.
    /// </summary>
    public Device()
    {
        m_ObArraySettings = new ArrayList();
        m_ObArrayAuxPrefixSuffix = new ArrayList();
        m_ObArrayAuxFormat = new ArrayList();
        m_strarrayTerminalNumber = new ArrayList();
        m_strarraySymbolName = new StringCollection();
        m_strarrayCodeID = new StringCollection();
        m_strarrayTerminalName = new StringCollection();
        m_strEORCharacter = "";
        m_nTables = 1;
        LoadDataEditDefaults(true);
    }

    /// <summary>
    /// Loads the device's settings from its device data file (columns as ConfigureManager reads
    /// them, plus 5 product list, 6 default, 7 range "min-max" or "S-max" for a text, 10 "ONE" for
    /// a setting kept per table, 12 the stored values beside the group list's texts). SYMBOL
    /// rows name a symbology (label) and its code id (default), TERMINAL rows a terminal and its
    /// number.
    /// </summary>
    public void LoadSettings(DeviceName f_pDeviceName, MatrixDeviceDataFile f_pDataFile)
    {
        // Must be set before the IsMatch product filter below uses it.
        m_pDeviceName = f_pDeviceName;
        // A parsed value below 1 is raised to 1, so every setting gets at least one current value.
        m_nTables = Math.Max(1, Module.ConvertAToI(f_pDeviceName.GetItem("Tables")));
        // Only the settings list is emptied; the symbol and terminal lists are appended to, so a
        // second LoadSettings call repeats their entries.
        m_ObArraySettings.Clear();
        for (int nRow = 0; nRow < f_pDataFile.GetNumTableEntries(); nRow++)
        {
            ArrayList strarrayRow = new ArrayList();
            // Columns up to index 12 are read by position, so a row with fewer than 13 columns
            // makes the indexing throw.
            f_pDataFile.GetRow(nRow, ref strarrayRow);
            string strCmd = (string)strarrayRow[0], strType = (string)strarrayRow[3], strProducts = (string)strarrayRow[5];
            string strDefault = (string)strarrayRow[6], strRange = (string)strarrayRow[7];
            // An empty product list keeps the row for every device; otherwise the row is kept only
            // when the device name matches the list.
            if (strProducts.Length > 0 && !m_pDeviceName.IsMatch(ref strProducts))
                continue;
            // SYMBOL and TERMINAL rows are handled before the empty-command test, so they are kept
            // even when they have no command.
            if (strType == "SYMBOL")
            {
                m_strarraySymbolName.Add((string)strarrayRow[2]);
                m_strarrayCodeID.Add(strDefault);
                continue;
            }
            if (strType == "TERMINAL")
            {
                m_strarrayTerminalName.Add((string)strarrayRow[2]);
                m_strarrayTerminalNumber.Add(strDefault);
                continue;
            }
            // A repeated command keeps the first row's setting; later rows with the same command
            // are skipped.
            if (strCmd.Length == 0 || GetSettingsTableIndex(strCmd) >= 0)
                continue;

            DeviceSetting pSetting = new DeviceSetting();
            pSetting.m_strCmd = strCmd;
            pSetting.m_strDefault = strDefault;
            // Example: "3-8" gives min 3 and max 8; "S-20" gives min 0 and max 20, a text of up to
            // 20 characters. With no dash, or a dash in first place, both stay 0, and IsReadOnly
            // then reports the setting as read-only.
            int nDash = strRange.IndexOf('-');
            if (nDash > 0)
            {
                pSetting.m_nMin = strRange.StartsWith("S") ? 0 : Module.ConvertAToI(strRange.Substring(0, nDash));
                pSetting.m_nMax = Module.ConvertAToI(strRange.Substring(nDash + 1));
            }
            // Any value other than "ONE" in column 10, including an empty one, marks the setting
            // as shared, so SetCurrentValue writes the value into every table.
            pSetting.m_bSameForAllTables = (string)strarrayRow[10] != "ONE";
            pSetting.m_strarrayFileList = SplitList((string)strarrayRow[8]);
            pSetting.m_strarrayList = SplitList((string)strarrayRow[12]);
            // One entry per table, each starting at the default, so GetCurrentValue finds a value
            // for any table index below m_nTables.
            pSetting.m_strarrayCurrent = new ArrayList();
            for (int i = 0; i < m_nTables; i++)
                pSetting.m_strarrayCurrent.Add(strDefault);
            m_ObArraySettings.Add(pSetting);
        }
        // Must come after the loop because it scans the finished settings list.
        SetDataEditWizardMode();
    }

    /// <summary>
    /// An empty string gives an empty list, not one empty item; "a, b" gives "a" and "b".
    /// </summary>
    private static ArrayList SplitList(string f_strList)
    {
        ArrayList strarrayList = new ArrayList();
        if (f_strList.Length > 0)
            foreach (string strItem in f_strList.Split(','))
                strarrayList.Add(strItem.Trim());
        return strarrayList;
    }

    /// <summary>
    /// Takes the values of a device reply ("&lt;cmd&gt;&lt;value&gt;" + status, ';' or '.' between) into
    /// the settings: each acknowledged command that the device has sets its current value.
    /// </summary>
    public void SetValuesFromReply(string f_strReply)
    {
        // Example: "232BAD5\x06;PRE_EN1\x06." splits into "232BAD5\x06", "PRE_EN1\x06" and a
        // trailing empty piece, which the length test drops.
        foreach (string strAnswer in f_strReply.Split(';', '.'))
        {
            // A piece needs the six-character command plus the status character, and that status
            // must be ACK ('\x06'); a piece of exactly 7 characters gives an empty value.
            if (strAnswer.Length < 7 || strAnswer[strAnswer.Length - 1] != '\x06')
                continue;
            // The command is the first six characters, and the value is everything between it and
            // the final status character: "232BAD5\x06" gives command "232BAD" and value "5".
            // Unknown commands are ignored.
            int nIndex = GetSettingsTableIndex(strAnswer.Substring(0, 6));
            if (nIndex >= 0)
                ((DeviceSetting)m_ObArraySettings[nIndex]).SetCurrentValue(this, strAnswer.Substring(6, strAnswer.Length - 7));
        }
    }

    /// <summary>
    /// Empties the prefix/suffix and format tables, all nine or only the current one, and the aux
    /// lists: the state the device's PREDFT, SUFDFT and DFMDFT commands leave. Allocates each
    /// table's list on first use.
    /// </summary>
    private void LoadDataEditDefaults(bool f_bAllTables)
    {
        // Walks all nine slots, not just m_nTables, so every slot is allocated even when the
        // device has fewer tables.
        for (int i = 0; i < 9; i++)
        {
            if (m_ObArrayPrefixSuffix[i] == null)
                m_ObArrayPrefixSuffix[i] = new ArrayList();
            if (m_ObArrayFormat[i] == null)
                m_ObArrayFormat[i] = new ArrayList();
            // With f_bAllTables false only m_nCurrentTable's lists are cleared, while the aux
            // lists below are cleared in both cases.
            if (f_bAllTables || i == m_nCurrentTable)
            {
                m_ObArrayPrefixSuffix[i].Clear();
                m_ObArrayFormat[i].Clear();
            }
        }
        m_ObArrayAuxPrefixSuffix.Clear();
        m_ObArrayAuxFormat.Clear();
    }

    /// <summary>
    /// Sends the firmware file to the device through the device layer, into its flash or its RAM;
    /// f_strResult receives the device's answer. With a compression mode the file is Intel HEX: it
    /// is packed (Intel.Compress, progress in m_pDownloadPrgBar, which must be set) and nothing is
    /// sent when a record is bad. Other files are sent as they are.
    /// </summary>
    public unsafe bool WriteMemory(string f_strFilename, ref string f_strResult, int f_nCompressionMode = 0, bool f_bWaitForSecondACK = true, bool f_bWriteToFlash = true)
    {
        byte[] data;
        if (f_nCompressionMode != 0)
        {
            Intel pIntel = new Intel(f_strFilename);
            bool bPacked = pIntel.Compress(m_pDownloadPrgBar);
            // When Compress fails, the array is left empty and the copy is skipped.
            data = new byte[bPacked ? pIntel.GetCompressedSize() : 0];
            if (bPacked)
                System.Runtime.InteropServices.Marshal.Copy((IntPtr)pIntel.m_pCompressedIntel, data, 0, data.Length);
            // The compressed buffer goes to Module.delete whether or not packing succeeded, before
            // the failure return.
            Module.delete(pIntel.m_pCompressedIntel);
            if (!bPacked)
            {
                f_strResult = GetStringLiteral("IDS_DOWNLOAD_BAD_HEX_FILE");
                return false;
            }
        }
        else
            data = System.IO.File.ReadAllBytes(f_strFilename);
        // A 256-byte answer buffer for the device layer; its first byte is zeroed so that an
        // untouched buffer reads back as an empty string.
        sbyte* pResult = stackalloc sbyte[256];
        pResult[0] = 0;
        int nRet;
        // fixed pins the managed array so the pointer stays valid for the whole native call.
        fixed (byte* pData = data)
        {
            nRet = Module.DeviceHandlerSendData(Module.GetDeviceHandler(), (sbyte*)pData, data.Length, pResult, f_bWaitForSecondACK, f_bWriteToFlash, false);
        }
        // new string(sbyte*) reads the answer up to its first zero byte.
        f_strResult = new string(pResult);
        // The device layer's nonzero return is taken as success.
        return nRet != 0;
    }

    protected uint m_nSynSpecRev;
    protected bool m_bUseCts = false;

    /// <summary>
    /// Returns the index of the first setting whose command compares equal (case-sensitive,
    /// culture-aware String.Compare), or -1 when none does.
    /// </summary>
    public int GetSettingsTableIndex(string f_pStrCmd)
    {
        int i, iCount;
        iCount = m_ObArraySettings.Count;
        for (i = 0; i < iCount; i++)
        {
            if (String.Compare(((DeviceSetting)m_ObArraySettings[i]).m_strCmd, f_pStrCmd) == 0)
            {
                return i;
            }
        }
        return -1;
    }

    public void SetCommPort(string f_strCommPort)
    {
        m_strCommPort = f_strCommPort;
    }

    public int GetCurrentTable()
    {
        return m_nCurrentTable;
    }

    public string GetCommPort()
    {
        return m_strCommPort;
    }
    /// <summary>
    /// After LoadSettings this is at least 1.
    /// </summary>
    public uint GetNumberOfTables()
    {
        return (uint)m_nTables;
    }
    /// <summary>
    /// Disposes every PreSufEntry and FormatKeyEntry before clearing its list, then calls
    /// LoadDataEditDefaults, which clears the same lists again. The nine lists must already exist,
    /// which the constructor ensures, and a list holding any other type makes the cast throw.
    /// </summary>
    public void DefaultDataEditCmds(bool f_bAllTables)
    {
        int i, j, k, m, n;

        //Clear out old prefix/suffix / data formatter tables and restore the defaults
        if (f_bAllTables == true)
        {
            //Clear out old local copy of the prefix/suffix & data formatter tables
            for (i = 0; i < 9; i++)
            {
                // All nine static tables are disposed, including those beyond m_nTables.
                for (j = 0; j < m_ObArrayPrefixSuffix[i].Count; j++)
                {
                    ((PreSufEntry)m_ObArrayPrefixSuffix[i][j]).Dispose();
                }
                m_ObArrayPrefixSuffix[i].Clear();

                for (k = 0; k < m_ObArrayFormat[i].Count; k++)
                {
                    ((FormatKeyEntry)m_ObArrayFormat[i][k]).Dispose();
                }
                m_ObArrayFormat[i].Clear();
            }
        }
        else
        {
            // Only the current table is cleared here; the aux lists below are disposed and emptied
            // in both branches.
            for (j = 0; j < m_ObArrayPrefixSuffix[m_nCurrentTable].Count; j++)
            {
                ((PreSufEntry)m_ObArrayPrefixSuffix[m_nCurrentTable][j]).Dispose();
            }
            m_ObArrayPrefixSuffix[m_nCurrentTable].Clear();

            for (k = 0; k < m_ObArrayFormat[m_nCurrentTable].Count; k++)
            {
                ((FormatKeyEntry)m_ObArrayFormat[m_nCurrentTable][k]).Dispose();
            }
            m_ObArrayFormat[m_nCurrentTable].Clear();
        }

        for (m = 0; m < m_ObArrayAuxPrefixSuffix.Count; m++)
        {
            ((PreSufEntry)m_ObArrayAuxPrefixSuffix[m]).Dispose();
        }
        m_ObArrayAuxPrefixSuffix.Clear();

        //Clear out old local copy of the AUX Port data formatter table
        for (n = 0; n < m_ObArrayAuxFormat.Count; n++)
        {
            ((FormatKeyEntry)m_ObArrayAuxFormat[n]).Dispose();
        }
        m_ObArrayAuxFormat.Clear();

        //Load the defaults into our local copy of the tables.
        LoadDataEditDefaults(f_bAllTables);
    }
    /// <summary>
    /// The C# literal is a backslash followed by "[0x80]", the escape that GetHexData turns into
    /// the byte "80".
    /// </summary>
    public String GetPrefixSuffixCodeIDString()
    {
        return "\\[0x80]";
    }

    /// <summary>
    /// Writes the two states into the DFM_EN and AXD_EN settings for the current table only, even
    /// when the setting is shared. It leaves m_bDefaultModified alone, so GetSettingCommands
    /// without f_bAllSettings does not pick these changes up. The ref parameters are only read.
    /// </summary>
    public void SetFormatterCommands(ref String f_pStrFormatState, ref String f_pStrAuxFormatState)
    {
        DeviceSetting pDevSetting;

        int i = 0;
        // The if plus do-while acts as a plain while loop, so an empty settings list does nothing.
        if (i < m_ObArraySettings.Count)
        {
            do
            {

                pDevSetting = (DeviceSetting)m_ObArraySettings[i];
                if (pDevSetting.m_strCmd == "DFM_EN")
                {
                    pDevSetting.m_strarrayCurrent[m_nCurrentTable] = f_pStrFormatState;
                }
                if (pDevSetting.m_strCmd == "AXD_EN")
                {
                    pDevSetting.m_strarrayCurrent[m_nCurrentTable] = f_pStrAuxFormatState;
                }
                i++;
            } while (i < m_ObArraySettings.Count);
        }
    }

    /// <summary>
    /// Same pattern as SetFormatterCommands, for PRE_EN, SUF_EN, CODIDX and AIMIDX, writing only
    /// the current table's entry.
    /// </summary>
    public void SetPrefixCommands(ref String f_pStrPrefixOn, ref String f_pStrSuffixOn, ref String f_pStrCodeIDState, ref String f_pStrAimIDState)
    {
        DeviceSetting pDevSetting;

        int i = 0;
        if (i < m_ObArraySettings.Count)
        {
            do
            {
                pDevSetting = (DeviceSetting)m_ObArraySettings[i];
                if (pDevSetting.m_strCmd == "PRE_EN")
                {
                    pDevSetting.m_strarrayCurrent[m_nCurrentTable] = f_pStrPrefixOn;
                }
                else if (pDevSetting.m_strCmd == "SUF_EN")
                {
                    pDevSetting.m_strarrayCurrent[m_nCurrentTable] = f_pStrSuffixOn;
                }
                else if (pDevSetting.m_strCmd == "CODIDX")
                {
                    pDevSetting.m_strarrayCurrent[m_nCurrentTable] = f_pStrCodeIDState;
                }
                else if (pDevSetting.m_strCmd == "AIMIDX")
                {
                    pDevSetting.m_strarrayCurrent[m_nCurrentTable] = f_pStrAimIDState;
                }
                i++;
            } while (i < m_ObArraySettings.Count);
        }
    }
    /// <summary>
    /// The commands that write the prefix/suffix and data format tables to the device: PREDFT,
    /// SUFDFT and DFMDFT empty them, then each entry of the current table (or of every table) follows
    /// as one command, PREBK2 or SUFBK2 "&lt;code id&gt;&lt;data in hex&gt;" and DFMBK3 "&lt;primary 0-3&gt;
    /// &lt;terminal id, 3 digits&gt;&lt;code id&gt;&lt;length, 4 digits, 9999 any&gt;&lt;commands&gt;"; the aux port's
    /// entries (AXPBK2, AXSBK2, AXDBK3) after AXPCA2, AXSCA2 and AXDCA3 when the device has one.
    /// The commands are separated by ';', with none after the last.
    /// </summary>
    public string GetDataEditCommands(bool f_bAllTables)
    {
        // The three clearing commands always come first, even when every table is empty. Example:
        // one prefix entry with an unknown symbology and data "AB" gives
        // "PREDFT;SUFDFT;DFMDFT;PREBK2994142".
        ArrayList strarrayCommands = new ArrayList(new string[] { "PREDFT", "SUFDFT", "DFMDFT" });
        // Stops at m_nTables, so the static tables past the device's table count are never sent.
        for (int i = 0; i < m_nTables; i++)
        {
            if (f_bAllTables || i == m_nCurrentTable)
                AddDataEditCommands(strarrayCommands, m_ObArrayPrefixSuffix[i], m_ObArrayFormat[i], "PREBK2", "SUFBK2", "DFMBK3");
        }
        // The aux port counts as present only when the device data file defined an AXPBK2 setting.
        if (IsAuxPortPresent())
        {
            strarrayCommands.AddRange(new string[] { "AXPCA2", "AXSCA2", "AXDCA3" });
            AddDataEditCommands(strarrayCommands, m_ObArrayAuxPrefixSuffix, m_ObArrayAuxFormat, "AXPBK2", "AXSBK2", "AXDBK3");
        }
        // Unlike GetWriteCommandString, no '.' is appended after the last command.
        return String.Join(";", (string[])strarrayCommands.ToArray(typeof(string)));
    }

    /// <summary>
    /// Appends all prefix/suffix entries first and then all format entries, each list in its stored
    /// order.
    /// </summary>
    private void AddDataEditCommands(ArrayList f_strarrayCommands, ArrayList f_ObArrayPrefixSuffix, ArrayList f_ObArrayFormat, string f_strPrefixCmd, string f_strSuffixCmd, string f_strFormatCmd)
    {
        foreach (PreSufEntry pEntry in f_ObArrayPrefixSuffix)
            f_strarrayCommands.Add((pEntry.IsAPrefix() ? f_strPrefixCmd : f_strSuffixCmd) + GetCodeID(pEntry.GetSymbology()) + GetHexData(pEntry.GetData()));

        foreach (FormatKeyEntry pKey in f_ObArrayFormat)
        {
            // strPrimary starts as null and is filled through GetPrimary's ref parameter; null or
            // empty becomes "0" below.
            string strPrimary = null, strTermID = pKey.GetTermID(), strLength = pKey.GetCodeLength();
            pKey.GetPrimary(ref strPrimary);
            // The key's terminal id may be a name from the TERMINAL rows, which is swapped for its
            // number, or already a number, which is used as it is.
            int nTerminal = m_strarrayTerminalName.IndexOf(strTermID);
            if (nTerminal >= 0)
                strTermID = (string)m_strarrayTerminalNumber[nTerminal];
            // Example: "" or "#" gives "9999", and "12" gives "0012"; D4 only pads, so a number
            // above 9999 keeps all its digits.
            strLength = strLength.Length == 0 || strLength == "#" ? "9999" : Module.ConvertAToI(strLength).ToString("D4");
            // Example: primary "", terminal "5", unknown symbology, length "" and data "AB CD"
            // give "DFMBK30005999999ABCD"; all whitespace is stripped from the data.
            f_strarrayCommands.Add(f_strFormatCmd + (strPrimary == null || strPrimary.Length == 0 ? "0" : strPrimary)
                + Module.ConvertAToI(strTermID).ToString("D3") + GetCodeID(pKey.GetSymbology()) + strLength
                + System.Text.RegularExpressions.Regex.Replace(pKey.GetData(), "\\s", ""));
        }
    }

    /// <summary>The code id of a symbology name of the device data file; 99 (all) when it has none.</summary>
    private string GetCodeID(string f_strSymbology)
    {
        // An exact, case-sensitive name match in the SYMBOL names.
        int nIndex = m_strarraySymbolName.IndexOf(f_strSymbology);
        return nIndex >= 0 ? m_strarrayCodeID[nIndex] : "99";
    }

    /// <summary>
    /// Data as the device takes it: two hex digits per character, where a character written as
    /// \[0xHH] (a control character, or the code id mark of GetPrefixSuffixCodeIDString) gives HH.
    /// </summary>
    public static string GetHexData(string f_strData)
    {
        System.Text.StringBuilder strHex = new System.Text.StringBuilder();
        // Null or empty data gives an empty string.
        for (int i = 0; f_strData != null && i < f_strData.Length; i++)
        {
            // The escape is recognised only when a full seven-character "\[0xHH]" fits, with ']'
            // at offset 6.
            if (i + 7 <= f_strData.Length && String.CompareOrdinal(f_strData, i, "\\[0x", 0, 4) == 0 && f_strData[i + 6] == ']')
            {
                // The two characters are uppercased and copied; the i += 6 plus the loop's i++
                // then step past the closing ']'. Example: "\[0x0d]A" gives "0D41".
                strHex.Append(f_strData.Substring(i + 4, 2).ToUpper());
                i += 6;
            }
            else
                strHex.Append(((int)f_strData[i] & 0xFF).ToString("X2"));
        }
        return strHex.ToString();
    }

    /// <summary>
    /// The base accepts any table switch and returns true without changing m_nCurrentTable;
    /// overrides decide otherwise.
    /// </summary>
    public virtual bool SetCurrentTableIndex(uint f_nTable, bool f_bOffline)
    {
        return true;
    }
    public virtual bool DisplayTableBox()
    {
        return false;
    }
    /// <summary>
    /// True when any setting's command is AXPBK2; the loop checks the whole list rather than
    /// stopping at the first match.
    /// </summary>
    public bool IsAuxPortPresent()
    {
        int i;
        bool bAuxPortPresent = false;
        i = 0;
        if (i < m_ObArraySettings.Count)
        {
            do
            {
                if (((DeviceSetting)m_ObArraySettings[i]).m_strCmd == "AXPBK2")
                {
                    bAuxPortPresent = true;
                }
                i++;
            } while (i < m_ObArraySettings.Count);
        }
        return bAuxPortPresent;
    }
    /// <summary>
    /// Leaves the caller's list untouched when no TERMID setting exists. Otherwise it replaces the
    /// list with a shallow Clone of that setting's file list, so adding or removing items does not
    /// change the setting.
    /// </summary>
    public void GetTerminalIDs(ref ArrayList f_pStrarrayTerminalIDs)
    {
        int i;
        DeviceSetting pDevSetting;

        i = 0;
        if (i < m_ObArraySettings.Count)
        {
            do
            {
                pDevSetting = (DeviceSetting)m_ObArraySettings[i];
                if (pDevSetting.m_strCmd == "TERMID")
                {
                    f_pStrarrayTerminalIDs = (ArrayList)pDevSetting.m_strarrayFileList.Clone();
                    break;
                }
                i++;
            } while (i < m_ObArraySettings.Count);
        }
    }

    /// <summary>
    /// Removes every command that starts with one of the listed prefixes. The enable commands match
    /// only with value 1 (e.g. "PRE_EN1"), and AIMIDX/CODIDX only with 0. IndexOf(...) == 0 is a
    /// starts-with test.
    /// </summary>
    public void FilterPSDFCommandsForPrint(ref ArrayList f_strarrayCommands)
    {
        string strTemp;
        int i;

        for (i = 0; i < f_strarrayCommands.Count; i++)
        {
            strTemp = (string)f_strarrayCommands[i];
            if (strTemp.IndexOf("PRECA2") == 0 || strTemp.IndexOf("SUFCA2") == 0 || strTemp.IndexOf("AXPCA2") == 0
                || strTemp.IndexOf("AXSCA2") == 0 || strTemp.IndexOf("DFMCA3") == 0 || strTemp.IndexOf("AXDCA3") == 0
                || strTemp.IndexOf("PRE_EN1") == 0 || strTemp.IndexOf("SUF_EN1") == 0 || strTemp.IndexOf("AXP_EN1") == 0
                || strTemp.IndexOf("AXS_EN1") == 0 || strTemp.IndexOf("DFM_EN1") == 0 || strTemp.IndexOf("AXD_EN1") == 0
                || strTemp.IndexOf("DFMRQD1") == 0
                || strTemp.IndexOf("AIMIDX0") == 0 || strTemp.IndexOf("CODIDX0") == 0)
            {

                //We'll update these one all of the tables at the same time;
                //therefore we can remove these commands from the collection
                //of commands to be printed.
                strTemp = (string)f_strarrayCommands[i];
                f_strarrayCommands.RemoveAt(i);
                // Stepping back after RemoveAt makes the loop test the item that moved into
                // position i.
                i--;
            }
        }
    }
    public virtual string GetRequiredHeaderCommandsToPrint()
    {
        return "~DEFALT." + "\x0082";
    }

    public virtual void DisableMenuCommandUpdates()
    {
    }
    public virtual void EnableMenuCommandUpdates()
    {
    }

    /// <summary>
    /// For each of the seven keys, takes its first occurrence in f_strInput, cut off at the next
    /// ';' (or, when no ';' follows, the next '.'). TERMID goes to f_strTermID ending in '.', the
    /// others are appended to f_strOutput ending in ';'. The value is decoded into the pointed-to
    /// variables and the command is removed from the input. Returns true if any key was found. The
    /// pointers must be valid; each is written only for its key and a recognised value.
    /// </summary>
    public unsafe virtual bool RemoveCommCommands(ref string f_strInput, ref string f_strOutput, ref string f_strTermID, uint* f_pdwBaud, sbyte* f_pchParity, int* f_pnDataBits, int* f_pnStopBits)
    {
        int nIndex;
        StringCollection strarrayKeys = new StringCollection();
        int nLength, i;
        string strPar;
        int nFlip;
        bool bLinesFound = false;

        //First, build a collection of all of the keys
        strarrayKeys.Add("232BDR");
        strarrayKeys.Add("232BAD");
        strarrayKeys.Add("232WRD");
        strarrayKeys.Add("232PAR");
        strarrayKeys.Add("232STP");
        strarrayKeys.Add("232LEN");
        strarrayKeys.Add("TERMID");

        //Find the keys in the input file.
        for (i = 0; i < strarrayKeys.Count; i++)
        {
            // The key is searched anywhere in the text, not only at a command start.
            nIndex = f_strInput.IndexOf(strarrayKeys[i]);

            if (nIndex >= 0)
            {//found it!

                // Example: "232BAD5;TERMID003." finds 232BAD at 0 with ';' at 7, appends
                // "232BAD5;" and sets the baud to 9600, leaving "TERMID003."; TERMID then ends at
                // '.', giving f_strTermID "TERMID003." and an empty input.
                nFlip = f_strInput.IndexOf(';', nIndex);
                if (nFlip < 0) nFlip = f_strInput.IndexOf('.', nIndex);

                // A key with no separator after it stays in the input and is not decoded.
                if (nFlip > nIndex)
                {
                    bLinesFound = true;
                    if (strarrayKeys[i] == "TERMID")
                    {
                        nLength = nFlip - nIndex;
                        f_strTermID = f_strInput.Substring(nIndex, nLength) + ".";
                    }
                    else
                    {
                        nLength = nFlip - nIndex;
                        f_strOutput += f_strInput.Substring(nIndex, nLength) + ";";
                    }

                    if (strarrayKeys[i] == "232BAD")
                    {
                        // The value is whatever follows the six-character key; codes 0-9 select
                        // the baud rate, and any other value leaves it unchanged.
                        strPar = f_strInput.Substring(nIndex + 6, nLength - 6);
                        if (strPar == "0")
                        {
                            *f_pdwBaud = 300;
                        }
                        else if (strPar == "1")
                        {
                            *f_pdwBaud = 600;
                        }
                        else if (strPar == "2")
                        {
                            *f_pdwBaud = 1200;
                        }
                        else if (strPar == "3")
                        {
                            *f_pdwBaud = 2400;
                        }
                        else if (strPar == "4")
                        {
                            *f_pdwBaud = 4800;
                        }
                        else if (strPar == "5")
                        {
                            *f_pdwBaud = 9600;
                        }
                        else if (strPar == "6")
                        {
                            *f_pdwBaud = 19200;
                        }
                        else if (strPar == "7")
                        {
                            *f_pdwBaud = 38400;
                        }
                        else if (strPar == "8")
                        {
                            *f_pdwBaud = 57600;
                        }
                        else if (strPar == "9")
                        {
                            *f_pdwBaud = 115200;
                        }
                    }
                    else if (strarrayKeys[i] == "232WRD")
                    {//Cut these out, and fill in the corresponding parameters.
                        // Codes 0-14 each set parity letter, data bits and stop bits together; an
                        // unmatched value leaves all three unchanged.
                        strPar = f_strInput.Substring(nIndex + 6, nLength - 6);
                        if (strPar == "0")
                        {
                            *f_pchParity = (sbyte)'N';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "1")
                        {
                            *f_pchParity = (sbyte)'N';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 2;
                        }
                        else if (strPar == "2")
                        {
                            *f_pchParity = (sbyte)'N';
                            *f_pnDataBits = 8;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "3")
                        {
                            *f_pchParity = (sbyte)'E';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "4")
                        {
                            *f_pchParity = (sbyte)'E';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 2;
                        }
                        else if (strPar == "5")
                        {
                            *f_pchParity = (sbyte)'E';
                            *f_pnDataBits = 8;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "6")
                        {
                            *f_pchParity = (sbyte)'O';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "7")
                        {
                            *f_pchParity = (sbyte)'O';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 2;
                        }
                        else if (strPar == "8")
                        {
                            *f_pchParity = (sbyte)'O';
                            *f_pnDataBits = 8;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "9")
                        {
                            *f_pchParity = (sbyte)'S';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "10")
                        {
                            *f_pchParity = (sbyte)'S';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 2;
                        }
                        else if (strPar == "11")
                        {
                            *f_pchParity = (sbyte)'S';
                            *f_pnDataBits = 8;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "12")
                        {
                            *f_pchParity = (sbyte)'M';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 1;
                        }
                        else if (strPar == "13")
                        {
                            *f_pchParity = (sbyte)'M';
                            *f_pnDataBits = 7;
                            *f_pnStopBits = 2;
                        }
                        else if (strPar == "14")
                        {
                            *f_pchParity = (sbyte)'M';
                            *f_pnDataBits = 8;
                            *f_pnStopBits = 1;
                        }
                    }
                    else if (strarrayKeys[i] == "232BDR")
                    {
                        // Here the value is the baud rate itself rather than a code.
                        strPar = f_strInput.Substring(nIndex + 6, nLength - 6);
                        *f_pdwBaud = (uint)Module.ConvertAToI(strPar);
                    }
                    else if (strarrayKeys[i] == "232PAR")
                    {
                        strPar = f_strInput.Substring(nIndex + 6, nLength - 6);
                        *f_pchParity = (sbyte)strPar[0];

                    }
                    else if (strarrayKeys[i] == "232STP")
                    {
                        strPar = f_strInput.Substring(nIndex + 6, nLength - 6);
                        *f_pnStopBits = Module.ConvertAToI(strPar);
                    }
                    else if (strarrayKeys[i] == "232LEN")
                    {
                        strPar = f_strInput.Substring(nIndex + 6, nLength - 6);
                        *f_pnDataBits = Module.ConvertAToI(strPar);
                    }

                    // Away from the start, the separator before the key is removed along with the
                    // command: "A;232LEN8;B." becomes "A;B.". At the start, the command and the
                    // separator after it go.
                    if (nIndex > 0)
                    {
                        f_strInput = f_strInput.Remove(nIndex - 1, nLength + 1);
                    }
                    else
                    {
                        f_strInput = f_strInput.Remove(nIndex, nLength + 1);
                    }
                }
            }
        }
        return bLinesFound;
    }
    /// <summary>
    /// Identical base number strings are always compatible; otherwise only the listed pairs are. In
    /// the first group 31204826 is accepted against 31205082 or 31204983 only in that direction,
    /// while the other listed pairs are accepted both ways. m_pDeviceName must already be set by
    /// LoadSettings.
    /// </summary>
    public virtual bool IsRevisionCompatible(ref DeviceName f_pDevName)
    {
        bool bRet;
        if (m_pDeviceName.GetBaseNumberString() == f_pDevName.GetBaseNumberString())
        {
            bRet = true;

        }
        else if (m_pDeviceName.GetBaseNumberString() == "31204826" && f_pDevName.GetBaseNumberString() == "31205082" ||
            m_pDeviceName.GetBaseNumberString() == "31204826" && f_pDevName.GetBaseNumberString() == "31204983" ||
            m_pDeviceName.GetBaseNumberString() == "31204983" && f_pDevName.GetBaseNumberString() == "31205082" ||
            m_pDeviceName.GetBaseNumberString() == "31205082" && f_pDevName.GetBaseNumberString() == "31204983")
        {
            bRet = true;
        }
        else if (m_pDeviceName.GetBaseNumberString() == "31204984" && f_pDevName.GetBaseNumberString() == "31205087" ||
               m_pDeviceName.GetBaseNumberString() == "31205087" && f_pDevName.GetBaseNumberString() == "31204984" ||
               m_pDeviceName.GetBaseNumberString() == "31204988" && f_pDevName.GetBaseNumberString() == "31205088" ||
               m_pDeviceName.GetBaseNumberString() == "31205088" && f_pDevName.GetBaseNumberString() == "31204988")
        {
            bRet = true;
        }
        else
        {
            bRet = false;
        }

        return bRet;
    }
    /// <summary>
    /// Shows how much of the data has reached the device in the download progress window, if one
    /// is open. 1: go on.
    /// </summary>
    public virtual int ReportProgress(int f_iTransferType, int f_iEventType, int f_iNumberOfBytesSentSinceLastUpdate, int f_iTotalBytesTransmitted, int f_iTotalBytesToBeSent)
    {
        // Returns 1 in every case.
        int iRet = 1;
        // A zero total skips the update rather than setting an empty range, and Min keeps the
        // position inside the range: 1200 sent of 1000 shows 1000.
        if (m_pDownloadPrgBar != null && f_iTotalBytesToBeSent > 0)
        {
            m_pDownloadPrgBar.SetRange(0, f_iTotalBytesToBeSent);
            m_pDownloadPrgBar.SetPos(Math.Min(f_iTotalBytesTransmitted, f_iTotalBytesToBeSent));
            m_pDownloadPrgBar.Refresh();
        }
        return iRet;
    }

    /// <summary>
    /// Treats each ';' or '.' as the end of one answer and reads the character just before it as
    /// the status: '\x15' is a range error, '\x05' a command error, and anything except '\x06'
    /// means no response. The command is the six characters after the previous separator. PREDFT,
    /// SUFDFT and DFMDFT are never reported.
    /// </summary>
    protected void GetResponseError(ref string f_strResponse, ref StringCollection f_strarrayRangeError, ref StringCollection f_strarrayCommandError, ref StringCollection f_strarrayNoResponseError)
    {
        int i;
        int rangeerrorCount, commanderrorCount, noresponseerrorCount;
        int LastCommandDelimiter;
        string incomingCommand;

        rangeerrorCount = 0;
        commanderrorCount = 0;
        noresponseerrorCount = 0;
        LastCommandDelimiter = 0;

        if (f_strResponse.Length > 1)
        {
            // Example: "PREDFT\x06;232BAD9\x15." sees ';' when i is 6 with status ACK (nothing
            // recorded); then '.' when i is 15 with '\x15', so Substring(8, 6) "232BAD" goes to
            // the range error list.
            for (i = 0; i + 1 < f_strResponse.Length; i++)
            {
                if (f_strResponse[i + 1] == ';' || f_strResponse[i + 1] == '.')
                {//Then it's a command delimiter

                    if (f_strResponse[i] == '\x15')
                    {//Then this command caused a range error.

                        // Each answer must start with a six-character command, or Substring
                        // throws.
                        incomingCommand = f_strResponse.Substring(LastCommandDelimiter, 6);

                        if (incomingCommand != "PREDFT" && incomingCommand != "SUFDFT" && incomingCommand != "DFMDFT")
                        {

                            // Inserting at the running count keeps this call's errors in reply
                            // order, placed before any entries the caller's list already held.
                            f_strarrayRangeError.Insert(rangeerrorCount, incomingCommand);
                            rangeerrorCount++;
                        }
                    }
                    else if (f_strResponse[i] == '\x05')
                    {//command error

                        incomingCommand = f_strResponse.Substring(LastCommandDelimiter, 6);

                        if (incomingCommand != "PREDFT" && incomingCommand != "SUFDFT" && incomingCommand != "DFMDFT")
                        {

                            f_strarrayCommandError.Insert(commanderrorCount, incomingCommand);
                            commanderrorCount++;
                        }
                    }
                    else if (f_strResponse[i] != '\x06')
                    {//no ACK or NAK was received. 
                        incomingCommand = f_strResponse.Substring(LastCommandDelimiter, 6);

                        if (incomingCommand != "PREDFT" && incomingCommand != "SUFDFT" && incomingCommand != "DFMDFT")
                        {

                            f_strarrayNoResponseError.Insert(noresponseerrorCount, incomingCommand);
                            noresponseerrorCount++;
                        }
                    }
                    // Skips the status character and the separator so the next command starts at i
                    // + 2.
                    LastCommandDelimiter = i + 2;
                }

            }
        }
    }

    /// <summary>
    /// The command string a write sends ("CMDvalue;...;CMDvalue.", "" when there is nothing to
    /// write), with the current table's values: the settings the user changed, or with
    /// f_bAllSettings every one that is not read-only (commands have no range, so they are). Settings
    /// shared by all tables only come with f_bSharedSettings, so they go once per write.
    /// </summary>
    public string GetWriteCommandString(bool f_bAllSettings, bool f_bSharedSettings)
    {
        ArrayList strarrayCommands = GetSettingCommands(f_bAllSettings, f_bSharedSettings);
        // The closing '.' is added only when there is at least one command.
        return strarrayCommands.Count > 0 ? string.Join(";", (string[])strarrayCommands.ToArray(typeof(string))) + "." : "";
    }

    /// <summary>
    /// The commands ("CMDvalue") of GetWriteCommandString, one per setting, with the current
    /// table's values.
    /// </summary>
    public ArrayList GetSettingCommands(bool f_bAllSettings, bool f_bSharedSettings)
    {
        ArrayList strarrayCommands = new ArrayList();
        foreach (DeviceSetting pSetting in m_ObArraySettings)
        {
            // Without f_bAllSettings only user-changed settings qualify; with it, every setting
            // whose min and max differ. Shared settings are left out unless f_bSharedSettings is
            // set, even when changed.
            if ((f_bAllSettings ? !pSetting.IsReadOnly() : pSetting.m_bDefaultModified) && (f_bSharedSettings || !pSetting.m_bSameForAllTables))
                strarrayCommands.Add(pSetting.m_strCmd + pSetting.GetCurrentValue(this));
        }
        return strarrayCommands;
    }

    /// <summary>
    /// Sorts the device's reply to a write into the lists of WriteCommandErrorsDlg (range errors,
    /// unknown commands, commands without an answer).
    /// </summary>
    public void SortWriteReply(string f_strReply, StringCollection f_strarrayRangeError, StringCollection f_strarrayCommandError, StringCollection f_strarrayNoResponseError)
    {
        // The collections are reference objects, so GetResponseError's inserts reach the caller's
        // lists through these ref copies.
        GetResponseError(ref f_strReply, ref f_strarrayRangeError, ref f_strarrayCommandError, ref f_strarrayNoResponseError);
    }


    /// <summary>
    /// Passes the arguments on to WriteMemory in its parameter order.
    /// </summary>
    public virtual bool FlashFirmWareFile(ref string strResult, string strFilename, int CodeCompressionMode, bool WaitForSecondACK, bool WriteToFlash)
    {
        return WriteMemory(strFilename, ref strResult, CodeCompressionMode, WaitForSecondACK, WriteToFlash);
    }

    /// <summary>
    /// The wizard mode is on only when the settings include all three of DFMBK3, PREBK2 and SUFBK2.
    /// </summary>
    void SetDataEditWizardMode()
    {
        int i;
        DeviceSetting pDevSetting;
        bool bDataEditDataFormatter = false;
        bool bDataEditPrefix = false;
        bool bDataEditSuffix = false;

        //Determine whether we're in Data Edit Wizard or Advanced Configurator Mode
        i = 0;
        if (i < m_ObArraySettings.Count)
        {
            do
            {
                pDevSetting = (DeviceSetting)m_ObArraySettings[i];
                if (pDevSetting.m_strCmd == "DFMBK3")
                {
                    bDataEditDataFormatter = true;
                }
                else if (pDevSetting.m_strCmd == "PREBK2")
                {
                    bDataEditPrefix = true;
                }
                else if (pDevSetting.m_strCmd == "SUFBK2")
                {
                    bDataEditSuffix = true;
                }
                i++;
            } while (i < m_ObArraySettings.Count);
        }
        if (bDataEditDataFormatter && bDataEditPrefix && bDataEditSuffix)
        {
            m_bDataEditWizardMode = true;
        }
        else
        {
            m_bDataEditWizardMode = false;
        }
    }

    private string GetStringLiteral(string f_pStrLiteralId)
    {

        return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
    }

    public void SetFocus()
    {
        // Throws a NullReferenceException when m_pDownloadPrgBar has not been assigned.
        m_pDownloadPrgBar.Focus();

    }

    /// <summary>
    /// Only suppresses finalization; the table entries are disposed by DefaultDataEditCmds, not
    /// here.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }
}
