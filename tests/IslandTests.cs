/*
 * Exercises the island, dragon ball, town event, resource grab, story and help screens by stepping
 * the engine frame by frame and checking their widgets and toasts. Each test first calls
 * StartGame, which resets engine and player state and logs in lord 7. Network tests then open a
 * Server, which makes the client connect to a loopback listener, and the test plays the game
 * server. Push sends a frame as if it came from the server, Next steps the engine until the
 * client's request with a given sub ID arrives, and Answer replies from replies.island.txt. Frames
 * steps a fixed count, StepUntil waits on a condition, and disposing the Server closes the link
 * and logs the client out. The Game collection keeps these tests from running in parallel with
 * other classes in that collection, which matters because they all share static engine and player
 * state.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// 龙岛、资源争夺、剧情、新手引导
[Collection("Game")]
public class IslandTests
{
    /// <summary>
    /// Steps the engine exactly n times with no sleep, for effects that need only a few frames;
    /// waits on network input use StepUntil or Next instead.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            EngineLoop.Step();
    }

    // 本机的游戏服务器：收客户端的请求，推送消息(CCSocket 的帧)
    class Server : IDisposable
    {
        /// <summary>
        /// The listener binds loopback port 0 so the system picks a free port, which the
        /// constructor reads back from LocalEndpoint. The socket wraps the one accepted client
        /// connection and carries every Push, Next and Answer.
        /// </summary>
        readonly TcpListener listener;
        readonly CCSocket socket;

        /// <summary>
        /// Order matters here. The listener is started before the client connects, so the
        /// connection waits in its backlog. AcceptSocket blocks until a connection is pending, so
        /// it runs only after HandleGameNetMessage.Connect. Receive is called once here, before any
        /// Next reads messages with GetNetMes.
        /// </summary>
        public Server()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            socket = new CCSocket(listener.AcceptSocket());
            socket.Receive();
        }

        /// 客户端发来的下一条 sub 请求
        public T Next<T>(CMD_GAME sub)
        {
            // Decodes the payload of the matching request as T, so T must be the struct the client
            // sends for that sub ID.
            return Converter.Bytes2Struct<T>(Next(sub).byteData);
        }

        /// <summary>
        /// Polls for up to 400 rounds. Each round steps the engine once so the client can send
        /// queued requests, then drains every message received so far and returns the first whose
        /// dwSubID equals sub, compared as uint. With a 5 ms sleep per round, it waits at least
        /// about 2 seconds before it throws.
        /// </summary>
        CMD_Net_Mes Next(CMD_GAME sub)
        {
            object mes = null;
            for (int i = 0; i < 400; i++)
            {
                EngineLoop.Step();
                // Messages with any other sub ID read in this loop are skipped and not kept, so a
                // later Next cannot return them.
                while (socket.GetNetMes(ref mes))
                    if (((CMD_Net_Mes)mes).dwSubID == (uint)sub)
                        return (CMD_Net_Mes)mes;
                Thread.Sleep(5);
            }
            // A timeout throws with the sub ID in the message, so the failing test names the
            // request that never came.
            throw new Exception("the client sent no " + sub);
        }

        /// 客户端的下一条 sub 请求, 照替身服务器的回复文件 replies.island.txt 答(它进入游戏时推送的值已记下)
        public void Answer(CMD_GAME sub)
        {
            // The replies are reloaded on every call. Enter is fed an enter-game request for user
            // 7, and its replies are dropped by the empty callback, so only the replies to the
            // request taken by Next reach the client.
            ReplyFile file = new ReplyFile();
            file.Load(Path.Combine(Root(), "stubs", "GameServer", "replies.island.txt"));
            file.Enter(Converter.Struct2Bytes(new CMD_G_EnterGame { dwUserID = 7 }), (main, s, data) => { });
            CMD_Net_Mes m = Next(sub);
            // Each reply produced is forwarded with its own main ID, sub ID and payload length.
            file.Answer(m.dwMainID, m.dwSubID, m.byteData, (main, s, data) => socket.Send(main, s, data, (uint)data.Length, false));
        }

        /// <summary>
        /// Serializes the struct and sends it as one frame under main and sub; the client handles
        /// it as if the game server had pushed it.
        /// </summary>
        public void Push<T>(CMD_GAME main, CMD_GAME sub, T data)
        {
            byte[] bytes = Converter.Struct2Bytes(data);
            socket.Send((uint)main, (uint)sub, bytes, (uint)bytes.Length, false);
        }

        /// <summary>
        /// Closes the server end first, then logs out the client instance if one exists (the
        /// null-conditional call skips it otherwise), then stops the listener.
        /// </summary>
        public void Dispose()
        {
            socket.Close();
            HandleGameNetMessage.HInstance?.OnLogout();
            listener.Stop();
        }
    }

    /// <summary>
    /// Checks done before each step and stops at the first true, or after 400 steps with 5 ms
    /// sleeps. A timeout returns silently, so the asserts that follow are what fail; some tests
    /// assert the awaited condition again for that reason.
    /// </summary>
    static void StepUntil(Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Walks up from the binary directory until a folder holds Game.sln. If no ancestor does, dir
    /// reaches null and Path.Combine throws.
    /// </summary>
    static string Root()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>
    /// One temporary folder per load of the class, made unique by a GUID in N format (32 hex
    /// digits, no hyphens), and shared by every test in it.
    /// </summary>
    static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "island-tests-" + Guid.NewGuid().ToString("N"));

    // 游戏已启动：项目的资源、数据表(ScriptInfo)、剧本，领主 7 已登录
    static void StartGame()
    {
        // Reset comes first. Then the data folder, the resource folders and the prefab list are
        // set; the resource folders are the project's src/Resources and a Resources folder beside
        // the binaries, searched in that order.
        EngineLoop.Reset();
        EngineLoop.DataFolder = DataFolder;
        EngineLoop.ResourceFolders.Clear();
        EngineLoop.ResourceFolders.Add(Path.Combine(Root(), "src", "Resources"));
        EngineLoop.ResourceFolders.Add(Path.Combine(AppContext.BaseDirectory, "Resources"));
        EngineLoop.PrefabListFile = Path.Combine(Root(), "src", "Resources", "prefabs.txt");
        new GameObject("ScriptInfo").AddComponent<ScriptInfo>();
        // 剧本在数据目录的 story 下(ScriptInfo 首次启动时从资源 Story 放过去)
        Directory.CreateDirectory(Path.Combine(DataFolder, "story"));
        // Each Story asset is written to story as name.bytes. LoadAll returns plain objects, so
        // any asset there that is not a TextAsset would throw in this cast.
        foreach (TextAsset story in Resources.LoadAll("Story"))
            File.WriteAllBytes(Path.Combine(DataFolder, "story", story.name + ".bytes"), story.bytes);
        // These statics survive between tests, so they are cleared here; the Loading.NextLevelName
        // asserts rely on it starting empty.
        Toast.ClearQueue();
        DuplicateMessage.flagBattle = false;
        Loading.NextLevelName = string.Empty;
        PlayerData.CleanAll();
        // Lord 7 is the dwUserID that later requests are checked against, and the nickname is the
        // speaker name BattleStoryTalksThenStartsTheBattle expects. The master data is stored in
        // both PlayerData and TownMain.
        new PlayerData(7);
        CMD_G_MasterData master = new CMD_G_MasterData { dwUserID = 7, iGrade = 10, cNickName = "阿尔萨斯", iOccupation = 1 };
        PlayerData.MyData[(int)MASTER_DATA.MASTER] = master;
        TownMain.SetMasterInfo(master, false);
    }

    // 登录时服务器下发的龙岛数据
    static void IslandLogin(Server server, int iTimes, int iScore, int iStartChest = 0)
    {
        // The handler object is created before the pushes are processed. iPointID 1 places the
        // lord where the later roll pushes begin (iBeginPoint 1). The team chest and name arrays
        // are given lengths rather than left null.
        new GameObject("DragonIslandMessage").AddComponent<DragonIslandMessage>();
        server.Push(CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_UPDATE_TASK_TIMES, new CMD_UpdateTaskTimes { iInit = 0 });
        server.Push(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ISLAND_DATA, new CMD_G_IslandData
        {
            iPointID = 1, iTimes = iTimes, iScore = iScore, iStartChest = iStartChest, iTeamChest = new int[20], iPresentUserName = new UserName[5]
        });
        // Waits for island data carrying the caller's score; for example, IslandLogin(server, 0,
        // 30) returns once the stored iScore is 30.
        StepUntil(() => PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] != null
            && ((C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA]).iScore == iScore);
    }

    // 龙岛：掷骰子的请求发给服务器，服务器掷出的点数让领主走到事件点，显示事件、奖励和剩余次数
    [Fact]
    public void DragonIslandRollMovesTheLordToTheEventTheServerRolled()
    {
        StartGame();
        using (Server server = new Server())
        {
            IslandLogin(server, 1, 0);
            // MainUI is made as an engine placeholder and is stepped one frame before its island
            // button is used.
            MainUI main = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
            Frames(1);
            main.btnDragonIsland.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 城镇主界面的龙岛按钮
            Frames(2);
            DragonIsland wnd = MasterWnd.GetInstance<DragonIsland>();
            // Across the tests, iTimes 1 shows 4 throws left and iTimes 5 shows 0, so the label
            // counts down from five.
            Assert.Equal("剩余投掷次数4次\n\n", wnd.mLbLeftTimes.text);

            wnd.mRollDice.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);    // 骰子按钮(预制把它接到 ClickRollDice)
            // SendMessage runs the click synchronously; Next then steps the engine until the throw
            // request arrives and checks that it carries lord 7.
            Assert.Equal(7u, server.Next<CMD_G_ThrowDice>(CMD_GAME.SUB_G_THROW_DICE).dwUserID);

            // This is a roll of 3 from point 1 to point 4 on event 3. It is the only server input
            // between the two label checks, and the count drops from 4 to 3.
            server.Push(CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_THROW_SUC, new CMD_G_Throw_Suc { iNum = 3, iBeginPoint = 1, iPoint = 4, iEventID = 3 });
            // The fight event toast is the sign that the move has been handled.
            StepUntil(() => Toast.LastText.Contains("战斗事件"));
            Assert.Equal("剩余投掷次数3次\n\n", wnd.mLbLeftTimes.text);
            Assert.Equal("龙之岛战斗：击败守岛的怪物 [ff0000](0/1)", wnd.mEventLabel.text);
            Assert.Equal("打开获得金币和物品", wnd.mLbReward.text);
            Assert.True(wnd.mRollDice.activeSelf);
            // While the lord stands on the fight event, the dice button shows the fight sprite.
            Assert.Equal("bt_zhandou", wnd.mSpRollDice.spriteName);
        }
    }

    // 龙岛：走到任务事件后，任务追踪离开龙岛，告诉玩家任务要去哪里做
    [Fact]
    public void DragonIslandTaskGuideLeavesTheIslandForTheTask()
    {
        StartGame();
        using (Server server = new Server())
        {
            // No throws are used, and the window is opened by its prefab path instead of through
            // MainUI; event 2 is the task event here.
            IslandLogin(server, 0, 0);
            MasterWnd.Create("DragonIsland/DragonIslandWnd");
            Frames(2);
            DragonIsland wnd = MasterWnd.GetInstance<DragonIsland>();
            server.Push(CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_THROW_SUC, new CMD_G_Throw_Suc { iNum = 2, iBeginPoint = 1, iPoint = 3, iEventID = 2 });
            StepUntil(() => Toast.LastText.Contains("任务事件"));

            // The guide closes the island window, so GetInstance returns null, and the toast names
            // where the task is done.
            wnd.mBtnGuide.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Frames(2);
            Assert.Null(MasterWnd.GetInstance<DragonIsland>());
            Assert.Equal("升级城市中心：将城市中心升到2级", Toast.LastText);
        }
    }

    // 龙岛：开岛时有起始点宝箱，先领它才能掷骰子
    [Fact]
    public void DragonIslandStartChestIsTakenBeforeRolling()
    {
        StartGame();
        using (Server server = new Server())
        {
            // A start chest ID of 6001 shows the origin box, and rolling is refused with a toast
            // while that box is unclaimed.
            IslandLogin(server, 1, 0, 6001);
            MasterWnd.Create("DragonIsland/DragonIslandWnd");
            Frames(2);
            DragonIsland wnd = MasterWnd.GetInstance<DragonIsland>();
            Assert.True(wnd.mObjOrigionBox.activeSelf);
            wnd.mRollDice.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Assert.Equal("请先领取起始点宝箱！", Toast.LastText);

            wnd.mObjOrigionBox.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            // The box click requests the origin chest with the ID given at login.
            CMD_GetChest chest = server.Next<CMD_GetChest>(CMD_GAME.SUB_G_GET_CHEST);
            Assert.Equal((int)BoxType.BoxType_Origin, chest.iType);
            Assert.Equal(6001, chest.iChestID);
            // After the success push the box hides, and the same roll click now sends a throw
            // request.
            server.Push(CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GET_CHEST_SUC, new CMD_GetChest_Suc { iType = 1 });
            StepUntil(() => !wnd.mObjOrigionBox.activeSelf);

            wnd.mRollDice.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Assert.Equal(7u, server.Next<CMD_G_ThrowDice>(CMD_GAME.SUB_G_THROW_DICE).dwUserID);
        }
    }

    // 龙岛：次数用完不能再掷
    [Fact]
    public void DragonIslandRefusesToRollWithNoThrowsLeft()
    {
        StartGame();
        using (Server server = new Server())
        {
            // All five throws are used; ClickRollDice is sent to the window object directly rather
            // than through the button.
            IslandLogin(server, 5, 0);
            MasterWnd.Create("DragonIsland/DragonIslandWnd");
            Frames(2);
            DragonIsland wnd = MasterWnd.GetInstance<DragonIsland>();
            Assert.Equal("剩余投掷次数0次\n\n", wnd.mLbLeftTimes.text);
            wnd.gameObject.SendMessage("ClickRollDice");
            Frames(2);
            Assert.Equal("投掷次数不足！", Toast.LastText);
        }
    }

    // 龙岛：战队积分宝箱，积分够了才能领，领过的不再领
    [Fact]
    public void DragonIslandTeamChestNeedsTheScoreAndIsTakenOnce()
    {
        StartGame();
        using (Server server = new Server())
        {
            IslandLogin(server, 0, 30);
            MasterWnd.Create("DragonIsland/DragonIslandWnd");
            Frames(2);
            DragonIsland wnd = MasterWnd.GetInstance<DragonIsland>();
            // The score is 30 of a 60 target. The grade-three box is refused for lack of score,
            // while the first box in the list is claimable with a limit of 10.
            Assert.Equal("战队积分：30/60", wnd.mLbTeamScore.text);

            wnd.ClickGradeThreeBox();
            Frames(2);
            Assert.Equal("战队积分不够！", Toast.LastText);

            wnd.mRewardBoxList[0].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 第一个战队宝箱
            CMD_GetChest chest = server.Next<CMD_GetChest>(CMD_GAME.SUB_G_GET_CHEST);
            Assert.Equal((int)BoxType.BoxType_TeamScore, chest.iType);
            Assert.Equal(10, chest.iLimit);
            Assert.Equal(6001, chest.iChestID);

            // The success push echoes type and limit. The first box's effect then turns off while
            // the second's stays on, and clicking the grade-one box is refused as already taken.
            server.Push(CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GET_CHEST_SUC, new CMD_GetChest_Suc { iType = 2, iLimit = 10 });
            StepUntil(() => !wnd.mSpTeamBoxEffect[0].gameObject.activeSelf);
            Assert.True(wnd.mSpTeamBoxEffect[1].gameObject.activeSelf);
            wnd.ClickGradeOneBox();
            Frames(2);
            Assert.Equal("该宝箱已领取！", Toast.LastText);
        }
    }

    // 龙岛窗口里掷骰子走到了战斗事件(3 号)
    static DragonIsland AtTheFightEvent(Server server)
    {
        // Same start as the roll test: one throw used, then a roll of 3 puts the lord on fight
        // event 3 at point 4. StartGame and an open Server are needed first.
        IslandLogin(server, 1, 0);
        MasterWnd.Create("DragonIsland/DragonIslandWnd");
        Frames(2);
        DragonIsland wnd = MasterWnd.GetInstance<DragonIsland>();
        server.Push(CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_THROW_SUC, new CMD_G_Throw_Suc { iNum = 3, iBeginPoint = 1, iPoint = 4, iEventID = 3 });
        StepUntil(() => Toast.LastText.Contains("战斗事件"));
        return wnd;
    }

    // 龙岛：挑战走到的战斗事件，服务器(回复文件)答以事件完成和这一战，进入战斗
    [Fact]
    public void DragonIslandFightEventIsAnsweredWithItsBattle()
    {
        StartGame();
        using (Server server = new Server())
        {
            DragonIsland wnd = AtTheFightEvent(server);

            // On the fight event the dice click sends the fight request instead of a roll. The
            // reply from replies.island.txt starts the battle, which shows as
            // Loading.NextLevelName becoming Battle.
            wnd.mRollDice.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            server.Answer(CMD_GAME.SUB_G_FIGHT_EVENT);
            StepUntil(() => Loading.NextLevelName == "Battle");
            Assert.Equal(BattleMain.BattleType.DragonIslandPVE, BattleMain.m_BattleType);
            Assert.Equal("win_userbxoff", wnd.mSpRollDice.spriteName);      // 事件完成, 骰子变成事件宝箱
        }
    }

    // 龙岛：走到的战斗事件花钻石(回复文件答: 500 里花 30)立即完成；完成后骰子变成事件宝箱，点它领这个事件的宝箱
    [Fact]
    public void DragonIslandEventCompletedForDiamondsGivesItsChest()
    {
        StartGame();
        using (Server server = new Server())
        {
            DragonIsland wnd = AtTheFightEvent(server);

            // Fast finish first asks for confirmation with the cost of 30 diamonds; the client
            // sends the request answered from replies.island.txt only after OK.
            wnd.mFastFinishBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Frames(2);
            MessageBox box = (MessageBox)PopupWnd.Instance;
            Assert.Equal("是否花费30钻石，立刻完成事件？", box.lbContent.text);
            box.btnOK.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            server.Answer(CMD_GAME.SUB_G_COMPLETE_IMMEDIATELY);
            // 500 minus 30 leaves 470. The awaited value is asserted again because StepUntil fails
            // silently.
            StepUntil(() => TownMain.GetMasterInfo().iDiamond == 470);
            Assert.Equal(470, TownMain.GetMasterInfo().iDiamond);
            Assert.Equal("win_userbxoff", wnd.mSpRollDice.spriteName);

            // With the event done, the dice click asks for the event chest rather than rolling.
            wnd.mRollDice.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            CMD_GetChest chest = server.Next<CMD_GetChest>(CMD_GAME.SUB_G_GET_CHEST);
            Assert.Equal((int)BoxType.BoxType_Event, chest.iType);
            Assert.Equal(6001, chest.iChestID);
        }
    }

    // 龙珠：按活动数据显示；寻找失败提示原因，成功显示找到的龙珠；集齐七颗后神龙转动并许愿
    [Fact]
    public void DragonBallFindFailsOrFindsAndSevenBallsMakeAWish()
    {
        StartGame();
        // The activity handler is added before the Server opens, so it is present when the first
        // push is processed.
        new GameObject("ActivitiesNetMsg").AddComponent<ActivitiesNetMsg>();
        using (Server server = new Server())
        {
            // Activity 4001 with quantity 5 is what the asserts below read as two balls, slots 1
            // and 3. The wait is on an activity of type 40 appearing.
            server.Push(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, new CMD_G_ActiveEventRewardUpdate { iActiveID = 4001, iActiveQuanity = 5 });
            StepUntil(() => ActivitiesData.GetFirstDataByType(40) != null);
            MainUI main = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
            Frames(1);
            main.btnDragonBall.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 城镇主界面的龙珠按钮
            Frames(2);
            PanelDragonBall panel = MasterWnd.GetInstance<WndDragonBall>().panelDragonBall;
            Assert.Equal(2, DragonBallData.myData.GetBallNum());
            Assert.Equal(7, panel.ballSlots.Length);
            Assert.Equal("icon_longzhu1", panel.ballSlots[0].spIcon.spriteName);      // 1、3 号找到了
            Assert.Equal("icon_longzhu2_1", panel.ballSlots[1].spIcon.spriteName);
            Assert.Equal("bt_jihuo1", panel.dbButtonFind.GetComponentInChildren<UISprite>().spriteName);

            panel.dbButtonFind.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            // Exactly one find window must exist after the click; its static instance is then
            // used.
            Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(WndDragonBallFind)));
            WndDragonBallFind find = WndDragonBallFind.mIntance;
            find.btnFind.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Assert.Equal(7u, server.Next<CMD_G_DragonBallFind>(CMD_GAME.SUB_G_DRAGONBALL).dwUserID);
            // A failure push with the no-resource reason only shows a toast. The later success
            // push for ball 2 opens a result window under the find window.
            server.Push(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_DRAGONBALL_FAIL, new CMD_G_DragonBallFindFail { enFail = (int)ENUM_DragonBallFial.DRAGONBALL_NO_RES });
            StepUntil(() => Toast.LastText == "资源不足");
            Assert.Equal("资源不足", Toast.LastText);

            server.Push(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_DRAGONBALL_SUC, new CMD_G_DragonBallFindSuc { iDragonBallID = 2, normalValue = new G_NomalValue[4] });
            StepUntil(() => UnityEngine.Object.FindObjectOfType(typeof(WndDBFindResult)) != null);
            WndDBFindResult result = (WndDBFindResult)UnityEngine.Object.FindObjectOfType(typeof(WndDBFindResult));
            Assert.Same(find.transform, result.transform.parent);
            Assert.Equal("icon_longzhu2", result.spBall.spriteName);

            // Quantity 127 makes the wish available. InitDisplay redraws the panel from the new
            // data; after that, the same find button shows the dragon and sends a wish request
            // instead of a find.
            server.Push(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, new CMD_G_ActiveEventRewardUpdate { iActiveID = 4001, iActiveQuanity = 127 });
            StepUntil(() => DragonBallData.myData.CanWising());
            panel.InitDisplay();
            panel.dbButtonFind.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Assert.True(panel.tfDragon.gameObject.activeSelf);
            Assert.Equal(7u, server.Next<CMD_G_DragonBallWish>(CMD_GAME.SUB_G_DRAGONBALL_WISHING).dwUserID);
        }
    }

    // 城镇事件：服务器推送的宝箱事件出现在城里；领奖的请求发给服务器，奖励到账、宝箱消失；超时的事件也消失
    [Fact]
    public void TownEventIsAwardedOrTimesOut()
    {
        StartGame();
        // Bag space 20 lets the award request go out; TownEventAwardWaitsForBagSpace sets it to 0.
        // The event list is static, so it is cleared before the handler is made.
        PlayerInfo.m_dwGameID = 7;
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iBagSlot = 20;
        PlayerData.MyData[(int)MASTER_DATA.MASTER] = master;
        TownMain.SetMasterInfo(master, false);
        EventNetMsg.ClearEventData();
        new GameObject("EventNetMsg").AddComponent<EventNetMsg>();
        using (Server server = new Server())
        {
            server.Push(CMD_GAME.MAIN_G_EVENT_CITY, CMD_GAME.SUB_G_EVENT, new CMD_G_Event { dwUserID = 7, iIndex = 0, et = ENUM_EventType.EVENT_TREASURE });
            StepUntil(() => Treasure.GetEventTreasure(2) != null);
            Assert.Single(EventNetMsg.m_EventList);

            // The click opens a select box, and btnB confirms the dig.
            Treasure.GetEventTreasure(2).gameObject.SendMessage("OnClick");        // 宝箱问“要挖开吗？”
            SelectBox box = (SelectBox)PopupWnd.Instance;
            Assert.Equal("要挖开吗？", box.lbContent.text);
            box.btnB.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            CMD_G_ApplyAwardEvent apply = server.Next<CMD_G_ApplyAwardEvent>(CMD_GAME.SUB_G_APPLY_AWARD_EVENT);
            Assert.Equal(ENUM_EventType.EVENT_TREASURE, apply.et);
            // The apply names the event type, award 1 and lord 7.
            Assert.Equal(1, apply.iAwardID);
            Assert.Equal(7u, apply.dwUserID);

            server.Push(CMD_GAME.MAIN_G_EVENT_CITY, CMD_GAME.SUB_G_AWARD_EVENT, new CMD_G_AwardEvent
            {
                dwUserID = 7, et = (int)ENUM_EventType.EVENT_TREASURE, iIndex = 0, iAwardID = 1, iGold = 1300, iFood = 800, iXp = 50
            });
            // The master data built in StartGame sets no gold, so 1300 after the award equals the
            // pushed iGold.
            StepUntil(() => Treasure.GetEventTreasure(2) == null);
            Assert.Equal(1300, TownMain.GetMasterInfo().iGold);
            Assert.Empty(EventNetMsg.m_EventList);

            // A second event at the same index is removed by the timeout push without any award.
            server.Push(CMD_GAME.MAIN_G_EVENT_CITY, CMD_GAME.SUB_G_EVENT, new CMD_G_Event { dwUserID = 7, iIndex = 0, et = ENUM_EventType.EVENT_TREASURE });
            StepUntil(() => Treasure.GetEventTreasure(2) != null);
            server.Push(CMD_GAME.MAIN_G_EVENT_CITY, CMD_GAME.SUB_G_TIMEOUT_EVENT, new CMD_G_EventTimeOut { dwUserID = 7, iIndex = 0, et = ENUM_EventType.EVENT_TREASURE });
            StepUntil(() => Treasure.GetEventTreasure(2) == null);
            Assert.Empty(EventNetMsg.m_EventList);
        }
    }

    // 城镇事件：背包满时不申请奖励
    [Fact]
    public void TownEventAwardWaitsForBagSpace()
    {
        // No Server is opened here; with zero bag slots, the refusal shows as the toast for error
        // entry 4.
        StartGame();
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iBagSlot = 0;
        PlayerData.MyData[(int)MASTER_DATA.MASTER] = master;
        EventNetMsg.SendApplyEventAward(0, 1, (int)ENUM_EventType.EVENT_TREASURE);
        Frames(2);
        Assert.Equal(GSTR.dictErrorInfo[4], Toast.LastText);
    }

    // 资源争夺：城里的传送门打开资源点地图并申请进入场景，服务器发来的资源点显示在地图上；点野怪的资源点打开资源点界面占领，
    // 占领后可生产；地图上的资源点有产出时点它收获，传送门头顶随资源点状态变化；放弃后回到野怪手中
    [Fact]
    public void ResourceSpotIsOccupiedProducesAndIsGivenUp()
    {
        // Civil grade 1, an own town and an emptied building list set up the town. The clan's boss
        // is lord 7; OnlyTheClanLeaderOccupiesAResourceSpot changes it to 8 to get a refusal.
        StartGame();
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iCiviliGrade = 1;
        TownMain.SetMasterInfo(master, false);
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
        BuildingManager.buildingDataList.Clear();      // 新登录: 进城时按表重建建筑数据
        ClanData.MyData = new ClanData(99, false);
        ClanData.MyData[ClanData.SDIC.INFO] = new CMD_G_FightTeamBase { dwFTID = 99, dwBossUID = 7, iResource = 500, iGrade = 1 };
        using (Server server = new Server())
        {
            // 城镇场景(宿主程序按场景表搭的): TownMain, 资源争夺的消息处理
            new GameObject("TownMain").AddComponent<TownMain>();
            new GameObject("IslandMessage").AddComponent<ResourceGrabNetMsg>();
            Frames(3);
            // Building 105 at grade 1 is the portal. Once its data shows grade 1, clicking its
            // model applies to enter the resource scene.
            server.Push(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_BUILDING_INFO, new CMD_G_BuildingData { iID = 105, iGrade = 1 });
            BuildingDataInfo portal = BuildingManager.GetBuildingData(105);
            StepUntil(() => portal.iBuildingGrade == 1);
            portal.buildingModel.gameObject.SendMessage("OnClick");
            Assert.Equal(ResourceGrabNetMsg.SCENCE_ID, server.Next<CMD_G_ResSenceApply>(CMD_GAME.SUB_G_RESSPOT_SCENCE_APPLE).iSceneID);

            // Spot 1 in scene 1, with 600 seconds of occupy time left; its map item is named after
            // the spot's key.
            CMD_G_ResSpotInfo info = new CMD_G_ResSpotInfo(1, 1);
            info.iLeftOccupyTime = 600;
            server.Push(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_SCENCE_INFO, info);
            GameObject map = MasterWnd.Wnd.gameObject;
            StepUntil(() => map.GetComponentsInChildren<SpotItem>().Length > 0);
            SpotItem item = map.GetComponentsInChildren<SpotItem>()[0];
            ResourceSpotData spot = ResourceSpotData.GetSpot(1, 1);
            Assert.Equal(spot.GetKey().ToString(), item.name);
            Assert.Equal("普通", item.m_lbSpotName.text);
            Assert.True(item.gameObject.activeInHierarchy);

            // Clicking a monster-held spot opens the spot panel, which offers occupation.
            item.gameObject.SendMessage("OnClick");
            Frames(2);
            ResourceSpotPanel panel = (ResourceSpotPanel)MasterWnd2.InstanceEx;
            Assert.Equal("[00ff00]当前可占领[-]", panel.m_lbTeamName.text);
            Assert.True(panel.m_btOccupy.activeSelf);

            panel.m_btOccupy.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            CMD_G_ResSpotOccupyApply occupy = server.Next<CMD_G_ResSpotOccupyApply>(CMD_GAME.SUB_G_RESSPOT_OCCUPY_APPLY);
            Assert.Equal(99u, occupy.dwTeamID);
            Assert.Equal(1, occupy.iSpotID);

            // Occupation and production are pushed back to back, and waiting for the FULL status
            // from the second push also covers the first. Our own team name then shows in blue on
            // both the panel and the item.
            server.Push(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_OCCUPY_CHANGE, new CMD_G_ResSpotOccupyChange
            {
                iScenceID = 1, iSpotID = 1, teamInfo = new ResFightTeamInfo { dwTeamID = 99, cName = "龙骑士" }
            });
            server.Push(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_PRODUCT_INFO, new CMD_G_ResSpotProduct
            {
                iScenceID = 1, iSpotID = 1, iStatuts = ENUM_RES_SPOT_STATUS.SPOT_FULL, iResType = 1, iResID = 2, iOutput = 300
            });
            StepUntil(() => spot.GetStatus() == ENUM_RES_SPOT_STATUS.SPOT_FULL);
            Assert.Equal("[0000ff]龙骑士[-]", panel.m_lbTeamName.text);
            Assert.Equal("[0000ff]龙骑士[-]", item.m_lbTeamName.text);
            Assert.True(panel.m_btProduct.activeSelf);
            Assert.False(panel.m_btOccupy.activeSelf);
            // The portal's head state is found under the building UI panel, including inactive
            // children, and shows the harvest icon while the spot is full.
            BuildingHeadState head = GameObject.Find("PanelUI Building/" + portal.buildingModel.name + "/Head").GetComponentInChildren<BuildingHeadState>(true);
            Assert.Equal("icon_shiqu", head.m_spIcon.spriteName);

            panel.m_btProduct.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Assert.Equal(99u, server.Next<CMD_G_ResSpotApply>(CMD_GAME.SUB_G_RESSPOT_PRODUCT_APPLY).dwTeamID);

            // 地图上的资源点：有产出时点它收获
            item.gameObject.SendMessage("OnClick");
            Assert.Equal(1, server.Next<CMD_G_ResSpotApply>(CMD_GAME.SUB_G_RESSPOT_HARVEST_APPLY).iSpotID);
            server.Push(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_HARVEST_APPLY_SUC, new CMD_G_ResSpotHarvestSuc
            {
                iScenceID = 1, iSpotID = 1, iStatuts = ENUM_RES_SPOT_STATUS.SPOT_IDLE, iResType = 2, iOutput = 300
            });
            // The harvest success sets the spot idle. The wait is on its current resource count
            // reaching 0, and the head icon then switches to the idle one.
            StepUntil(() => spot.GetResCountCur() == 0);
            Assert.Equal(ENUM_RES_SPOT_STATUS.SPOT_IDLE, spot.GetStatus());
            Assert.Equal("bt_kongxian", head.m_spIcon.spriteName);

            // Giving up returns the spot to monsters, so the panel offers occupation again and the
            // item's team label group is hidden.
            panel.m_btGiveUp.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Assert.Equal(1, server.Next<CMD_G_ResSpotApply>(CMD_GAME.SUB_G_RESSPOT_GIVEUP_APPLY).iSpotID);
            server.Push(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_GIVEUP_APPLY_SUC, new CMD_G_ResSpotGiveUpSuc { iScenceID = 1, iSpotID = 1 });
            StepUntil(() => spot.IsMonster());
            Assert.Equal("[00ff00]当前可占领[-]", panel.m_lbTeamName.text);
            Assert.False(item.m_lbTeamName.transform.parent.gameObject.activeSelf);
        }
    }

    // 资源争夺：保护期内的别队资源点要强攻，选的花费(4 战队食物)随占领申请发出
    [Fact]
    public void StrongAttackSendsTheChosenCost()
    {
        StartGame();
        ClanData.MyData = new ClanData(99, false);
        ClanData.MyData[ClanData.SDIC.INFO] = new CMD_G_FightTeamBase { dwFTID = 99, dwBossUID = 7, iResource = 500, iGrade = 1 };
        // Spot 2 is held by team 77 and protected for 1800 seconds, so occupying goes through the
        // strong attack choice box. The Server is opened before the panel so the request can be
        // read.
        CMD_G_ResSpotInfo info = new CMD_G_ResSpotInfo(1, 2);
        info.teamInfo.dwTeamID = 77;
        info.iLeftProtectTime = 1800;
        using (Server server = new Server())
        {
            ResourceSpotPanel.Create(ResourceSpotData.UpdateSpot(info));
            Frames(2);
            ((ResourceSpotPanel)MasterWnd2.InstanceEx).m_btOccupy.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Frames(2);
            ((SelectBox)PopupWnd.Instance).btnB.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            // btnB picks the food cost, which is sent as resource type 4.
            CMD_G_ResSpotOccupyApply occupy = server.Next<CMD_G_ResSpotOccupyApply>(CMD_GAME.SUB_G_RESSPOT_OCCUPY_APPLY);
            Assert.Equal(2, occupy.iSpotID);
            Assert.Equal(4, occupy.iResType);
        }
    }

    // 资源争夺：不是队长不能占领
    [Fact]
    public void OnlyTheClanLeaderOccupiesAResourceSpot()
    {
        // No Server is opened; the leader check refuses locally because the clan boss is 8, not
        // lord 7.
        StartGame();
        ClanData.MyData = new ClanData(99, false);
        ClanData.MyData[ClanData.SDIC.INFO] = new CMD_G_FightTeamBase { dwFTID = 99, dwBossUID = 8, iResource = 500, iGrade = 1 };
        ResourceSpotPanel.Create(ResourceSpotData.GetSpot(1, 2));
        Frames(2);
        ResourceSpotPanel panel = (ResourceSpotPanel)MasterWnd2.InstanceEx;
        panel.m_btOccupy.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(2);
        Assert.Equal("您不是队长，无权进行此操作！", Toast.LastText);
    }

    // 片头动画逐段播放，点“直接战斗”进入第一场战斗
    [Fact]
    public void OpeningStoryPlaysToTheFirstBattle()
    {
        StartGame();
        // 200 frames let the first passage play out. Two clicks a frame apart then bring the
        // second passage, and ButtonBattle sets the next level at once.
        OpeningStory.Create(1, BaseWnd.GetLayer(BaseWnd.LAYER_WINDOW));
        OpeningStory story = BaseWnd.GetLayer(BaseWnd.LAYER_WINDOW).GetComponentInChildren<OpeningStory>();
        Frames(200);
        Assert.Equal("大陆的东方，有一片被巨龙守护的土地，人们在这里世代耕作，安居乐业。", story.mLabelStory.mLabel.text);

        story.gameObject.SendMessage("OnClick");
        Frames(1);
        story.gameObject.SendMessage("OnClick");
        Assert.StartsWith("百年的和平被打破", story.mLabelStory.mLabel.text);

        story.gameObject.SendMessage("ButtonBattle");
        Assert.Equal("Battle", Loading.NextLevelName);
    }

    // 战前剧情：按剧本逐句对话，看完开始战斗；没有剧情的关卡直接开始战斗
    [Fact]
    public void BattleStoryTalksThenStartsTheBattle()
    {
        StartGame();
        // Stage 0,0 has a script: each click advances one line, the speakers are the guide and
        // then the lord's nickname, and only the click after the last line sets Battle. Stage 5,5
        // has none and goes straight to Battle.
        GuideStory.StartBattle(0, 0);
        GuideDialog dialog = BaseWnd.GetLayer(BaseWnd.LAYER_MESSAGEBOX).GetComponentInChildren<GuideDialog>();
        Assert.Equal("向导", dialog.m_lbRole.text);
        Assert.Equal("前方就是亡灵的营地，请小心！", dialog.m_lbContent.text);
        dialog.gameObject.SendMessage("OnClick");
        Assert.Equal("阿尔萨斯", dialog.m_lbRole.text);
        Assert.Equal(string.Empty, Loading.NextLevelName);
        dialog.gameObject.SendMessage("OnClick");
        Assert.Equal("Battle", Loading.NextLevelName);

        // Cleared so the second check proves that StartBattle(5, 5) set it.
        Loading.NextLevelName = string.Empty;
        GuideStory.StartBattle(5, 5);
        Assert.Equal("Battle", Loading.NextLevelName);
    }

    // 新手帮助：列出一级分类的帮助条目，点条目显示它的说明，可切换分类
    [Fact]
    public void NewHelpListsACategoryAndShowsTheEntryClicked()
    {
        StartGame();
        // Opened through MainUI's help button; the window starts on the first category with two
        // entries, and the third button is hidden.
        MainUI main = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
        Frames(1);
        main.btnHelp.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 城镇主界面的帮助按钮
        Frames(2);
        NewHelp help = MasterWnd.GetInstance<NewHelp>();
        Assert.Equal("建筑", help.mTopButtonList[0].GetComponentInChildren<UILabel>().text);
        Assert.True(help.mTopButtonList[1].gameObject.activeSelf);
        Assert.False(help.mTopButtonList[2].gameObject.activeSelf);
        Assert.StartsWith("点击建筑可以升级。", help.mLbDesc.text);

        // The asserts follow each click with no frame stepped, so these handlers must update the
        // labels within the click.
        help.mTopButtonList[1].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Assert.StartsWith("住宅会产出金币。", help.mLbDesc.text);

        // Switching to buildings lists the wall entry with the second button hidden.
        help.mBuildingBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // 一级分类按钮“建筑”
        Assert.Equal("城墙", help.mTopButtonList[0].GetComponentInChildren<UILabel>().text);
        Assert.False(help.mTopButtonList[1].gameObject.activeSelf);
        Assert.StartsWith("城墙保护城市不被攻破。", help.mLbDesc.text);

        // The fight and other categories each show their first entry's description when switched
        // to.
        help.mFightBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // “战斗”
        Assert.Equal("副本", help.mTopButtonList[0].GetComponentInChildren<UILabel>().text);
        Assert.StartsWith("攻打副本关卡可获得奖励。", help.mLbDesc.text);
        help.mOtherBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);   // “其他”
        Assert.StartsWith("宠物可以喂食升级、学习技能。", help.mLbDesc.text);
    }
}
