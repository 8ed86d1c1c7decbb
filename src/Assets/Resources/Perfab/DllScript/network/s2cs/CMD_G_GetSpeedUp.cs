/*
 * Two ints with no padding between them, 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_GetSpeedUp    // 获取加速
{
    public int iBID;            // 初级加速药水ID，或中级加速药水ID，或高级加速药水ID
    public int iLastTime;       // 效果剩余时间
}
