using System.Runtime.InteropServices;

/// 每日任务
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DailyQuestData
{
    ///任务ID
    public int iQuestID;
    ///当前进度
    public int iCurrent;
    ///完成所需
    public int iFinish;
}
