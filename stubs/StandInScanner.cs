// Stand-in for the scanner itself (a device, not rebuilt): a plain serial scanner that sits on
// the port named in StandInScanner.ini, holds its settings in memory and answers each command.
// Commands are "<6-char name><value>" ended by ';' or '.'; a value of '?' asks the current value,
// '*' the range and '^' the default; a name shorter than six characters before '?', '*' or '^'
// asks every setting starting with it. Each reply is "<name><value>" with ACK 0x06, ENQ 0x05
// (unknown command) or NAK 0x15 (value out of range) before the command's own ';' or '.'.
// REVINF answers "<product id> <base number> <revision> <date>". The bar codes it scans are the
// lines of the file named by ScanFile, delivered as they appear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal unsafe partial class StandInScanner
{
    public const char ACK = '\x06', ENQ = '\x05', NAK = '\x15';

    private class Setting
    {
        public string Name, Value, Default;
        public int Min, Max;
        public bool IsText;   // a text of at most Max characters, not a number
    }

    private static StandInScanner s_pInstance;
    private readonly Dictionary<string, string> m_Scanner = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    private readonly List<Setting> m_Settings = new List<Setting>();
    private readonly Dictionary<string, string> m_PortParameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    private Timer m_pScanTimer;
    private int m_nScanLinesRead;
    public bool IsConnected;
    public XEventHandler* EventHandler;

    public static StandInScanner Instance
    {
        get
        {
            if (s_pInstance == null)
                s_pInstance = new StandInScanner(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInScanner.ini"));
            return s_pInstance;
        }
    }

    public StandInScanner(string f_strIniFile)
    {
        string section = "";
        foreach (string raw in File.ReadAllLines(f_strIniFile))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == ';')
                continue;
            if (line[0] == '[')
            {
                section = line.Trim('[', ']');
                continue;
            }
            int eq = line.IndexOf('=');
            string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
            if (section == "Scanner")
                m_Scanner[key] = value;
            else if (section == "Commands")
            {
                // default,min,max; a min of S makes the setting a text of at most max characters
                string[] parts = value.Split(',');
                Setting setting = new Setting { Name = key, Default = parts[0], Value = parts[0] };
                setting.IsText = parts[1] == "S";
                setting.Min = setting.IsText ? 0 : int.Parse(parts[1]);
                setting.Max = int.Parse(parts[2]);
                m_Settings.Add(setting);
            }
        }
    }

    public string this[string f_strKey]
    {
        get { string value; return m_Scanner.TryGetValue(f_strKey, out value) ? value : ""; }
        set { m_Scanner[f_strKey] = value; }
    }

    public void SetParameter(string f_strName, string f_strValue)
    {
        m_PortParameters[f_strName] = f_strValue;
    }

    /// <summary>The scanner raises CTS while the PC holds RTS active on its port.</summary>
    public string GetParameter(string f_strName)
    {
        if (string.Equals(f_strName, "CTS", StringComparison.OrdinalIgnoreCase))
            return IsConnected && GetParameter("RTS") == "1" ? "1" : "0";
        string value;
        return m_PortParameters.TryGetValue(f_strName, out value) ? value : null;
    }

    /// <summary>Only the port the scanner is attached to can be opened.</summary>
    public bool Connect()
    {
        string port = GetParameter("Port");
        if (port == null || !string.Equals(port, this["Port"], StringComparison.OrdinalIgnoreCase))
            return false;
        IsConnected = true;
        m_nScanLinesRead = 0;
        m_pScanTimer = new Timer(ScanNextLine, null, 500, 300);
        return true;
    }

    public void Disconnect()
    {
        IsConnected = false;
        if (m_pScanTimer != null)
            m_pScanTimer.Dispose();
        m_pScanTimer = null;
    }

    public void RemoveEventHandler(XEventHandler* f_pHandler)
    {
        if (EventHandler == f_pHandler)
            EventHandler = null;
    }

    /// <summary>Reads the next line of the scan file, if one was added, and sends it as a scan.</summary>
    private void ScanNextLine(object f_state)
    {
        string file = this["ScanFile"];
        if (file.Length == 0 || !IsConnected)
            return;
        file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        if (!File.Exists(file))
            return;
        string[] lines;
        using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (StreamReader reader = new StreamReader(stream))
            lines = reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        // the last piece is an unfinished line until its line end is written
        if (m_nScanLinesRead < lines.Length - 1)
            Deliver(lines[m_nScanLinesRead++] + "\r\n");
    }

    /// <summary>Hands data to the program's event handler, as the device's reader thread does.</summary>
    public void Deliver(string f_strData)
    {
        XEventHandler* handler = EventHandler;
        if (handler == null || handler->m_pfnOnData == IntPtr.Zero || f_strData.Length == 0)
            return;
        ReceivedDataDelegate onData = (ReceivedDataDelegate)Marshal.GetDelegateForFunctionPointer(handler->m_pfnOnData, typeof(ReceivedDataDelegate));
        byte[] bytes = Encoding.GetEncoding(28591).GetBytes(f_strData);
        fixed (byte* p = bytes)
            onData((sbyte*)p, bytes.Length);
    }

    /// <summary>Executes every command of f_strCommands and returns the reply.</summary>
    public string Execute(string f_strCommands)
    {
        StringBuilder reply = new StringBuilder();
        string text = f_strCommands.Trim('~', '\x82', '\x16', '\r', '\n', ' ');
        int start = 0;
        while (start < text.Length)
        {
            int end = text.IndexOfAny(new[] { ';', '.' }, start);
            char separator = end < 0 ? '.' : text[end];
            if (end < 0)
                end = text.Length;
            string command = text.Substring(start, end - start);
            if (command.Length > 0)
                reply.Append(ExecuteOne(command)).Append(separator);
            start = end + 1;
        }
        return reply.ToString();
    }

    private string ExecuteOne(string f_strCommand)
    {
        char last = f_strCommand[f_strCommand.Length - 1];
        if (f_strCommand.Length < 7 && (last == '?' || last == '*' || last == '^'))
        {
            // every setting whose name starts with the given letters
            string prefix = f_strCommand.Substring(0, f_strCommand.Length - 1);
            List<string> answers = new List<string>();
            foreach (Setting setting in m_Settings)
                if (setting.Name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    answers.Add(Answer(setting, last));
            return answers.Count > 0 ? string.Join(";", answers.ToArray()) : f_strCommand + ENQ;
        }
        if (f_strCommand.Length < 6)
            return f_strCommand + ENQ;
        string name = f_strCommand.Substring(0, 6).ToUpperInvariant(), value = f_strCommand.Substring(6);
        string dataEditReply;
        if (ExecuteDataEdit(name, value, out dataEditReply))
            return dataEditReply;
        if (name == "REVINF")
            return name + this["ProductID"] + " " + this["BaseNumber"] + " " + this["Revision"] + " " + this["Date"] + ACK;
        if (name == "DEFALT")
        {
            foreach (Setting each in m_Settings)
                each.Value = each.Default;
            return name + ACK;
        }
        if (name == "PREDFT" || name == "SUFDFT" || name == "DFMDFT")
            return name + ACK;
        Setting found = m_Settings.Find(s => s.Name == name);
        if (found == null)
            return f_strCommand + ENQ;
        if (value == "?" || value == "*" || value == "^")
            return Answer(found, value[0]);
        if (!IsInRange(found, value))
            return f_strCommand + NAK;
        found.Value = value;
        return name + value + ACK;
    }

    private static string Answer(Setting f_setting, char f_query)
    {
        string value = f_query == '?' ? f_setting.Value
            : f_query == '^' ? f_setting.Default
            : (f_setting.IsText ? "S" : f_setting.Min.ToString()) + "-" + f_setting.Max;
        return f_setting.Name + value + ACK;
    }

    private static bool IsInRange(Setting f_setting, string f_strValue)
    {
        if (f_setting.IsText)
            return f_strValue.Length <= f_setting.Max;
        int number;
        return int.TryParse(f_strValue, out number) && number >= f_setting.Min && number <= f_setting.Max;
    }
}
