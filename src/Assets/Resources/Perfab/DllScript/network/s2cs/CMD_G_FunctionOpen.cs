/*
 * Three ints (type, task ID and grade) laid out in 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FunctionOpen
{
    public int iType;
    public int iTaskID;
    public int iGrade;
};
