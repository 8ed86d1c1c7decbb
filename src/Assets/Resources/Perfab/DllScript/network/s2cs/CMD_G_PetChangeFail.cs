/*
 * A single int failure code, 4 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetChangeFail
{
    public int iFailInfo;
}
