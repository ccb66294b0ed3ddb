/*
 * Unsafe callback signature that receives a data type, a raw pointer and a length.
 */
namespace uartdll {
internal unsafe delegate int ReceivedDataDelegate(int f_iDataType, void* f_pData, int f_iDataLen);
}
