using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// 领主、道具、装备、领主塔(issue 8)
[Collection("Game")]
public class MasterTests
{
    static string Root()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    // 没有场景的引擎, 预制按项目的预制表挂脚本
    static void Reset()
    {
        EngineLoop.Reset();
        EngineLoop.PrefabListFile = Path.Combine(Root(), "src", "Resources", "prefabs.txt");
    }

    static void StepUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(5);
        }
    }

    // 签到格子: 今天的奖励, 登录数据(MASTER_DATA.DAILY_LOGIN)和一个签到格子
    static SignInEntry MakeSignIn(int today, int rewarded, int day)
    {
        Reset();
        PlayerData.MyData = new PlayerData(7);
        PlayerData.MyData[(int)MASTER_DATA.DAILY_LOGIN] = new CMD_G_DailyLogin { iCurrent = today, iFinish = 7, bReward = rewarded };
        GameObject mm = new GameObject("MasterMessage");
        mm.AddComponent<MasterEventSender>();
        mm.AddComponent<MasterMessage>();

        GameObject go = new GameObject("SignIn" + day);
        go.SetActive(false);
        SignInEntry entry = go.AddComponent<SignInEntry>();
        entry.Day = day;
        entry.spIcon = NGUITools.AddChild<UISprite>(go);
        entry.btnSignIn = NGUITools.AddChild<UIImageButton>(go);
        entry.btnSignIn.target = NGUITools.AddChild<UISprite>(entry.btnSignIn.gameObject);
        entry.goMark = NGUITools.AddChild(go);
        go.SetActive(true);
        EngineLoop.Step();
        return entry;
    }

    // 签到(领主塔): 点今天的签到按钮, 服务器收到领取签到奖励的请求(今天是第几天)
    [Fact]
    public void SignInButtonRequestsTodaysReward()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        SignInEntry entry = MakeSignIn(3, 0, 3);
        HandleGameNetMessage.Connect("127.0.0.1", port);
        CCSocket server = new CCSocket(listener.AcceptSocket());
        server.Receive();

        entry.btnSignIn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

        object mes = null;
        StepUntil(() => server.GetNetMes(ref mes));
        CMD_Net_Mes req = (CMD_Net_Mes)mes;
        Assert.Equal((uint)CMD_GAME.MAIN_G_DAILY_EVENT, req.dwMainID);
        Assert.Equal((uint)CMD_GAME.SUB_G_SIGN_REWARD, req.dwSubID);
        CMD_G_SignReward sign = Converter.Bytes2Struct<CMD_G_SignReward>(req.byteData);
        Assert.Equal(7u, sign.dwUserID);
        Assert.Equal(3, sign.iSigned);

        server.Close();
        HandleGameNetMessage.Close();
        listener.Stop();
    }

    // 已领过今天的奖励或点的不是今天: 提示, 不发请求
    [Fact]
    public void SignInRefusedWhenTakenOrNotToday()
    {
        SignInEntry taken = MakeSignIn(3, 1, 3);
        taken.btnSignIn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Assert.Equal("今日的奖励已领取", Toast.LastText);

        SignInEntry other = MakeSignIn(3, 0, 4);
        other.btnSignIn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Assert.Equal("只能领取今天的奖励", Toast.LastText);
    }

    // 布阵: 保存阵型时服务器收到 5 个位置上的兵种
    [Fact]
    public void SavingTheArraySendsTheFivePositions()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        MakeSignIn(1, 0, 1);
        HandleGameNetMessage.Connect("127.0.0.1", port);
        CCSocket server = new CCSocket(listener.AcceptSocket());
        server.Receive();

        MasterMessage.Send("SendArrayInfo", new int[] { 101, 0, 203, 0, 305 });

        object mes = null;
        StepUntil(() => server.GetNetMes(ref mes));
        CMD_Net_Mes req = (CMD_Net_Mes)mes;
        Assert.Equal((uint)CMD_GAME.SUB_G_BATTLE_ARRAY_INFO, req.dwSubID);
        CMD_G_BattleArrayInfo array = Converter.Bytes2Struct<CMD_G_BattleArrayInfo>(req.byteData);
        Assert.Equal(7u, array.dwUserID);
        Assert.Equal(new int[] { 101, 0, 203, 0, 305 }, array.iArmyID);

        server.Close();
        HandleGameNetMessage.Close();
        listener.Stop();
    }

    // 资源格子的提示: 点格子, 临时面板中出现资源提示(数量和资源名)
    [Fact]
    public void ClickingAResourceSlotShowsItsTip()
    {
        Reset();
        GameObject wnd = new GameObject("Window");
        Unit.CreateSubPanel(wnd);
        ResSlot slot = null;
        ResSlot.Create(wnd, 1, 500, s => slot = s as ResSlot);
        EngineLoop.Step();
        Assert.Equal(500, slot.Obj.Count);

        slot.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        EngineLoop.Step();

        ResourceTip tip = Unit.goTemp.GetComponentInChildren<ResourceTip>();
        Assert.NotNull(tip);
        Assert.Equal("500 金币", tip.lbValue.text);
        Assert.Same(slot, Unit.goPressed);
    }

    // 文字提示: 按住带文字的物体时显示它的文字, 松开时消失
    [Fact]
    public void PressingATextObjectShowsItsTextUntilReleased()
    {
        Reset();
        new GameObject("PanelUI 3 Toast");
        TextObj obj = new GameObject("Obj").AddComponent<TextObj>();
        obj.text = "攻击力: 敌人受到的伤害";

        obj.gameObject.SendMessage("OnPress", true);
        TextTip tip = UnityEngine.Object.FindObjectOfType<TextTip>();
        Assert.NotNull(tip);
        Assert.Equal("攻击力: 敌人受到的伤害", tip.label.text);

        obj.gameObject.SendMessage("OnPress", false);
        EngineLoop.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<TextTip>());
    }

    // 领主窗口的消息: 启动场景读入数据表, 城镇的 MasterMessage 物体(发送者和解析者)连到本机的游戏服务器
    sealed class Town : IDisposable
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public CCSocket server;

        public Town(int potential, int grade)
        {
            Host.Start(Host.FindRoot(), StartTests.NewData());
            Host.Frames(1);
            PlayerData.MyData = new PlayerData(7);
            CMD_G_MasterData master = new CMD_G_MasterData { dwUserID = 7, iPotential = potential, iGrade = grade, iGold = 1000 };
            PlayerData.MyData[(int)MASTER_DATA.MASTER] = master;
            PlayerData.MyData[(int)MASTER_DATA.TALENT] = new XMap<long, System.ValueType>();
            TownMain.SetMasterInfo(master, false);
            new GameObject("MasterMessage").AddComponent<MasterMessage>().gameObject.AddComponent<MasterWndEventSender>().gameObject.AddComponent<MasterEventParser>();
            listener.Start();
            HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            server = new CCSocket(listener.AcceptSocket());
            server.Receive();
            EngineLoop.Step();
        }

        public CMD_Net_Mes Request()
        {
            object mes = null;
            StepUntil(() => server.GetNetMes(ref mes));
            return (CMD_Net_Mes)mes;
        }

        public void Reply<T>(CMD_GAME main, CMD_GAME sub, T st) where T : struct
        {
            byte[] data = Converter.Struct2Bytes<T>(st);
            server.Send((uint)main, (uint)sub, data, (uint)data.Length, false);
        }

        public void Dispose()
        {
            server.Close();
            HandleGameNetMessage.Close();
            listener.Stop();
        }
    }

    static T OpenWindow<T>(string path) where T : MasterWnd
    {
        MasterWnd.Create(path);
        StepUntil(() => MasterWnd.GetInstance<T>() != null);
        for (int i = 0; i < 5; i++) EngineLoop.Step();
        return MasterWnd.GetInstance<T>();
    }

    // 学天赋: 点"激活", 服务器收到下一个天赋的学习请求; 回复成功后天赋记入领主数据, 剩下的天赋点更新
    [Fact]
    public void LearningTheNextTalentSendsItAndTheReplyActivatesIt()
    {
        using (Town town = new Town(5, 10))
        {
            MasterTalent wnd = OpenWindow<MasterTalent>("MasterTalent");
            Assert.Equal(1, MasterTalent.NextTalent);

            wnd.btnLearn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            CMD_Net_Mes req = town.Request();
            Assert.Equal((uint)CMD_GAME.SUB_G_LEARN_TALENT, req.dwSubID);
            Assert.Equal(1, Converter.Bytes2Struct<CMD_G_LearnTalent>(req.byteData).iTalentID);

            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_LEARN_TALENT_SUC, new CMD_G_LearnTalentSuc { dwUserID = 7, iTalentID = 1, iTalentNum = 4 });
            StepUntil(() => PlayerData.MyData.hasData((int)MASTER_DATA.TALENT, 1));
            Assert.True(PlayerData.MyData.hasData((int)MASTER_DATA.TALENT, 1));
            Assert.Equal(4, TownMain.GetMasterInfo().iPotential);
            Assert.Equal("获得[00FF00]强壮[-]", Toast.LastText);
        }
    }
}
