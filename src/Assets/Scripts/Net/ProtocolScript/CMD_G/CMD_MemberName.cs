/*
 * Wraps one name marshaled into a fixed 32-character buffer.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_MemberName
{
    ///成员名称
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cName;
}
