/*
 * Drives the town scene end to end through xUnit facts, with a loopback TCP server standing in for
 * the game server. Each test calls EnterTown, which resets the engine loop, sets up a lord, opens
 * a Server the client connects to, loads "Town" and pushes the building list. Tests then click
 * scene and UI objects and read the requests the client sends through Server.Request. They reply
 * either with hand-built structs through Push or with answers from a reply file through Answer,
 * and assert on building state, labels and the lord's data. Every test closes its server in
 * finally, so the next EnterTown can connect afresh; the "Game" collection keeps xUnit from
 * running these tests in parallel with each other.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// 城镇：建筑按服务器的数据显示，生产、收获、升级，工人沿地图的路走到建筑
[Collection("Game")]
public class TownTests
{
    /// <summary>
    /// The lord's user and game ID: EnterTown sets it as PlayerInfo.m_dwGameID, tests put it in the
    /// dwUserID of the structs they push, and the seek-back test expects it back in the client's
    /// request.
    /// </summary>
    const uint USER = 1001;

    // 本机的游戏服务器：收下客户端发的消息，把服务器的消息发给客户端
    class Server
    {
        /// <summary>
        /// Bound to the loopback address on port 0, so the OS picks a free port; the constructor
        /// hands that port to the client.
        /// </summary>
        TcpListener listener;
        /// <summary>
        /// The accepted end of the client's connection, wrapped in CCSocket; both pushing messages
        /// and reading the client's requests go through it.
        /// </summary>
        CCSocket socket;
        /// <summary>
        /// Messages already read off the socket but not yet claimed by Next; keeping them means a
        /// wait for one sub ID does not drop requests for other subs that arrived first.
        /// </summary>
        List<CMD_Net_Mes> received = new List<CMD_Net_Mes>();

        /// <summary>
        /// The order matters: the listener starts before HandleGameNetMessage.Connect so the
        /// connection has a port to reach, and AcceptSocket blocks until that connection arrives.
        /// </summary>
        public Server()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            socket = new CCSocket(listener.AcceptSocket());
            // Receiving is started here, once, before any test asks for a request through Next.
            socket.Receive();
        }

        /// <summary>
        /// Serialises one struct with Converter.Struct2Bytes and sends it; like every push, it
        /// returns only after Send has waited for the client to handle it.
        /// </summary>
        public void Push<T>(CMD_GAME main, CMD_GAME sub, T data)
        {
            Send(main, sub, Converter.Struct2Bytes<T>(data));
        }

        /// <summary>
        /// Same as Push for an array of structs, as used for the building list and for the ids of
        /// unlocked regions.
        /// </summary>
        public void PushArray<T>(CMD_GAME main, CMD_GAME sub, T[] data)
        {
            Send(main, sub, Converter.Structs2Bytes<T>(data));
        }

        // 发出后走帧, 直到客户端处理了这条消息(它的日志 "game <<: 主,子"), 再走几帧
        void Send(CMD_GAME main, CMD_GAME sub, byte[] bytes)
        {
            // The enum values are written as plain numbers, so this matches the client's log line
            // only when that line has exactly this form: "game <<: ", then main, a comma and sub.
            string line = "game <<: " + (uint)main + "," + (uint)sub;
            bool handled = false;
            // The flag is OR-ed, so once the line has been seen it stays true even though later
            // log messages do not match.
            Application.LogCallback seen = (condition, stackTrace, type) => handled |= condition == line;
            // Subscribing before the send means the log line cannot slip past between sending and
            // listening.
            Application.logMessageReceived += seen;
            socket.Send((uint)main, (uint)sub, bytes, (uint)bytes.Length, false);
            // At most 1000 single frames of about 1 ms each; if the log line never appears, the
            // loop just ends and the test goes on to its asserts.
            for (int i = 0; i < 1000 && !handled; i++)
            {
                Frames(1);
            }
            // Unsubscribing keeps handlers from earlier sends from piling up on the global log
            // event.
            Application.logMessageReceived -= seen;
            // Ten more frames let the UI react to the handled message, so labels, effects and
            // sliders are updated before the caller asserts.
            Frames(10);
        }

        /// 客户端发来的 sub 消息(没有时为 null)
        public T? Request<T>(CMD_GAME sub) where T : struct
        {
            // Next returns an empty message when nothing arrives, and its null byteData becomes a
            // null result; tests use this with Assert.Null to show the client sent no request.
            byte[] data = Next(sub).byteData;
            return data == null ? null : Converter.Bytes2Struct<T>(data);
        }

        /// 客户端的 sub 请求, 照回复文件答
        public void Answer(ReplyFile file, CMD_GAME sub)
        {
            CMD_Net_Mes m = Next(sub);
            // The reply file may answer with several messages; each one goes through Send, so the
            // client has handled each reply before the next one is sent.
            file.Answer(m.dwMainID, m.dwSubID, m.byteData, (main, s, data) => Send((CMD_GAME)main, (CMD_GAME)s, data));
        }

        /// <summary>
        /// Polls up to 100 times. Each poll drains the socket into received and takes the earliest
        /// message whose sub ID matches; the main ID is not compared. Between polls it steps one
        /// engine frame and sleeps 2 ms, giving the client time to act and send.
        /// </summary>
        CMD_Net_Mes Next(CMD_GAME sub)
        {
            for (int i = 0; i < 100; i++)
            {
                object mes = null;
                while (socket.GetNetMes(ref mes))
                {
                    received.Add((CMD_Net_Mes)mes);
                }
                CMD_Net_Mes found = received.Find(m => m.dwSubID == (uint)sub);
                // A miss yields a message with null byteData, which is how "nothing yet" is told
                // apart from a real request.
                if (found.byteData != null)
                {
                    // The claimed message is removed, so asking twice for the same sub hands out
                    // requests in the order they arrived.
                    received.Remove(found);
                    return found;
                }
                EngineLoop.Step();
                Thread.Sleep(2);
            }
            // After the polls run out, the empty message makes Request return null.
            return new CMD_Net_Mes();
        }

        public void Close()
        {
            socket.Close();
            // Logs the client's handler out only if one exists; the null-conditional makes this a
            // no-op when there is none.
            HandleGameNetMessage.HInstance?.OnLogout();
            listener.Stop();
        }
    }

    /// <summary>
    /// Advances the engine n frames, sleeping 1 ms after each, so socket traffic can move between
    /// frames.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.Step();
            Thread.Sleep(1);
        }
    }

    static string Root
    {
        get
        {
            // Walks up from the test binary's folder until it finds a folder holding Game.sln; at
            // the filesystem root GetDirectoryName gives null, and that null is returned.
            string dir = System.AppContext.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }
    }

    // 进城：数据表、领主、城镇场景(TownMain 搭的)，服务器发来建筑数据
    static Server EnterTown(params CMD_G_BuildingData[] buildings)
    {
        // Each call resets the engine and creates a fresh temporary data folder, so files saved by
        // one test are not seen by the next; resources come from the repository's src/Resources.
        EngineLoop.Reset();
        EngineLoop.DataFolder = Directory.CreateTempSubdirectory("town").FullName;
        EngineLoop.ResourceFolders.Clear();
        EngineLoop.ResourceFolders.Add(Path.Combine(Root, "src", "Resources"));
        EngineLoop.PrefabListFile = Path.Combine(Root, "src", "Resources", "prefabs.txt");
        GameObject launcher = new GameObject("GameLauncher");
        // DontDestroyOnLoad keeps the launcher and its ScriptInfo alive through the Town scene
        // load that follows.
        Object.DontDestroyOnLoad(launcher);
        launcher.AddComponent<ScriptInfo>();

        // Tests rely on these numbers. A product start leaves 900 of the 1000 gold, and a harvest
        // brings it to 1150. Workers are 2 of 5, and 50 stamina at 10 per sweep gives the default
        // of 5 sweeps.
        PlayerInfo.m_dwGameID = USER;
        CMD_G_MasterData master = new CMD_G_MasterData();
        master.dwUserID = USER;
        master.cNickName = "lord";
        master.iGrade = 5;
        master.iCiviliGrade = 1;
        master.iGold = 1000;
        master.iFood = 1000;
        master.iWorker = 2;
        master.iMaxWorker = 5;
        master.iStamina = 50;
        MasterData.InitClientPlayer(USER);
        TownMain.SetMasterInfo(master, false);
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
        MapLock.m_unLockInfo.Clear(); // 新登录: 还没有收到已解锁的区域

        // The server is opened before the scene loads, so the client is already connected when
        // TownMain starts.
        Server server = new Server();
        // 宿主程序按场景表搭 "Town": TownMain
        EngineLoop.SceneBuilder = level =>
        {
            new GameObject("TownMain").AddComponent<TownMain>();
            return level == "Town";
        };
        Loading.LoadLevel("Town");
        // Three frames let the scene start before the building list is pushed; PushArray then
        // waits until the client has handled it.
        Frames(3);
        server.PushArray(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_BUILDING_INFO, buildings);
        return server;
    }

    /// <summary>
    /// Only the building id and grade are set; every other field keeps its default.
    /// </summary>
    static CMD_G_BuildingData Building(E_BuildingID id, int grade)
    {
        CMD_G_BuildingData data = new CMD_G_BuildingData();
        data.iID = (int)id;
        data.iGrade = grade;
        return data;
    }

    static BuildingModel Model(E_BuildingID id)
    {
        // The scene model of a building, taken from BuildingManager's data for that id.
        return BuildingManager.GetBuildingData((int)id).buildingModel;
    }

    static Transform Panel(E_BuildingID id)
    {
        // The building's head UI under "PanelUI Building", found by the model's name; if no such
        // object exists, Find gives null and the test fails at .transform.
        return GameObject.Find("PanelUI Building/" + Model(id).name).transform;
    }

    static void Click(GameObject go)
    {
        // Simulates a tap by sending OnClick; DontRequireReceiver means nothing is raised when no
        // component handles it. The two frames let windows open before the caller looks for them.
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(2);
    }

    // 替身服务器的回复文件 replies.town.txt, 进入游戏时的值已记下(领主 1500 金币、100 钻石); kept: 改记下的值(如 "@diamond=5")
    static ReplyFile TownReplies(string kept = null)
    {
        ReplyFile file = new ReplyFile();
        file.Load(Path.Combine(Root, "stubs", "GameServer", "replies.town.txt"));
        // Plays the enter-game message for USER into the file and throws away whatever it would
        // send, so the file starts from its entered state without sending anything to the client.
        file.Enter(Converter.Struct2Bytes(new CMD_G_EnterGame { dwUserID = USER }), (main, s, data) => { });
        Keep(file, kept);
        return file;
    }

    static void Keep(ReplyFile file, string kept)
    {
        // A null kept leaves the file as entered. Otherwise the overrides are appended to a "0 0
        // CMD_G_MasterData" message line, which is tokenised, parsed from token 0 and built.
        if (kept != null)
            file.ParseMessage(ReplyFile.Tokenize("0 0 CMD_G_MasterData " + kept), 0).Build();
    }

    // 点加速按钮: 回复文件答要的钻石, 在确认框点确定, 回复文件答加速; 返回确认框的文字
    static string SpeedUp(Server server, ReplyFile file, GameObject button, CMD_GAME ask, CMD_GAME speed)
    {
        // The click makes the client send the ask request. The file's answer opens a MessageBox,
        // whose text is read before OK is clicked. The OK click sends the speed request, and the
        // file answers that too.
        Click(button);
        server.Answer(file, ask);
        // The cast expects the popup to be a MessageBox; any other popup raises
        // InvalidCastException.
        MessageBox box = (MessageBox)PopupWnd.Instance;
        string text = box.lbContent.text;
        Click(box.btnOK);
        server.Answer(file, speed);
        return text;
    }

    [Fact]
    public void TownShowsTheServersBuildingsWithTheirGradesAndNames()
    {
        // The house enters at grade 2 and the farm at grade 1, the grades that the head labels and
        // the panel name must show.
        Server server = EnterTown(Building(E_BuildingID.民居1, 2), Building(E_BuildingID.农田, 1));
        try
        {
            Assert.Equal(2, BuildingManager.GetBuildingData((int)E_BuildingID.民居1).iBuildingGrade);
            // The grade label is padded with two spaces before the number.
            Assert.Equal("  2", Panel(E_BuildingID.民居1).Find("LV/NameLv/lbGrade").GetComponent<UILabel>().text);
            Assert.Equal("  1", Panel(E_BuildingID.农田).Find("LV/NameLv/lbGrade").GetComponent<UILabel>().text);

            // 点建筑：打开功能窗口，名称来自建筑表
            Click(GameObject.Find("BuildingList/" + Model(E_BuildingID.民居1).name));
            BuildingFunctionPanel panel = MasterWnd.GetInstance<BuildingFunctionPanel>();
            Assert.NotNull(panel);
            // The panel name joins the name from the building table with "LV" and the current
            // grade.
            Assert.Equal("住宅 LV2", panel.m_lbName.text);
        }
        finally
        {
            server.Close();
        }
    }

    // 城镇的每个建筑(图腾、造物主遗迹也在内)没建时点开有名称和建造花费; 建好的洞穴的生产按钮打开宠物洞穴
    [Fact]
    public void EveryBuildingOpensItsPanelWithANameAndCosts()
    {
        // No buildings are pushed, so every building in m_InitList is unbuilt and opens a
        // BuildingBuildPanel; the cast below depends on that.
        Server server = EnterTown();
        try
        {
            CMD_G_MasterData master = TownMain.GetMasterInfo();
            // A copy of the master data is changed and set back; the change only takes effect
            // through SetMasterInfo.
            master.iGrade = 10;     // 传送门、造物主遗迹要 10 级
            TownMain.SetMasterInfo(master, false);
            foreach (int id in BuildingDefine.m_InitList)
            {
                Click(Model((E_BuildingID)id).gameObject);
                BaseBuildingPanel panel = (BaseBuildingPanel)MasterWnd.Wnd;
                // Each name must be one run of non-space characters followed by " LV0".
                Assert.Matches("^\\S+ LV0$", panel.m_lbName.text);
                Assert.StartsWith("金币 ", ((BuildingBuildPanel)panel).m_lbNeed.text);
                Assert.DoesNotContain("金币 0\n", ((BuildingBuildPanel)panel).m_lbNeed.text);
                // Closing the window and waiting two frames before the next click keeps exactly
                // one window open at a time.
                MasterWnd.CloseCurWnd();
                Frames(2);
            }
            // Pushing the cave at grade 1 part-way through the test turns it from unbuilt into
            // built, so its click now opens the function panel.
            server.PushArray(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_BUILDING_INFO, new[] { Building(E_BuildingID.洞穴, 1) });
            Click(Model(E_BuildingID.洞穴).gameObject);
            GameObject product = MasterWnd.GetInstance<BuildingFunctionPanel>().m_btnProduct;
            Assert.True(product.activeSelf);
            Click(product);
            Assert.NotNull(MasterWnd.GetInstance<PetCavePanel>());
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void BuildingProducesShowsItsProgressAndIsHarvested()
    {
        Server server = EnterTown(Building(E_BuildingID.民居1, 2));
        try
        {
            BuildingModel model = Model(E_BuildingID.民居1);
            Click(model.gameObject);
            BuildingFunctionPanel function = MasterWnd.GetInstance<BuildingFunctionPanel>();
            Click(function.m_btnProduct);
            ProductOnlyPanel products = MasterWnd.GetInstance<ProductOnlyPanel>();
            Frames(2);
            ProductItemNew item = products.GetComponentInChildren<ProductItemNew>();
            // The first product offered by the house has id 101, which the product request must
            // carry.
            Assert.Equal(101, item.iProductID);
            Click(item.gameObject);

            CMD_G_Product? product = server.Request<CMD_G_Product>(CMD_GAME.SUB_G_BUILDING_PRODUCT);
            Assert.True(product.HasValue);
            Assert.Equal((int)E_BuildingID.民居1, product.Value.iBID);
            Assert.Equal(101, product.Value.iType);

            // The product success leaves 900 gold and 1 worker; the client must take on this gold
            // and mark the house as producing for 300 seconds.
            CMD_G_ProductSuc suc = new CMD_G_ProductSuc { dwUserID = USER, iBID = (int)E_BuildingID.民居1, iWorker = 1, iGold = 900, iFood = 1000, iStamina = 50 };
            server.Push(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_BUILDING_PRODUCT_SUC, suc);
            BuildingDataInfo data = BuildingManager.GetBuildingData((int)E_BuildingID.民居1);
            Assert.Equal(BuildingMainState.eProducting, data.mainState);
            Assert.Equal(300, data.GetTotalProductTime());
            TimeSlider slider = Panel(E_BuildingID.民居1).GetComponentInChildren<TimeSlider>();
            Assert.True(slider.gameObject.activeSelf);
            Assert.Equal(900, TownMain.GetMasterInfo().iGold);

            CMD_G_ProductHarvest harvest = new CMD_G_ProductHarvest { dwUserID = USER, iBuildID = (int)E_BuildingID.民居1, iWorker = 2 };
            // Once the product can be harvested, the head icon shows gold and the progress slider
            // is hidden.
            server.Push(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_BUILDING_PRODUCT_CAN_HARVEST, harvest);
            BuildingHeadState head = Panel(E_BuildingID.民居1).GetComponentInChildren<BuildingHeadState>();
            Assert.True(head.gameObject.activeSelf);
            Assert.Equal("icon_jinbi", head.m_spIcon.spriteName);
            Assert.False(slider.gameObject.activeSelf);

            // 点可收获的建筑：发出收获请求
            Click(model.gameObject);
            CMD_G_RequestHavest? request = server.Request<CMD_G_RequestHavest>(CMD_GAME.SUB_G_BUILDING_PRODUCT_APPLY_FINISH);
            Assert.True(request.HasValue);
            Assert.Equal((int)E_BuildingID.民居1, request.Value.iBuildID);

            // Finishing raises gold from 900 to 1150, and the award label shows the difference as
            // "+250".
            CMD_GProductFinish finish = new CMD_GProductFinish { iBuildID = (int)E_BuildingID.民居1, iGold = 1150, iFood = 1000, iWorker = 2 };
            server.Push(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_BUILDING_PRODUCT_FINISH, finish);
            Assert.Equal(1150, TownMain.GetMasterInfo().iGold);
            Assert.Equal(BuildingMainState.eFree, data.mainState);
            AwardItem award = GameObject.Find("City/CityEvent").GetComponentInChildren<AwardItem>();
            Assert.Equal("+250", award.m_lbNum.text);
            Assert.NotNull(GameObject.Find("City/CityEvent").GetComponentInChildren<GoldsSpray>());

            // 照回复文件再生产, 领主只有 4 钻石: 拒绝 5 钻石的加速(钻石不足), 还在生产; 到了生产的时间(300 秒)工人回来, 可以收获
            ReplyFile file = TownReplies("@diamond=4");
            Click(model.gameObject);
            Click(MasterWnd.GetInstance<BuildingFunctionPanel>().m_btnProduct);
            Frames(2);
            Click(MasterWnd.GetInstance<ProductOnlyPanel>().GetComponentInChildren<ProductItemNew>().gameObject);
            server.Answer(file, CMD_GAME.SUB_G_BUILDING_PRODUCT);
            // Clicking a house that is producing opens ProductSpeedPanel instead of the function
            // panel.
            Click(model.gameObject);
            SpeedUp(server, file, MasterWnd.GetInstance<ProductSpeedPanel>().m_btnSpeed, CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP_REQUEST, CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP);
            Assert.Equal("2:PBSUF_NO_DIAMOD", Toast.LastText);
            Assert.Equal(BuildingMainState.eProducting, data.mainState);
            // DateTime.MaxValue as the current time is later than any reply's due time, so the
            // 300-second production ends without waiting.
            file.SendDue(System.DateTime.MaxValue);
            Frames(2);
            Assert.Equal(BuildingMainState.eHavest, data.mainState);
            Assert.Equal(2, TownMain.GetMasterInfo().iWorker);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void BuildingUpgradesAndAWorkerWalksToItAlongTheMap()
    {
        Server server = EnterTown(Building(E_BuildingID.民居1, 1));
        try
        {
            BuildingModel model = Model(E_BuildingID.民居1);
            Click(model.gameObject);
            BuildingFunctionPanel function = MasterWnd.GetInstance<BuildingFunctionPanel>();
            // 升到 2 级要 2 个木材(窗口列出), 背包里没有: 不发请求, 缺少资源的面板列出木材; 有了木材再升级
            Assert.EndsWith("\n木材 2", function.m_lbNeed.text);
            Click(function.m_btnUpgrade);
            // The lack panel is looked up by type; its first IconValue must show item 1001 with a
            // count of 2.
            IconValue lack = ((GuideLack)Object.FindObjectOfType(typeof(GuideLack))).goItems.GetComponentInChildren<IconValue>();
            Assert.Equal(new[] { "item_1001", "2" }, new[] { lack.spIcon.spriteName, lack.lbValue.text });
            Assert.Null(server.Request<CMD_G_UpgradeBuild>(CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD));
            // Puts 2 of item 1001 into item slot 101 of the player's data, which covers the wood
            // needed for the upgrade.
            PlayerData.MyData[(int)MASTER_DATA.ITEM, 101] = new CMD_G_ItemData { iIndex = 101, iID = 1001, iCount = 2 };
            Click(function.m_btnUpgrade);
            CMD_G_UpgradeBuild? request = server.Request<CMD_G_UpgradeBuild>(CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD);
            Assert.True(request.HasValue);
            Assert.Equal((int)E_BuildingID.民居1, request.Value.iBuildID);

            // The upgrade success gives 120 seconds, 800 gold and 1 worker; the house must then
            // show the upgrading state and its timer.
            CMD_G_UpgradeBuildingSuc suc = new CMD_G_UpgradeBuildingSuc { dwUserID = USER, iBID = (int)E_BuildingID.民居1, iLastingTime = 120, iGold = 800, iFood = 1000, iWorker = 1, iMaxWorker = 5 };
            server.Push(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY, CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD_SUC, suc);
            BuildingDataInfo data = BuildingManager.GetBuildingData((int)E_BuildingID.民居1);
            Assert.Equal(BuildingMainState.eUpGrading, data.mainState);
            Assert.True(Panel(E_BuildingID.民居1).GetComponentInChildren<TimeSlider>().gameObject.activeSelf);

            // 一个工人去建筑干活，沿地图的路走过去
            Worker worker = WorkerMain.m_createdWorker.Find(w => w.iBuildingID == (int)E_BuildingID.民居1);
            Assert.NotNull(worker);
            Assert.Equal(E_WorkerMainState.eCreateBuild, worker.mainState);
            List<int> path = new List<int>();
            // A path must exist on the city map from a random empty box to the house's map id.
            Assert.True(CityMap.FindPath(CityMap.RandEmptyBoxID(), model.m_iMapID, path));
            Vector3 target = model.m_productPosition;
            // Up to 2000 frames without sleeping, until the worker's sub-state reaches
            // eCreateBuild; it must then stand within 1 unit of the house's product position.
            for (int i = 0; i < 2000 && worker.subState != E_WorkerSubState.eCreateBuild; i++)
            {
                EngineLoop.Step();
            }
            Assert.Equal(E_WorkerSubState.eCreateBuild, worker.subState);
            Assert.True((worker.transform.localPosition - target).magnitude <= 1);

            // The finish sets grade 2 and 15 xp; the lord's grade xp becomes 15, and the worker
            // leaves eCreateBuild.
            CMD_G_UpgradeBuildingFinish finish = new CMD_G_UpgradeBuildingFinish { iBID = (int)E_BuildingID.民居1, iGrade = 2, iXP = 15, iCivil = 10, iWorker = 2, iMaxWorker = 5 };
            server.Push(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY, CMD_GAME.SUB_G_UPGRADE_BUILD_FINISH, finish);
            Assert.Equal(2, data.iBuildingGrade);
            Assert.Equal(BuildingMainState.eFree, data.mainState);
            Assert.Equal("  2", Panel(E_BuildingID.民居1).Find("LV/NameLv/lbGrade").GetComponent<UILabel>().text);
            Assert.NotNull(Panel(E_BuildingID.民居1).Find("Centor").GetComponentInChildren<EffectBuildingUpgrade>());
            Assert.NotEqual(E_WorkerMainState.eCreateBuild, worker.mainState);
            Assert.Equal(15, TownMain.GetMasterInfo().iGradeXp);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void LockedMapAreaShowsItsLockAndUnlocks()
    {
        Server server = EnterTown(Building(E_BuildingID.民居1, 1));
        try
        {
            // EnterTown cleared the unlock info, so both region locks are shown at first.
            Assert.NotNull(GameObject.Find("City/MapLocks/1"));
            Assert.NotNull(GameObject.Find("City/MapLocks/2"));
            // 服务器说区域1已解锁
            server.PushArray(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_REGION_INFO, new int[] { 1 });
            Assert.Null(GameObject.Find("City/MapLocks/1"));

            // 点区域2的锁(邻接区域1已解锁)：金币不够 1000 时不发请求; 够了选用金币解锁，发出请求
            CMD_G_MasterData master = TownMain.GetMasterInfo();
            master.iGold = 999;
            TownMain.SetMasterInfo(master, false);
            Click(GameObject.Find("City/MapLocks/2"));
            SelectBox box = (SelectBox)PopupWnd.Instance;
            // Option A is the gold price and option B the diamond price.
            Assert.Equal(new[] { "1000金币", "10钻石" }, new[] { box.lbA.text, box.lbB.text });
            Click(box.btnA);
            Assert.Null(server.Request<CMD_G_RegionUnlock>(CMD_GAME.SUB_G_REGION_UNLOCK));
            master.iGold = 1000;
            TownMain.SetMasterInfo(master, false);
            Click(GameObject.Find("City/MapLocks/2"));
            Click(((SelectBox)PopupWnd.Instance).btnA);
            CMD_G_RegionUnlock? request = server.Request<CMD_G_RegionUnlock>(CMD_GAME.SUB_G_REGION_UNLOCK);
            Assert.True(request.HasValue);
            Assert.Equal(2, request.Value.iRegionID);
            // The unlock request names the gold item as the way of paying.
            Assert.Equal((int)enItemID.Item_Gold, request.Value.iReType);

            CMD_G_RegionUnlockSuc suc = new CMD_G_RegionUnlockSuc { dwUserID = USER, iRegionID = 2, iReType = 1, iReNum = 0 };
            server.Push(CMD_GAME.MAIN_G_REGION_EVENT_CITY, CMD_GAME.SUB_G_REGION_UNLOCK_SUC, suc);
            Assert.Null(GameObject.Find("City/MapLocks/2"));
            // After the success, the lord's gold goes from 1000 to 0.
            Assert.Equal(0, TownMain.GetMasterInfo().iGold);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void LockWhoseNeighboursAreAllLockedCannotBeUnlocked()
    {
        Server server = EnterTown(Building(E_BuildingID.民居1, 1));
        try
        {
            // Region 1 is still locked here, so region 2 has no unlocked neighbour.
            Click(GameObject.Find("City/MapLocks/2"));
            // The popup must not be a SelectBox; the `as` cast gives null for any other popup.
            Assert.Null(PopupWnd.Instance as SelectBox);
            Assert.Equal("请先解锁邻接区域", ((MessageBox)PopupWnd.Instance).lbContent.text);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void OthersTownShowsItsOwnerAndGoesBackHome()
    {
        // Entering and closing at once leaves the engine set up, including the SceneBuilder, for
        // the second Town load below.
        EnterTown(Building(E_BuildingID.民居1, 1)).Close();
        // 查看别人的城镇(寻访): 对方的建筑和信息
        CMD_G_EnterTown_Others_Suc other = new CMD_G_EnterTown_Others_Suc();
        other.dwUserID = 2002;
        other.cUserName = "neighbour";
        other.iLevel = 7;
        other.iMoney = 12345;
        other.iFood = 678;
        other.iFightingPower = 900;
        // The other player's data is stored in the global EnterOtherSuc slot before the scene
        // loads.
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc] = other;
        BuildingManager.SetTownType(BuildingManager.TownType.OnlyLook);
        BuildingManager.InitAllBuilding(BuildingManager.m_OtherBuildingDataList);
        // The other player's list gets the house at grade 3, while the own list keeps grade 1.
        BuildingManager.SetBuildingData(BuildingManager.m_OtherBuildingDataList, new CMD_G_BuildingData[] { Building(E_BuildingID.民居1, 3) });

        // A new server is needed because the first one was closed above.
        Server server = new Server();
        try
        {
            Loading.LoadLevel("Town");
            Frames(3);
            OtherTownUI ui = Object.FindObjectOfType(typeof(OtherTownUI)) as OtherTownUI;
            Assert.Equal("neighbour", ui.m_lbRoleName.text);
            Assert.Equal("900", ui.m_lbPower.text);
            Assert.True(ui.m_btPlunder.activeSelf);
            // While only looking, GetBuildingData returns the other player's grade 3, and the own
            // buildingDataList still holds 1.
            Assert.Equal(3, BuildingManager.GetBuildingData((int)E_BuildingID.民居1).iBuildingGrade);
            Assert.Equal(1, ((BuildingDataInfo)BuildingManager.buildingDataList[(int)E_BuildingID.民居1]).iBuildingGrade);

            // 只是查看: 点建筑不能掠夺
            Click(Model(E_BuildingID.民居1).gameObject);
            Assert.Equal("当前状态不能掠夺,请点击掠夺按钮进入掠夺状态！", Toast.LastText);

            // 回城: 告诉服务器，回到自己的城镇
            Click(ui.m_btExit);
            CMD_G_SeekBack? back = server.Request<CMD_G_SeekBack>(CMD_GAME.SUB_G_SEEK_BACK);
            Assert.True(back.HasValue);
            Assert.Equal(USER, back.Value.dwUserID);
            Assert.Equal(BuildingManager.TownType.Own, BuildingManager.GetTownType());
            Frames(3);
            Assert.Null(Object.FindObjectOfType(typeof(OtherTownUI)));
        }
        finally
        {
            server.Close();
            // The town type is reset even when an assert fails, so later tests start in their own
            // town.
            BuildingManager.SetTownType(BuildingManager.TownType.Own);
        }
    }

    [Fact]
    public void CivilUpgradeSetsOffFireworks()
    {
        Server server = EnterTown(Building(E_BuildingID.民居1, 1));
        try
        {
            // A civil upgrade to level 2 with 120 points; both values must reach the lord's data.
            CMD_G_LevelUpgradeSuc suc = new CMD_G_LevelUpgradeSuc { iLevel = 2, iXp = 120 };
            server.Push(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_CIVILUPGRADE_SUC, suc);
            Assert.Equal(2, TownMain.GetMasterInfo().iCiviliGrade);
            Assert.Equal(120, TownMain.GetMasterInfo().iCiviliNum);
            GameObject layer = GameObject.Find(BaseWnd.LAYER_TOAST);
            Assert.NotNull(layer.GetComponent<FxCivilUpgrade>());
            // Twenty frames let the fireworks spawn children under the toast layer and play their
            // sound.
            Frames(20);
            Assert.True(layer.transform.childCount > 0);
            Assert.Equal(AudioMain.AUDIO_NAME_FIREWORKS, AudioMain.LastSound);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void UpgradeIsSpedUpForDiamondsAfterConfirming()
    {
        // The farm enters at grade 1; the gold mine is unbuilt, and the test builds it through the
        // reply file.
        Server server = EnterTown(Building(E_BuildingID.农田, 1));
        try
        {
            // 照回复文件升级农田(120 秒)、建淘金场(60 秒)
            ReplyFile file = TownReplies();
            Click(Model(E_BuildingID.农田).gameObject);
            Click(MasterWnd.GetInstance<BuildingFunctionPanel>().m_btnUpgrade);
            server.Answer(file, CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD);
            Click(Model(E_BuildingID.淘金场).gameObject);
            Click(MasterWnd.GetInstance<BuildingBuildPanel>().m_btnBuild);
            server.Answer(file, CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD);

            // 点建造中的建筑: 加速窗口, 剩余时间; 要 10 钻石, 确认后淘金场建成, 领主的 100 钻石剩 90
            Click(Model(E_BuildingID.淘金场).gameObject);
            UpgradeSpeedPanel panel = MasterWnd.GetInstance<UpgradeSpeedPanel>();
            // The gold mine's 60 seconds of building time show as 00:01:00.
            Assert.Equal("00:01:00", panel.m_lbTime.text);
            Assert.Equal("消耗10加速", SpeedUp(server, file, panel.m_btnSpeed, CMD_GAME.SUB_G_UPGRADE_SPEED_UP_REQUEST, CMD_GAME.SUB_G_UPGRADE_SPEED_UP));
            Assert.Equal(1, BuildingManager.GetBuildingData((int)E_BuildingID.淘金场).iBuildingGrade);
            Assert.Equal(90, TownMain.GetMasterInfo().iDiamond);
            Assert.Null(MasterWnd.GetInstance<UpgradeSpeedPanel>());

            // 领主只剩 9 钻石: 农田的加速被拒(钻石不足), 不扣不完成
            Keep(file, "@diamond=9");
            Click(Model(E_BuildingID.农田).gameObject);
            SpeedUp(server, file, MasterWnd.GetInstance<UpgradeSpeedPanel>().m_btnSpeed, CMD_GAME.SUB_G_UPGRADE_SPEED_UP_REQUEST, CMD_GAME.SUB_G_UPGRADE_SPEED_UP);
            Assert.Equal("6:UBSF_NO_DIAMOD", Toast.LastText);
            Assert.Equal(1, BuildingManager.GetBuildingData((int)E_BuildingID.农田).iBuildingGrade);

            // 到了各自的时间: 农田自己完成, 工人回来; 加速过的淘金场不再完成一次
            file.SendDue(System.DateTime.MaxValue);
            Frames(2);
            Assert.Equal(2, BuildingManager.GetBuildingData((int)E_BuildingID.农田).iBuildingGrade);
            Assert.Equal(1, BuildingManager.GetBuildingData((int)E_BuildingID.淘金场).iBuildingGrade);
            Assert.Equal(2, TownMain.GetMasterInfo().iWorker);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void UpgradeRefusedByTheServerShowsWhy()
    {
        Server server = EnterTown(Building(E_BuildingID.民居1, 1));
        try
        {
            // The refusal carries the gold-lack code, which the client shows as a toast while the
            // house stays free.
            CMD_G_UpgradeBuildingFail fail = new CMD_G_UpgradeBuildingFail { cbfCode = ENUM_UpgradeBuildingFail.CBF_GOLD_LACK_FAIL };
            server.Push(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY, CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD_FAIL, fail);
            Assert.Equal("金币不足", Toast.LastText);
            Assert.Equal(BuildingMainState.eFree, BuildingManager.GetBuildingData((int)E_BuildingID.民居1).mainState);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void LockedBuildingTellsTheLordsGradeItNeeds()
    {
        Server server = EnterTown(Building(E_BuildingID.民居1, 1), Building(E_BuildingID.铁匠铺, 1));
        try
        {
            CMD_G_MasterData master = TownMain.GetMasterInfo();
            // At lord grade 2 the smithy stays locked: no window opens, and the toast names the
            // grade needed.
            master.iGrade = 2;
            TownMain.SetMasterInfo(master, false);
            Click(Model(E_BuildingID.铁匠铺).gameObject);
            Assert.Null(MasterWnd.Wnd);
            Assert.Equal("需要领主等级达到 [ff0000]5[-] 级开启", Toast.LastText);
        }
        finally
        {
            server.Close();
        }
    }

    // 点副本建筑: 关卡窗口列出从它进入的关卡; 选好关卡、难度后打开扫荡窗口(体力 50, 选的关卡每次 10 体力: 默认扫 5 次)
    static WndTrusteeship OpenSweep()
    {
        // The dungeon building opens its stage window through WndBase.wnd, not through MasterWnd.
        Click(GameObject.Find("BuildingList/" + Model(E_BuildingID.副本).name));
        DuplicateScenario stages = WndBase.wnd as DuplicateScenario;
        Assert.Equal("副本", stages.m_lbName.text);
        Transform stage = stages.m_grid.transform.Find("Stage1");
        Assert.Equal("森林深处", stage.GetComponentInChildren<UILabel>().text);
        Click(stage.gameObject);
        // One click on the difficulty button must give the "2/2" difficulty shown in the stage
        // label.
        Click(stages.m_btnDifficulty);
        Assert.Equal("森林深处\n难度 2/2\n体力 10", stages.m_lbStage.text);
        Click(stages.m_btnTrusteeship);
        WndTrusteeship wnd = MasterWnd.GetInstance<WndTrusteeship>();
        Assert.Equal("5", wnd.mInputNum.label.text);
        return wnd;
    }

    [Fact]
    public void DungeonBuildingSweepsTheChosenStageAndShowsTheRewards()
    {
        Server server = EnterTown(Building(E_BuildingID.副本, 1));
        try
        {
            WndTrusteeship wnd = OpenSweep();
            // Host.Input types "3" into the input found at this path and returns true when it
            // finds it.
            Assert.True(Host.Input("/PanelUI 1 Window/WndTrusteeship/mInputNum", "3"));   // 打字回车: 扫 3 次
            Click(wnd.mButtonTrusteeship);
            CMD_G_DuplicateRaids raids = server.Request<CMD_G_DuplicateRaids>(CMD_GAME.SUB_G_DUPLICATE_RAIDS).Value;
            // The request carries world 0, scene 1, difficulty 1 and a count of 3.
            Assert.Equal(new[] { 0, 1, 1, 3 }, new[] { raids.iWorldID, raids.iSceneID, raids.iDifficulty, raids.iRaidsCount });

            server.Push(CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUB_G_RAIDS_SUC, new CMD_G_RaidsSuc());
            CMD_G_RaidsReward reward = new CMD_G_RaidsReward();
            reward.iGold = 120;
            reward.iExperience = 30;
            // Both goods arrays are 16 long; only slot 0 is filled, with 2 of item 1001.
            reward.iGoods = new int[16];
            reward.iGoodsCount = new int[16];
            reward.iGoods[0] = 1001;
            reward.iGoodsCount[0] = 2;
            server.Push(CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUB_G_RAIDS_REWARD, reward);
            Assert.Equal("[FF9625]累计金钱： 120", wnd.mLabelGold.text);
            Assert.Equal("[FF9625]已扫荡 [-]1[FF9625] 次[-]", wnd.mLabelNum.text);
            // In the expected texts, "\\n" stands for a backslash and an n held in the label,
            // while "\n" is a real line break.
            Assert.StartsWith("第1次扫荡完成\\n[333333][-][FFF6BB]金钱  120[-]\n[FFF6BB]经验  30[-]\n[FFF6BB]物品  [-]【[D3D3D3]木材[-]】X2\n", wnd.mRewardList.mLabel.text);
            Assert.EndsWith("正在进行第2次扫荡......\\n[333333][-]", wnd.mRewardList.mLabel.text);

            // 钻石加速(回复文件里这次扫荡也剩 2 次), 领主只有 1 钻石: 要 2 钻石, 确认后拒绝(钻石不足), 还在扫
            new GameObject("MasterMessage").AddComponent<MasterMessage>().gameObject.AddComponent<MarketEventParser>();
            ReplyFile file = TownReplies("@raid=1 @speed=-2 @diamond=1");
            Assert.Equal("消耗2钻石加速扫荡", SpeedUp(server, file, wnd.mButtonDiamond, CMD_GAME.SUB_G_RAIDS_SPEED_DIAMOD, CMD_GAME.SUB_G_RAIDS_SPEED));
            Assert.Equal("钻石不足", Toast.LastText);
            // The refused speed-up leaves the sweep at its first completed run.
            Assert.Equal(1, DuplicateData.mTrusteeship.mCurrentNum);

            // 扫荡中回城: 关掉扫荡窗口和关卡窗口, 扫荡继续
            Click(wnd.mButtonTown);
            Assert.Null(MasterWnd.Wnd);
            Assert.Null(WndBase.wnd);
            Assert.True(DuplicateData.mTrusteeship.mIsPlaying);

            // 回来, 有 2 钻石: 剩下 2 次的奖励, 扫完 3/3, 金币(1500 + 2 * 120)加给领主, 钻石扣光
            Click(GameObject.Find("BuildingList/" + Model(E_BuildingID.副本).name));
            Click(((DuplicateScenario)WndBase.wnd).m_btnTrusteeship);
            wnd = MasterWnd.GetInstance<WndTrusteeship>();
            // With 2 diamonds, the speed-up goes through and the remaining runs complete.
            Keep(file, "@diamond=2");
            SpeedUp(server, file, wnd.mButtonDiamond, CMD_GAME.SUB_G_RAIDS_SPEED_DIAMOD, CMD_GAME.SUB_G_RAIDS_SPEED);
            Assert.Equal("[FF9625]累计通关： 3/3", wnd.mLabelDelayTime.text);
            // Gold is 1500 + 2 × 120 = 1740, and the 2 diamonds are spent, leaving 0.
            Assert.Equal(new[] { 1740, 0 }, new[] { TownMain.GetMasterInfo().iGold, TownMain.GetMasterInfo().iDiamond });

            // 再扫 2 次: 回复文件答所问的每次一份奖励, 扫完 2/2, 金币加给领主
            Click(wnd.mButtonGoBack);
            Click(((DuplicateScenario)WndBase.wnd).m_btnTrusteeship);
            wnd = MasterWnd.GetInstance<WndTrusteeship>();
            Assert.True(Host.Input("/PanelUI 1 Window/WndTrusteeship/mInputNum", "2"));
            Click(wnd.mButtonTrusteeship);
            // Master info sent by the reply file is applied to TownMain through this listener.
            HandleGameNetMessage.AddListener(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_MASTER_INFO, m => TownMain.SetMasterInfo(Converter.Bytes2Struct<CMD_G_MasterData>(m.byteData)));    // 同登录时 ValidateServer 所加
            server.Answer(file, CMD_GAME.SUB_G_DUPLICATE_RAIDS);
            Assert.Equal(0, DuplicateData.mTrusteeship.mCurrentNum);    // 每关 60 秒后才有它的奖励
            // 50 − 2 × 5 = 40 stamina is taken as soon as the raid request is answered.
            Assert.Equal(40, TownMain.GetMasterInfo().iStamina);        // 2 次的体力(各 5)已花去
            file.SendDue(System.DateTime.MaxValue);
            Assert.Equal("[FF9625]累计通关： 2/2", wnd.mLabelDelayTime.text);
            // 1740 + 2 × 120 = 1980 once every due reward has been sent.
            Assert.Equal(1980, TownMain.GetMasterInfo().iGold);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void SweepOfNoTimesIsRefused()
    {
        Server server = EnterTown(Building(E_BuildingID.副本, 1));
        try
        {
            WndTrusteeship wnd = OpenSweep();
            // Six clicks on minus starting from the default of 5 reach 0; the extra click leaves
            // it at 0.
            for (int i = 0; i < 6; i++)
            {
                Click(wnd.mButtonMinus);
            }
            Assert.Equal("0", wnd.mInputNum.label.text);
            Click(wnd.mButtonTrusteeship);
            Assert.Equal("扫荡次数不能为0", Toast.LastText);
            // A count of 0 is refused on the client, so no raid request reaches the server.
            Assert.Null(server.Request<CMD_G_DuplicateRaids>(CMD_GAME.SUB_G_DUPLICATE_RAIDS));
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void SweepBeyondTheStaminaAsksToBuyStamina()
    {
        Server server = EnterTown(Building(E_BuildingID.副本, 1), Building(E_BuildingID.民居1, 1));
        try
        {
            // One MasterMessage object gets the market sender, the market parser and the master
            // event parser.
            new GameObject("MasterMessage").AddComponent<MasterMessage>().gameObject.AddComponent<MarketEventSender>().gameObject.AddComponent<MarketEventParser>().gameObject.AddComponent<MasterEventParser>();
            // 进入游戏时的每日任务: 今天已买过 1 次体力(任务 100), 再买要 20 钻石
            server.Push(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_DAILY_QUEST, new CMD_G_DailyQuestData { iQuestID = 100, iCurrent = 1 });
            WndTrusteeship wnd = OpenSweep();
            // One add makes 6 sweeps, which need 60 stamina against the 50 the lord has, so the
            // buy prompt appears.
            Click(wnd.mButtonAdd);
            Click(wnd.mButtonTrusteeship);
            MessageBox box = PopupWnd.Instance as MessageBox;
            Assert.Equal("体力不足，是否花费20个钻石\\n购买20点体力？", box.lbContent.text);
            // No raid request is sent while the prompt is open.
            Assert.Null(server.Request<CMD_G_DuplicateRaids>(CMD_GAME.SUB_G_DUPLICATE_RAIDS));

            // 确认: 买体力的请求; 成功后体力够了, 这次数可以扫荡
            Click(box.btnOK);
            // The buy request carries −20 diamonds.
            Assert.Equal(-20, server.Request<CMD_G_BuyStamina>(CMD_GAME.SUB_G_MARKET_BUY_STATMINA).Value.iDiamond);
            // 买之前住宅开始生产花了金币: 买体力只改体力
            server.Push(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_BUILDING_PRODUCT_SUC, new CMD_G_ProductSuc { dwUserID = USER, iBID = (int)E_BuildingID.民居1, iWorker = 1, iGold = 900, iFood = 1000, iStamina = 50 });
            server.Push(CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_BUY_STATMINA_SUC, new CMD_G_MasterStamina { dwUserID = USER, iStamina = 70 });
            Assert.Equal(new[] { 900, 70 }, new[] { TownMain.GetMasterInfo().iGold, PlayerData.MyData.GetData<CMD_G_MasterData>((int)MASTER_DATA.MASTER).iStamina });
            // 70 stamina now covers the sweep, so the raid request is sent.
            Click(wnd.mButtonTrusteeship);
            Assert.NotNull(server.Request<CMD_G_DuplicateRaids>(CMD_GAME.SUB_G_DUPLICATE_RAIDS));

            // 服务器报今天已买 2 次: 再买要 30 钻石
            server.Push(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_DAILY_QUEST, new CMD_G_DailyQuestData { iQuestID = 100, iCurrent = 2 });
            for (int i = 0; i < 3; i++)
                Click(wnd.mButtonAdd);      // 体力 70 够扫 7 次, 扫 8 次
            Click(wnd.mButtonTrusteeship);
            Assert.Equal("体力不足，是否花费30个钻石\\n购买20点体力？", ((MessageBox)PopupWnd.Instance).lbContent.text);
        }
        finally
        {
            server.Close();
        }
    }
}
