namespace ZalriNia;
using System;
using System.Collections;

[Serializable]
public class DeviceSetting : IDisposable
{
    /// <summary>
    /// Per-table values are kept as strings in m_strarrayCurrent, with the default in m_strDefault.
    /// </summary>
    public string m_strCmd;             //Command (e.g. 232BDR)
    public string m_strDefault;         //Default field value (e.g. 4 (38400bps is the default))
    public int m_nMin;                  //Min value for the field (e.g. 3)
    public int m_nMax;                  //Max value for the field (e.g. 8)
    public bool m_bSameForAllTables;    //True if this command applies to all tables.
    public ArrayList m_strarrayList;    //Array of fields (e.g. "2400 BPS", "4800 BPS", "9600 BPS", "19200 BPS", "38400 BPS", "57600 BPS")

    public ArrayList m_strarrayFileList;//For the advanced device configuration files (they get a separate string buffer)

    public ArrayList m_strarrayCurrent; //String array with one entry per table. (if all tables are combined into one, then only one entry in the arraylist)
    public bool m_bDefaultModified;    //True once the user changed the value; cleared when it is written

    /// <summary>
    /// A setting whose minimum equals its maximum allows only one value, so it is treated as
    /// read-only.
    /// </summary>
    public bool IsReadOnly()
    {
        return m_nMin == m_nMax;

    }

    /// <summary>
    /// A number must lie in m_nMin..m_nMax; a text (f_bIsText) may have at most m_nMax characters.
    /// </summary>
    public bool IsValueInRange(string f_strValue, bool f_bIsText)
    {
        int nValue;

        if (f_bIsText)
            return f_strValue.Length <= m_nMax;
        return int.TryParse(f_strValue, out nValue) && nValue >= m_nMin && nValue <= m_nMax;
    }

    public string GetCurrentValue(Device a_pDevice)
    {
        int nTableIndex;

        nTableIndex = a_pDevice.GetCurrentTable();

        // m_strarrayCurrent must hold an entry for the device's current table, or the index
        // throws.
        return (string)m_strarrayCurrent[nTableIndex];
    }

    public void SetCurrentValue(Device a_pDevice, string a_strNewValue)
    {
        int nTableIndex, nCount, nLoop;

        nTableIndex = a_pDevice.GetCurrentTable();
        nCount = (int)a_pDevice.GetNumberOfTables();

        // A setting shared by all tables is written into every table slot, so reading any table
        // returns the same value.
        if (m_bSameForAllTables == true)
        {
            for (nLoop = 0; nLoop < nCount; nLoop++)
            {
                m_strarrayCurrent[nLoop] = a_strNewValue;
            }

        }
        else
        {
            m_strarrayCurrent[nTableIndex] = a_strNewValue;
        }
    }

    //Set all arraymIndex entries to m_strDefault
    public void DefaultAllCurrentValues(Device a_pDevice)
    {
        int nCount, nLoop;

        nCount = (int)a_pDevice.GetNumberOfTables();

        // m_strarrayCurrent needs at least GetNumberOfTables() entries, because the indexer
        // assignment does not add new slots.
        for (nLoop = 0; nLoop < nCount; nLoop++)
        {
            m_strarrayCurrent[nLoop] = m_strDefault;
        }
    }

    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }
}
