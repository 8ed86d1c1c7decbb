/*
 * Runs the game's social, pet, visit, present, rescue and leaderboard windows end to end against a
 * fake server on loopback. The constructor connects the game's own network layer to a TcpListener
 * and wraps the accepted socket in a CCSocket that plays the server. Each test does the same
 * steps: set up state (often through Lord), click UI objects, read what the client sent with
 * Received, then feed replies back with Push or with the reply file through Answer. Static engine,
 * social and player state is shared, so it is reset in the constructor and in Dispose. The
 * Collection attribute keeps these tests from running in parallel with others in the same
 * collection.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// 宠物, 好友, 探访, 礼物, 营救, 排行榜: 窗口经游戏自己的代码收发消息(本机回环的服务器端)
[Collection("Game")]
public class PetTests : IDisposable
{
    /// <summary>
    /// Bound to port 0 on loopback, so the OS picks a free port; the constructor reads the chosen
    /// port back from LocalEndpoint.
    /// </summary>
    TcpListener listener;
    /// <summary>
    /// The server end of the one client connection; tests read client requests from it and send
    /// replies on it.
    /// </summary>
    CCSocket server;

    /// <summary>
    /// xUnit builds a new instance for each test, so this connection, the reply file and the
    /// answered list belong to a single test.
    /// </summary>
    public PetTests()
    {
        // Engine and social state are cleared before connecting, so nothing left by an earlier
        // test sees the new connection's messages.
        EngineLoop.Reset();
        SocialData.Destroy();
        EngineLoop.PrefabListFile = Path.Combine(Root(), "src", "Resources", "prefabs.txt");
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The client connects first; AcceptSocket on the next line then picks up that pending
        // connection instead of blocking forever on this same thread.
        HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        server = new CCSocket(listener.AcceptSocket());
        server.Receive();
    }

    /// <summary>
    /// One ID used for the lord's PlayerData key, the game ID, the master data and the EnterGame
    /// message the reply file is primed with, so all of them agree.
    /// </summary>
    const uint USER = 1001;

    // 进城之后: 数据表(ScriptInfo), 领主, 城镇场景里的宠物和探访消息处理者
    static void Lord()
    {
        // A fresh temp directory on each call keeps data saved by one test out of the next one.
        EngineLoop.DataFolder = Directory.CreateTempSubdirectory("pets").FullName;
        EngineLoop.ResourceFolders.Clear();
        EngineLoop.ResourceFolders.Add(Path.Combine(Root(), "src", "Resources"));
        new GameObject("GameLauncher").AddComponent<ScriptInfo>();
        // Player data is wiped before the lord's PlayerData is created, so entries from earlier
        // tests (items, rankings) are gone.
        PlayerData.CleanAll();
        new PlayerData(USER);
        PlayerInfo.m_dwGameID = USER;
        // Gold 5000 is only the starting value; tests that use the reply file expect the lord at
        // 1500 gold after its replies arrive.
        CMD_G_MasterData master = new CMD_G_MasterData();
        master.dwUserID = USER;
        master.cNickName = "lord";
        master.iGrade = 20;
        master.iGold = 5000;
        TownMain.SetMasterInfo(master, false);
        // The pet and visit message handlers exist only as placeholders, so pushed pet and visit
        // messages have somewhere to go.
        EngineLoop.CreatePlaceholder("PetMessage", typeof(PetMessage));
        EngineLoop.CreatePlaceholder("VisitNetMsg", typeof(VisitNetMsg));
        // One step lets the new objects run once before the test uses them.
        Frames(1);
    }

    static string LastToast()
    {
        // Holds the most recent toast until a newer one replaces it, so a test waiting for a
        // change must compare against the text it last saw (see the skill equip failure).
        return Toast.LastText;
    }

    public void Dispose()
    {
        // Teardown order: the server side closes first, then the client logs out (HInstance may be
        // null if no connection was set up), then the listener stops, then the engine is cleared.
        server.Close();
        HandleGameNetMessage.HInstance?.OnLogout();
        listener.Stop();
        EngineLoop.Reset();
    }

    static string Root()
    {
        // Walks up from the test binary folder until a folder holds Game.sln; if none does, dir
        // becomes null and the Path.Combine calls that use the result throw ArgumentNullException.
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    static void StepUntil(Func<bool> done)
    {
        // Stops after at most 400 steps with 2 ms sleeps, so it returns quietly on timeout;
        // callers assert afterwards. The sleep gives socket traffic time to arrive between steps.
        for (int i = 0; i < 400 && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(2);
        }
    }

    static void Frames(int n)
    {
        // Steps without sleeping, for UI work that does not wait on the network.
        for (int i = 0; i < n; i++)
            EngineLoop.Step();
    }

    static void Click(GameObject go)
    {
        // DontRequireReceiver means clicking an object with no OnClick handler does nothing
        // instead of logging an error. The two frames let any window the click opens get built.
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(2);
    }

    // 服务器收到的下一条消息
    CMD_Net_Mes Received(CMD_GAME sub)
    {
        // got starts as a fresh message, so if nothing arrives before StepUntil runs out, the
        // assertion below fails on whatever sub ID it holds.
        object mes = null;
        CMD_Net_Mes got = new CMD_Net_Mes();
        StepUntil(() =>
        {
            // Drains the queue on every step; messages with other sub IDs are thrown away and are
            // not kept for later Received calls.
            while (server.GetNetMes(ref mes))
            {
                got = (CMD_Net_Mes)mes;
                if (got.dwSubID == (uint)sub)
                    return true;
            }
            return false;
        });
        // Turns a timeout, or a stream that never carried sub, into a test failure.
        Assert.Equal((uint)sub, got.dwSubID);
        return got;
    }

    // 服务器发给客户端一条消息, 等它被处理
    void Push<T>(CMD_GAME main, CMD_GAME sub, T data, Func<bool> handled) where T : struct
    {
        // Serializes the struct with Converter.Struct2Bytes and sends it through the byte overload
        // below.
        Push(main, sub, Converter.Struct2Bytes(data), handled);
    }

    void Push(CMD_GAME main, CMD_GAME sub, byte[] data, Func<bool> handled)
    {
        // The send is followed by stepping until handled returns true; the final assertion turns a
        // timeout into a failure. handled must test for the effect of this message, not a state
        // that already held before the send.
        server.Send((uint)main, (uint)sub, data, (uint)data.Length, false);
        StepUntil(handled);
        Assert.True(handled());
    }

    static T Open<T>(string path) where T : Component
    {
        // Find takes a slash-separated hierarchy path such as "WndSocial/Panel/WndFindFriend". The
        // component returned can still be null if the object lacks T.
        GameObject go = GameObject.Find(path);
        Assert.NotNull(go);
        return go.GetComponent<T>();
    }

    // 替身服务器的回复文件 replies.social.txt, 进入游戏时推送的值(领主的金币 1500 ...)已记下
    ReplyFile social;
    /// <summary>
    /// Sub IDs the reply file sent back for the latest Answer call; cleared on each call.
    /// </summary>
    System.Collections.Generic.List<uint> answered = new System.Collections.Generic.List<uint>();
    ReplyFile Social()
    {
        // Loaded lazily on first use, once per test instance.
        if (social == null)
        {
            social = new ReplyFile();
            social.Load(Path.Combine(Root(), "stubs", "GameServer", "replies.social.txt"));
            // Enter gets an empty send callback, so the entry replies are worked out and recorded
            // but nothing is sent to the client here.
            social.Enter(Converter.Struct2Bytes(new CMD_G_EnterGame { dwUserID = USER }), (main, s, data) => { });
        }
        return social;
    }

    // 照回复文件答客户端的 sub 请求(答出的子号记在 answered), 返回请求
    CMD_Net_Mes Answer(CMD_GAME sub)
    {
        // Waits for the client's request first; only then are the replies built, recorded in
        // answered and sent to the client through the server socket. The request comes back so
        // callers can check its payload.
        CMD_Net_Mes req = Received(sub);
        answered.Clear();
        Social().Answer(req.dwMainID, req.dwSubID, req.byteData, (main, s, data) => { answered.Add(s); server.Send(main, s, data, (uint)data.Length, false); });
        return req;
    }

    [Fact]
    public void FindFriendSendsTheRequestByName()
    {
        // The window is built during the following frames, so Open only finds it after Frames(2).
        WndSocial.Create(SocialType.Friend);
        Frames(2);
        WndSocial wnd = Open<WndSocial>("WndSocial");
        Click(wnd.btnAdd);

        WndFindFriend find = Open<WndFindFriend>("WndSocial/Panel/WndFindFriend");
        Assert.Equal("添加好友", find.mLabelTitle.text);
        find.mInput.label.text = "小明";
        Click(find.mButtonLeft);

        // A search by name carries no user ID (0) and only the typed nickname.
        CMD_G_Friend_ARG arg = Converter.Bytes2Struct<CMD_G_Friend_ARG>(Received(CMD_GAME.SUB_G_FRIEND_REQUEST).byteData);
        Assert.Equal(0u, arg.dwF_UID);
        Assert.Equal("小明", arg.cF_NickName);
    }

    [Fact]
    public void FriendRequestIsListedAndAccepted()
    {
        // The social message handler is created and given a frame before any push, or the friend
        // event would have no handler.
        new GameObject("SocialNetMsg").AddComponent<SocialNetMsg>();
        Frames(1);
        // The request is keyed by the sender's dwUserID (77); the list row is an object with that
        // ID as its name.
        Push(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_REQUEST_S,
            new CMD_G_Friend_ARG { dwUserID = 77, cF_NickName = "阿强" }, () => SocialData.mFriendsRequest.ContainsKey(77));

        WndSocial.Create(SocialType.FriendRequest);
        Frames(2);
        UserList entry = Open<UserList>("WndSocial/mUserList/77");
        Assert.Equal("阿强", entry.lbName.text);
        // Accepting sends the requester's ID back as dwF_UID, so 77 goes from dwUserID in the
        // request to dwF_UID in the reply.
        Click(entry.btnOK);
        CMD_G_Friend_ARG arg = Converter.Bytes2Struct<CMD_G_Friend_ARG>(Received(CMD_GAME.SUB_G_FRIEND_ACCEPT).byteData);
        Assert.Equal(77u, arg.dwF_UID);

        // Once the server confirms with the friend's data, the request row goes away and the
        // friend tab shows the pushed grade 12 as "LV.12".
        Push(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_ACCEPT_S,
            new CMD_G_FriendData { dwF_UID = 77, cF_NickName = "阿强", iF_Grade = 12 }, () => SocialData.IsFriend(77));
        Frames(2);
        Assert.Null(GameObject.Find("WndSocial/mUserList/77"));
        Click(Open<WndSocial>("WndSocial").btnFriend);
        Assert.Equal("LV.12", Open<UserList>("WndSocial/mUserList/77").lbGrade.text);
    }

    [Fact]
    public void RejectedRequestLeavesTheList()
    {
        new GameObject("SocialNetMsg").AddComponent<SocialNetMsg>();
        Frames(1);
        Push(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_REQUEST_S,
            new CMD_G_Friend_ARG { dwUserID = 78, cF_NickName = "阿珍" }, () => SocialData.mFriendsRequest.ContainsKey(78));
        WndSocial.Create(SocialType.FriendRequest);
        Frames(2);
        Click(Open<UserList>("WndSocial/mUserList/78").btnCancel);
        // The client's own reject payload is later echoed back as the server's confirmation.
        CMD_G_Friend_ARG arg = Converter.Bytes2Struct<CMD_G_Friend_ARG>(Received(CMD_GAME.SUB_G_FRIEND_REJECT).byteData);

        // Waits until the request dictionary is empty, which also proves the echoed ID (78)
        // matched the stored key.
        Push(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_REJECT_S, arg, () => SocialData.mFriendsRequest.Count == 0);
        Frames(2);
        Assert.Null(GameObject.Find("WndSocial/mUserList/78"));
        Assert.False(SocialData.IsFriend(78));
    }

    [Fact]
    public void RecommendedPlayersAreAllAsked()
    {
        new GameObject("SocialNetMsg").AddComponent<SocialNetMsg>();
        WndSocial.Create(SocialType.Friend);
        Frames(2);
        Click(Open<WndSocial>("WndSocial").btnPush);
        // The recommendation request carries no payload the test checks; the window opens only
        // after the server's push below.
        Received(CMD_GAME.SUB_G_FRIEND_PUSH);

        CMD_G_FriendData[] push = {
            new CMD_G_FriendData { dwF_UID = 91, cF_NickName = "甲", iF_Grade = 5 },
            new CMD_G_FriendData { dwF_UID = 92, cF_NickName = "乙", iF_Grade = 6 } };
        // Structs2Bytes packs the two entries back to back; the push window opens once both are
        // stored, with rows named by user ID.
        Push(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_PUSH, Converter.Structs2Bytes(push), () => SocialData.mFriendsPush.Count == 2);
        Frames(2);
        WndFriendPush wnd = Open<WndFriendPush>("WndFriendPush");
        Assert.Equal("乙", wnd.mUserList.transform.Find("92").GetComponent<UserList>().lbName.text);

        Click(wnd.mButtonAll);
        // "Ask all" sends one request whose payload is an array of request entries, read from
        // offset 0, in list order: 91 then 92.
        CMD_G_Friend_ARG[] asked = Converter.Bytes2Structs<CMD_G_Friend_ARG>(Received(CMD_GAME.SUB_G_FRIEND_REQUEST).byteData, 0);
        Assert.Equal(new uint[] { 91, 92 }, Array.ConvertAll(asked, a => a.dwF_UID));
    }

    // 来访统计: 回复文件进入时的探访数据合起来的今天和本周的来访
    [Fact]
    public void VisitStatisticsShowTodayAndThisWeek()
    {
        Lord();
        // Uses the SEEK_DATA message from the reply file's entry pushes; Find returns null if the
        // file has none, and the next line would then throw.
        ReplyFile.Message data = Social().Pushes.Find(p => p.sub == (uint)CMD_GAME.SUB_G_SEEK_DATA);
        // The message is built with the same EnterGame bytes that Social() was primed with.
        Push(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SEEK_DATA, data.Build(Converter.Struct2Bytes(new CMD_G_EnterGame { dwUserID = USER })),
            () => PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] != null);

        MasterWnd.Create("Visit/VisitRecordStatisticsWnd");
        Frames(2);
        VisitRecordStatisticsWnd wnd = Open<VisitRecordStatisticsWnd>("VisitRecordStatisticsWnd");
        VisitRecordItemTotal[] day = wnd.mPnClip.GetComponentsInChildren<VisitRecordItemTotal>();
        // Assert.Single also checks that the day view holds exactly one total row.
        Assert.Equal("今天强盗来访1次", Assert.Single(day).mLbVisitRecord.text);

        // Clicking the week total refreshes the same mPnClip list in place, so it is read again.
        Click(wnd.mObjWeekTotal);
        VisitRecordItemTotal[] week = wnd.mPnClip.GetComponentsInChildren<VisitRecordItemTotal>();
        Assert.Equal("本周强盗来访1次", Assert.Single(week).mLbVisitRecord.text);
    }

    // 宠物: 拥有的两个幻化形象列在窗口里, 选另一个幻化, 服务器回复后换上
    [Fact]
    public void PetChangeListsPetsAndChanges()
    {
        Lord();
        // The change window lists one head for each changeInfo entry, so adding change IDs 1 and 2
        // gives two heads; heads[1] is change 2.
        PetData.myData.petInfo = new PetInfo { iPetID = 1041, iChangeID = 1, iGrade = 1, iSkillID = new int[6] };
        PetData.myData.changeInfo.Add(1, new CMD_G_PetChangeId { iChangeID = 1, iSkillID = 101 });
        PetData.myData.changeInfo.Add(2, new CMD_G_PetChangeId { iChangeID = 2, iSkillID = 111 });

        MasterWnd.Create("Pet/WndPetChange");
        Frames(2);
        WndPetChange wnd = Open<WndPetChange>("WndPetChange");
        PetHeadSlot[] heads = wnd.goPetList.GetComponentsInChildren<PetHeadSlot>();
        Assert.Equal(2, heads.Length);
        Assert.StartsWith("生命加成：     100%\n", wnd.lbAttr.text);

        Click(heads[1].gameObject);
        Assert.Equal("水灵", wnd.lbName.text);
        Click(wnd.buttonChange);
        // The request carries the chosen change ID (2), not the current one (1).
        CMD_G_PetChange change = Converter.Bytes2Struct<CMD_G_PetChange>(Received(CMD_GAME.SUB_G_PET_CHANGE).byteData);
        Assert.Equal(2, change.iChangeID);

        // The request struct is echoed back as the return; the client switches petInfo.iChangeID
        // only after this reply, not on the click.
        Push(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_CHANGE_RETURN, change, () => PetData.myData.petInfo.iChangeID == 2);
        Assert.Equal("幻化成功", LastToast());
    }

    // 宠物窗口: 出战宠物的名字、等级、属性和技能; 没到开启等级的技能栏提示开启等级
    [Fact]
    public void PetWindowShowsTheActivePet()
    {
        Lord();
        // Six skill bars; with the pet at grade 1, passive slot 1 is locked until level 3 and slot
        // 2 until level 4, as the toast and label show.
        PetData.myData.petInfo = new PetInfo { iPetID = 1041, iChangeID = 1, iGrade = 1, iSkillID = new int[] { 101, 0, 3, 0, 0, 0 } };
        PetData.myData.changeInfo.Add(1, new CMD_G_PetChangeId { iChangeID = 1, iSkillID = 101 });
        WndPet.Create();
        Frames(2);
        WndPet wnd = Open<WndPet>("WndPet");
        Assert.Equal("小火龙\nLV.1", wnd.lbName.text);
        Assert.StartsWith("[6d5f2c]生命:500\n[6d5f2c]攻击:50\n", wnd.lbBaseInfo.text);
        Assert.Equal(new[] { "sk_1", "sk_4" }, Array.ConvertAll(wnd.inbornSkillSlots, s => s.spSkill.spriteName));  // 重击, 龙鳞
        Assert.Equal("sk_5", wnd.passiveSkillSlots[0].spSkill.spriteName);                                           // 坚韧
        Click(wnd.passiveSkillSlots[1].gameObject);
        Assert.Equal("LV.3开启", LastToast());
        Assert.Equal("LV.4\n开启", wnd.passiveSkillSlots[2].lbTxt.text);
    }

    // 宠物技能: 替换成功, 替换失败(等级不足)
    [Fact]
    public void PetSkillEquipSucceedsAndFails()
    {
        Lord();
        PetData.myData.petInfo = new PetInfo { iPetID = 1041, iChangeID = 1, iGrade = 1, iSkillID = new int[] { 0, 0, 1, 0, 0, 0 } };
        // The skill book sits at bag index 102 with item ID 5101; the request below carries the
        // item ID, not the index.
        PlayerData.MyData[(int)MASTER_DATA.ITEM, 102] = new CMD_G_ItemData { iIndex = 102, iID = 5101, iCount = 1 };
        // 宠物窗口的第一个技能栏打开技能窗口, 选技能书, 看成功率, 确认后学习
        PassiveSkillSlot bar = EngineLoop.CreatePlaceholder("PassiveSkillSlot0", typeof(PassiveSkillSlot)).GetComponent<PassiveSkillSlot>();
        bar.Init(0, 1);
        Click(bar.gameObject);
        Frames(2);
        WndPetSkill wnd = Open<WndPetSkill>("WndPetSkill");
        Click(wnd.goItems.transform.Find("102").gameObject);
        Assert.StartsWith("更换成功率：", wnd.lbSuccess.text);
        Click(wnd.btChange);
        // Confirming goes through a MessageBox found by type; its OK button is what sends the
        // request.
        MessageBox box = (MessageBox)UnityEngine.Object.FindObjectOfType(typeof(MessageBox));
        Click(box.btnOK);
        CMD_G_PetSkillEquip sent = Converter.Bytes2Struct<CMD_G_PetSkillEquip>(Received(CMD_GAME.SUB_G_PET_SKILL_EQUIP).byteData);
        Assert.Equal(5101, sent.iItemID);
        Assert.Equal(2, sent.iSkillBar);

        // The return writes skill 3 into bar 2, the same bar the request named.
        Push(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_EQUIP_RETURN,
            new CMD_G_PetSkillEquipReturn { iSkillID = 3, iSkillBar = 2 }, () => PetData.myData.petInfo.iSkillID[2] == 3);
        Assert.Equal("替换成功", LastToast());

        // Because LastToast still holds "替换成功", the predicate waits until the failure toast
        // replaces it.
        Push(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_EQUIP_FAIL,
            new CMD_G_PetSkillEquipFail { iFailInfo = (int)ENUM_PET_SKILL.SKILL_GRADE }, () => LastToast() != "替换成功");
        Assert.Equal("同类型等级不足，不能替换", LastToast());

        // 再选同一本书(同类型, 等级不高于已学的): 说明原因, 替换按钮点不到
        Click(wnd.goItems.transform.Find("102").gameObject);
        Assert.Equal("同类型等级不足，不能替换", wnd.lbSuccess.text);
        string path = string.Empty;
        // Builds the button's full path by walking parents to the root and prepending "/" and each
        // name, giving a path that starts with "/WndPetSkill/" and ends with "btChange".
        for (Transform t = wnd.btChange.transform; t != null; t = t.parent)
            path = "/" + t.name + path;
        // Host.Click returning false means the button cannot be clicked through the host, not just
        // that it looks disabled.
        Assert.False(Host.Click(path));
    }

    // 宠物升级: 选数量喂食, 服务器回复新等级; 道具不足时提示
    [Fact]
    public void PetUpgradeFeedsTheChosenCount()
    {
        Lord();
        PetData.myData.petInfo = new PetInfo { iPetID = 1041, iChangeID = 1, iGrade = 1, iSkillID = new int[6] };
        // Five units of item 1001 at bag index 101; feeding one of them adds 20 experience.
        PlayerData.MyData[(int)MASTER_DATA.ITEM, 101] = new CMD_G_ItemData { iIndex = 101, iID = 1001, iCount = 5 };
        MasterWnd.Create("Pet/WndPetUpgrade");
        Frames(2);
        WndPetUpgrade wnd = Open<WndPetUpgrade>("WndPetUpgrade");
        Assert.Equal("LV.2", wnd.lbNextGrade.text);
        Click(wnd.goItems.transform.Find("101").gameObject);
        Assert.Equal("+20", wnd.lbAddExp.text);     // 木材喂给宠物的经验
        Click(wnd.btUpgrade);
        WndPetUpgradeNum num = Open<WndPetUpgradeNum>("WndPetUpgradeNum");
        Assert.Equal("木材", num.lbName.text);
        // The count starts at 1, so two presses give 3 of the 5 owned: "3/5".
        Click(num.btAdd);
        Click(num.btAdd);
        Assert.Equal("3/5", num.lbNum.text);
        Click(num.btOK);
        // The request carries item ID 1001 and the chosen count 3.
        CMD_G_PetUpGrade up = Converter.Bytes2Struct<CMD_G_PetUpGrade>(Received(CMD_GAME.SUB_G_PET_UP_GRADE).byteData);
        Assert.Equal(1001, up.iItemID);
        Assert.Equal(3, up.iNum);

        Push(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_UP_GRADE_RETURN,
            new CMD_G_PetUpGradeReturn { iGrade = 2, iExp = 60 }, () => PetData.myData.petInfo.iGrade == 2);
        // A failure for item count leaves the grade alone and only shows the shortage toast.
        Push(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_UP_GRADE_FAIL,
            new CMD_G_PetUpGradeFail { iFailInfo = (int)ENUM_PET_UPGRADE.UPGRADE_ITEM_NUM }, () => LastToast() == "数量不足");
    }

    // 进入游戏时收到自己在各排行榜的名次; 城镇的排行榜按钮打开排行榜(默认等级页, 请求等级排名)
    WndLeaderboard OpenLeaderboard()
    {
        // MasterMessage paired with MasterEventParser takes in the ranking status push sent at
        // game entry.
        EngineLoop.CreatePlaceholder("MasterMessage", typeof(MasterMessage), typeof(MasterEventParser));
        Array tabs = Enum.GetValues(typeof(WndLeaderboard.EActiveLeaderboard));
        CMD_G_RankingListStatus[] status = new CMD_G_RankingListStatus[tabs.Length];
        // Each tab value is cast through int to a ranking list type, so the two enums must share
        // numbers; every tab gets place 7 and change 2.
        for (int i = 0; i < tabs.Length; i++)
            status[i] = new CMD_G_RankingListStatus { iType = (ENUM_RANKING_LIST_TYPE)(int)tabs.GetValue(i), iRankingCur = 7, iRankingChange = 2 };
        // Waits until the ranking-list dictionary exists, which shows the status push was stored.
        Push(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_RANKINGLIST_INFO, Converter.Structs2Bytes(status), () => PlayerData.MyData.GetDict((int)MASTER_DATA.RANKING_LIST) != null);
        MainUI main = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
        Frames(1);
        Click(main.btnLeaderboard.gameObject);
        Frames(2);
        // Opening the window always requests the level ranking first; the tests then read other
        // requests after it.
        Received(CMD_GAME.SUB_G_TOP_GRADE);
        return Open<WndLeaderboard>("WndLeaderboard");
    }

    // 没收到自己在各榜的名次(未上榜)时, 排行榜照样打开, 请求等级榜
    [Fact]
    public void LeaderboardOpensWithoutTheLordsPlaces()
    {
        // No ranking status is pushed here; the window is created directly and must still request
        // the level ranking.
        Lord();
        MasterWnd.Create("WndLeaderboard");
        Frames(2);
        Received(CMD_GAME.SUB_G_TOP_GRADE);
    }

    // 排行榜页签按钮(窗口预制上的)
    static void Tab(WndLeaderboard wnd, WndLeaderboard.EActiveLeaderboard tab)
    {
        // Tab buttons are found by "Bt" plus the enum name, for example "BtPower".
        Click(wnd.transform.Find("Bt" + tab).gameObject);
    }

    /// <summary>
    /// Ranking replies are a CMD_G_TOPINFO header with bCompression 0 followed by the packed rows;
    /// the body starts at head.Length in the result.
    /// </summary>
    static byte[] TopData<T>(T[] rows) where T : struct
    {
        byte[] head = Converter.Struct2Bytes(new CMD_G_TOPINFO { bCompression = 0 });
        byte[] body = Converter.Structs2Bytes(rows);
        byte[] data = new byte[head.Length + body.Length];
        head.CopyTo(data, 0);
        body.CopyTo(data, head.Length);
        return data;
    }

    // 排行榜各页签各自请求自己的排名
    [Fact]
    public void LeaderboardTabsRequestTheirRankings()
    {
        Lord();
        WndLeaderboard wnd = OpenLeaderboard();
        // Each tab sends its own sub ID; Received discards anything else, so only the order of
        // these matching requests is checked.
        Tab(wnd, WndLeaderboard.EActiveLeaderboard.Power);
        Received(CMD_GAME.SUB_G_TOP_FIGHTINGPOWER);
        Assert.Equal("我的战斗力排行:", wnd.m_lbSelfIndicator.text);
        Tab(wnd, WndLeaderboard.EActiveLeaderboard.Plunder);
        Received(CMD_GAME.SUB_G_TOP_PLUNDER);
        Tab(wnd, WndLeaderboard.EActiveLeaderboard.Flag);
        Received(CMD_GAME.SUB_G_TOP_FIGHTINGFLAG);
        Tab(wnd, WndLeaderboard.EActiveLeaderboard.Team);
        Received(CMD_GAME.SUB_G_TOP_FIGHTINGTEAM);
        Tab(wnd, WndLeaderboard.EActiveLeaderboard.Name);
        Received(CMD_GAME.SUB_G_TOP_RANKING);
        Assert.Equal("我的称号排行:", wnd.m_lbSelfIndicator.text);
        CMD_G_TopRanking[] top = { new CMD_G_TopRanking { dwUserID = 73, cName = "剑圣", iRankingGrade = 5 } };
        // A title ranking row with iRankingGrade 5 is shown as a colored title name, not as the
        // number.
        Push(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_RANKING_INFO, TopData(top), () => wnd.m_ListGrid.GetComponentsInChildren<LBNameItem>().Length == 1);
        Assert.Equal("[ffeeac]将军[-]", wnd.m_ListGrid.GetComponentsInChildren<LBNameItem>()[0].m_lbRankName.text);
    }

    // 连胜榜: 点榜上的玩家弹出菜单, 选挑战发出挑战
    [Fact]
    public void ChainChallengeFromTheFloatMenu()
    {
        Lord();
        WndLeaderboard wnd = OpenLeaderboard();
        CMD_G_TopGrade[] level = { new CMD_G_TopGrade { dwUserID = 11, cName = "第一", iGrade = 30 } };
        Push(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_GRADE_INFO, TopData(level), () => wnd.m_ListGrid.GetComponentInChildren<LBLevelItem>() != null);
        // Opens the level row's menu so the tab switch below has a menu to close.
        Click(wnd.m_ListGrid.GetComponentInChildren<LBLevelItem>().gameObject);    // 等级榜的菜单(没有挑战)换页签时关掉
        Tab(wnd, WndLeaderboard.EActiveLeaderboard.Chain);
        Received(CMD_GAME.SUB_G_TOP_CONTINUOUS_WIN);
        CMD_G_TopContinuousWin[] top = { new CMD_G_TopContinuousWin { dwUserID = 61, cName = "连胜王", iGrade = 25, iContinuousWinNum = 12, iFightingPower = 999 } };
        // The predicate counts chain rows, so it also shows that the level rows were replaced.
        Push(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_CONTINUOUS_WIN_INFO, TopData(top), () => wnd.m_ListGrid.GetComponentsInChildren<LBChainItem>().Length == 1);
        LBChainItem king = wnd.m_ListGrid.GetComponentInChildren<LBChainItem>();
        Assert.Equal("[ffeeac]12[-]", king.m_lbChain.text);

        Click(king.gameObject);
        Assert.True(UIFloatMenu.Instance.IsOpen);
        // Menu entries are child objects named by their caption; the challenge carries the clicked
        // row's user ID 61, and the menu is gone afterwards.
        Click(UIFloatMenu.Instance.transform.Find("挑战").gameObject);
        CMD_G_TOPCHALLENGE challenge = Converter.Bytes2Struct<CMD_G_TOPCHALLENGE>(Received(CMD_GAME.SUB_G_TOP_CHALLENGE).byteData);
        Assert.Equal(61u, challenge.dwDstUserID);
        Assert.Null(UIFloatMenu.Instance);
    }

    // 排行榜: 打开等级页请求数据, 收到后列出玩家
    [Fact]
    public void LeaderboardLevelTabListsPlayers()
    {
        Lord();
        WndLeaderboard wnd = OpenLeaderboard();

        CMD_G_TopGrade[] top = {
            new CMD_G_TopGrade { dwUserID = 11, cName = "第一", iGrade = 30, iOccupation = 1, cFightingTeam = "龙", iFightingPower = 900 },
            new CMD_G_TopGrade { dwUserID = 12, cName = "第二", iGrade = 28, iOccupation = 2, cFightingTeam = "虎", iFightingPower = 800 } };
        Push(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_GRADE_INFO, TopData(top), () => wnd.m_ListGrid.GetComponentsInChildren<LBLevelItem>().Length == 2);
        // Rows are named by their index in the list, so "0" is the first entry, user 11.
        Click(wnd.m_ListGrid.transform.Find("0").gameObject);
        Click(UIFloatMenu.Instance.transform.Find("查看").gameObject);
        Assert.Equal(11u, Converter.Bytes2Struct<CMD_G_ViewUser>(Received(CMD_GAME.SUB_G_TOP_VIEW_USER).byteData).dwDstUserID);
        // Eight zero bytes as a view reply; nothing about it is checked except that the list stays
        // as it was.
        server.Send((uint)CMD_GAME.MAIN_G_TOP_ENV, (uint)CMD_GAME.SUB_G_TOP_VIEW_USER_INFO, new byte[8], 8, false);   // 窗口不处理查看的回复
        // Expected to run the full step budget and time out; the following assertion proves the
        // row count stayed at 2.
        StepUntil(() => wnd.m_ListGrid.GetComponentsInChildren<LBLevelItem>().Length > 2);
        Assert.Equal(2, wnd.m_ListGrid.GetComponentsInChildren<LBLevelItem>().Length);
        LBLevelItem second = wnd.m_ListGrid.transform.Find("1").GetComponent<LBLevelItem>();
        Assert.Equal("[692a00]第二[-]", second.m_lbNickName.text);
        Assert.Equal("[ffeeac]28[-]", second.m_lbLevel.text);
    }

    /// <summary>
    /// Allocates the fixed-size arrays the seek code indexes: 5 friends, 5 random players, 10
    /// received presents and 3 gifts, each with 4 resource and 2 item slots, and 30 visitor
    /// records.
    /// </summary>
    static C_SeekData NewSeek()
    {
        C_SeekData seek = new C_SeekData();
        seek.lFriend = new UserInfo[5];
        seek.lRandPlayer = new UserInfo[5];
        seek.aPresent = new G_CostRewardGroup[10];
        for (int i = 0; i < seek.aPresent.Length; i++)
        {
            seek.aPresent[i].res = new TeamResoure[4];
            seek.aPresent[i].item = new TeamItem[2];
        }
        seek.aGivePresent = new G_CostRewardGroup[3];
        for (int i = 0; i < seek.aGivePresent.Length; i++)
        {
            seek.aGivePresent[i].res = new TeamResoure[4];
            seek.aGivePresent[i].item = new TeamItem[2];
        }
        seek.info = new CMD_G_UpdateVisitorInfo[30];
        return seek;
    }

    // 探访: 城镇的探访按钮打开探访窗口, 列出好友和随机玩家, 善意探访发给服务器; 次数用完时只提示
    [Fact]
    public void VisitListsPlayersAndSeeks()
    {
        Lord();
        C_SeekData seek = NewSeek();
        // Only entry 0 of each list is filled, so the second friend slot is inactive.
        seek.lFriend[0] = new UserInfo { dwUserID = 21, cUserName = "好友甲", iLevel = 12, iOccupation = 1 };
        seek.lRandPlayer[0] = new UserInfo { dwUserID = 31, cUserName = "路人乙", iLevel = 15, iOccupation = 2 };
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = seek;

        GameObject button = null;
        FriendButton.Create(EngineLoop.CreatePlaceholder("FriendButtonList"), 2, go => button = go);
        Click(button);
        Visit visit = Open<Visit>("VisitWnd");
        Transform friend = visit.transform.Find("PnTbChallenge/ChallengePlayers/FriendVisit0");
        Assert.Equal("好友甲", friend.Find("BtInfo/LabelName").GetComponent<UILabel>().text);
        Assert.False(visit.transform.Find("PnTbChallenge/ChallengePlayers/FriendVisit1").gameObject.activeSelf);
        // With iGoodWillTimes at 0 the window shows 3 left; setting it to 3 below gives the
        // shortage toast, so it counts visits already used out of 3.
        Assert.Equal("剩余3次", visit.mLbKindLeftTimes.text);

        seek.iGoodWillTimes = 3;
        // The seek data is written back into GlobalData after each change, before the click reads
        // it.
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = seek;
        Click(friend.Find("BtFight").gameObject);
        Assert.Equal("善意探访次数不足！", LastToast());

        seek.iGoodWillTimes = 0;
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = seek;
        Click(friend.Find("BtFight").gameObject);
        CMD_G_Seek sent = Converter.Bytes2Struct<CMD_G_Seek>(Received(CMD_GAME.SUB_G_SEEK_GOODWILL).byteData);
        Assert.Equal(21u, sent.dwFID);

        // 探访成功: 记下次数, 这位好友已探访, 接着去他的城里
        CMD_G_SeekGoodWillSuc suc = new CMD_G_SeekGoodWillSuc { iTimes = 1, dwUserId = 21, aPresent = NewSeek().aGivePresent };
        // The success reply sets the used count to 1, marks friend 21 as visited (status 1, button
        // hidden) and moves the client to the kind-visit town, the state the predicate waits for.
        Push(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GOODWILL_SUC, suc, () => BuildingManager.GetTownType() == BuildingManager.TownType.KindVisit);
        C_SeekData after = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        Assert.Equal(1, after.iGoodWillTimes);
        Assert.Equal(1, after.lFriend[0].iStatus);
        Assert.False(friend.Find("BtFight").gameObject.activeSelf);

        // 恶意探访的城里掠夺城市中心(1): 回复文件拿走的 200 金币、300 食物加到领主的 1500 金币、20000 食物上
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc] = new CMD_G_EnterTown_Others_Suc { aTeam = new TeamSeek[10] };
        // The plunder request goes straight through the client's net layer instead of a UI click,
        // then the reply file answers it.
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(new CMD_G_SeekPlunderApply { dwUserID = USER, dwDstUserID = 31, iBuildType = 100, iBuildID = 1 }), CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_APPLY);
        Answer(CMD_GAME.SUB_G_SEEK_PLUNDER_APPLY);
        // The lord's 1500 gold plus the 200 plundered gives 1700; food goes from 20000 to 20300 in
        // the same way.
        StepUntil(() => TownMain.GetMasterInfo().iGold == 1700);
        Assert.Equal(20300, TownMain.GetMasterInfo().iFood);
        // Puts the town type back to Own after the visit moved it.
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
    }

    // 营救: 显示赎金, 付金币营救发出申请
    [Fact]
    public void RescuePaysTheRansom()
    {
        Lord();
        // The target ID is a static the window reads when it is created, so it must be set first.
        RescueWnd.mUserId = 41;
        MasterWnd.CreateNew(@"Visit/RescueWnd", null, null);
        Frames(2);
        RescueWnd wnd = Open<RescueWnd>("RescueWnd");
        Assert.Equal("战斗：战斗胜利才能营救成功\n赎金：支付500金币可营救成功", wnd.mLbDesc.text);
        Click(wnd.mBtnGold.gameObject);
        // Paying gold sends type 2 with target 41; the reply file answers with exactly one
        // RESCUE_RETURN.
        CMD_G_SeekRescurApply apply = Converter.Bytes2Struct<CMD_G_SeekRescurApply>(Answer(CMD_GAME.SUB_G_SEEK_RESCUE_APPLY).byteData);
        Assert.Equal(41u, apply.dwDstUserID);
        Assert.Equal(2, apply.iType);
        Assert.Equal((uint)CMD_GAME.SUB_G_SEEK_RESCUE_RETURN, Assert.Single(answered));

        // 回复文件里只有一个被绑走的农民: 再付, 无人质; 再被绑走一个, 只剩 300 金币: 不够 500, 营救失败
        Click(wnd.mBtnGold.gameObject);
        Answer(CMD_GAME.SUB_G_SEEK_RESCUE_APPLY);
        StepUntil(() => LastToast() == "无人质可营救！");
        Assert.Equal("无人质可营救！", LastToast());
        // The parsed line is built only for its effect on the reply file's recorded values (one
        // hostage, 300 gold); the built bytes are not sent.
        Social().ParseMessage(ReplyFile.Tokenize("0 0 CMD_G_MasterData @hostage=1 @gold=300"), 0).Build();
        Click(wnd.mBtnGold.gameObject);
        Answer(CMD_GAME.SUB_G_SEEK_RESCUE_APPLY);
        // 300 gold is below the 500 ransom, so this answer gives the shortage toast instead of a
        // rescue.
        StepUntil(() => LastToast() == "没有足够的赎金！");
        Assert.Equal("没有足够的赎金！", LastToast());
    }

    // 进入游戏收到探访数据: 收到的礼物显示在自己的城里
    [Fact]
    public void SeekDataShowsThePresentInTown()
    {
        Lord();
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
        new GameObject("SeekTownItem").transform.parent = new GameObject("City").transform;
        // A zero-filled buffer of the marshalled size gives a struct whose array fields are filled
        // in, so aPresent[0] can be set without allocating.
        CMD_G_SeekData data = Converter.Bytes2Struct<CMD_G_SeekData>(new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeof(CMD_G_SeekData))]);
        data.aPresent[0].iGroupID = 1;
        // A present group ID of 1 is enough for the present item to appear under the
        // City/SeekTownItem object created above.
        Push(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SEEK_DATA, data, () => GameObject.Find("City/SeekTownItem/TownPresent") != null);
    }

    // 收礼物: 自己城里的礼物打开礼物窗口, 列出收到的礼物, 领取发给服务器
    [Fact]
    public void PresentsAreListedAndTaken()
    {
        Lord();
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
        C_SeekData seek = NewSeek();
        seek.aPresent[0].iGroupID = 1;
        // One resource entry (100) and one item entry (2); the window lists resources before
        // items, giving the label order below.
        seek.aPresent[0].res[0] = new TeamResoure { iID = 1, iNum = 100 };
        seek.aPresent[0].item[0] = new TeamItem { iID = 1001, iNum = 2 };
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = seek;

        Click(EngineLoop.CreatePlaceholder("TownPresent", typeof(TownPresent)));
        PresentWnd wnd = Open<PresentWnd>("PresentWnd");
        PresentItem[] items = wnd.mObjRoot.GetComponentsInChildren<PresentItem>();
        Assert.Equal(new[] { "100", "2" }, Array.ConvertAll(items, i => i.mLbNum.text));
        Click(wnd.mBtnGet.gameObject);
        Answer(CMD_GAME.SUB_G_SEEK_APPLY_PRESENT);
        StepUntil(() => LastToast() == "领取礼物成功！");
        // Gold ends at 1600, 100 above the reply file's 1500.
        Assert.Equal(1600, TownMain.GetMasterInfo().iGold);

        // 已领过的礼物再领: 失败, 什么也不给
        Click(wnd.mBtnGet.gameObject);
        Answer(CMD_GAME.SUB_G_SEEK_APPLY_PRESENT);
        StepUntil(() => LastToast() == "领取礼物失败！");
        // The second claim fails and gold stays at 1600.
        Assert.Equal(1600, TownMain.GetMasterInfo().iGold);
    }

    // 孵化宠物蛋: 服务器发来新宠物, 开蛋之后显示得到的宠物, 确定后打开宠物窗口
    [Fact]
    public void EggHatchesIntoTheNewPet()
    {
        Lord();
        // The returned layer is unused; the call only needs to happen before the pet arrives.
        BaseWnd.GetLayer(BaseWnd.LAYER_MESSAGEBOX);
        Push(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_INFO,
            new PetInfo { iPetID = 1041, iChangeID = 2, iGrade = 1, iSkillID = new int[] { 111, 0, 0, 0, 0, 0 } },
            () => PetData.myData.changeInfo.ContainsKey(2));
        StepUntil(() => GameObject.Find("WndPetGain") != null);
        Frames(1);
        WndPetGain gain = Open<WndPetGain>("WndPetGain");
        Assert.Equal("水灵", gain.lbName.text);
        // Confirming the gain window opens the pet window.
        Click(gain.btOK);
        Assert.NotNull(GameObject.Find("WndPet"));
    }

    // 宠物技能升级: 钻石不够时提示所缺, 不发请求; 成功时换成下一级技能, 没升上去时提示失败
    [Fact]
    public void PetSkillUpgradeSucceedsOrFails()
    {
        Lord();
        BaseWnd.GetLayer(BaseWnd.LAYER_WINDOW);
        PetData.myData.petInfo = new PetInfo { iPetID = 1041, iChangeID = 1, iGrade = 5, iSkillID = new int[6] };
        PetData.myData.changeInfo.Add(1, new CMD_G_PetChangeId { iChangeID = 1, iSkillID = 101 });
        WndPetSkillUpgrade wnd = null;
        // Two passes: at 5 diamonds the upgrade is refused, at 500 the request is sent and the
        // window stays open for the replies below.
        foreach (int diamond in new[] { 5, 500 })
        {
            CMD_G_MasterData master = TownMain.GetMasterInfo();
            master.iDiamond = diamond;
            TownMain.SetMasterInfo(master, false);
            WndPetSkillUpgrade.Create(null, 101);
            Frames(2);
            wnd = Open<WndPetSkillUpgrade>("WndPetSkillUpgrade");
            Assert.Equal("重击", wnd.lbSkillName.text);
            Assert.Equal("10", wnd.iconValues[0].lbValue.text);     // 消耗组 2: 10 钻石
            Assert.Equal("icon_zuanshi", wnd.iconValues[0].spIcon.spriteName);
            Click(wnd.btUpgrade);
            if (diamond == 5)
            {
                MessageBox box = (MessageBox)UnityEngine.Object.FindObjectOfType(typeof(MessageBox));
                // The skill costs 10 diamonds and the lord has 5, so the box names the missing 5.
                Assert.Equal("需要[FF0000] 5 [-]钻石", box.lbContent.text);
                Click(box.btnOK);
                Click(wnd.btExit);
            }
        }
        // The request comes from the 500-diamond pass; this does not by itself prove the 5-diamond
        // pass sent none.
        Received(CMD_GAME.SUB_G_PET_SKILL_UPGRADE);

        CMD_G_PetSkillUpGradeReturn up = new CMD_G_PetSkillUpGradeReturn { iSkillID = 102, iPetChangeID = 1, iResType = new int[4], iResCount = new int[4] };
        // The first reply moves change 1 from skill 101 to 102 and renames the open window.
        Push(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_UPGRADE_RETURN, up, () => PetData.myData.changeInfo[1].iSkillID == 102);
        Assert.Equal("技能升级成功", LastToast());
        Assert.Equal("火球术", wnd.lbSkillName.text);

        // The same reply again, with 102 already set, gives the failure toast and leaves the skill
        // at 102.
        Push(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_UPGRADE_RETURN, up, () => LastToast() == "技能升级失败");
        Assert.Equal(102, PetData.myData.changeInfo[1].iSkillID);

        // Skill 111 has no next level, so the next-level label shows the maximum text.
        wnd.UpdateInfo(111);    // 治疗已是最高级
        Assert.Equal("[965F14]已经到达最高级", wnd.lbNextLvInfo.text);

        // 钻石不够时打开的窗口, 得到钻石后再点升级: 发请求
        Click(wnd.btExit);
        CMD_G_MasterData poor = TownMain.GetMasterInfo();
        poor.iDiamond = 5;
        TownMain.SetMasterInfo(poor, false);
        WndPetSkillUpgrade.Create(null, 101);
        Frames(2);
        wnd = Open<WndPetSkillUpgrade>("WndPetSkillUpgrade");
        // Opening with 5 diamonds shows the shortage box at once; after the diamonds are raised
        // without reopening, the click sends, so the check uses the diamond count at click time.
        Click(((MessageBox)UnityEngine.Object.FindObjectOfType(typeof(MessageBox))).btnOK);     // 打开时就提示缺钻石
        poor.iDiamond = 500;
        TownMain.SetMasterInfo(poor, false);
        Click(wnd.btUpgrade);
        Received(CMD_GAME.SUB_G_PET_SKILL_UPGRADE);
    }

    // 宠物的战斗力加在领主已有的属性上: 已有的力量不翻倍
    [Fact]
    public void PetAddsItsOwnValuesToTheFightingPower()
    {
        Lord();
        PetData.myData.petInfo = new PetInfo { iPetID = 1041, iChangeID = 2, iGrade = 1, iSkillID = new int[6] };
        // ResetFightingPower returns the attribute map; power is preset to 100 before the pet's
        // values are added.
        XMap<int, float> attrs = MasterData.ResetFightingPower();
        attrs[(int)EBATTLE_PROPERTY.EBP_POWER] = 100;
        MasterData.CalcPetBattleStatus(attrs, 1);
        // The pet at change 2 adds nothing to power here, so the preset 100 stays as it is.
        Assert.Equal(100, attrs[(int)EBATTLE_PROPERTY.EBP_POWER]);
    }

    // 送礼物: 在好友城里打开送礼窗口, 选一件送出, 服务器回复后它从窗口里去掉
    [Fact]
    public void GivePresentSendsTheChosenOne()
    {
        Lord();
        // In a kind-visit town the present object opens the gift window, not the received-presents
        // window used in the own town.
        BuildingManager.SetTownType(BuildingManager.TownType.KindVisit);
        C_SeekData seek = NewSeek();
        seek.aGivePresent[0].iGroupID = 1;
        seek.aGivePresent[0].item[0] = new TeamItem { iID = 1001, iNum = 1 };
        seek.aGivePresent[1].iGroupID = 2;
        seek.aGivePresent[1].item[0] = new TeamItem { iID = 2001, iNum = 1 };
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = seek;

        Click(EngineLoop.CreatePlaceholder("TownPresent", typeof(TownPresent)));
        GivePresentWnd wnd = Open<GivePresentWnd>("GivePresentWnd");
        // The item list is static, with one entry for each filled gift group (groups 1 and 2).
        Assert.Equal(2, GivePresentWnd.mGivePreentItemList.Count);
        Click(wnd.mBtnGive.gameObject);
        // Giving with nothing chosen only toasts and sends nothing.
        Assert.Equal("请选择一个有效的礼物赠送！", LastToast());

        GivePresentItem sword = GivePresentWnd.mGivePreentItemList[1];
        Assert.Equal("铁剑 X 1\n", sword.mLbPresentDesc.text);
        Click(sword.mSpIcon.gameObject);
        Click(wnd.mBtnGive.gameObject);
        CMD_G_SeekGivePresent give = Converter.Bytes2Struct<CMD_G_SeekGivePresent>(Received(CMD_GAME.SUB_G_SEEK_GIVE_PRESENT).byteData);
        // The request holds the chosen group ID in the first of three slots, with 0 in the unused
        // ones.
        Assert.Equal(new[] { 2, 0, 0 }, give.aPresent);

        // The request is echoed back as the success reply once its resource arrays are filled in;
        // the given item then leaves the list.
        give.iResType = new int[4];
        give.iResCount = new int[4];
        Push(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GIVE_PRESENT_SUC, give, () => GivePresentWnd.mGivePreentItemList.Count == 1);
        Assert.Equal("赠送礼物成功！", LastToast());
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
    }

    // 探访记录: 城镇的记录按钮列出来访记录, 被绑架的记录可以去营救
    [Fact]
    public void VisitRecordsListVisitorsAndLeadToRescue()
    {
        Lord();
        C_SeekData seek = NewSeek();
        // Every array field of the record is allocated at its size, with a 256-byte description
        // buffer.
        seek.info[0] = new CMD_G_UpdateVisitorInfo { dwUserID = 51, cUserName = "强盗", iGrade = 9, bIsKidnap = 1,
            seekInfo = new SeekInfo { iID = new int[4], iNum = new int[4] }, present = new int[3], iPlunderBID = new int[3], cVisitDesc = new byte[256] };
        // The description is stored as UTF-8 bytes and shown as text in the record row; bIsKidnap
        // 1 is what shows the help button.
        System.Text.Encoding.UTF8.GetBytes("强盗绑走了你的圣女").CopyTo(seek.info[0].cVisitDesc, 0);
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = seek;

        GameObject button = null;
        FriendButton.Create(EngineLoop.CreatePlaceholder("FriendButtonList"), 3, go => button = go);
        Click(button);
        VisitRecord wnd = Open<VisitRecord>("VisitRecordWnd");
        VisitRecordItem record = Assert.Single(wnd.mPnClip.GetComponentsInChildren<VisitRecordItem>());
        Assert.Equal("强盗绑走了你的圣女", record.mLbVisitRecord.text);
        Assert.True(record.mBtnHelp.gameObject.activeSelf);

        Click(record.mBtnHelp.gameObject);
        Assert.NotNull(GameObject.Find("RescueWnd"));
        // The help button passes the visitor's ID (51) into the rescue window's static target.
        Assert.Equal(51u, RescueWnd.mUserId);
    }

    // 宠物装备: 宠物装备格打开装备窗口, 列出背包里的宠物装备, 选一件换上(使用道具)
    [Fact]
    public void PetEquipmentIsChosenFromTheBag()
    {
        Lord();
        // This time MasterMessage is paired with MasterEventSender, which the use-item request
        // goes through.
        EngineLoop.CreatePlaceholder("MasterMessage", typeof(MasterMessage), typeof(MasterEventSender));
        PlayerData.MyData[(int)MASTER_DATA.ITEM, 101] = new CMD_G_ItemData { iIndex = 101, iID = 4001, iCount = 1 };
        // Item 1001 is not pet equipment, so only the item at index 101 is listed.
        PlayerData.MyData[(int)MASTER_DATA.ITEM, 102] = new CMD_G_ItemData { iIndex = 102, iID = 1001, iCount = 9 };
        Frames(1);

        WndPetEqupment.Create(ScriptInfo.ITEM_SLOT_PET1);
        Frames(2);
        WndPetEqupment wnd = Open<WndPetEqupment>("WndPetEquipment");
        // Opening the window records which pet slot it is for.
        Assert.Equal(ScriptInfo.ITEM_SLOT_PET1, PetData.myData.m_SelectEqupmentSlotID);
        Assert.Equal(101, Assert.Single(wnd.slotList.Values).Obj.Data.iIndex);

        Click(wnd.m_goItems.transform.Find("101").gameObject);
        Click(wnd.m_btChange);
        // Putting equipment on is sent as a plain item use with the bag index 101.
        CMD_G_UseItem use = Converter.Bytes2Struct<CMD_G_UseItem>(Received(CMD_GAME.SUB_G_USE_ITEM).byteData);
        Assert.Equal(101, use.iIndex);
    }

    // 宠物洞穴: 洞穴的生产按钮打开洞穴窗口, 列出能培养的项目, 选一项发出生产
    [Fact]
    public void PetCaveListsItsProductsAndProduces()
    {
        Lord();
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
        BuildingManager.InitAllBuilding();
        // Cave level 1 is written into the building list so the function panel and the cave panel
        // see an existing building.
        BuildingManager.SetBuildingData(BuildingManager.buildingDataList, new CMD_G_BuildingData[] { new CMD_G_BuildingData { iID = (int)E_BuildingID.洞穴, iGrade = 1 } });
        BuildingFunctionPanel.Create((int)E_BuildingID.洞穴);
        Frames(2);
        Click(MasterWnd.GetInstance<BuildingFunctionPanel>().m_btnProduct);
        Frames(2);
        PetCavePanel cave = Open<PetCavePanel>("PetCavePanel");
        Assert.Equal("[0e7300]洞穴LV1[-]", cave.m_lbNameGrade.text);
        ProductItemNew[] products = cave.m_objProductList.GetComponentsInChildren<ProductItemNew>();
        // Products are objects named by their product number.
        Assert.Equal(new[] { "1", "2" }, Array.ConvertAll(products, p => p.name));

        // 点击时按领主等级(20)查表: 120 金币不够产品 2 的 150 金币, 不发出; 产品 1 的 100 金币够
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iWorker = 3;
        master.iGold = 120;
        TownMain.SetMasterInfo(master, false);
        // Product 2 costs 150 and the lord has 120, so this click sends nothing; Answer below then
        // finds the product 1 request first.
        Click(products[1].gameObject);
        Click(products[0].gameObject);
        CMD_G_Product product = Converter.Bytes2Struct<CMD_G_Product>(Answer(CMD_GAME.SUB_G_BUILDING_PRODUCT).byteData);
        Assert.Equal((int)E_BuildingID.洞穴, product.iBID);
        // The request names the cave building and product type 1.
        Assert.Equal(1, product.iType);

        // 回复文件(城镇的建筑消息处理者收): 培养花去 100 金币(1500 剩 1400)、一个工人; 到了培养的时间(600 秒)完成, 得到那行的 200 金币, 工人回来
        EngineLoop.CreatePlaceholder("BuildingManager", typeof(BuildingManager));
        StepUntil(() => TownMain.GetMasterInfo().iGold == 1400);
        // Sends every timed reply at once, whatever its 600-second delay, so the finished product
        // is handled without waiting.
        Social().SendDue(DateTime.MaxValue);
        StepUntil(() => TownMain.GetMasterInfo().iGold == 1600);
        // Completion adds 200 gold (1400 to 1600) and the worker returns, leaving 3.
        Assert.Equal(new[] { 1600, 3 }, new[] { TownMain.GetMasterInfo().iGold, TownMain.GetMasterInfo().iWorker });
    }
}
