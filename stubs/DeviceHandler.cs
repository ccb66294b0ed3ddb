// Stand-in for the native device layer behind Module's device-handler functions (the lost C++
// part that talked to the scanner over the serial port): native memory, the device handler and
// the event handler, passed on to the stand-in scanner in StandInScanner.cs.
using System;
using System.Runtime.InteropServices;

partial class Module
{
    /// <summary>Frees native memory, and the image object the image library kept for it.</summary>
    public unsafe static void delete(void* p)
    {
        if (p == null)
            return;
        lock (s_DibObjects)
            s_DibObjects.Remove((IntPtr)p);
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>Zero-filled native memory, freed with delete.</summary>
    public unsafe static void* @new(
        uint param0)
    {
        byte* p = (byte*)Marshal.AllocHGlobal((int)Math.Max(param0, 1U));
        for (uint i = 0; i < param0; i++)
            p[i] = 0;
        return p;
    }

    public unsafe static CSerialCommunicationHandler* SerialCommunicationHandlerConstruct(
        CSerialCommunicationHandler* param0)
    {
        return param0;
    }

    private static unsafe CDeviceHandler* s_pDeviceHandler;

    /// <summary>The one device handler of the program, bound to the stand-in scanner.</summary>
    public unsafe static CDeviceHandler* GetDeviceHandler()
    {
        if (s_pDeviceHandler == null)
            s_pDeviceHandler = (CDeviceHandler*)@new(16U);
        return s_pDeviceHandler;
    }

    /// <summary>Opens the port set by DeviceHandlerSetParameter("Port"); 1 when a device answers there.</summary>
    public unsafe static int DeviceHandlerConnect(
        CDeviceHandler* pThis)
    {
        return StandInScanner.Instance.Connect() ? 1 : 0;
    }

    public unsafe static int DeviceHandlerDisconnect(
        CDeviceHandler* pThis)
    {
        StandInScanner.Instance.Disconnect();
        return 1;
    }

    public unsafe static int DeviceHandlerIsConnected(
        CDeviceHandler* pThis)
    {
        return StandInScanner.Instance.IsConnected ? 1 : 0;
    }

    /// <summary>Sends a command string; the device's reply arrives through the event handler.</summary>
    public unsafe static int DeviceHandlerSendCommand(
        CDeviceHandler* pThis,
        sbyte* p0)
    {
        if (!StandInScanner.Instance.IsConnected)
            return 0;
        StandInScanner.Instance.Deliver(StandInScanner.Instance.Execute(new string(p0)));
        return 1;
    }

    /// <summary>Sets a port parameter by name (Port, RTS).</summary>
    public unsafe static int DeviceHandlerSetParameter(
        CDeviceHandler* pThis,
        sbyte* p0,
        sbyte* p1)
    {
        StandInScanner.Instance.SetParameter(new string(p0), new string(p1));
        return 1;
    }

    /// <summary>Copies a port parameter (Port, RTS, CTS) into p1, which holds at least 256 bytes.</summary>
    public unsafe static int DeviceHandlerGetParameter(
        CDeviceHandler* pThis,
        sbyte* p0,
        sbyte* p1)
    {
        string value = StandInScanner.Instance.GetParameter(new string(p0));
        if (value == null)
            return 0;
        CopyToBuffer(value, p1, 256);
        return 1;
    }

    /// <summary>
    /// Sends the command p0 and waits for the reply: it is copied into p1 (p3 bytes, terminated)
    /// and its length into *p2. p4 is the timeout in milliseconds. 0 when nothing answered.
    /// </summary>
    public unsafe static int DeviceHandlerQuery(
        CDeviceHandler* pThis,
        sbyte* p0,
        sbyte* p1,
        int* p2,
        int p3,
        int p4)
    {
        if (!StandInScanner.Instance.IsConnected)
            return 0;
        string reply = StandInScanner.Instance.Execute(new string(p0));
        *p2 = CopyToBuffer(reply, p1, p3);
        return 1;
    }

    /// <summary>
    /// Sends p1 bytes of raw data p0. Firmware (Intel records, see StandInScanner.Firmware.cs) is
    /// written to the device, to its flash when p4 is true, else to its RAM; p3: wait for the
    /// device's second ACK, after it has written the image; p5 is not used. Anything else is
    /// executed as commands (a raw command), and the reply is delivered through the event handler.
    /// p2 (256 bytes, or null) receives the device's answer. 0 when the device refused the data or
    /// is not connected.
    /// </summary>
    public unsafe static int DeviceHandlerSendData(
        CDeviceHandler* pThis,
        sbyte* p0,
        int p1,
        sbyte* p2,
        bool p3,
        bool p4,
        bool p5)
    {
        if (!StandInScanner.Instance.IsConnected)
            return 0;
        byte[] data = new byte[p1];
        Marshal.Copy((IntPtr)p0, data, 0, p1);
        string reply;
        bool bTaken = true;
        if (StandInScanner.IsFirmware(data))
            bTaken = StandInScanner.Instance.TakeFirmware(data, p4, out reply);
        else
        {
            reply = StandInScanner.Instance.Execute(System.Text.Encoding.GetEncoding(28591).GetString(data));
            StandInScanner.Instance.Deliver(reply);
        }
        if (p2 != null)
            CopyToBuffer(reply, p2, 256);
        return bTaken ? 1 : 0;
    }

    private unsafe static int CopyToBuffer(string f_strText, sbyte* f_pBuffer, int f_nSize)
    {
        int n = Math.Min(f_strText.Length, f_nSize - 1);
        for (int i = 0; i < n; i++)
            f_pBuffer[i] = (sbyte)f_strText[i];
        f_pBuffer[n] = 0;
        return n;
    }

    public unsafe static XEventHandler* EventHandlerConstruct(
        XEventHandler* param0)
    {
        param0->m_pfnOnData = IntPtr.Zero;
        param0->m_pfnOnProgress = IntPtr.Zero;
        return param0;
    }

    public unsafe static void EventHandlerDestroy(
        XEventHandler* pThis)
    {
        StandInScanner.Instance.RemoveEventHandler(pThis);
    }

    public unsafe static int DeviceHandlerSetEventHandler(
        CDeviceHandler* pThis,
        XEventHandler* pHandler)
    {
        StandInScanner.Instance.EventHandler = pHandler;
        return 1;
    }

    public unsafe static int DeviceHandlerRemoveEventHandler(
        CDeviceHandler* pThis,
        XEventHandler* pHandler)
    {
        StandInScanner.Instance.RemoveEventHandler(pHandler);
        return 1;
    }
}
