/*
 * Declares three callback delegate types and, for each, a sequentially laid-out class holding one
 * instance that is marshalled as a native function pointer. ReceivedDataDelegate hands over a raw
 * signed-byte buffer together with its length.
 */
using System;
using System.Runtime.InteropServices;

public delegate void ProgressDelegate(bool UserOperation);
[StructLayout(LayoutKind.Sequential)]
internal class Progress_Delegate_Wrapper
{
    [MarshalAs (UnmanagedType.FunctionPtr)]
    public ProgressDelegate _theDelegate;
};

// Delegate declaration
public delegate void ProgressReportDelegate();

[StructLayout(LayoutKind.Sequential)]
internal class Delegate_Wrapper
{
    [MarshalAs (UnmanagedType.FunctionPtr)]
    public ProgressReportDelegate _theDelegate;
};


public unsafe delegate void ReceivedDataDelegate(sbyte * characters, int length);
[StructLayout(LayoutKind.Sequential)]
internal class Data_Delegate_Wrapper
{
    [MarshalAs (UnmanagedType.FunctionPtr)]
    public ReceivedDataDelegate _theDelegate;
};
