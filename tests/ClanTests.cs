/*
 * Drives the game's clan windows against a loopback TCP socket that plays the game server. The
 * constructor resets the engine and seeds the local lord's data. It creates the MasterMessage
 * object with the clan sender and parsers, connects the client to a listener on a free port, and
 * keeps the accepted end as `server`. Tests click widgets through SendMessage("OnClick"), step
 * frames, read the client's clan requests with Request or Expect, and send replies with Reply.
 * Some tests load a reply file that answers requests itself (Answer) and injects typed lines
 * (Push). The "Game" collection keeps these tests from running in parallel with others in that
 * collection.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// 战队: 创建、浏览与申请、邀请、成员管理、公告、捐献、日志; 请求经本机 socket 到达替身服务器端,
// 服务器的回复由游戏的 ClanEventParser 收下并显示在战队窗口里
[Collection("Game")]
public class ClanTests : IDisposable
{
    /// <summary>
    /// ME is used as the game ID, the lord's user ID and the user ID expected in requests; CLAN is
    /// the clan ID built by ClanBase, which tests compare against dwFTID in outgoing requests.
    /// </summary>
    const uint ME = 7;
    const uint CLAN = 300;

    /// <summary>
    /// The listener accepts exactly one connection in the constructor; `server` is the server end
    /// of that connection and is used both to read client requests and to send replies.
    /// </summary>
    TcpListener listener;
    CCSocket server;

    static string Root
    {
        get
        {
            // Walks up from the test binary folder one parent at a time until a folder holding
            // Game.sln is found; it yields null if no ancestor has one.
            string dir = AppContext.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    // 进入城镇后的样子: 数据表, 领主数据, 城镇里的 MasterMessage(发送者与解析者), 连上的游戏服务器
    public ClanTests()
    {
        EngineLoop.Reset();
        // Each test gets a fresh, uniquely named temporary data folder, so saved data never
        // carries over between tests.
        EngineLoop.DataFolder = Directory.CreateTempSubdirectory("clan").FullName;
        EngineLoop.ResourceFolders.Clear();
        EngineLoop.ResourceFolders.Add(Path.Combine(Root, "src", "Resources"));
        EngineLoop.PrefabListFile = Path.Combine(Root, "src", "Resources", "prefabs.txt");
        new GameObject("ScriptInfo").AddComponent<ScriptInfo>();

        // Static clan data and toast state are cleared so that assertions on Toast.LastText only
        // see text produced by the current test.
        ClanData.CleanAll();
        Toast.ClearQueue();
        Toast.ClearToasts();
        Toast.LastText = string.Empty;
        PlayerInfo.m_dwGameID = ME;
        new PlayerData(ME);
        // Grade 20 clears the lord-grade check of 10 that JoinNeedsTheLordGrade lowers to 5. The
        // 500 diamonds less the dialog's 200 cost gives the 300 checked after creating a clan.
        CMD_G_MasterData master = new CMD_G_MasterData { dwUserID = ME, iGrade = 20, iDiamond = 500, iFood = 1000, cNickName = "我" };
        // The same master record is stored in PlayerData and handed to TownMain, so code reading
        // either source sees this lord.
        PlayerData.MyData[PlayerData.SDIC.MASTER] = master;
        TownMain.SetMasterInfo(master);

        // 城镇场景的 MasterMessage 物体(场景表 example/Host/scenes.txt)
        EngineLoop.CreatePlaceholder("MasterMessage", typeof(MasterMessage), typeof(ClanEventSender), typeof(ClanEventParser), typeof(MasterEventParser), typeof(FightingEventParser));

        // Port 0 lets the OS choose a free port, read back from LocalEndpoint for the client's
        // Connect.
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        // AcceptSocket blocks until the client's connection is pending, so it has to follow
        // Connect.
        server = new CCSocket(listener.AcceptSocket());
        server.Receive();
        Frames(2);
    }

    public void Dispose()
    {
        // Teardown closes the open window before the sockets. OnLogout is null-conditional because
        // the handler instance may not exist, and clan data is cleared again so the next test
        // starts empty.
        MasterWnd.CloseCurWnd();
        server.Close();
        HandleGameNetMessage.HInstance?.OnLogout();
        listener.Stop();
        ClanData.CleanAll();
    }

    /// <summary>
    /// The short sleep between steps leaves time for bytes in flight on the loopback socket to
    /// arrive before the next step.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.Step();
            Thread.Sleep(2);
        }
    }

    static void Click(Component c)
    {
        // With DontRequireReceiver, a missing OnClick handler raises no error; it shows up only as
        // a failed assertion later. Three frames then let the click's effects run.
        c.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(3);
    }

    /// 等服务器收到子号为 sub 的战队请求(其间收到的别的请求跳过), 没有时返回 null
    CMD_Net_Mes? Request(CMD_GAME sub)
    {
        // Polls for up to 200 rounds, each draining every queued message. Anything that does not
        // match the clan main ID and `sub` is discarded, so it can't be found by a later call.
        // Returning null costs the full 200 frames, and tests use that null to assert a request
        // was never sent.
        for (int i = 0; i < 200; i++)
        {
            object mes = null;
            // GetNetMes fills `mes` through the ref argument and returns false once the queue is
            // empty, which ends the inner loop.
            while (server.GetNetMes(ref mes))
            {
                CMD_Net_Mes m = (CMD_Net_Mes)mes;
                if (m.dwMainID == (uint)CMD_GAME.MAIN_G_FIGHTTEAM_EVENT && m.dwSubID == (uint)sub)
                    return m;
            }
            Frames(1);
        }
        return null;
    }

    T Expect<T>(CMD_GAME sub) where T : struct
    {
        CMD_Net_Mes? m = Request(sub);
        // Fails with the sub name when Request timed out, then decodes the payload as T.
        Assert.True(m.HasValue, "no request " + sub);
        return Converter.Bytes2Struct<T>(m.Value.byteData);
    }

    void Send<T>(CMD_GAME sub, T data) where T : struct
    {
        byte[] bytes = Converter.Struct2Bytes(data);
        // Sends under the clan main ID without stepping frames, unlike Reply.
        server.Send((uint)CMD_GAME.MAIN_G_FIGHTTEAM_EVENT, (uint)sub, bytes, (uint)bytes.Length, false);
    }

    void Reply(CMD_GAME sub, byte[] data)
    {
        server.Send((uint)CMD_GAME.MAIN_G_FIGHTTEAM_EVENT, (uint)sub, data, (uint)data.Length, false);
        // Twenty frames give the client time to receive and parse the reply before the test
        // asserts on its effects.
        Frames(20);
    }

    void Reply<T>(CMD_GAME sub, params T[] data) where T : struct
    {
        // A single struct is serialized alone and several are serialized as an array. JoinClan,
        // for example, passes two members in one SUB_G_FIGHTTEAM_MEMBER payload.
        Reply(sub, data.Length == 1 ? Converter.Struct2Bytes(data[0]) : Converter.Structs2Bytes(data));
    }

    static CMD_G_FightTeamBase ClanBase(uint boss)
    {
        // nMember 2 matches the two members JoinClan sends; passing ME as `boss` makes the local
        // player the leader.
        return new CMD_G_FightTeamBase
        {
            dwFTID = CLAN, cFightTeamName = "龙骑士", cDescription = "欢迎", dwBossUID = boss, cBossName = "队长",
            iGrade = 1, iTop = 3, nMember = 2,
        };
    }

    static CMD_G_FightTeamMember Member(uint id, string name)
    {
        // iContribution 500 is the value the bless dialog shows as "500/100" in
        // ScienceUpgradeSendsTheRequestAndRaisesTheGrade.
        return new CMD_G_FightTeamMember { dwFTID = CLAN, dwUserID = id, cNickName = name, iGrade = 20, iStatus = 2, iContribution = 500 };
    }

    // 已在战队中: 服务器推来战队信息和成员
    void JoinClan(uint boss)
    {
        // Order matters: after the base info arrives the client asks for members, and Expect fails
        // if it doesn't. Members are sent only after that, then one log event that the log window
        // shows.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_BASE, ClanBase(boss));
        Expect<CMD_G_FightTeam_CommonArg>(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER);
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER, Member(ME, "我"), Member(8, "小明"));
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_LOOKEVENT_S, new CMD_G_FightTeamEventLog { lDate = 1000, cEventDesc = "小明加入了战队" });
    }

    // 替身服务器的回复文件 replies.clan.txt: 进入游戏时推送的数据, 之后照它答客户端的请求;
    // 领主数据(MAIN_G_ENTER_ENV 的)由进入游戏时登记的回调收下, 如游戏的 ValidateServer.EnterGame
    ReplyFile ClanReplies()
    {
        // The listener is registered before Enter so the master data pushed on entry reaches
        // TownMain. Later tests rely on that for values such as stamina 50.
        HandleGameNetMessage.AddListener(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_MASTER_INFO, OnMasterInfo);
        ReplyFile file = new ReplyFile();
        file.Load(Path.Combine(Root, "stubs", "GameServer", "replies.clan.txt"));
        // Enter is given an enter-game payload for ME and a send callback, so the file's entry
        // pushes go out through `server`.
        file.Enter(Converter.Struct2Bytes(new CMD_G_EnterGame { dwUserID = ME }), Send);
        Frames(20);
        return file;
    }

    static void OnMasterInfo(CMD_Net_Mes mes)
    {
        TownMain.SetMasterInfo(Converter.Bytes2Struct<CMD_G_MasterData>(mes.byteData));
    }

    /// <summary>
    /// Matches the (main, sub, data) callback shape the reply file uses, so file answers can target
    /// any main ID, not only the clan one.
    /// </summary>
    void Send(uint main, uint sub, byte[] data)
    {
        server.Send(main, sub, data, (uint)data.Length, false);
    }

    /// 在服务器终端输入的一行 push(与回复文件共用记下的值)
    void Push(ReplyFile file, string line)
    {
        // The line is tokenized and parsed from token 0, and main and sub come from the line
        // itself. That lets a push target MAIN_G_ENTER_ENV, as the stamina push does.
        ReplyFile.Message m = file.ParseMessage(ReplyFile.Tokenize(line), 0);
        Send(m.main, m.sub, m.Build());
        Frames(20);
    }

    /// 客户端的 sub 请求, 照回复文件答; 返回请求
    T Answer<T>(ReplyFile file, CMD_GAME sub) where T : struct
    {
        // .Value throws if the client never sent the request. The reply-file answer is processed
        // before the decoded request is returned.
        CMD_Net_Mes m = Request(sub).Value;
        file.Answer(m.dwMainID, m.dwSubID, m.byteData, Send);
        Frames(20);
        return Converter.Bytes2Struct<T>(m.byteData);
    }

    /// 创建对话框建的战队铁血, 回复文件答创建(战队信息、日志、领主)和随后的成员请求; 返回创建请求
    CMD_G_FightTeam_Create CreateClan(ReplyFile file)
    {
        ClanSeekList list = Window<ClanSeekList>("WndClanList");
        Click(list.btnCreate);
        ClanDlgCreate dlg = DialogIn<ClanDlgCreate>(list);
        // The cost label is compared exactly, including its run of spaces.
        Assert.Equal("创建需要花费        200", dlg.lbCost.text);
        dlg.inputName.text = "铁血";
        Click(dlg.btnCreate);
        CMD_G_FightTeam_Create create = Answer<CMD_G_FightTeam_Create>(file, CMD_GAME.SUB_G_FIGHTTEAM_CREATE);
        // Creating a clan makes the client ask for members, so that request is answered too, or
        // the member list would stay empty.
        Answer<CMD_G_FightTeam_CommonArg>(file, CMD_GAME.SUB_G_FIGHTTEAM_MEMBER);
        return create;
    }

    static T Window<T>(string path) where T : MasterWnd
    {
        MasterWnd.Create(path);
        Frames(3);
        // The cast gives null when the current window is of another type, and the assertion
        // reports it.
        T wnd = MasterWnd.Wnd as T;
        Assert.NotNull(wnd);
        return wnd;
    }

    static T Dialog<T>(string path) where T : BaseDlg
    {
        // The dialog is built under a fresh stand-alone pnDialog object, outside any window, and
        // read from the root of the added prefab.
        GameObject go = AssetBundleLoader.AddChild(new GameObject("pnDialog"), "DynamicPrefabs/UIDialog/" + path);
        Frames(2);
        return go.GetComponent<T>();
    }

    /// 窗口的对话框面板(窗口自己建的 pnDialog)里的对话框
    static T DialogIn<T>(MasterWnd wnd) where T : BaseDlg
    {
        // Searches inactive children as well, so a dialog that is not active yet is still found.
        return wnd.transform.Find("pnDialog").gameObject.GetComponentInChildren<T>(true);
    }

    static void ConfirmMessageBox()
    {
        // One frame lets the popup appear before PopupWnd.Instance is read.
        Frames(1);
        MessageBox box = PopupWnd.Instance as MessageBox;
        Assert.NotNull(box);
        box.btnOK.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(1);
    }

    // 城镇主界面的战队按钮: 没有战队时打开战队列表, 有战队时打开战队信息
    [Fact]
    public void TownClanButtonOpensTheClanListOrTheClan()
    {
        // 城镇场景的根物体 MainUI, 宿主程序按场景表这样建它
        MainUI main = EngineLoop.CreatePlaceholder("MainUI", typeof(MainUI)).GetComponent<MainUI>();
        // The constructor left no clan data, so the first click opens the clan list.
        Frames(2);
        Click(main.btnClan);
        Assert.True(MasterWnd.Wnd is ClanSeekList);

        JoinClan(8);
        // The open list is closed first so the second click opens a new window, which is now the
        // clan window because JoinClan stored clan data.
        MasterWnd.CloseCurWnd();
        Click(main.btnClan);
        Assert.True(MasterWnd.Wnd is ClanViewInfo);
    }

    // 创建战队: 对话框检查名字后发出创建请求, 服务器发来战队信息后打开战队窗口; 领主数据(换掉整份)留着进入时的 50 体力
    [Fact]
    public void CreateClanSendsTheCheckedNameAndShowsTheNewClan()
    {
        CMD_G_FightTeam_Create create = CreateClan(ClanReplies());
        Assert.Equal(ME, create.dwUserID);
        Assert.Equal("铁血", create.cFightTeamName);
        Assert.Equal("欢迎来到部落！", create.cDescription);
        Assert.Equal(300, TownMain.GetMasterInfo().iDiamond);
        Assert.Equal(50, TownMain.GetMasterInfo().iStamina);

        // 战队信息和日志一起到达
        ClanViewInfo info = MasterWnd.Wnd as ClanViewInfo;
        Assert.NotNull(info);
        Assert.Equal("铁血", info.lbName.text);
    }

    // 名字的检查: 空名字和超过 18 个字符(汉字算 2 个)的名字不发请求, 只提示
    [Fact]
    public void CreateClanRefusesAnEmptyOrTooLongName()
    {
        ClanDlgCreate dlg = Dialog<ClanDlgCreate>("ClanDlgCreate");
        // Ten characters at 2 each count as 20, over the 18 limit.
        dlg.inputName.text = "一二三四五六七八九十";
        Click(dlg.btnCreate);
        Assert.Equal("战队名称不可以超过18个字符", Toast.LastText);
        dlg.inputName.text = string.Empty;
        Click(dlg.btnCreate);
        Assert.Equal("请输入战队名称！", Toast.LastText);
        // Takes the full 200-frame wait before confirming that neither attempt sent a request.
        Assert.Null(Request(CMD_GAME.SUB_G_FIGHTTEAM_CREATE));
    }

    // 创建失败: 退队后的冷却中, 提示剩余时间
    [Fact]
    public void CreateFailureInTheCooldownShowsTheTimeLeft()
    {
        // leftTime is now in seconds plus two hours and 90 seconds. The expected "2小时1分" is that
        // remainder with the leftover 30 seconds dropped, and the few frames that pass keep it
        // within that minute.
        PlayerData.MyData[PlayerData.SDIC.CD, ClanData.CDID] = new CMD_G_CooldownData
        {
            iType = ClanData.CDID, leftTime = GlobalMethod.CalcTotalSeconds(DateTime.Now) + 2 * 3600 + 90,
        };
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_CREATE_FAIL, new CMD_G_FightTeam_RetCode { iCode = (int)ClanErrTx.FT_CD_ADD });
        Assert.StartsWith("现在暂时不能创建或加入战队！", Toast.LastText);
        Assert.Contains("2小时1分", Toast.LastText);
    }

    // 浏览战队并申请加入: 列表来自服务器, 加入按钮发出申请, 申请成功后该战队显示"已申请"
    [Fact]
    public void SeekListShowsTheClansAndJoinSendsTheRequest()
    {
        ClanSeekList list = Window<ClanSeekList>("WndClanList");
        // The list request is consumed before replying, so the later Expect for the join request
        // is not confused by it.
        Expect<CMD_G_FightTeam_Seek>(CMD_GAME.SUB_G_FIGHTTEAM_LIST);
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_LIST,
            new CMD_G_FightTeamInfo { dwFTID = 301, cFightTeamName = "狼群", iGrade = 1, iCount = 3, iTop = 1 },
            new CMD_G_FightTeamInfo { dwFTID = 302, cFightTeamName = "鹰巢", iGrade = 2, iCount = 5, iTop = 2 });

        ClanEntry[] entries = list.GetComponentsInChildren<ClanEntry>();
        Assert.Equal(2, entries.Length);
        Assert.Equal("狼群", entries[0].lbName.text);
        Assert.Contains("3/10", entries[0].lbMember.text);

        Click(entries[1].btnJoin);
        // The join button of the second entry was clicked, so the request carries clan 302.
        CMD_G_FightTeam_ARG join = Expect<CMD_G_FightTeam_ARG>(CMD_GAME.SUB_G_FIGHTTEAM_REQUEST);
        Assert.Equal(302u, join.dwFTID);
        Assert.Equal(ME, join.dwUserID);

        // The success reply carries the clan ID 302 in dwUserID, and that ID selects which entry
        // turns to "已申请".
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_REQUEST_S, new CMD_G_FightTeam_Browse { dwUserID = 302 });
        Assert.Equal("申请已发送", Toast.LastText);
        Assert.Equal("已申请", entries[1].btnJoin.GetComponentInChildren<UILabel>().text);
    }

    // 战队提示: 点战队列表里的战队显示它的信息和成员, 提示里的申请按钮发出加入申请
    [Fact]
    public void ClanTipShowsTheClanAndRequestsToJoin()
    {
        ClanSeekList list = Window<ClanSeekList>("WndClanList");
        // Only the first two of the 32 name slots are filled, matching iCount 2; the first name is
        // expected to be shown as the leader.
        CMD_G_FightTeamInfo wolf = new CMD_G_FightTeamInfo { dwFTID = 301, cFightTeamName = "狼群", iGrade = 1, iCount = 2, cMember = new CMD_MemberName[32], cDescription = "只收勇士" };
        wolf.cMember[0].cName = "狼王";
        wolf.cMember[1].cName = "小狼";
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_LIST, wolf);
        Click(list.GetComponentsInChildren<ClanEntry>()[0]);

        // Found through the scene rather than under the list, because the test makes no assumption
        // about where the tip is parented.
        ClanTip tip = (ClanTip)UnityEngine.Object.FindObjectOfType(typeof(ClanTip));
        Assert.NotNull(tip);
        Assert.Equal("狼群", tip.lbClanName.text);
        Assert.Equal("狼王", tip.lbLeaderName.text);
        Assert.Equal("狼王\n小狼", tip.lbMemberList.text);
        Assert.Equal("战队成员: 2/10", tip.lbMember.text);
        Click(tip.btnRequest);
        Assert.Equal(301u, Expect<CMD_G_FightTeam_ARG>(CMD_GAME.SUB_G_FIGHTTEAM_REQUEST).dwFTID);
    }

    // 申请加入的等级限制: 领主等级不够时不发申请
    [Fact]
    public void JoinNeedsTheLordGrade()
    {
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        // Lowered from the constructor's 20 to 5, below the required 10.
        master.iGrade = 5;
        TownMain.SetMasterInfo(master);
        ClanSeekList list = Window<ClanSeekList>("WndClanList");
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_LIST, new CMD_G_FightTeamInfo { dwFTID = 301, cFightTeamName = "狼群", iGrade = 1 });
        Click(list.GetComponentInChildren<ClanEntry>().btnJoin);
        Assert.Equal("需要领主等级达到10", Toast.LastText);
        Assert.Null(Request(CMD_GAME.SUB_G_FIGHTTEAM_REQUEST));
    }

    // 招募: 招募中的战队列出, 新发布的排在前
    [Fact]
    public void RecruitingClansAreListedNewestFirst()
    {
        ClanSeekRecruit wnd = Window<ClanSeekRecruit>("WndClanRecruit");
        Expect<CMD_G_FightTeam_CommonArg>(CMD_GAME.SUB_G_FIGHTTEAM_LOOKRECRUIT);
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_LOOKRECRUIT,
            new CMD_G_FightTeamRecruit { dwFTID = 301, cFightTeamName = "狼群", cRecruit = "来吧", iNew = 0 },
            new CMD_G_FightTeamRecruit { dwFTID = 302, cFightTeamName = "鹰巢", iNew = 1 });
        ClanRecruitEntry[] entries = wnd.GetComponentsInChildren<ClanRecruitEntry>();
        Assert.Equal(2, entries.Length);
        // Entries are ordered by x position, so the leftmost one counts as first; it should be the
        // clan with iNew 1 even though it was sent second.
        ClanRecruitEntry first = entries[0].transform.localPosition.x < entries[1].transform.localPosition.x ? entries[0] : entries[1];
        Assert.Equal("鹰巢", first.lbName.text);
        // That clan sent no cRecruit, so the label shows the default text.
        Assert.Equal("欢迎来到部落！", first.lbRecruitInfo.text);
    }

    // 邀请: 邀请我的战队列出, 接受和拒绝各发出请求
    [Fact]
    public void InvitationCanBeAcceptedOrRefused()
    {
        ClanSeekInvitation wnd = Window<ClanSeekInvitation>("WndClanInvitation");
        Expect<CMD_G_FightTeam_CommonArg>(CMD_GAME.SUB_G_FIGHTTEAM_INVITE_LIST);
        CMD_G_FightTeamInfo invite = new CMD_G_FightTeamInfo { dwFTID = 305, cFightTeamName = "狼群", cMember = new CMD_MemberName[32] };
        invite.cMember[0].cName = "狼王";
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_INVITE_LIST, invite);
        ClanInviteEntry entry = wnd.GetComponentInChildren<ClanInviteEntry>();
        Assert.Contains("狼王", entry.lbLeader.text);

        // Accept and refuse act on the same entry with no reply in between, so each click sends
        // its own request.
        Click(entry.btnAccept);
        Assert.Equal(305u, Expect<CMD_G_FightTeam_Served>(CMD_GAME.SUB_G_FIGHTTEAM_ACCEPT).dwFTID);
        Click(entry.btnRefuse);
        Assert.Equal(305u, Expect<CMD_G_FightTeam_Reject>(CMD_GAME.SUB_G_FIGHTTEAM_REJECT).dwFTID);
    }

    // 成员列表: 战队窗口列出成员; 退出战队需确认, 服务器确认后离开战队并关闭窗口
    [Fact]
    public void MemberListShowsAndQuitLeavesTheClan()
    {
        JoinClan(8);
        ClanViewInfo info = Window<ClanViewInfo>("WndClanInfo");
        Frames(2);
        ClanMemberEntry[] entries = info.GetComponentsInChildren<ClanMemberEntry>();
        Assert.Equal(2, entries.Length);
        Assert.Contains(entries, e => e.lbName.text == "小明");

        Click(info.btnQuitClan);
        ConfirmMessageBox();
        CMD_G_FightTeam_Quit quit = Expect<CMD_G_FightTeam_Quit>(CMD_GAME.SUB_G_FIGHTTEAM_QUIT);
        Assert.Equal(CLAN, quit.dwFTID);

        // An empty payload is enough for the client to leave the clan; clan data becomes null and
        // the window closes.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_QUIT_S, new byte[0]);
        Assert.Null(ClanData.MyData);
        Assert.Null(MasterWnd.Wnd);
        Assert.Equal("你退出了战队[00FF00]龙骑士[-]", Toast.LastText);
    }

    // 队长不能退出战队
    [Fact]
    public void TheLeaderCannotQuit()
    {
        JoinClan(ME);
        ClanViewInfo info = Window<ClanViewInfo>("WndClanInfo");
        Click(info.btnQuitClan);
        // One extra frame lets the message box show before its text is read.
        Frames(1);
        Assert.Equal("队长不能退出战队。", (PopupWnd.Instance as MessageBox).lbContent.text);
        Assert.Null(Request(CMD_GAME.SUB_G_FIGHTTEAM_QUIT));
    }

    // 加入申请: 队长在申请对话框里批准或拒绝, 处理后该申请从列表去掉
    [Fact]
    public void LeaderApprovesAndRefusesRequests()
    {
        JoinClan(ME);
        ClanViewManage manage = Window<ClanViewManage>("WndClanManage");
        Click(manage.btnRequests);
        Expect<CMD_G_FightTeam_CommonArg>(CMD_GAME.SUB_G_FIGHTTEAM_REQ_LIST);
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_REQ_LIST, Member(20, "甲"), Member(21, "乙"));
        ClanMemberRequestEntry[] entries = manage.GetComponentsInChildren<ClanMemberRequestEntry>();
        Assert.Equal(2, entries.Length);

        // Both answers are sent before any reply arrives.
        Click(entries[0].btnAgree);
        CMD_G_FightTeam_Employ agree = Expect<CMD_G_FightTeam_Employ>(CMD_GAME.SUB_G_FIGHTTEAM_AGREE);
        Assert.Equal(20u, agree.dwPlayerID);
        Click(entries[1].btnDisagree);
        Assert.Equal(21u, Expect<CMD_G_FightTeam_Disagree>(CMD_GAME.SUB_G_FIGHTTEAM_DISAGREE).dwPlayerID);

        // After AGREE_S for player 20, that request leaves the clan data and its entry is hidden
        // rather than destroyed, so only active entries are counted.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_AGREE_S, new CMD_G_FightTeam_Browse { dwUserID = 20 });
        Assert.False(ClanData.MyData.hasData(ClanData.SDIC.REQUEST, 20));
        Assert.Equal(1, Array.FindAll(manage.GetComponentsInChildren<ClanMemberRequestEntry>(), e => e.gameObject.activeSelf).Length);
    }

    // 邀请玩家: 队长在邀请对话框里得到可邀请的玩家, 点邀请发出请求; 成功后该玩家标为已邀请
    [Fact]
    public void LeaderInvitesAPlayer()
    {
        JoinClan(ME);
        ClanViewManage manage = Window<ClanViewManage>("WndClanManage");
        // No frames are stepped here, so the tab setup below takes place before the dialog's next
        // frame.
        manage.btnInvite.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        ClanDlgInvite dlg = DialogIn<ClanDlgInvite>(manage);
        // 预制里的两个页签(好友、随机玩家)是向对话框报告的勾选框, 随机玩家页签选中
        dlg.cks[0].name = "ckFriend";
        dlg.cks[0].startsChecked = false;
        dlg.cks[1].name = "ckRandom";
        foreach (UICheckbox ck in dlg.cks) ck.eventReceiver = dlg.gameObject;
        Frames(2);
        // With the random tab selected, the dialog asks for the player list.
        Expect<CMD_G_FightTeam_CommonArg>(CMD_GAME.SUB_G_FIGHTTEAM_PLAY_LIST);
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_PLAY_LIST, new CMD_G_PlayerData { dwPlayerID = 30, cF_NickName = "路人甲" });
        ClanMemberInviteEntry entry = dlg.gameObject.GetComponentInChildren<ClanMemberInviteEntry>(true);
        Assert.NotNull(entry);
        Click(entry.btnCtrl);
        CMD_G_FightTeamMember_ARG invite = Expect<CMD_G_FightTeamMember_ARG>(CMD_GAME.SUB_G_FIGHTTEAM_INVITE);
        Assert.Equal(30u, invite.dwPlayerID);
        Assert.Equal("路人甲", invite.cNickName);

        Reply(CMD_GAME.SUB_G_FIGHTTEAM_INVITE_S, new CMD_G_FightTeam_Browse { dwUserID = 30 });
        Assert.Equal("已成功发出邀请", Toast.LastText);
        // INVITE_S for player 30 sets the INVITED flag in that player's iF_Status.
        Assert.True(ClientData.GetStatus(ClientStat.INVITED, ClanData.MyData.GetData<CMD_G_PlayerData>(ClanData.SDIC.PLAYERS, 30).iF_Status));
    }

    // 招募: 队长发布招募(时长与花费取自招募表); 招募未过期时服务器询问, 确认后重新发布
    [Fact]
    public void LeaderPostsARecruitment()
    {
        JoinClan(ME);
        ClanViewManage manage = Window<ClanViewManage>("WndClanManage");
        Click(manage.btnRecruit);
        ClanDlgRecruit dlg = DialogIn<ClanDlgRecruit>(manage);
        Assert.Equal("发布60分钟，花费10钻石", dlg.lbCost.text);
        dlg.inputRecruit.text = "招勇士";
        Click(dlg.btnRecruit);
        CMD_G_FightTeam_Recruit recruit = Expect<CMD_G_FightTeam_Recruit>(CMD_GAME.SUB_G_FIGHTTEAM_RECRUIT);
        Assert.Equal(60, recruit.iDuration);
        Assert.Equal("招勇士", recruit.cAnnounce);

        // The server returns the request under RECRUIT_SURE; confirming the box sends it back
        // under the same sub with the same text.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_RECRUIT_SURE, recruit);
        ConfirmMessageBox();
        Assert.Equal("招勇士", Expect<CMD_G_FightTeam_Recruit>(CMD_GAME.SUB_G_FIGHTTEAM_RECRUIT_SURE).cAnnounce);
        // The final reply's iCode 490 is taken as the new diamond count, which is the
        // constructor's 500 less the 10 shown as the cost.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_RECRUIT, new CMD_G_FightTeam_RetCode { iCode = 490 });
        Assert.Equal("发布招募成功!", Toast.LastText);
        Assert.Equal(490, TownMain.GetMasterInfo().iDiamond);
    }

    // 解散: 队长确认后发出解散请求, 服务器确认后战队数据清空
    [Fact]
    public void LeaderDismissesTheClan()
    {
        JoinClan(ME);
        ClanViewManage manage = Window<ClanViewManage>("WndClanManage");
        Click(manage.btnDismiss);
        ConfirmMessageBox();
        Assert.Equal(CLAN, Expect<CMD_G_FightTeam_Dismiss>(CMD_GAME.SUB_G_FIGHTTEAM_DISBAND).dwFTID);
        // As with quitting, an empty payload is enough for the client to drop its clan data.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_DISBAND_S, new byte[0]);
        Assert.Null(ClanData.MyData);
        Assert.Equal("战队[00FF00]龙骑士[-]已经解散了", Toast.LastText);
    }

    // 公告: 修改后发出, 服务器确认后战队信息里的公告更新
    [Fact]
    public void AnnouncementIsSentAndShown()
    {
        JoinClan(ME);
        ClanViewInfo info = Window<ClanViewInfo>("WndClanInfo");
        Click(info.btnAnnounce);
        ClanDlgAnnounce dlg = DialogIn<ClanDlgAnnounce>(info);
        // The dialog starts from the current description "欢迎" set by ClanBase.
        Assert.Equal("欢迎", dlg.inputAnn.text);
        dlg.inputAnn.text = "周六打BOSS";
        Click(dlg.btnModify);
        Assert.Equal("周六打BOSS", Expect<CMD_G_FightTeam_Announce>(CMD_GAME.SUB_G_FIGHTTEAM_SET_DESC).cAnnounce);

        Reply(CMD_GAME.SUB_G_FIGHTTEAM_SET_DESC_S, new CMD_G_FightTeam_Announce_Suc { cAnnounce = "周六打BOSS" });
        Assert.Equal("周六打BOSS", info.lbAnnounce.text);
    }

    // 成员管理: 队长在成员菜单里选"逐出战队"并确认, 发出开除请求; "转让首领"同样
    [Fact]
    public void LeaderFiresAndTransfersThroughTheMemberMenu()
    {
        ReplyFile file = ClanReplies();
        // Here the clan and its members come from the reply file rather than from JoinClan, so
        // member names and posts are the file's.
        CreateClan(file);
        ClanViewManage manage = Window<ClanViewManage>("WndClanManage");
        Frames(2);
        ClanMemberDEntry other = Array.Find(manage.GetComponentsInChildren<ClanMemberDEntry>(), e => e.lbName.text == "小明");
        Assert.Equal("闲", other.lbStay.text);
        // 出战的是战队的三人(dwElite): 队长是自己, 小明是精英
        Assert.Equal("队长", Array.Find(manage.GetComponentsInChildren<ClanMemberDEntry>(), e => e.lbName.text == "老兵").lbPost.text);
        Assert.Equal("精英", other.lbPost.text);

        Click(other);
        Click(UIFloatMenu.Instance.transform.Find("逐出战队"));
        ConfirmMessageBox();
        // The file answers the fire request, and the client then drops member 8 from its data.
        CMD_G_FightTeamMember_Fire fire = Answer<CMD_G_FightTeamMember_Fire>(file, CMD_GAME.SUB_G_FIGHTTEAM_MEMBER_FIRE);
        Assert.Equal(8u, fire.dwPlayerID);
        Assert.Equal(CLAN, fire.dwFTID);
        Assert.False(ClanData.MyData.hasData(ClanData.SDIC.MEMBERS, 8));
        Assert.Equal("[00FF00]小明[-]离开了战队", Toast.LastText);

        // 转让给小红: 战队的名字、公告、人数不变, 队长是小红
        Click(Array.Find(manage.GetComponentsInChildren<ClanMemberDEntry>(), e => e.lbName.text == "小红"));
        Click(UIFloatMenu.Instance.transform.Find("转让首领"));
        ConfirmMessageBox();
        // Member 9 is the transfer target; the file's answer changes the leader while the name,
        // announcement and count stay the same.
        Assert.Equal(9u, Answer<CMD_G_FightTeamMember_Transfer>(file, CMD_GAME.SUB_G_FIGHTTEAM_TRANSFER).dwPlayerID);
        ClanViewInfo info = Window<ClanViewInfo>("WndClanInfo");
        Assert.Equal("铁血", info.lbName.text);
        Assert.Contains("小红", info.lbLeader.text);
        Assert.Equal("欢迎来到部落！", info.lbAnnounce.text);
        Assert.Contains("2/10", info.lbMember.text);
    }

    // 捐献食物: 按拥有的食物捐出, 服务器回来的结果更新战队资源和自己的食物
    [Fact]
    public void DonateFoodSendsTheAmountAndUpdatesTheClan()
    {
        ReplyFile file = ClanReplies();
        // ClanReplies replaced the master data, so the food values below come from the reply file,
        // not from the constructor's 1000.
        JoinClan(8);
        ClanViewInfo info = Window<ClanViewInfo>("WndClanInfo");
        Click(info.btnDonate);
        ClanDlgDonate dlg = DialogIn<ClanDlgDonate>(info);
        dlg.inputAmount.text = "500";   // 打字回车: 少于 1000 的按 1000 捐
        // Submit applies the rule from the trailing comment and rewrites the field to 1000.
        dlg.inputAmount.Submit();
        Assert.Equal("1000", dlg.inputAmount.text);
        Assert.EndsWith("木材", dlg.lbDonateItemNum.text);	// 捐献道具: 数据表里捐献 ID 3 的道具
        Click(dlg.btnDonateFood);
        CMD_G_FightTeam_Donate donate = Answer<CMD_G_FightTeam_Donate>(file, CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE);
        Assert.Equal(1000, donate.iFood);
        Assert.Equal(CLAN, donate.dwFTID);
        Assert.Equal(1000, ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO).iResource);
        // 19000 left after giving 1000 implies the file's lord held 20000 before.
        Assert.Equal(19000, TownMain.GetMasterInfo().iFood);
        Assert.Contains("[0E7300]1000[-]", info.lbFood.text);

        // The item donation asks for confirmation first; the file answers it as another CONTRIBUTE
        // request.
        Click(dlg.btnDonateCard);
        ConfirmMessageBox();
        Answer<CMD_G_FightTeam_Donate>(file, CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE);
        Assert.Contains("[0E7300]2[-]", dlg.lbcurrentItemNum.text);	// 包里 3 个木材捐了 1 个
    }

    // 捐献的限制: 没有食物时不发请求
    [Fact]
    public void DonateWithoutFoodIsRefused()
    {
        JoinClan(8);
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        // Food set to 0 so the check fails before any request is sent.
        master.iFood = 0;
        TownMain.SetMasterInfo(master);
        ClanDlgDonate dlg = Dialog<ClanDlgDonate>("ClanDlgDonate");
        Click(dlg.btnDonateFood);
        Assert.Equal("捐献失败，食物不足，无法捐献", Toast.LastText);
        Assert.Null(Request(CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE));
    }

    // 战队升级: 队长在升级对话框里升级, 服务器发来升级后的战队信息
    [Fact]
    public void LeaderUpgradesTheClan()
    {
        ReplyFile file = ClanReplies();
        CreateClan(file);
        ClanViewInfo info = MasterWnd.Wnd as ClanViewInfo;
        Click(info.btnDonate);
        // One item is donated first, and after the upgrade it should still count as clan resource.
        Click(DialogIn<ClanDlgDonate>(info).btnDonateCard);
        ConfirmMessageBox();
        Answer<CMD_G_FightTeam_Donate>(file, CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE);
        Click(info.btnUpGrade);
        ClanDlgFightTeamUpgrade dlg = DialogIn<ClanDlgFightTeamUpgrade>(info);
        Assert.Equal("LV 1", dlg.lbFTLevel.text);
        Assert.True(dlg.btnUpgrade.gameObject.activeInHierarchy);	// 没有BOSS的等级只藏起BOSS那一栏
        Click(dlg.btnUpgrade);
        Assert.Equal(CLAN, Answer<CMD_G_FightTeam_UpGrade>(file, CMD_GAME.SUB_G_FIGHTTEAM_UP_GRADE).dwFTID);
        Assert.Equal("你的战队升到了2级！", Toast.LastText);
        Assert.Contains("[0E7300]2[-]", info.lbLevel.text);
        Assert.Equal("铁血", info.lbName.text);	// 升级的还是所建的战队, 捐的木材还在
        Assert.Contains("[0E7300]1/", info.lbItemRes.text);
    }

    // 科技窗口: 列出战队科技和自己的等级, 点一项打开它的升级对话框
    [Fact]
    public void ScienceWindowListsTheSciencesAndOpensTheUpgrade()
    {
        JoinClan(ME);
        // The science grade arrives as a server reply, and army 1 is stored before the window
        // opens so the window can read both.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_INFO, new NumberScience { dwUserID = ME, iScienceID = 1, iScienceGrade = 3 });
        PlayerData.MyData[PlayerData.ARMY, 1] = new CMD_G_ArmyInfo { iArmyID = 1, iArmyGrade = 2 };
        ClanViewScience wnd = Window<ClanViewScience>("WndClanScience");
        Frames(2);
        ClanScience science = wnd.pnSci.gameObject.GetComponentInChildren<ClanScience>(true);
        Assert.Equal(1, science.Data);
        Assert.Equal("力量祝福", science.lbName.text);
        Assert.Equal("lv:3/5", science.lbLevel.text);

        Click(science);
        ClanDlgBless dlg = (ClanDlgBless)UnityEngine.Object.FindObjectOfType(typeof(ClanDlgBless));
        Assert.NotNull(dlg);
        Assert.StartsWith("lv:3", dlg.lbCurr.text);
        Assert.Equal("等级：\n\n力量：", dlg.lbCap.text);	// 祝福加的属性(G_FightTeamBless)
    }

    // 科技(祝福)升级: 对话框显示等级, 升级发出请求; 成功后等级加一
    [Fact]
    public void ScienceUpgradeSendsTheRequestAndRaisesTheGrade()
    {
        JoinClan(ME);
        // Grade 0, so the dialog shows level 0 now and level 1 next; the 500 contribution comes
        // from Member.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_INFO, new NumberScience { dwUserID = ME, iScienceID = 1, iScienceGrade = 0 });
        GameObject parent = new GameObject("pnDialog");
        ClanDlgBless.Show(parent, 1);
        Frames(2);
        ClanDlgBless dlg = parent.GetComponentInChildren<ClanDlgBless>();
        Assert.StartsWith("lv:0", dlg.lbCurr.text);
        Assert.StartsWith("lv:1", dlg.lbNext.text);
        Assert.Equal("贡献值：500/100", dlg.lbContribution.text);
        Click(dlg.btnUpGrade);
        CMD_G_FightTeamScienceUpGrade up = Expect<CMD_G_FightTeamScienceUpGrade>(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_UP_GRADE);
        Assert.Equal(1, up.iScienceID);

        // The success reply carries contribution 400, which is 500 less the 100 cost, and the
        // client stores it on the member and raises the science grade to 1.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_UP_GRADE_SUC, new CMD_G_FightTeamScienceUpGradeSuc
        {
            dwUserID = ME, iScienceID = 1, iContribution = 400, iScienceStatus = (int)ENUM_FightTeamScienceState.FT_SCIENCE_STATE_SUC,
        });
        Assert.Equal(1, PlayerData.MyData.GetData<NumberScience>(PlayerData.SDIC.SCIENCE_INFO, 1).iScienceGrade);
        Assert.Equal(400, ClanData.MyData.GetData<CMD_G_FightTeamMember>(ClanData.SDIC.MEMBERS, ME).iContribution);
        Assert.Equal("[00FF00]恭喜你！科技升级成功[-]", Toast.LastText);
    }

    // 科技升级的条件: 贡献与战队等级不够时不发请求, 不足面板列出缺的贡献和战队等级
    [Fact]
    public void ScienceUpgradeNeedsTheContributionAndTheClanGrade()
    {
        JoinClan(ME);
        // The member is replaced with one holding only 50 contribution, so the upgrade cannot
        // pass.
        ClanData.MyData[ClanData.SDIC.MEMBERS, ME] = new CMD_G_FightTeamMember { dwFTID = CLAN, dwUserID = ME, cNickName = "我", iContribution = 50 };
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_INFO, new NumberScience { dwUserID = ME, iScienceID = 1, iScienceGrade = 2 });	// 3 级要 500 贡献、战队 3 级
        GameObject parent = new GameObject("pnDialog");
        ClanDlgBless.Show(parent, 1);
        Frames(2);
        Assert.Equal("贡献值：50/500", parent.GetComponentInChildren<ClanDlgBless>().lbContribution.text);
        Click(parent.GetComponentInChildren<ClanDlgBless>().btnUpGrade);
        Assert.Null(Request(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_UP_GRADE));
        // The lack panel holds one icon per missing requirement, in the order asserted.
        IconValue[] lacks = GameObject.Find("GuideLack").GetComponentsInChildren<IconValue>();
        Assert.Equal(new[] { "icon_zhanduigerengongxian", "txt_exp" }, Array.ConvertAll(lacks, l => l.spIcon.spriteName));
    }

    // 遗迹: 城里的造物主遗迹(107)打开战队遗迹; 队长召唤BOSS, 服务器开启召唤法阵后打开法阵窗口; 人数不足三人不能挑战, 可邀请队员
    [Fact]
    public void RelicSummonOpensTheCircleWhereTheFightNeedsThreeMembers()
    {
        JoinClan(ME);
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iCiviliGrade = 1;
        // iCiviliGrade is set to 1 before the town is built.
        TownMain.SetMasterInfo(master, false);
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
        BuildingManager.buildingDataList.Clear();      // 进城时按表建立建筑, 城镇场景的 TownMain 搭出它们
        new GameObject("TownMain").AddComponent<TownMain>();
        Frames(2);
        byte[] relic = Converter.Struct2Bytes(new CMD_G_BuildingData { iID = 107, iGrade = 1 });
        // The building arrives as a server push under MAIN_G_ENTER_ENV, so Reply's clan main ID
        // can't be used.
        server.Send((uint)CMD_GAME.MAIN_G_ENTER_ENV, (uint)CMD_GAME.SUB_G_BUILDING_INFO, relic, (uint)relic.Length, false);
        Frames(20);
        Click(GameObject.Find("PanelGame/City/BuildingList/107Zaowuzhuyiji").transform);
        ClanRelicView view = MasterWnd.Wnd as ClanRelicView;
        Assert.NotNull(view);
        Assert.Equal("哥布林", view.lbBossName.text);
        Assert.Equal("10", view.pnClip.transform.Find("Res0/CRes").GetComponent<UILabel>().text);     // 奖励: 10 钻石(G_CostRewardGroup 3)
        Click(view.btnSummon);
        // CMD_G_FightTeamSummonBoss: dwUserID, dwFTID, iBossIndex
        byte[] summon = Request(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_BOSS).Value.byteData;
        // The request is read as raw bytes with 4-byte fields: dwFTID at offset 4 and iBossIndex
        // at offset 8.
        Assert.Equal(CLAN, BitConverter.ToUInt32(summon, 4));
        Assert.Equal(1, BitConverter.ToInt32(summon, 8));

        CMD_G_FightTeamHelpSummonInfo info = new CMD_G_FightTeamHelpSummonInfo { dwUserID = ME, iBossIndex = 1, iErrorID = 25, dwHelpSummonID = new uint[6] };
        info.dwHelpSummonID[0] = ME;
        // Only ME is listed among the six helper slots, so the fight window shows one participant.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_BOSS_INFO, info);
        ClanRelicFight fight = MasterWnd.Wnd as ClanRelicFight;
        Assert.NotNull(fight);
        Assert.Equal("哥布林", fight.lbBossName.text);
        Assert.StartsWith("参加人数：[FFEEAC]1[-]", fight.lbTip.text);

        Click(fight.btnFight);
        Assert.Equal("参与人数少于3人，无法进行挑战！", Toast.LastText);
        Assert.Null(Request(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_FIGHTING));
        Click(fight.btnInvite);
        // CMD_G_FightTeamInvit: dwFTID, dwUserID
        Assert.Equal(CLAN, BitConverter.ToUInt32(Request(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_INVIT).Value.byteData, 0));
    }

    // 召唤奖励: 打败BOSS后遗迹里打开奖励窗口, 选一个宝箱发出领奖请求; 服务器给出宝箱里的物品后该宝箱不能再开
    [Fact]
    public void SummonRewardChestIsRequestedAndThenTaken()
    {
        JoinClan(ME);
        // ME is the second helper, at slot 1, which is why the reward request carries iUserIndex
        // 1.
        CMD_G_FightTeamHelpSummonInfo won = new CMD_G_FightTeamHelpSummonInfo { dwUserID = 8, iBossIndex = 1, iErrorID = 38, dwHelpSummonID = new uint[6] };
        won.dwHelpSummonID[0] = 8;
        won.dwHelpSummonID[1] = ME;
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_BOSS_INFO, won);
        // With this summon state, the summon button of the opened relic opens the reward window.
        ClanRelicView.ClickRelic(1);
        Frames(3);
        Click((MasterWnd.Wnd as ClanRelicView).btnSummon);
        ClanRelicReward reward = MasterWnd.Wnd as ClanRelicReward;
        Assert.NotNull(reward);
        Frames(2);
        Assert.Equal("哥布林", reward.lbBossName.text);

        RelicRewardEntry chest = Array.Find(reward.gameObject.GetComponentsInChildren<RelicRewardEntry>(true), e => e.index == 2);
        Click(chest);
        CMD_G_FightTeamSummonReward req = Expect<CMD_G_FightTeamSummonReward>(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_REWARD);
        Assert.Equal(2, req.iChestIndex);
        Assert.Equal(1, req.iUserIndex);

        // Once the item for chest 2 arrives, that chest records ME as its opener, and a second
        // click only shows a toast.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_REWARD_ITEM, new FightTeamSummonItem { dwUserID = ME, iChestIndex = 2, iItemID = 1001, iCount = 1 });
        Assert.Equal(ME, chest.dwPlayer);
        Click(chest);
        Assert.Equal("这个宝箱已经被打开了！", Toast.LastText);
    }

    // 限时BOSS: 法阵开启后回复文件发来战斗信息, 打开BOSS窗口(BOSS、伤害排名); 出击发出战斗请求, 别人的战果更新血量;
    // BOSS 的血一次次减去打掉的, 复活出击花去所问的体力, 体力不够时不答; 窗口和这一战是所召唤的BOSS(1 号哥布林, 2 号巨龙)
    [Theory]
    [InlineData(1, "哥布林")]
    [InlineData(2, "巨龙")]
    public void TimeBossWindowShowsTheFightAndSendsTheAttack(int index, string name)
    {
        ReplyFile file = ClanReplies();
        JoinClan(ME);
        // The summon request is built in the test and handed straight to the file, as if the
        // client had sent it.
        file.Answer((uint)CMD_GAME.MAIN_G_FIGHTTEAM_EVENT, (uint)CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_SUMMON, Converter.Struct2Bytes(new CMD_G_FTTimeBossSummon { dwUserID = ME, iBossID = index }), Send);
        Frames(20);
        Click((MasterWnd.Wnd as ClanRelicFight).btnFight);
        Answer<CMD_G_FTTimeBossBegin>(file, CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_BEGIN);
        ClanWndTimeBoss wnd = MasterWnd.Wnd as ClanWndTimeBoss;
        Assert.NotNull(wnd);
        Frames(2);
        Assert.Equal(name, wnd.m_lbName.text);
        Assert.Equal("3000/3000", wnd.m_hpBar.labelHp.text);

        // 小明的战果(服务器终端输入的 push 行)
        Push(file, "MAIN_G_FIGHTTEAM_EVENT SUB_G_FIGHTTEAM_TIMEBOSS_FIGHT_RETURN CMD_G_FTTimeBossFightReturn dwUserID=8 iHurt=500 iCurrentHP@bosshp-=500");
        Assert.Equal("2500/3000", wnd.m_hpBar.labelHp.text);
        Assert.Equal(500, ClanData.MyData.GetData<CMD_G_FTTimeBossFightInfo>(ClanData.SDIC.TIMEBOSSFIGHT).iHurt[1]);

        // 出击由回复文件答: 战果, 再是这一战(这里只数不发, 窗口留在城里; 战斗读出的怪物是所召唤的BOSS)
        int battles = 0;
        byte[] battle = null;
        // Each attack waits for the client's fight request and lets the file answer it.
        // SUB_G_FT_TIME_BOSS replies are counted and kept instead of sent, so no battle is started
        // and the window stays open.
        Action attack = () =>
        {
            CMD_Net_Mes m = Request(CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_FIGHT).Value;
            file.Answer(m.dwMainID, m.dwSubID, m.byteData, (main, sub, data) => { if (sub == (uint)CMD_GAME.SUB_G_FT_TIME_BOSS) { battles++; battle = data; } else Send(main, sub, data); });
            Frames(20);
        };
        Click(wnd.m_btBattle.transform);
        attack();
        // The first attack takes the HP from 2500 to 1800 and costs no stamina.
        Assert.Equal(1800, ClanData.MyData.GetData<CMD_G_FTTimeBossFightInfo>(ClanData.SDIC.TIMEBOSSFIGHT).iCurrentHP);
        Assert.Equal(50, TownMain.GetMasterInfo().iStamina);
        // The captured battle payload is decoded to check that the monster read is the summoned
        // boss.
        BattleMultiplayer.SetTeamBossPVE(new CMD_Net_Mes(0, 0, battle), false);
        Assert.Equal(name, BattleMultiplayer.m_RightUnitTopNames[0]);

        // 出击的冷却中再出击: 问是否花体力(G_FightTeamUpgrade 的 iBossFightExpend)复活; 复活出击(与上次相隔 2 秒以上)花去 5 体力
        Frames(30);
        Click(wnd.m_btBattle.transform);
        Assert.Equal("是否消耗5点体力，复活出击？", (PopupWnd.Instance as MessageBox).lbContent.text);
        ConfirmMessageBox();
        attack();
        // The revived attack takes the HP from 1800 to 1100, and stamina drops from 50 to 45.
        Assert.Equal(1100, ClanData.MyData.GetData<CMD_G_FTTimeBossFightInfo>(ClanData.SDIC.TIMEBOSSFIGHT).iCurrentHP);
        Assert.Equal(45, TownMain.GetMasterInfo().iStamina);

        // 第二次复活要 10 体力, 领主只剩 5: 不答
        Push(file, "MAIN_G_ENTER_ENV SUB_G_MASTER_INFO CMD_G_MasterData dwUserID=7 iStamina@stamina=5");
        Frames(30);
        Click(wnd.m_btBattle.transform);
        Assert.Equal("是否消耗10点体力，复活出击？", (PopupWnd.Instance as MessageBox).lbContent.text);
        ConfirmMessageBox();
        attack();
        Assert.Equal(1100, ClanData.MyData.GetData<CMD_G_FTTimeBossFightInfo>(ClanData.SDIC.TIMEBOSSFIGHT).iCurrentHP);
        // The third attack was not answered, so the HP stays at 1100 and only two battles were
        // captured.
        Assert.Equal(2, battles);
    }

    // 回复文件答遗迹的召唤、邀请与挑战: 答的是所召唤的BOSS(1 号哥布林 300 血, 2 号巨龙 3000 血); 遗迹给所示的 10 钻石, 再开始与它的这一战(回城后打开奖励窗口)
    [Theory]
    [InlineData(1, "哥布林", 300)]
    [InlineData(2, "巨龙", 3000)]
    public void TheReplyFileAnswersTheRelicFight(int index, string name, int hp)
    {
        ReplyFile file = ClanReplies();
        JoinClan(ME);
        // 队长召唤(CMD_G_FightTeamSummonBoss: dwUserID, dwFTID, iBossIndex), 再邀请(CMD_G_FightTeamInvit: dwFTID, dwUserID), 请求如客户端所发
        Action<CMD_GAME, uint[]> ask = (sub, fields) =>
        {
            // The request fields are serialized as a plain uint array, in the order the comment
            // above lists them.
            file.Answer((uint)CMD_GAME.MAIN_G_FIGHTTEAM_EVENT, (uint)sub, Converter.Structs2Bytes(fields), Send);
            Frames(20);
        };
        ask(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_BOSS, new[] { ME, CLAN, (uint)index });
        ask(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_INVIT, new[] { CLAN, ME });
        ClanRelicFight fight = MasterWnd.Wnd as ClanRelicFight;
        Assert.Equal(name, fight.lbBossName.text);
        Click(fight.btnFight);
        Answer<CMD_G_FightTeamFighting>(file, CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_FIGHTING);
        Assert.Equal(510, TownMain.GetMasterInfo().iDiamond);
        // The fight answer starts loading the battle level and fills the right-hand unit data with
        // the summoned boss.
        Assert.Equal("Battle", Loading.NextLevelName);
        Assert.Equal(name, BattleMultiplayer.m_RightUnitTopNames[0]);
        Assert.Equal(hp, BattleMultiplayer.m_RightUnitsData[0].iHpMax[2]);
        Assert.Equal(index, ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(11).iBossIndex);	// 奖励窗口的 BOSS 名读它
        // After the battle, the client is set to open the reward window on return.
        Assert.Equal("WndClanRelicReward", MasterWnd.lastWindow);
    }

    // 战队窗口之间的页签: 信息、科技、管理、日志; 浏览、邀请、招募
    [Fact]
    public void TabsOpenTheOtherClanWindows()
    {
        JoinClan(ME);
        ClanViewInfo info = Window<ClanViewInfo>("WndClanInfo");
        // The tabs are buttons under the window frame, found by path and clicked like any widget.
        Click(info.transform.Find("ClanViewFrame/Button3"));
        Assert.True(MasterWnd.Wnd is ClanViewManage);
        Click(MasterWnd.Wnd.transform.Find("ClanViewFrame/Button4"));
        Assert.True(MasterWnd.Wnd is ClanViewEventLog);

        // Clan data is cleared so that the list window and its own tabs can be opened.
        ClanData.CleanAll();
        ClanSeekList list = Window<ClanSeekList>("WndClanList");
        Click(list.transform.Find("ClanFrame/Button2"));
        Assert.True(MasterWnd.Wnd is ClanSeekInvitation);
        Click(MasterWnd.Wnd.transform.Find("ClanFrame/Button3"));
        Assert.True(MasterWnd.Wnd is ClanSeekRecruit);
    }

    // 战队日志: 窗口列出已有的事件, 新发生的事件加在最上面
    [Fact]
    public void EventLogShowsTheClanEvents()
    {
        JoinClan(ME);
        ClanViewEventLog log = Window<ClanViewEventLog>("WndClanEventLog");
        // The event sent by JoinClan is already shown when the window opens.
        Assert.EndsWith("小明加入了战队", log.lbLog.text);

        // The new event arrives while the window is open; it goes on top, leaving two lines.
        Reply(CMD_GAME.SUB_G_FIGHTTEAM_LOOKEVENT, new CMD_G_FightTeamEventLog { lDate = 2000, cEventDesc = "小明捐献了食物" });
        string[] lines = log.lbLog.text.Split('\n');
        Assert.Equal(2, lines.Length);
        Assert.EndsWith("小明捐献了食物", lines[0]);
    }
}
