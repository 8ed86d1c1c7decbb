/// <summary>
/// 祭祀数据
/// </summary>
public class SacrificeData : ClientData
{
    public static SacrificeData myData = new SacrificeData();

    //退出游戏时清除
    public static void Destroy()
    {
        // Swaps in an empty store; any reference taken to the old instance still sees the old
        // data.
        myData = new SacrificeData();
    }
}
