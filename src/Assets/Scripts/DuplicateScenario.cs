/// <summary>
/// 副本关卡：选中的关卡与难度
/// </summary>
public class DuplicateScenario
{
    public static int sceneSelectID;
    public static int iDifficultyCur;

    //退出游戏时清除
    public static void Destroy()
    {
        sceneSelectID = 0;
        iDifficultyCur = 0;
    }
}
