/*
 * Exercises lord, item, equipment and element windows on the client with a hand-driven engine loop
 * and a local TCP game server. Town builds just the data tables and the town's message components,
 * connects the client to a loopback listener, and lets each test read the client's requests and
 * send struct replies by hand. FileTown loads the real town scene instead and answers requests
 * from a stub reply file, waiting after each send until the client logs that it handled the
 * message. Both share process-wide state (PlayerData.MyData, MasterWnd.Wnd, the net handler), so
 * each test builds one inside a using block and Dispose closes the socket and logs out.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// 领主、道具、装备、领主塔
[Collection("Game")]
public class MasterTests
{
    /// <summary>
    /// Steps the engine until the condition holds, at most 400 times; the 5 ms sleep lets socket
    /// threads deliver messages between frames.
    /// </summary>
    static void StepUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(5);
        }
    }

    // 领主窗口的消息: 启动场景读入数据表, 城镇的 MasterMessage 物体(发送者和解析者)连到本机的游戏服务器
    sealed class Town : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free loopback port, read back from LocalEndpoint when the
        /// client connects.
        /// </summary>
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// The server side of the accepted connection; tests read client requests from it and send
        /// replies on it.
        /// </summary>
        public CCSocket server;

        // 城镇场景里 MasterMessage 物体上的 MasterMessage, MasterWndEventSender, MasterEventParser, ElmPowerEventParser, ElmPowerEventSender, MasterEventSender
        public Town(int potential, int grade)
        {
            // 只要数据表(ScriptInfo 读入), 不走启动流程: 启动场景会去检查版本、进登录场景
            string root = Host.FindRoot();
            // Resetting the engine drops the previous test's objects, so windows and components
            // are created anew for each Town.
            EngineLoop.Reset();
            EngineLoop.DataFolder = StartTests.NewData();
            Directory.CreateDirectory(EngineLoop.DataFolder);
            EngineLoop.ResourceFolders.Clear();
            EngineLoop.ResourceFolders.Add(Path.Combine(root, "src", "Resources"));
            EngineLoop.PrefabListFile = Path.Combine(root, "src", "Resources", "prefabs.txt");
            // ScriptInfo loads the data tables on the first Step, which the windows below read.
            new GameObject("ScriptInfo").AddComponent<ScriptInfo>();
            EngineLoop.Step();
            // The window reference still points at the previous test's destroyed window, so it is
            // cleared before any window opens.
            MasterWnd.Wnd = null;   // 上一个测试的窗口已随引擎重置
            PlayerData.MyData = new PlayerData(7);
            // Lord id 7 matches the dwUserID or dwUser that replies carry; potential and grade
            // come from the test, for example Town(5, 10) gives 5 talent points at grade 10.
            CMD_G_MasterData master = new CMD_G_MasterData { dwUserID = 7, iPotential = potential, iGrade = grade, iGold = 1000 };
            PlayerData.MyData[(int)MASTER_DATA.MASTER] = master;
            PlayerData.MyData[(int)MASTER_DATA.TALENT] = new XMap<long, System.ValueType>();
            // Each category gets an empty map, so lookups and inserts into these categories find a
            // map rather than a missing entry.
            foreach (MASTER_DATA type in new[] { MASTER_DATA.SKILL, MASTER_DATA.ITEM, MASTER_DATA.EQUIP_DATA, MASTER_DATA.ARMY, MASTER_DATA.BUFF, MASTER_DATA.BATTLE_FLAG, MASTER_DATA.ELM_MARROW, MASTER_DATA.ELM_ATTR, MASTER_DATA.TITLE, MASTER_DATA.ARMY_OCCUPATION, MASTER_DATA.WALL_ARMY_OCCUPATION })
                PlayerData.MyData[(int)type] = new XMap<long, System.ValueType>();
            // Copies the lord data into TownMain, which several windows read instead of
            // PlayerData.
            TownMain.SetMasterInfo(master, false);
            // One object carries the message dispatcher and the senders and parsers for lord and
            // element events, as the town scene's MasterMessage object does.
            new GameObject("MasterMessage").AddComponent<MasterMessage>().gameObject.AddComponent<MasterWndEventSender>().gameObject.AddComponent<MasterEventParser>().gameObject.AddComponent<ElmPowerEventParser>().gameObject.AddComponent<ElmPowerEventSender>().gameObject.AddComponent<MasterEventSender>();
            // The listener must be listening before Connect, and AcceptSocket blocks until the
            // client connection arrives.
            listener.Start();
            HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            server = new CCSocket(listener.AcceptSocket());
            // Starts receiving on the server side; requests are then picked up with GetNetMes.
            server.Receive();
            // One frame lets the client finish its side of the connection before the test sends
            // anything.
            EngineLoop.Step();
        }

        /// <summary>
        /// Waits up to 400 frames for the next client request and returns it; the cast assumes the
        /// message arrived within that time.
        /// </summary>
        public CMD_Net_Mes Request()
        {
            object mes = null;
            StepUntil(() => server.GetNetMes(ref mes));
            return (CMD_Net_Mes)mes;
        }

        public void Reply<T>(CMD_GAME main, CMD_GAME sub, T st) where T : struct
        {
            // The struct is marshalled to bytes and sent under the given main and sub ids, the way
            // the client expects a reply.
            byte[] data = Converter.Struct2Bytes<T>(st);
            server.Send((uint)main, (uint)sub, data, (uint)data.Length, false);
        }

        public void Dispose()
        {
            server.Close();
            // Logging out resets the client's net handler; HInstance may be null when no handler
            // was created.
            HandleGameNetMessage.HInstance?.OnLogout();
            listener.Stop();
        }
    }

    // 城镇场景(宿主的场景表)连到按回复文件回答的游戏服务器: 进入后发出文件的 push 行, Answer 按 on 行回答客户端的请求
    sealed class FileTown : IDisposable
    {
        /// <summary>
        /// As in Town, port 0 gives a free loopback port for each FileTown.
        /// </summary>
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        CCSocket server;
        /// <summary>
        /// Holds the parsed reply file: push lines sent on entering and on lines that answer
        /// matching requests.
        /// </summary>
        ReplyFile replies = new ReplyFile();

        public FileTown(string file)
        {
            // Starts the engine with a fresh data folder and the host's scene table, so the real
            // Town scene and its objects are used.
            Host.Start(Host.FindRoot(), StartTests.NewData());
            Host.Frames(1);
            MasterWnd.Wnd = null;
            // Lord id 10002 is used both here and in the enter-game request below, so pushed data
            // written against $dwUserID lands on this player.
            MasterData.InitClientPlayer(10002);
            // The lord data handler is registered by hand, because here the town is loaded
            // directly instead of through login.
            HandleGameNetMessage.AddListener(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_MASTER_INFO, OnMasterInfo);
            // The town level is loaded before connecting, so its listeners exist when the first
            // pushes arrive.
            Application.LoadLevel("Town");
            EngineLoop.Step();
            listener.Start();
            HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            server = new CCSocket(listener.AcceptSocket());
            server.Receive();
            replies.Load(Path.Combine(Host.FindRoot(), "stubs", "GameServer", file));
            // Entering sends the file's push lines in order through Send, so each has been handled
            // by the client before the constructor returns.
            replies.Enter(Converter.Struct2Bytes(new CMD_G_EnterGame { dwUserID = 10002 }), Send);
        }

        // 领主的数据: 登录时 ValidateServer 登记的监听者收下
        static void OnMasterInfo(CMD_Net_Mes mes)
        {
            // Parses the pushed lord struct and stores it in TownMain.
            TownMain.SetMasterInfo(Converter.Bytes2Struct<CMD_G_MasterData>(mes.byteData));
        }

        // 发出后走帧, 直到客户端收下了它(日志 "game <<: 主,子")
        void Send(uint main, uint sub, byte[] data)
        {
            // The client logs this line for each message it handles; it is the only completion
            // signal Send waits for.
            string line = "game <<: " + main + "," + sub;
            bool handled = false;
            // The flag is set by matching log text, so a different message handled in between does
            // not end the wait.
            Application.LogCallback seen = (condition, stackTrace, type) => handled |= condition == line;
            Application.logMessageReceived += seen;
            server.Send(main, sub, data, (uint)data.Length, false);
            StepUntil(() => handled);
            // The log handler is removed after each send, so handlers do not pile up across
            // messages.
            Application.logMessageReceived -= seen;
            // One more frame lets the UI react to data the handler stored.
            EngineLoop.Step();
        }

        public void Push(string line)
        {
            // Parses one line in the reply file's push format; Push then sends it like any other
            // message, e.g. a cooldown pushed mid-test.
            ReplyFile.Message m = replies.ParseMessage(ReplyFile.Tokenize(line), 0);
            Send(m.main, m.sub, m.Build());
        }

        // 按回复文件回答客户端的请求, 直到 sub 请求(返回它)
        public CMD_Net_Mes Answer(CMD_GAME sub)
        {
            // Each request is answered from the file before its sub id is checked, so the target
            // request is answered too and its effects are in place when Answer returns.
            CMD_Net_Mes req;
            do
            {
                object mes = null;
                StepUntil(() => server.GetNetMes(ref mes));
                req = (CMD_Net_Mes)mes;
                // Requests with no matching line in the file get no reply, and the loop reads the
                // next one.
                replies.Answer(req.dwMainID, req.dwSubID, req.byteData, Send);
            } while (req.dwSubID != (uint)sub);
            return req;
        }

        public void Dispose()
        {
            server.Close();
            HandleGameNetMessage.HInstance?.OnLogout();
            listener.Stop();
            // Some reply files set clan data for the lord; clearing it keeps the next test from
            // starting with that clan.
            ClanData.MyData = null;     // 文件的领主所在的战队
        }
    }

    // 每个回复文件都发出主界面各窗口进入时读的数据: 每个 /MainUI/btn… 打开它的窗口不出错
    [Fact]
    public void EveryMainUIButtonOpensWithEveryReplyFile()
    {
        // Exceptions are gathered for every file and button, so one run reports all failing
        // windows at once.
        System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
        // Every replies.*.txt stub file is tested, each in its own FileTown.
        foreach (string path in Directory.GetFiles(Path.Combine(Host.FindRoot(), "stubs", "GameServer"), "replies.*.txt"))
        {
            using (new FileTown(Path.GetFileName(path)))
            {
                // Every child of MainUI is visited, but only those whose names start with "btn"
                // are clicked.
                foreach (Transform btn in GameObject.Find("MainUI").transform)
                {
                    // The prefix names the reply file and button in each collected error.
                    string at = Path.GetFileName(path) + " " + btn.name + ": ";
                    // Only logged exceptions count as errors; warnings and ordinary logs are
                    // ignored.
                    Application.LogCallback seen = (condition, stackTrace, type) => { if (type == LogType.Exception) errors.Add(at + condition); };
                    Application.logMessageReceived += seen;
                    // Host.Click returns false when the button cannot be clicked, and then no
                    // frames are stepped.
                    if (btn.name.StartsWith("btn") && Host.Click("/MainUI/" + btn.name))
                        for (int i = 0; i < 10; i++) EngineLoop.Step();
                    Application.logMessageReceived -= seen;
                }
            }
        }
        // An empty list means every button opened without a logged exception under every reply
        // file.
        Assert.Empty(errors);
    }

    // 改领主数据的一个值(背包格数、纹章格数)
    static void SetMaster(System.Func<CMD_G_MasterData, CMD_G_MasterData> change)
    {
        // The lambda gets the current lord data, changes a field and returns it, and the result is
        // stored back as the lord entry, e.g. m.iBagSlot = 5 gives a five-slot bag.
        PlayerData.MyData[(int)MASTER_DATA.MASTER] = change(TownMain.GetMasterInfo());
    }

    static T OpenWindow<T>(string path) where T : MasterWnd
    {
        // Opening takes frames, so the instance is polled for.
        MasterWnd.Create(path);
        StepUntil(() => MasterWnd.GetInstance<T>() != null);
        // Five extra frames let the window's Start and first layout run before tests read its
        // slots and labels.
        for (int i = 0; i < 5; i++) EngineLoop.Step();
        return MasterWnd.GetInstance<T>();
    }

    // 学天赋: 点"激活", 服务器收到下一个天赋的学习请求; 回复成功后天赋记入领主数据, 剩下的天赋点更新
    [Fact]
    public void LearningTheNextTalentSendsItAndTheReplyActivatesIt()
    {
        // Potential 5 leaves enough points to learn the first talent.
        using (Town town = new Town(5, 10))
        {
            MasterTalent wnd = OpenWindow<MasterTalent>("MasterTalent");
            // With no talents learned, the next one to learn is talent 1.
            Assert.Equal(1, MasterTalent.NextTalent);

            wnd.btnLearn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            CMD_Net_Mes req = town.Request();
            Assert.Equal((uint)CMD_GAME.SUB_G_LEARN_TALENT, req.dwSubID);
            Assert.Equal(1, Converter.Bytes2Struct<CMD_G_LearnTalent>(req.byteData).iTalentID);

            // iTalentNum is the points left after learning: 5 points before, 4 after.
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_LEARN_TALENT_SUC, new CMD_G_LearnTalentSuc { dwUserID = 7, iTalentID = 1, iTalentNum = 4 });
            StepUntil(() => PlayerData.MyData.hasData((int)MASTER_DATA.TALENT, 1));
            Assert.True(PlayerData.MyData.hasData((int)MASTER_DATA.TALENT, 1));
            Assert.Equal(4, TownMain.GetMasterInfo().iPotential);
            Assert.Equal("获得[00FF00]强壮[-]", Toast.LastText);
        }
    }

    // 天赋点不够: 不发请求, 打开缺少资源的面板
    [Fact]
    public void LearningATalentIsRefusedWhenPointsAreShort()
    {
        // Potential 0 means the first talent cannot be paid for, so the client shows the lack
        // panel instead of sending.
        using (Town town = new Town(0, 10))
        {
            MasterTalent wnd = OpenWindow<MasterTalent>("MasterTalent");
            wnd.btnLearn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            EngineLoop.Step();

            Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(GuideLack)));
            object mes = null;
            // Gives any wrongly sent request about 20 frames and 100 ms to arrive before checking
            // that none did.
            for (int i = 0; i < 20; i++) { EngineLoop.Step(); Thread.Sleep(5); }
            Assert.False(town.server.GetNetMes(ref mes));
        }
    }

    // 服务器拒绝学天赋: 提示原因
    [Fact]
    public void TalentRefusedByTheServerShowsTheReason()
    {
        using (Town town = new Town(5, 10))
        {
            // A failure reply alone is enough; the client shows the reason without having sent a
            // request.
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_LEARN_TALENT_FAIL, new CMD_G_LearnTalentFail { dwUserID = 7, enFail = ENUM_LearnTalentFail.ELT_NO_PREV_TALENT });
            StepUntil(() => Toast.LastText == "请先激活前一个神器");
            Assert.Equal("请先激活前一个神器", Toast.LastText);
        }
    }

    // 领主详情: 城镇主界面的领主按钮打开详情窗口, 显示领主的战斗属性
    [Fact]
    public void TheLordButtonOpensTheDetailWithTheLordsStatus()
    {
        using (Town town = new Town(0, 10))
        {
            // The detail window shows attack 120 and defence 45 from this stored battle status.
            PlayerData.MyData[(int)MASTER_DATA.BATTLE_STATUS] = new CMD_G_BattleStatusData { iAttack = 120, iDefence = 45, iMaxHP = 900 };
            // A placeholder MainUI gives the test the town's main buttons without loading the town
            // scene.
            MainUI ui = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
            EngineLoop.Step();

            ui.btnMaster.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            StepUntil(() => MasterWnd.GetInstance<MasterDetail>() != null);
            EngineLoop.Step();
            MasterDetail wnd = MasterWnd.GetInstance<MasterDetail>();
            Assert.Equal("攻击：[A75301]120[-]", wnd.lbAttack.text);
            Assert.Equal("防御：[A75301]45[-]", wnd.lbDefence.text);
        }
    }

    // 领主升级: 回复成功后领主等级更新, 弹出升级窗口
    [Fact]
    public void LordUpgradeReplyRaisesTheGradeAndShowsTheUpgradeWindow()
    {
        using (Town town = new Town(0, 10))
        {
            // 进入游戏时收到的功能开启等级: 副本 11 级, 签到 20 级
            byte[] funcs = Converter.Structs2Bytes(new[] { new CMD_G_FunctionOpen { iType = 5, iGrade = 11 }, new CMD_G_FunctionOpen { iType = 4, iGrade = 20 } });
            // The list is an array of structs, so it is sent raw instead of through Reply.
            town.server.Send((uint)CMD_GAME.MAIN_G_ENTER_ENV, (uint)CMD_GAME.SUB_G_FUNCTION_OPEN, funcs, (uint)funcs.Length, false);
            // The lord reaches grade 11, so only the grade-11 unlock appears in the upgrade window
            // and the grade-20 one does not.
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_MASTER_UPGRADE_SUC, new CMD_G_LevelUpgradeSuc { dwUser = 7, iLevel = 11, iXp = 30 });
            StepUntil(() => UnityEngine.Object.FindObjectOfType(typeof(MasterUpgradeWnd)) != null);
            EngineLoop.Step();
            MasterUpgradeWnd wnd = (MasterUpgradeWnd)UnityEngine.Object.FindObjectOfType(typeof(MasterUpgradeWnd));
            Assert.Equal(11, wnd.iGrade);
            Assert.Equal(1, wnd.pnFunc.transform.childCount);     // 这一级开启的功能: 副本
            Assert.Equal(11, TownMain.GetMasterInfo().iGrade);
            Assert.Equal(30, TownMain.GetMasterInfo().iGradeXp);
        }
    }

    // 开启符文袋: 服务器发来得到的东西, 符文袋动画窗口和得到的物品列表出现
    [Fact]
    public void ChestItemsReplyOpensTheRuneBagWithTheGoods()
    {
        using (Town town = new Town(0, 10))
        {
            // Two goods: 500 of resource 1 and one item 2001, each packed as a LackRes.
            LackRes[] goods = { new LackRes((int)GuideLack.ELackType.ELT_RES, 1, 500), new LackRes((int)GuideLack.ELackType.ELT_ITEM, 2001, 1) };
            byte[] data = new byte[0];
            // The structs are appended one after another into one buffer, so the client reads a
            // list of two.
            foreach (LackRes res in goods)
            {
                byte[] one = Converter.Struct2Bytes<LackRes>(res);
                byte[] all = new byte[data.Length + one.Length];
                data.CopyTo(all, 0);
                one.CopyTo(all, data.Length);
                data = all;
            }
            town.server.Send((uint)CMD_GAME.MAIN_G_MASTER_EVENT_CITY, (uint)CMD_GAME.SUB_G_CHEST_ITEM, data, (uint)data.Length, false);
            StepUntil(() => UnityEngine.Object.FindObjectOfType(typeof(DlgChestItem)) != null);

            Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(OpeningRuneBag)));
            DlgChestItem dlg = (DlgChestItem)UnityEngine.Object.FindObjectOfType(typeof(DlgChestItem));
            // One icon per good, counting inactive children as well.
            Assert.Equal(2, dlg.goItems.GetComponentsInChildren<IconValue>(true).Length);
        }
    }

    // 强化: 成功后装备等级记入领主数据; 失败提示原因
    [Fact]
    public void SmithingRepliesRaiseTheEquipmentLevelOrShowTheReason()
    {
        using (Town town = new Town(0, 10))
        {
            // Equipment key 55 is raised to level 3; the later Item.GetEquipData(55) lookup reads
            // that level.
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_SMITHING_EQUIP_SUC, new CMD_G_SmithingEquipSuc { dwUserID = 7, key = 55, iLevel = 3 });
            StepUntil(() => Item.GetEquipData(55).iLevel == 3);
            Assert.Equal(3, Item.GetEquipData(55).iLevel);

            // A cooldown failure after the success shows its own toast text.
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_SMITHING_EQUIP_FAIL, new CMD_G_SmithingEquipFail { dwUserID = 7, enFail = ENUM_SmithingEquipFail.ESE_COOLDOWN });
            StepUntil(() => Toast.LastText == "强化冷却中");
            Assert.Equal("强化冷却中", Toast.LastText);
        }
    }

    // 元素之力: 吞噬元素失败时提示原因
    [Fact]
    public void EatingAnElementRefusedShowsTheReason()
    {
        using (Town town = new Town(0, 10))
        {
            // The failure code is sent as a plain number and mapped to its text by the client.
            town.Reply(CMD_GAME.MAIN_G_ELEMENT_POWER, CMD_GAME.SUB_G_EAT_ELM_FAIL, new CMD_G_EatElmFail { enFail = 29 });
            StepUntil(() => Toast.LastText == "无法吞噬更高级的纹章");
            Assert.Equal("无法吞噬更高级的纹章", Toast.LastText);
        }
    }

    // 称号: 已获得的可以使用(点"使用"发请求), 未获得的灰掉; 回复成功后它是使用中的称号
    [Fact]
    public void AnOwnedTitleCanBeUsedAndTheReplyMarksItUsed()
    {
        using (Town town = new Town(0, 10))
        {
            // Title replies are checked against the player's game id, so it is set to the Town
            // lord id 7.
            PlayerInfo.m_dwGameID = 7;
            // The list reply holds a fixed array of 128 ids; titles 1 and 2 are listed and the
            // rest stay 0.
            int[] all = new int[128];
            all[0] = 1;
            all[1] = 2;
            town.Reply(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_TITLE_LIST, new CMD_G_TitleList { iTitle = all });
            // Only title 1 is owned, so title 2 is listed but not active.
            town.Reply(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_TITLE_DATA, new CMD_G_TitleData { iTitleID = 1 });
            StepUntil(() => PlayerData.MyData.hasData((int)MASTER_DATA.TITLE, 1));
            MasterTitle wnd = OpenWindow<MasterTitle>("MasterTitle");
            // Two items: one for each non-zero id in the title list.
            Assert.Equal(2, wnd.ItemMap.Count);

            wnd.ItemMap[2].gameObject.SendMessage("OnClick");
            Assert.Equal(TitleItem.TitleState.TITLE_INACTIVE, wnd.ItemMap[2].State);
            // Selecting an unowned title greys out the use button.
            Assert.Equal("bt_hui", wnd.btUseTitle.normalSprite);

            wnd.ItemMap[1].gameObject.SendMessage("OnClick");
            // Selecting the owned title gives the use button its active sprite.
            Assert.Equal("bt_lv", wnd.btUseTitle.normalSprite);
            wnd.btUseTitle.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            CMD_Net_Mes req = town.Request();
            Assert.Equal((uint)CMD_GAME.SUB_G_TITLE_USE, req.dwSubID);
            Assert.Equal(1, Converter.Bytes2Struct<CMD_G_TitleUse>(req.byteData).iTitleID);

            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_TITLE_USE_SUC, new CMD_G_TitleUseSuc { iType = 1, iTitleID = 1, iLeftTime = 3600 });
            // The success reply marks title 1 as in use, and the button then offers to cancel
            // using it.
            StepUntil(() => wnd.ItemMap[1].State == TitleItem.TitleState.TITLE_USED);
            Assert.Equal(TitleItem.TitleState.TITLE_USED, wnd.ItemMap[1].State);
            Assert.Equal("取消使用", wnd.btUseTitle.GetComponentInChildren<UILabel>().text);

            // 关掉再打开: 新窗口有自己的称号项
            wnd.btnExit.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            wnd = OpenWindow<MasterTitle>("MasterTitle");
            // After reopening, both entries of the new window exist, so the map is filled again
            // for the new window.
            Assert.True(wnd.ItemMap[1] && wnd.ItemMap[2]);
        }
    }

    // 背包: 城镇的背包按钮打开背包, 道具在它的格子里; 点格子显示道具提示(名字和说明)
    [Fact]
    public void TheBagShowsItsItemsAndAClickShowsTheItemsTip()
    {
        using (Town town = new Town(0, 10))
        {
            // Five slots, so the bag shows exactly five BagSlot objects, and item index 102 falls
            // in one of them.
            SetMaster(m => { m.iBagSlot = 5; return m; });
            // Item 3001, stack of 3, at bag index 102.
            PlayerData.MyData[(int)MASTER_DATA.ITEM, 102] = new CMD_G_ItemData { key = 77, iIndex = 102, iID = 3001, iCount = 3 };
            MainUI ui = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
            EngineLoop.Step();

            ui.btnItem.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            StepUntil(() => MasterWnd.GetInstance<MasterItem>() != null);
            for (int i = 0; i < 3; i++) EngineLoop.Step();
            BagSlot[] slots = MasterWnd.Wnd.gameObject.GetComponentsInChildren<BagSlot>(true);
            Assert.Equal(5, slots.Length);
            // The slot is found by its item index, not by position among the slots.
            BagSlot slot = System.Array.Find(slots, s => s.itemIndex == 102);
            Assert.Equal(3001, slot.Obj.Data.iID);

            slot.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            // The tip is created under a temporary parent and found there.
            ItemTip tip = Unit.goTemp.GetComponentInChildren<ItemTip>();
            Assert.NotNull(tip);
            Assert.Contains("火焰宝石", tip.lbName.text);
            Assert.Contains("增加攻击", tip.lbDesc.text);
        }
    }

    // 增益: 主界面的增益按钮打开增益列表, 格子显示剩下的时间, 每秒减一
    [Fact]
    public void ABuffCountsDownItsTimeLeft()
    {
        using (Town town = new Town(0, 10))
        {
            // The buff list is tied to the player's own town, so the town type is set first.
            BuildingManager.SetTownType(BuildingManager.TownType.Own);
            // The buff end is stored as absolute seconds, 90 seconds from now, so the slot shows
            // 00:01:30 at first.
            long end = GlobalMethod.CalcTotalSeconds(DateTime.Now) + 90;
            PlayerData.MyData[(int)MASTER_DATA.BUFF, 1] = new CMD_G_BuffData { iGroup = 1, iID = 5001, leftTime = end };
            MainUI ui = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
            EngineLoop.Step();
            ui.btnBuff.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            StepUntil(() => MasterWnd.GetInstance<BuffList>() != null);
            for (int i = 0; i < 3; i++) EngineLoop.Step();
            Transform slot = MasterWnd.GetInstance<BuffList>().transform.Find("pnClip/1");
            UILabel lbTime = slot.Find("lbTime").GetComponent<UILabel>();
            Assert.Equal("00:01:30", lbTime.text);
            Assert.Equal("一小时内攻击提高", slot.Find("lbEffect").GetComponent<UILabel>().text);

            // Steps just over one second of engine time, so the display drops by exactly one
            // second to 00:01:29.
            for (int i = 0; i * EngineLoop.FrameTime < 1.01f; i++) EngineLoop.Step();
            Assert.Equal("00:01:29", lbTime.text);
        }
    }

    // 宝石镶嵌: 宝石进装备的那个孔; 失败时提示原因
    [Fact]
    public void EmbedRepliesChangeTheEquipmentOrShowTheReason()
    {
        using (Town town = new Town(0, 10))
        {
            // Gem 3001 goes into hole 2 of equipment key 12.
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_EMBED_EQUIP_SUC, new CMD_G_EmbedEquipSuc { dwUserID = 7, key = 12, iGemID = 3001, iSlot = 2 });
            StepUntil(() => Item.GetEquipData(12).Gem[2] == 3001);
            Assert.Equal(3001, Item.GetEquipData(12).Gem[2]);

            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_EMBED_EQUIP_FAIL, new CMD_G_EmbedEquipFail { dwUserID = 7, enFail = ENUM_EmbedEquipFail.EEE_SAME_GEM });
            StepUntil(() => Toast.LastText == "已经镶嵌了相同的宝石");
            Assert.Equal("已经镶嵌了相同的宝石", Toast.LastText);
        }
    }

    // 元素之力的吞噬: 纹章的提示里点"吞噬", 勾选要吃掉的, 确定; 预览显示吞噬的个数和经验, 确定时发出吞噬请求;
    // 回复文件答所问的纹章: 被吃掉的那格空出, 吞噬者的新等级和经验
    [Fact]
    public void EatingElementsSendsTheRequestAndShowsTheResult()
    {
        using (FileTown town = new FileTown("replies.master.txt"))
        {
            // Element power window path under the window layer; the clicks below use it.
            const string WND = "/PanelUI 1 Window/WndElmPower/";
            OpenWindow<ElmWndPower>("WndElmPower");
            // Clicking element 1001 opens its tip; "use" in the tip starts eating, with 1001 as
            // the eater.
            Host.Click(WND + "pnElms/ElmSlot1001");
            Host.Click(WND + "Temp/ElmTip/btnUse");
            // Element 1002 is ticked as the one to be eaten before confirming.
            Host.Click(WND + "pnElms/ElmSlot1002");
            Host.Click(WND + "btnConfirm");
            // The preview counts one eaten element worth 90 experience.
            Assert.Equal("吞噬[00FF00]1[-]个纹章或微粒, 获得经验[00FF00]90[-]", GameObject.Find(WND + "Temp/DlgElmEatPreview").GetComponent<DlgElmEatPreview>().lbInfo.text);

            Host.Click(WND + "Temp/DlgElmEatPreview/btnOK");
            // Answers requests from the reply file until the eat request, whose own answer is sent
            // before this returns.
            CMD_Net_Mes req = town.Answer(CMD_GAME.SUB_G_EAT_SOMEELM);
            Assert.Equal((uint)CMD_GAME.MAIN_G_ELEMENT_POWER, req.dwMainID);
            CMD_G_EatSomeElm sent = Converter.Bytes2Struct<CMD_G_EatSomeElm>(req.byteData);
            Assert.Equal(1001, sent.iIdxSrc);
            // Source is the eater 1001; the first eaten element is 1002.
            Assert.Equal(1002, sent.arrayDst[0]);

            StepUntil(() => GameObject.Find(WND + "Temp/DlgElmEatResult") != null);
            // Level stays 1 while experience goes from 0 to 90.
            Assert.Equal("等级 1 -> [00FF00]1[-]\n经验 0 -> [00FF00]90[-]", GameObject.Find(WND + "Temp/DlgElmEatResult").GetComponent<DlgElmEatResult>().lbInfo.text);
            // The eaten element's slot no longer has an Item child.
            Assert.Null(GameObject.Find(WND + "pnElms/ElmSlot1002/Item"));
            Host.Click(WND + "btnConfirm");
            // With nothing ticked after eating, confirming again is refused with a toast.
            Assert.Equal("请至少选择一个纹章或者微粒进行吞噬！", Toast.LastText);
        }
    }

    // 签到窗口: 城镇的签到按钮打开它, 今天之前的是过期的, 今天的可以领; 领取成功后是已领取的
    [Fact]
    public void TheSignInWindowMarksTodayAndThePastDays()
    {
        using (Town town = new Town(0, 10))
        {
            // Day 3 of a 7-day cycle, reward not yet taken.
            PlayerData.MyData[(int)MASTER_DATA.DAILY_LOGIN] = new CMD_G_DailyLogin { iCurrent = 3, iFinish = 7, bReward = 0 };
            MainUI ui = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
            EngineLoop.Step();

            ui.btnDaily.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            StepUntil(() => MasterWnd.GetInstance<MasterDaily>() != null);
            for (int i = 0; i < 3; i++) EngineLoop.Step();
            MasterDaily wnd = MasterWnd.GetInstance<MasterDaily>();
            // The window has one entry per day of the cycle, seven here.
            Assert.Equal(7, wnd.SignIns.Length);
            // Entries are zero-based: index 2 is today (day 3), index 1 is a past day and index 3
            // is tomorrow.
            Assert.Equal(SignInEntry.STAT.Expired, wnd.SignIns[1].Stat);
            Assert.Equal(SignInEntry.STAT.Valid, wnd.SignIns[2].Stat);
            Assert.Equal(SignInEntry.STAT.Invalid, wnd.SignIns[3].Stat);
            wnd.SignIns[3].btnSignIn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 明天的: 不发请求
            Assert.Equal("只能领取今天的奖励", Toast.LastText);
            wnd.SignIns[2].btnSignIn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 今天(第 3 天)的签到按钮
            // Only today's button sends a request, here SUB_G_SIGN_REWARD.
            Assert.Equal((uint)CMD_GAME.SUB_G_SIGN_REWARD, town.Request().dwSubID);

            // 领取成功的回复: 今天的标为已领取
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_SIGN_REWARD_SUC, new CMD_G_SignRewardSuc { dwUserID = 7, nSigned = 3 });
            StepUntil(() => wnd.SignIns[2].Stat == SignInEntry.STAT.Received);
            Assert.Equal(SignInEntry.STAT.Received, wnd.SignIns[2].Stat);
            // The reward flag changes from 0 to 1 in the stored daily login data.
            Assert.Equal(1, PlayerData.MyData.GetData<CMD_G_DailyLogin>((int)MASTER_DATA.DAILY_LOGIN).bReward);
        }
    }

    // 别的领主的信息: 请求发出后, 回复的信息显示在领主信息窗口
    [Fact]
    public void AnotherLordsInfoIsRequestedAndShown()
    {
        using (Town town = new Town(0, 10))
        {
            PlayerInfo.m_dwGameID = 7;
            // Asks for lord 99; the request carries that id.
            WndMasterInfo.SendMessage(99);
            CMD_Net_Mes req = town.Request();
            Assert.Equal((uint)CMD_GAME.SUB_G_MASTER_ANOTHER_INFO, req.dwSubID);
            Assert.Equal(99u, Converter.Bytes2Struct<CMD_G_ANOTHER_ARG>(req.byteData).dwAnotherID);

            // The reply starts from a zero-filled buffer of the marshalled size, so every field
            // not set below is zero.
            PVPUserInfo info = Converter.Bytes2Struct<PVPUserInfo>(new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeof(PVPUserInfo))]);
            info.dwUserID = 99;
            info.iGrade = 12;
            info.cUserName = "远方的领主";
            info.iAttack = 300;
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_MASTER_ANOTHER_INFO, info);
            // The info window exists only after the reply is handled, so its static object
            // reference is polled.
            StepUntil(() => WndMasterInfo.mGo != null);
            WndMasterInfo wnd = WndMasterInfo.mGo.GetComponent<WndMasterInfo>();
            Assert.Equal("12", wnd.ViewBase.mLabelLevel.text);
            Assert.Equal("攻击：[692A00]300[-]", wnd.ViewBase.mLabelAttack.text);
        }
    }

    /// <summary>
    /// Finds the list entry whose item has this bag index, including inactive entries; returns null
    /// when none matches.
    /// </summary>
    static ItemEntrySlot Entry(ForgeWnd wnd, int index)
    {
        return System.Array.Find(wnd.pnChip.gameObject.GetComponentsInChildren<ItemEntrySlot>(true), e => e.Obj != null && e.Obj.Data.iIndex == index);
    }

    // 铁匠铺的窗口在领主等级不到功能开启表的等级时提示并关闭
    [Fact]
    public void SmithingBelowTheOpeningGradeIsRefused()
    {
        // Grade 3 is below the smithing unlock grade of 5 named in the toast.
        using (Town town = new Town(0, 3))
        {
            MasterWnd.Create("WndSmithing");
            StepUntil(() => Toast.LastText == "铁匠铺需要领主5级开启");
            EngineLoop.Step();
            // The window is closed again after the toast, so no smithing instance remains.
            Assert.Null(MasterWnd.GetInstance<MasterSmithing>());
        }
    }

    // 强化: 强化窗口列出装备和宠物装备(带强化等级); 选中装备, 点"强化", 服务器收到这件装备的强化请求;
    // 回复文件的回答: 花去 2 级所示的 7 金币和 2 个木材, 铁剑升一级; 再强化花去 3 级的 14 金币又升一级; 冷却 26 分钟时消除冷却确认 26 钻石, 回复后钻石少 26, 冷却结束
    [Fact]
    public void SmithingTheSelectedEquipmentSendsItsIndex()
    {
        using (FileTown town = new FileTown("replies.master.txt"))
        {
            const string WND = "/PanelUI 1 Window/WndSmithing/";
            MasterSmithing wnd = OpenWindow<MasterSmithing>("WndSmithing");
            // Entry 106 is a pet collar, and its name carries its smithing level.
            Assert.EndsWith("[00FF00]+2[-]", Entry(wnd, 106).lbName.text);     // 宠物装备(项圈)也带强化等级
            // Each pass smiths item 101 once: it starts at +2, so the first pass reaches +3 and
            // the second +4.
            for (int level = 3; level <= 4; level++)
            {
                Host.Click(WND + "pnChip/101");
                Host.Click(WND + "btnSmithing");
                // The answer from the reply file is handled before the name is read, so the new
                // level is already shown.
                Assert.Equal(101, Converter.Bytes2Struct<CMD_G_SmithingEquip>(town.Answer(CMD_GAME.SUB_G_SMITHING_EQUIP).byteData).index);
                Assert.EndsWith("[00FF00]+" + level + "[-]", wnd.lbName.text);
            }
            // The file's lord starts with 1500 gold: 7 for the step to level 3 and 14 for level 4
            // leave 1479.
            Assert.Equal(1500 - 7 - 14, TownMain.GetMasterInfo().iGold);
            // Item 103 starts at 20 and each smithing uses 2, leaving 16.
            Assert.Equal(20 - 2 * 2, PlayerData.MyData.GetData<CMD_G_ItemData>((int)MASTER_DATA.ITEM, 103).iCount);

            // A cooldown that ends 26 minutes from now is pushed as absolute seconds.
            town.Push("MAIN_G_ENTER_ENV SUB_G_COOLDOWN_INFO CMD_G_CooldownData iType=1 leftTime=" + (GlobalMethod.CalcTotalSeconds(DateTime.Now) + 26 * 60));
            // The window is reopened so it reads the pushed cooldown.
            MasterWnd.CloseCurWnd();
            wnd = OpenWindow<MasterSmithing>("WndSmithing");
            Host.Click(WND + "btnClearCD");
            // Clearing 26 minutes of cooldown costs 26 diamonds.
            Assert.Equal("需要消耗[FF0000] 26 [-]钻石", GameObject.Find("/PanelUI 2 MessageBox/MessageBox/lbContent").GetComponent<UILabel>().text);
            Host.Click("/PanelUI 2 MessageBox/MessageBox/btnOK");
            Assert.Equal(1, Converter.Bytes2Struct<CMD_G_ClearCD>(town.Answer(CMD_GAME.SUB_G_CLEAR_CD).byteData).iType);
            // Diamonds go from 500 to 474 once the reply file's clear-cooldown answer is handled.
            Assert.Equal(500 - 26, TownMain.GetMasterInfo().iDiamond);
            Assert.Contains("00:00:00", wnd.lbCooldown.text);
        }
    }

    // 镶嵌: 选中装备后双击宝石, 服务器收到把这颗宝石镶进第一个空孔的请求; 回复文件答后用完的寒冰宝石离开窗口的列表
    [Fact]
    public void DoubleClickingAGemEmbedsItInTheSelectedEquipment()
    {
        using (FileTown town = new FileTown("replies.master.txt"))
        {
            MainUI ui = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
            EngineLoop.Step();
            ui.btnEmbed.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 城镇主界面的镶嵌按钮
            StepUntil(() => MasterWnd.GetInstance<MasterEmbed>() != null);
            for (int i = 0; i < 5; i++) EngineLoop.Step();
            MasterEmbed wnd = MasterWnd.GetInstance<MasterEmbed>();
            // Until an item is selected, no gem hole is active.
            Assert.All(wnd.slotGem, g => Assert.False(g.bActivate));   // 没选装备时宝石孔都不可用
            Entry(wnd, 101).gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 选中有两个孔的装备
            Assert.Equal(101, MasterEmbed.ItemSelected.Data.iIndex);

            // Entry 107 is the gem (3002) being double-clicked into the selected equipment.
            Entry(wnd, 107).gameObject.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
            CMD_G_EmbedEquip embed = Converter.Bytes2Struct<CMD_G_EmbedEquip>(town.Answer(CMD_GAME.SUB_G_EMBED_EQUIP).byteData);
            Assert.Equal(101, embed.index);
            Assert.Equal(3002, embed.iGemID);
            // Hole 0 is the first empty hole of equipment 101.
            Assert.Equal(0, embed.iSlot);
            EngineLoop.Step();
            // The entry named "107" leaves the list after the answer is handled, as the gem is
            // used up.
            Assert.DoesNotContain(wnd.pnChip.gameObject.GetComponentsInChildren<ItemEntrySlot>(true), e => e.name == "107");     // 用完的寒冰宝石
        }
    }

    // 改名卡: 在背包里使用打开改名框, 名字为空时它自己的检查拒绝; 填了名字发出带新名字的使用请求, 成功回复后领主改名, 那一格空出
    [Fact]
    public void UsingARenameCardFromTheBagRenamesTheLord()
    {
        using (Town town = new Town(0, 20))
        {
            // Clan data is given before the rename card is used and cleared at the end, so it does
            // not leak into later tests.
            ClanData.MyData = new ClanData(300, false);
            SetMaster(m => { m.iBagSlot = 10; return m; });
            // Item 7001 is the rename card, one in stack, at bag index 105.
            PlayerData.MyData[(int)MASTER_DATA.ITEM, 105] = new CMD_G_ItemData { key = 105, iIndex = 105, iID = 7001, iCount = 1 };
            MasterItem bag = OpenWindow<MasterItem>("WndItem");
            BagSlot slot = System.Array.Find(bag.gameObject.GetComponentsInChildren<BagSlot>(true), s => s.itemIndex == 105);
            // Using the item directly opens the rename dialog.
            slot.Obj.Use();
            EngineLoop.Step();
            ChangeName dlg = (ChangeName)UnityEngine.Object.FindObjectOfType(typeof(ChangeName));
            dlg.IBtOk.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            // An empty name is refused by the dialog's own check with this toast, and no request
            // is sent.
            Assert.Equal("角色名创建不合法，请换个名字", Toast.LastText);

            dlg.InChangeName.text = "龙骑老兵";
            dlg.IBtOk.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            // The use request carries the card's bag index and the new name.
            CMD_G_UseItem use = Converter.Bytes2Struct<CMD_G_UseItem>(town.Request().byteData);
            Assert.Equal(105, use.iIndex);
            Assert.Equal("龙骑老兵", use.sName);

            // A stack count of 0 in the reply removes the item from its slot and from the stored
            // items.
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_USE_ITEM_SUC, new CMD_G_UseItemSuc { dwUserID = 7, key = 105, iIndex = 105, iItemID = 7001, iCount = 0 });
            StepUntil(() => TownMain.GetMasterInfo().cNickName == "龙骑老兵");
            Assert.Equal("龙骑老兵", TownMain.GetMasterInfo().cNickName);
            Assert.Null(slot.Obj);
            Assert.False(PlayerData.MyData.hasData((int)MASTER_DATA.ITEM, 105));
            ClanData.MyData = null;
        }
    }

    // 使用道具失败: 提示原因
    [Fact]
    public void UsingAnItemRefusedShowsTheReason()
    {
        using (Town town = new Town(0, 20))
        {
            town.Reply(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_USE_ITEM_FAIL, new CMD_G_UseItemFail { dwUserID = 7, enFail = ENUM_UseItemFail.EUI_NO_SLOT });
            StepUntil(() => Toast.LastText == "背包已满！");
            Assert.Equal("背包已满！", Toast.LastText);
        }
    }

    // 进入游戏时(回复文件)的兵种和出战阵型放在布阵窗口的位置上; 拖动(宿主的 drag): 阵上的兵种拖回列表是下阵, 列表里的拖到空位是出阵;
    // 关窗时服务器收到新的阵型
    [Fact]
    public void TheArmiesAndArrayOnEnteringFillTheArrayWindow()
    {
        using (FileTown town = new FileTown("replies.master.txt"))
        {
            const string WND = "/PanelUI 1 Window/MasterArray/";
            // The array window is filled from the army and array data the reply file pushed on
            // entering.
            MasterArray wnd = OpenWindow<MasterArray>("MasterArray");
            Assert.Equal(1, wnd.slotArray[0].Obj.Data.iArmyID);
            Assert.Equal(2, wnd.slotArray[4].Obj.Data.iArmyID);

            // Dragging the army in array slot 4 back to the list takes it off the array.
            Assert.True(Host.Drag(WND + "slotArray4", WND + "pnClip/2"));
            Assert.False(wnd.slotArray[4].Obj);
            // One army left out of three places.
            Assert.Equal("出战人数：[0E7300]1/3[-]", wnd.lbInfo.text);
            // Dragging army 2 from the list to empty slot 2 puts it on the array, bringing the
            // count to 2/3.
            Host.Drag(WND + "pnClip/2", WND + "slotArray2");
            Assert.Equal(2, wnd.slotArray[2].Obj.Data.iArmyID);
            Assert.Equal("出战人数：[0E7300]2/3[-]", wnd.lbInfo.text);

            Host.Click(WND + "btnExit");
            // Closing sends the five array slots in order; empty slots are 0.
            Assert.Equal(new int[] { 1, 0, 2, 0, 0 }, Converter.Bytes2Struct<CMD_G_BattleArrayInfo>(town.Answer(CMD_GAME.SUB_G_BATTLE_ARRAY_INFO).byteData).iArmyID);
        }
    }

    // 天赋的技能格子: 选中带技能的天赋(坚韧: 治疗), 技能格子里放上这个技能; 点格子显示技能提示
    [Fact]
    public void ATalentsSkillIsShownInTheSkillSlotWithItsTip()
    {
        using (Town town = new Town(5, 10))
        {
            // Talent 1 is active, so talent 2's skill can be shown.
            PlayerData.MyData[(int)MASTER_DATA.TALENT, 1] = new CMD_G_TalentData { iID = 1, iStatus = (int)Talent.StatusType.Active };
            MasterTalent wnd = OpenWindow<MasterTalent>("MasterTalent");
            wnd.pnTalent.transform.Find("2").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Skill skill = wnd.skillLearn.Obj as Skill;
            // Talent 2's skill is 111.
            Assert.Equal(111, skill.Data.iID);

            wnd.skillLearn.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            SkillTip tip = (SkillTip)UnityEngine.Object.FindObjectOfType(typeof(SkillTip));
            Assert.Contains("恢复生命", tip.lbContent.text);
        }
    }

    // 元素之力窗口: 打开时选中领主的兵种, 显示它的战旗; 双击(先点一下)纹章背包里的纹章, 发出把它装到这面战旗空格的请求; 关掉再打开一样
    [Fact]
    public void DoubleClickingAnElementInTheWindowEquipsItOnTheFlag()
    {
        using (Town town = new Town(0, 20))
        {
            // Six element slots and occupation 1, so the window selects army 1 and its battle flag
            // of type 1.
            SetMaster(m => { m.iElmSlot = 6; m.iOccupation = 1; return m; });
            PlayerData.MyData[(int)MASTER_DATA.ARMY, 1] = new CMD_G_ArmyInfo { iArmyID = 1, iArmyGrade = 1 };
            PlayerData.MyData[(int)MASTER_DATA.BATTLE_FLAG, 1] = new CMD_G_BattleFlag { iType = 1, iLevel = 1 };
            // Marrow index 1001 is an element in the bag; its key 503 is the key used for its
            // attributes below.
            PlayerData.MyData[(int)MASTER_DATA.ELM_MARROW, 1001] = new CMD_G_ItemData { key = 503, iIndex = 1001, iID = 9002, iCount = 1 };
            PlayerData.MyData[(int)MASTER_DATA.ELM_ATTR, 503] = new CMD_G_ElmAttr { key = 503, iLevel = 1, attrs = new float[2] };
            // Opens the window twice to check that a reopened window sends the same request.
            for (int open = 0; open < 2; open++)
            {
                ElmWndPower wnd = OpenWindow<ElmWndPower>("WndElmPower");
                Assert.Equal("LV.1", wnd.lbLevel.text);
                GameObject elm = wnd.pnElms.transform.Find("ElmSlot1001").gameObject;
                // A single click first selects the element; the double click then equips it.
                elm.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                elm.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);

                CMD_Net_Mes req = town.Request();
                Assert.Equal((uint)CMD_GAME.SUB_G_EQUIP_ELM, req.dwSubID);
                CMD_G_EquipElm equip = Converter.Bytes2Struct<CMD_G_EquipElm>(req.byteData);
                Assert.Equal(1, equip.iType);
                Assert.Equal(1001, equip.iSlotFrom);
                // The element goes to the flag's slot 1, the first empty slot.
                Assert.Equal(1, equip.iSlotTo);
                // Closing the window before the next pass lets OpenWindow find a new instance.
                MasterWnd.CloseCurWnd();
            }
        }
    }

    // 装备纹章: 回复里的格子变化(背包格空出, 战旗格放上)存进元素数据(元素之力窗口读的那一类)
    [Fact]
    public void EquippingAnElementMovesItToTheFlagSlot()
    {
        using (Town town = new Town(0, 20))
        {
            PlayerData.MyData[(int)MASTER_DATA.ELM_MARROW, 1001] = new CMD_G_ItemData { key = 501, iIndex = 1001, iID = 9001, iCount = 1 };
            byte[] change = new byte[0];
            // The first entry is an item with only an index, which empties bag slot 1001.
            Converter.Pack(ref change, new CMD_G_ItemData { iIndex = 1001 });
            Converter.Pack(ref change, new CMD_G_ItemData { key = 501, iIndex = 65537, iID = 9001, iCount = 1 });     // 1 号战旗的第 1 格
            // The two item changes are sent as one raw packed buffer.
            town.server.Send((uint)CMD_GAME.MAIN_G_ELEMENT_POWER, (uint)CMD_GAME.SUB_G_EQUIP_ELM_SUC, change, (uint)change.Length, false);
            StepUntil(() => PlayerData.MyData.hasData((int)MASTER_DATA.ELM_MARROW, 65537));
            // The item keeps its key 501 when it moves to the flag slot.
            Assert.Equal(501u, PlayerData.MyData.GetData<CMD_G_ItemData>((int)MASTER_DATA.ELM_MARROW, 65537).key);
            Assert.False(PlayerData.MyData.hasData((int)MASTER_DATA.ELM_MARROW, 1001));
        }
    }
}
