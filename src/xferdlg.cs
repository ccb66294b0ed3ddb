/*
 * Declares two int-returning callback signatures for transfer progress, and the unsafe one adds
 * raw-pointer arguments.
 */
namespace xferdlg {
internal delegate int ProgressDelegate(int TransferType, int EventType, int NumberOfBytesSentSinceLastUpdate, int TotalBytesTransmitted, int TotalBytesToBeSent);

/// <summary>
/// Adds a ushort-pointer device name, a terminate-check flag and a pointer array with its count.
/// </summary>
internal unsafe delegate int ProgressReportDelegate(int TransferType, int EventType, int NumberOfBytesSentSinceLastUpdate, int TotalBytesTransmitted, int TotalBytesToBeSent, ushort* DeviceName, bool CheckForTerminateConditionOnly, void** ParametersArray, int NumberOfParametersInParametersArray);
}
