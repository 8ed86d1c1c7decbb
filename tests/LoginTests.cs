/*
 * Drives the game's login flow end to end against a stub game server, clicking and typing into
 * live UI windows by their scene paths. A one-time static setup starts the stub server on a
 * background thread, with an accounts file, a temporary replies file and two game servers.
 * OpenAccountLogin is the shared entry point: it starts the engine with a fresh data folder,
 * serves patches so the start panel can continue, then waits for the account panel. LoginAs and
 * Register build on it, and each test then waits frame by frame for the next panel before it
 * asserts scene, lord data or toast text.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// 登录：账号登录、服务器列表、验证、创建领主、进入城镇，对着服务器替身(stubs/GameServer)
[Collection("Game")]
public class LoginTests
{
    /// <summary>
    /// Root of every window path; each panel is looked up as a child of this UI layer.
    /// </summary>
    const string WINDOW = "/PanelUI 1 Window/";
    /// <summary>
    /// Process-wide guard, so the stub server is started once however many tests or classes call
    /// StartServers.
    /// </summary>
    static bool sServerStarted;

    static void StartServers()
    {
        // The flag is set before the thread starts, so a second call never starts a second server
        // on the same ports.
        if (sServerStarted) return;
        sServerStarted = true;
        // The stub server's own files (such as the example accounts) are found relative to the
        // repository root.
        string dir = Path.Combine(Host.FindRoot(), "stubs", "GameServer");
        // 进入游戏后服务器推送: 进入成功, 领主数据(领主的号取自进入游戏的请求), 数据发完
        string replies = Path.Combine(Directory.CreateTempSubdirectory("replies").FullName, "replies.txt");
        // Each "push" line becomes a message the server sends once a client enters the game; this
        // lord has grade 7, 1500 gold and 2 of 5 workers, which
        // NewAccountCreatesALordAndEntersTheTown asserts.
        File.WriteAllText(replies, "push MAIN_G_ENTER_ENV SUB_G_ENTER_SUC\n"
            + "push MAIN_G_ENTER_ENV SUB_G_MASTER_INFO CMD_G_MasterData dwUserID=$dwUserID cNickName=新领主 iGrade=7 iGold=1500 iBagSlot=20 iWorker=2 iMaxWorker=5\n"
            + "push MAIN_G_ENTER_ENV SUB_G_ENTER_FINISH\n");
        // Two servers in id:name form; the list panel shows them in this order, so Server0 is
        // 1:Alpha and Server1 is 2:Beta, as TheChosenServerIsEntered checks. The background thread
        // does not keep the test process alive.
        string[] args = { "--accounts", Path.Combine(dir, "accounts.example.txt"), "--replies", replies, "--server", "1:Alpha", "--server", "2:Beta" };
        // 端口被占用时登录的测试失败, 而不是让测试进程崩溃
        new Thread(() => { try { Program.Main(args); } catch (System.Net.Sockets.SocketException) { } }) { IsBackground = true }.Start();
    }

    /// <summary>
    /// Polls a condition once per engine frame, up to 2000 frames.
    /// </summary>
    static void RunUntil(System.Func<bool> done)
    {
        // When the condition never holds, the loop ends without an error and the caller's next
        // assertion or wait reports the failure.
        for (int i = 0; i < 2000 && !done(); i++)
        {
            Host.Frames(1);
        }
    }

    /// 窗口出现后过两帧(Start 里才登记按钮)再点
    static void ClickWhenShown(string path)
    {
        RunUntil(() => Shown(path));
        Host.Frames(2);
        Host.Click(path);
    }

    /// <summary>
    /// A window counts as shown once its GameObject can be found by full path; inactive or
    /// destroyed objects are not found.
    /// </summary>
    static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    /// 启动到登录场景，打开账号登录面板，输入账号密码并登录
    static void LoginAs(string account, string password)
    {
        // The account panel is already waited for and given two frames by OpenAccountLogin, so its
        // inputs can be filled at once.
        OpenAccountLogin();
        Host.Input(WINDOW + "AccountLoginPanel/m_inputAccount", account);
        Host.Input(WINDOW + "AccountLoginPanel/m_inputPassword", password);
        // Returns right after the click; callers wait for the server-list panel or a message box
        // themselves.
        Host.Click(WINDOW + "AccountLoginPanel/m_btLogin");
    }

    /// 启动到登录场景，打开账号登录面板
    static void OpenAccountLogin()
    {
        // Starts the stub server if needed; on later calls it does nothing.
        StartServers();
        // Every login starts from a new data folder, so a previous test's saved account or
        // password is not read back unless the test registers one first.
        Host.Start(Host.FindRoot(), StartTests.NewData());
        // A patch host on the configured PatchPort (80 when unset) serves patches for the local
        // version, so the start panel's version check passes and its login button leads on.
        PatchHost patchHost = new PatchHost(StartTests.Patches(PatchChecker.LocalVersion), MetaData.getInt("PatchPort", 80));
        patchHost.Start();
        try
        {
            // The patch host is only needed until the start panel's login button is clicked.
            ClickWhenShown(WINDOW + "StartLoginPanel/m_btLogin");
        }
        finally
        {
            // Stopping in finally frees the patch port even when the click throws, so the next
            // test can bind it again.
            patchHost.Stop();
        }
        RunUntil(() => Shown(WINDOW + "AccountLoginPanel"));
        // Same two-frame wait as ClickWhenShown: the panel's buttons are registered in Start.
        Host.Frames(2);
    }

    [Fact]
    public void NewAccountCreatesALordAndEntersTheTown()
    {
        // A brand-new account has no lord yet, so choosing a server leads to the lord creation
        // panel.
        LoginAs("tester", "123456");
        ClickWhenShown(WINDOW + "ServerListPanel/m_grid/Server0");
        RunUntil(() => Shown(WINDOW + "CreateLordsPanel"));
        Host.Frames(2);
        Host.Input(WINDOW + "CreateLordsPanel/m_inputLordsName", "新领主");
        Host.Click(WINDOW + "CreateLordsPanel/m_btCreateLords");
        // The opening story only appears after the town scene has loaded and the pushed lord data
        // has arrived.
        RunUntil(() => Object.FindObjectOfType(typeof(OpeningStory)) != null);
        Host.Frames(2);

        Assert.Equal(ValidateServer.TOWN_SCENE, Application.loadedLevelName);
        Assert.NotNull(Object.FindObjectOfType(typeof(OpeningStory))); // 新领主第一次进城播放开场剧情
        Assert.Equal("新领主", TownMain.MasterName);
        Assert.Equal(7, TownMain.MasterInfo.iGrade);
        Assert.Equal(1500, PlayerData.MyData.GetData<CMD_G_MasterData>((long)MASTER_DATA.MASTER).iGold);
        // The lord's user id in the pushed data is copied from the enter-game request, so it must
        // equal the id the client logged in with.
        Assert.Equal(PlayerInfo.m_dwGameID, TownMain.MasterInfo.dwUserID);
        Assert.Equal(2, WorkerMain.iFreeWorkerCount); // 城镇在领主数据到齐(SUB_G_ENTER_FINISH)后搭好: 两个空闲工人
        Assert.Equal(NetState.NSConnected, HandleGameNetMessage.GetNS());

        // 开场剧情: 跳到下一步, 直接战斗; 战斗打完、开场对话之后, 结束按钮回城
        OpeningStory story = (OpeningStory)Object.FindObjectOfType(typeof(OpeningStory));
        // The hand sprite marks that the story is ready for the skip button.
        RunUntil(() => story.mSpriteHand.gameObject.activeSelf);
        Host.Click(WINDOW + "OpeningStory/mButtonSkip");
        // Skipping moves the story to step 2, where the battle button is available.
        Assert.Equal(2, story.mStep);
        Host.Click(WINDOW + "OpeningStory/mButtonBattle");
        // The end-battle button is clicked only after the guide dialog appears, which comes after
        // the battle and the opening dialogue.
        RunUntil(() => Shown("/PanelUI 2 MessageBox/GuideDialog"));
        Host.Click("/Battle/m_goEndBattleButton");
        RunUntil(() => Application.loadedLevelName == ValidateServer.TOWN_SCENE);
        Assert.Equal(ValidateServer.TOWN_SCENE, Application.loadedLevelName);
    }

    [Fact]
    public void TheChosenServerIsEntered()
    {
        // Register gives a fresh account with no lord, so the lord creation panel appears
        // whichever server is chosen.
        Register("beta");
        ClickWhenShown(WINDOW + "ServerListPanel/m_grid/Server1");
        RunUntil(() => Shown(WINDOW + "CreateLordsPanel"));
        Host.Frames(2);
        // The time-based suffix keeps lord names apart across runs against the same stub server.
        Host.Input(WINDOW + "CreateLordsPanel/m_inputLordsName", "b" + System.Environment.TickCount % 10000);
        Host.Click(WINDOW + "CreateLordsPanel/m_btCreateLords");
        RunUntil(() => Application.loadedLevelName == ValidateServer.TOWN_SCENE);

        // Server1 is the second entry from the server arguments, 2:Beta.
        Assert.Equal(2, ValidateServer.mGameServer.iSid);
        // The room name is trimmed before comparison, because the raw field holds more than the
        // visible text.
        Assert.Equal("Beta", Converter.RealTrim(ValidateServer.mGameServer.cRoomName));
    }

    [Fact]
    public void RememberedPasswordLogsIn()
    {
        // Registering saves the account, so reopening the login panel shows the saved account.
        string account = Register("saved");
        OpenAccountLogin();
        Assert.Equal(account, GameObject.Find(WINDOW + "AccountLoginPanel/m_inputAccount").GetComponent<UIInput>().text);
        // A saved login fills the password field with PlayerInfo.SAVED_PASSWORD rather than the
        // real password, and clicking login must still succeed.
        Assert.Equal(PlayerInfo.SAVED_PASSWORD, GameObject.Find(WINDOW + "AccountLoginPanel/m_inputPassword").GetComponent<UIInput>().text);
        Host.Click(WINDOW + "AccountLoginPanel/m_btLogin");
        RunUntil(() => Shown(WINDOW + "ServerListPanel"));
        Assert.True(Shown(WINDOW + "ServerListPanel"));
    }

    [Fact]
    public void MiSignInReachesTheServerList()
    {
        OpenAccountLogin();
        SdkControl saved = SdkControl.singleton;
        // ParseLogin goes through whatever control is in the singleton, so the Mi control is
        // swapped in for this test only.
        SdkControl.singleton = new MIControl();
        try
        {
            // 小米 SDK 登录了 tester, 回给游戏的结果
            SdkControl.ParseLogin("{\"err\":\"0\",\"uid\":\"10001\",\"session\":\"tester\"}");
            RunUntil(() => Shown(WINDOW + "ServerListPanel"));
            Assert.True(Shown(WINDOW + "ServerListPanel"));
            // The uid string "10001" from the sign-in result becomes the validated user id.
            Assert.Equal(10001u, PlayerInfo.m_validate.iUserID);
        }
        finally
        {
            // The original singleton is put back even when an assertion fails, so later tests use
            // the usual login path.
            SdkControl.singleton = saved;
        }
    }

    [Fact]
    public void WrongPasswordStaysOnTheLoginPanel()
    {
        // "veteran" exists in the stub's accounts, but not with this password, so the server
        // refuses it and a message box appears.
        LoginAs("veteran", "654321");
        RunUntil(() => Object.FindObjectOfType(typeof(MessageBox)) != null);

        Assert.False(Shown(WINDOW + "ServerListPanel"));
        Assert.True(Shown(WINDOW + "AccountLoginPanel"));
        MessageBox box = (MessageBox)Object.FindObjectOfType(typeof(MessageBox));
        Assert.Contains("账号若无法正常登陆请使用快速登陆", box.lbContent.text);
    }

    [Fact]
    public void ShortAccountIsRefusedBeforeConnecting()
    {
        // "ab" is refused on the client before any connection, so no server reply is awaited; 20
        // frames give the toast time to show.
        LoginAs("ab", "123456");
        Host.Frames(20);

        Assert.True(Shown(WINDOW + "AccountLoginPanel"));
        // The toast text is the tip the client keeps for a too-short account, chosen by the error
        // enum's index.
        Assert.Equal(PlayerInfo.m_AccountPasswordTip[(int)E_AccountPasswordError.eAccountToShort], Toast.LastText);
    }

    [Fact]
    public void ChangedPasswordLogsIn()
    {
        OpenAccountLogin();
        Host.Click(WINDOW + "AccountLoginPanel/m_btChangePassword");
        RunUntil(() => Shown(WINDOW + "ChangePassword"));
        Host.Frames(2);
        Host.Input(WINDOW + "ChangePassword/InName", "veteran");
        Host.Input(WINDOW + "ChangePassword/InOldPassword", "123456");
        Host.Input(WINDOW + "ChangePassword/InNewPassword", "abcdef");
        Host.Input(WINDOW + "ChangePassword/InSureNewPassword", "abcdef");
        Host.Click(WINDOW + "ChangePassword/BtChange");
        // The stub confirms the change and the client shows this toast; the next login uses the
        // new password.
        RunUntil(() => Toast.LastText == "修改成功密码");
        Assert.Equal("修改成功密码", Toast.LastText);

        LoginAs("veteran", "abcdef");
        RunUntil(() => Shown(WINDOW + "ServerListPanel"));
        Assert.True(Shown(WINDOW + "ServerListPanel"));
    }

    /// 注册一个新账号, 到服务器列表
    static string Register(string prefix)
    {
        // Account names look like "saved12345": the prefix plus the tick count modulo 100000, so
        // repeated runs rarely collide.
        string account = prefix + System.Environment.TickCount % 100000;
        OpenAccountLogin();
        Host.Click(WINDOW + "AccountLoginPanel/m_btRegister");
        RunUntil(() => Shown(WINDOW + "RegisterPanel"));
        Host.Frames(2);
        Host.Input(WINDOW + "RegisterPanel/m_inputAccount", account);
        Host.Input(WINDOW + "RegisterPanel/m_inputPassword", "123456");
        Host.Click(WINDOW + "RegisterPanel/m_btRegister");
        // A successful registration logs in and goes straight to the server list.
        RunUntil(() => Shown(WINDOW + "ServerListPanel"));
        return account;
    }

    [Fact]
    public void FastLoginReachesTheServerList()
    {
        OpenAccountLogin();
        // Fast login needs no typed account, so the panel is used as soon as OpenAccountLogin
        // returns.
        Host.Click(WINDOW + "AccountLoginPanel/m_btFastLogin");
        RunUntil(() => Shown(WINDOW + "ServerListPanel"));
        Assert.True(Shown(WINDOW + "ServerListPanel"));
    }

    [Fact]
    public void EmptyLordNameIsRefusedByThePanel()
    {
        Register("lordless");
        ClickWhenShown(WINDOW + "ServerListPanel/m_grid/Server0");
        RunUntil(() => Shown(WINDOW + "CreateLordsPanel"));
        Host.Frames(2);
        Host.Input(WINDOW + "CreateLordsPanel/m_inputLordsName", "");
        Host.Click(WINDOW + "CreateLordsPanel/m_btCreateLords");
        // Waits a fixed 50 frames, because success would mean leaving the panel and there is no
        // event to wait for on refusal.
        Host.Frames(50);

        Assert.True(Shown(WINDOW + "CreateLordsPanel"));
        // Only the start of the toast is checked; the refusal message begins with "角色名".
        Assert.StartsWith("角色名", Toast.LastText);
        Assert.NotEqual(ValidateServer.TOWN_SCENE, Application.loadedLevelName);
    }
}
