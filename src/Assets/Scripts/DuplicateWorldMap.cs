/// <summary>
/// 副本世界地图：进入的世界场景
/// </summary>
public class DuplicateWorldMap
{
    public static int entryWorldSceneID;

    //退出游戏时清除
    public static void Destroy()
    {
        entryWorldSceneID = 0;
    }
}
