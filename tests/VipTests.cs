/*
 * Exercises VIP, charging, month cards, activities, the turntable, the black market, renaming and
 * the online gift end to end, inside an engine loop that the test steps by hand. Messages from the
 * server are faked by packing structs into a CMD_Net_Mes and passing it straight to
 * HandleGameNetMessage.Dispatch. Requests from the client are caught by the nested Server, a
 * loopback TCP listener that the game connects to. Most tests call StartTown, open a window, click
 * its buttons through OnClick messages, then check labels, toasts and decoded requests. Engine,
 * player and handler state is static and shared, so setup resets it each time, and the single
 * xUnit collection keeps these tests from running in parallel.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// VIP, 充值, 月卡, 活动, 转盘, 黑市: 服务器消息交给游戏的处理者, 窗口显示结果; 按钮发出的请求经本机 socket 到达"服务器"
[Collection("Game")]
public class VipTests
{
    /// <summary>
    /// Walks up from the test binaries' folder until it finds the folder holding Game.sln, so
    /// resource paths resolve wherever the tests run from. If no parent has that file it returns
    /// null, and the Path.Combine calls in StartTown then throw ArgumentNullException.
    /// </summary>
    static string Root()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>
    /// Steps the engine until done() is true or the frame budget runs out, and returns either way,
    /// so callers must still check the result. done() is tested before each step, so a condition
    /// that already holds costs no frame. The 2 ms sleep lets real time pass between frames, giving
    /// socket data time to arrive.
    /// </summary>
    static void StepUntil(Func<bool> done, int frames = 400)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(2);
        }
    }

    /// <summary>
    /// Steps a fixed number of frames without sleeping, enough for Start and Update calls and UI
    /// refreshes that follow a change.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            EngineLoop.Step();
    }

    // 引擎, 数据表, 主角数据; 网络处理者像城里一样挂好
    static void StartTown(int iDiamond = 1000, int iGold = 5000)
    {
        // Clears the engine and points it at the project's Resources and prefab list, with a fresh
        // temp data folder each time, so no saved data carries over between tests.
        EngineLoop.Reset();
        EngineLoop.ResourceFolders.Clear();
        EngineLoop.ResourceFolders.Add(Path.Combine(Root(), "src", "Resources"));
        EngineLoop.PrefabListFile = Path.Combine(Root(), "src", "Resources", "prefabs.txt");
        EngineLoop.DataFolder = Directory.CreateTempSubdirectory("vip").FullName;
        new GameObject("ScriptInfo").AddComponent<ScriptInfo>();
        // Resets VIP data to an empty info struct and clears toasts, so Toast.LastText and the VIP
        // grade reflect only what this test does.
        VIPData.SetData(new CMD_G_VipInfo());
        Toast.ClearToasts();

        // The master record is stored both in PlayerData under MASTER and through
        // TownMain.SetMasterInfo, and TownMain.GetMasterInfo is what later asserts read diamonds
        // from. The ID 7 matches PlayerInfo.m_dwGameID and the dwUserID or dwUID used in fake
        // messages below.
        CMD_G_MasterData master = new CMD_G_MasterData();
        PlayerInfo.m_dwGameID = 7;
        PlayerData.CleanAll();
        new PlayerData(7);
        master.dwUserID = 7;
        master.cNickName = "领主";
        master.iGrade = 10;
        master.iDiamond = iDiamond;
        master.iGold = iGold;
        master.iBagSlot = 30;
        PlayerData.MyData[(int)MASTER_DATA.MASTER] = master;
        TownMain.SetMasterInfo(master);

        // Adds the VIP and activity message handlers to a plain object, and two frames let them
        // start before any message is dispatched.
        GameObject net = new GameObject("Net");
        net.AddComponent<VIPNetMsg>();
        net.AddComponent<ActivitiesNetMsg>();
        Frames(2);
        // 上一个测试留下的活动: 服务器说它们结束了
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_DEL, ActivitiesData.GetAll().ConvertAll(a => a.GetID()).ToArray());
    }

    /// <summary>
    /// Serializes one struct and dispatches it as the given main and sub message.
    /// </summary>
    static void Receive<T>(CMD_GAME main, CMD_GAME sub, T data)
    {
        byte[] bytes = Converter.Struct2Bytes(data);
        Receive(main, sub, bytes);
    }

    /// <summary>
    /// Serializes several structs back to back into one payload, the form used by list messages
    /// such as SUB_G_ACTIVE_UPDATE, which can carry several activities at once.
    /// </summary>
    static void ReceiveAll<T>(CMD_GAME main, CMD_GAME sub, params T[] data)
    {
        Receive(main, sub, Converter.Structs2Bytes(data));
    }

    /// <summary>
    /// Builds the message that would come off the wire, with dwDataSize set to the payload length,
    /// and dispatches it at once instead of through a socket. The two frames after it let handlers
    /// and open windows refresh before the caller asserts.
    /// </summary>
    static void Receive(CMD_GAME main, CMD_GAME sub, byte[] bytes)
    {
        CMD_Net_Mes mes = new CMD_Net_Mes();
        mes.dwMainID = (uint)main;
        mes.dwSubID = (uint)sub;
        mes.byteData = bytes;
        mes.dwDataSize = (uint)bytes.Length;
        HandleGameNetMessage.Dispatch(mes);
        Frames(2);
    }

    // 城里的活动按钮
    static ActivityButtonList Buttons()
    {
        // Finds the town's activity button list through a scene-wide search; it returns null if
        // none exists yet.
        return (ActivityButtonList)UnityEngine.Object.FindObjectOfType(typeof(ActivityButtonList));
    }

    // 图片数字显示的字符(每个字符一个精灵: 前缀 + 字符)
    static string Digits(Number number)
    {
        // One frame first lets the Number component rebuild its sprites. Each child sprite name is
        // the prefix plus one character, so stripping preffix.Length characters and joining them
        // in hierarchy order gives the shown text, for example sprites prefix+2, prefix+7,
        // prefix+0 read as 270.
        Frames(1);
        string s = "";
        foreach (UISprite sp in number.gameObject.GetComponentsInChildren<UISprite>())
            s += sp.spriteName.Substring(number.preffix.Length);
        return s;
    }

    /// <summary>
    /// Builds an activity update; the defaults give an activity with time status 1 and 3600 seconds
    /// on its timer.
    /// </summary>
    static CMD_G_ActiveEventRewardUpdate Activity(int id, int status, int quantity, int timeStatus = 1, int time = 3600)
    {
        return new CMD_G_ActiveEventRewardUpdate { iActiveID = id, iActiveStatus = status, iActiveQuanity = quantity, iTimeStatus = timeStatus, iTime = time };
    }

    /// <summary>
    /// Sends OnClick to every component on the object, the same message a UI click delivers;
    /// DontRequireReceiver keeps an object with no handler from logging an error. Two frames follow
    /// so any window or request it triggers gets processed.
    /// </summary>
    static void Click(GameObject go)
    {
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(2);
    }

    /// <summary>
    /// Runs the create action, waits up to 50 frames for the window instance, then steps three more
    /// frames so it can fill its lists and labels. It returns null if the window never appears.
    /// </summary>
    static T Open<T>(Action create) where T : MasterWnd
    {
        create();
        StepUntil(() => MasterWnd.GetInstance<T>() != null, 50);
        Frames(3);
        return MasterWnd.GetInstance<T>();
    }

    // 本机的"游戏服务器": 收客户端发来的请求
    sealed class Server : IDisposable
    {
        /// <summary>
        /// The listener binds port 0 on loopback, so the OS picks a free port; socket is the
        /// accepted server side of the game's connection.
        /// </summary>
        TcpListener listener;
        CCSocket socket;

        /// <summary>
        /// Order matters: the listener must be started before the game connects, and AcceptSocket
        /// blocks until a connection is pending, so Connect has to come before it. socket.Receive()
        /// then starts reading what the client sends.
        /// </summary>
        public Server()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            socket = new CCSocket(listener.AcceptSocket());
            socket.Receive();
        }

        /// 下一个子消息号为 sub 的请求(等不到时 dwSubID 为 0)
        public CMD_Net_Mes Next(CMD_GAME sub, int frames = 200)
        {
            // Drains every queued request and throws away those with another sub ID, so a request
            // consumed here is gone for later calls. If none matches within the frame budget,
            // found stays a default struct whose dwSubID is 0, which is how tests assert that
            // nothing was sent.
            CMD_Net_Mes found = new CMD_Net_Mes();
            StepUntil(() =>
            {
                object mes = null;
                while (socket.GetNetMes(ref mes))
                {
                    CMD_Net_Mes m = (CMD_Net_Mes)mes;
                    if (m.dwSubID == (uint)sub)
                    {
                        found = m;
                        return true;
                    }
                }
                return false;
            }, frames);
            return found;
        }

        /// <summary>
        /// Closes the server side, logs the client out if a handler instance exists, and stops the
        /// listener, so the next test's Server can connect afresh.
        /// </summary>
        public void Dispose()
        {
            socket.Close();
            HandleGameNetMessage.HInstance?.OnLogout();
            listener.Stop();
        }
    }

    // ---- VIP ----

    [Fact]
    public void VipInfoFromTheServerShowsInTheVipTimePanel()
    {
        // After SUB_G_VIP_INFO, VIPData holds grade 2 with three days left, and the panel opened
        // afterwards reads its name and privileges from that data.
        StartTown();
        Receive(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_INFO,
            new CMD_G_VipInfo { iVipGrade = 2, lLeftTime = 3 * 86400, iGiftID = 6001 });

        VIPTimePanel wnd = Open<VIPTimePanel>(VIPTimePanel.Create);
        Assert.Contains("黄金VIP", wnd.m_lbVipName.text);
        Assert.Contains("每日捐献+1", wnd.m_lbPrivilege.text);   // VIP2 的特权
        Assert.Equal(2, VIPData.GetGrade());
        Assert.True(VIPData.GetLeftTime() > 0);
    }

    /// <summary>
    /// A second press after the server's success message has to be refused on the client side with
    /// a toast, and no second gift request may reach the server.
    /// </summary>
    [Fact]
    public void VipDailyGiftIsClaimedOnce()
    {
        StartTown();
        Receive(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_INFO, new CMD_G_VipInfo { iVipGrade = 1, lLeftTime = 86400, iGiftID = 6001 });
        using (Server server = new Server())
        {
            VIPTimePanel wnd = Open<VIPTimePanel>(VIPTimePanel.Create);
            Click(wnd.transform.Find("btGet").gameObject);     // 预制的领取按钮
            // Server.Next returns a message only if its sub ID matched, so comparing dwSubID
            // checks that the request was sent at all.
            Assert.Equal((uint)CMD_GAME.SUB_G_VIP_GIFT_RECEIVE_REQUEST, server.Next(CMD_GAME.SUB_G_VIP_GIFT_RECEIVE_REQUEST).dwSubID);
            Receive(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_GIFT_SEND_SUC, new byte[0]);

            Click(wnd.transform.Find("btGet").gameObject);
            Assert.Equal("今天您已领取过礼包，明天再来吧！", Toast.LastText);
            // A 30-frame wait is enough here: a result of 0 means no matching request arrived in
            // that window.
            Assert.Equal(0u, server.Next(CMD_GAME.SUB_G_VIP_GIFT_RECEIVE_REQUEST, 30).dwSubID);
        }
    }

    /// <summary>
    /// Opens the pay panel for grade 1 with the second argument true; the request's iNomal of 1
    /// shows this is a plain renewal, not an upgrade.
    /// </summary>
    [Fact]
    public void VipPayPanelBuySendsTheRenewRequest()
    {
        StartTown(iDiamond: 500);
        using (Server server = new Server())
        {
            VIPPayPanel.Create(1, true);
            // The pay panel is a popup, not a MasterWnd, so it is found through PopupWnd.Instance.
            StepUntil(() => PopupWnd.Instance is VIPPayPanel, 50);
            Frames(2);
            VIPPayPanel pay = (VIPPayPanel)PopupWnd.Instance;
            Assert.Contains("100", pay.m_lbNomalCost.text);   // 白银VIP 原价 100 钻石
            Click(pay.m_btBuy);

            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_VIP_RENEWALS_REQUEST);
            Assert.Equal((uint)CMD_GAME.MAIN_G_VIP_EVENT_CITY, req.dwMainID);
            // The request body decodes back to CMD_G_VipRenewalsRequest, carrying the chosen grade
            // and the renewal flag.
            CMD_G_VipRenewalsRequest r = Converter.Bytes2Struct<CMD_G_VipRenewalsRequest>(req.byteData);
            Assert.Equal(1, r.iVipGrade);
            Assert.Equal(1, r.iNomal);

            // 服务器: 续费成功, 钻石扣掉
            Receive(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_RENEWALS_SUC,
                new CMD_G_VipInfo { iVipGrade = 1, lLeftTime = 30 * 86400, iGiftID = 6001, iDiamond = 400 });
            // The success message carries both the new VIP info and the remaining diamonds: 500
            // before, 400 after, matching the 100 shown as the grade 1 price.
            Assert.Equal(1, VIPData.GetGrade());
            Assert.Equal(400, TownMain.GetMasterInfo().iDiamond);
        }
    }

    /// <summary>
    /// With 50 diamonds against the 100 price, the buy press must stop on the client: no renewal
    /// request within 30 frames, and a message box about lacking diamonds instead.
    /// </summary>
    [Fact]
    public void VipPayWithoutEnoughDiamondsSendsNothing()
    {
        StartTown(iDiamond: 50);
        using (Server server = new Server())
        {
            VIPPayPanel.Create(1, true);
            StepUntil(() => PopupWnd.Instance is VIPPayPanel, 50);
            Frames(2);
            Click(((VIPPayPanel)PopupWnd.Instance).m_btBuy);

            Assert.Equal(0u, server.Next(CMD_GAME.SUB_G_VIP_RENEWALS_REQUEST, 30).dwSubID);
            StepUntil(() => PopupWnd.Instance is MessageBox, 50);
            Assert.Contains("钻石不足", ((MessageBox)PopupWnd.Instance).lbContent.text);
        }
    }

    /// <summary>
    /// Starting at grade 1, the upgrade panel lists only higher grades, three of them, and prices
    /// the first one at the difference.
    /// </summary>
    [Fact]
    public void VipUpgradePanelOffersTheHigherGradesAtTheDifference()
    {
        StartTown(iDiamond: 1000);
        Receive(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_INFO, new CMD_G_VipInfo { iVipGrade = 1, lLeftTime = 86400 });
        using (Server server = new Server())
        {
            // 城里的 VIP 升级按钮
            ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(1, 0, 1));
            // The upgrade button is shown only after an activity update arrives; activity 1 with
            // status 0 is enough here.
            Assert.True(Buttons().btnVIPUpgrade.activeSelf);
            Click(Buttons().btnVIPUpgrade);
            StepUntil(() => MasterWnd.GetInstance<VIPUpgradePanel>() != null, 50);
            Frames(3);
            VIPUpgradePanel wnd = MasterWnd.GetInstance<VIPUpgradePanel>();
            Assert.Equal(3, wnd.m_vipItemList.transform.childCount);   // VIP2, VIP3, VIP4
            Assert.Contains("黄金VIP", wnd.m_lbVipName.text);
            // The new price is the old one less what grade 1 cost: 270 - 100 = 170.
            Assert.Equal("270", Digits(wnd.m_oldPrice));
            Assert.Equal("170", Digits(wnd.m_newPrice));                 // 补差价

            Click(wnd.m_btOpen);
            StepUntil(() => PopupWnd.Instance is VIPPayPanel, 50);
            Frames(2);
            Click(((VIPPayPanel)PopupWnd.Instance).m_btBuy);
            CMD_G_VipRenewalsRequest r = Converter.Bytes2Struct<CMD_G_VipRenewalsRequest>(server.Next(CMD_GAME.SUB_G_VIP_RENEWALS_REQUEST).byteData);
            Assert.Equal(2, r.iVipGrade);
            // An upgrade goes out as iVipGrade 2 with iNomal 0, unlike the renewal test where
            // iNomal is 1.
            Assert.Equal(0, r.iNomal);
        }
    }

    /// <summary>
    /// The check popup lists all four grades, and clicking the child named VIP3 opens that grade's
    /// privilege list of three rows.
    /// </summary>
    [Fact]
    public void VipTimePanelShowsTheOtherGradesPrivileges()
    {
        StartTown();
        Receive(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_INFO, new CMD_G_VipInfo { iVipGrade = 1, lLeftTime = 86400 });
        VIPTimePanel wnd = Open<VIPTimePanel>(VIPTimePanel.Create);
        Click(wnd.m_btShowOtherVIP);
        StepUntil(() => PopupWnd.Instance is VIPCheckPanel, 50);
        Frames(2);
        VIPCheckPanel check = (VIPCheckPanel)PopupWnd.Instance;
        Assert.Equal(4, check.m_vipItemList.transform.childCount);

        Click(check.m_vipItemList.transform.Find("VIP3").gameObject);
        StepUntil(() => PopupWnd.Instance is VIPPrivilegesPanel, 50);
        Frames(2);
        VIPPrivilegesPanel pri = (VIPPrivilegesPanel)PopupWnd.Instance;
        Assert.Equal(3, pri.m_PrivilegeList.transform.childCount);     // VIP3 的三条特权
    }

    // ---- 充值 ----

    [Fact]
    public void ChargeGoesThroughTheBillingStandInAndIsNotGranted()
    {
        // The charge flow needs the market sender, charge parser and MasterMessage on one object,
        // and SDKStat set to Game so the buy button asks the server for an order.
        StartTown(iDiamond: 100);
        GameObject hub = new GameObject("MasterMessage");
        hub.AddComponent<MarketEventSender>();
        hub.AddComponent<ChargeEventParser>();
        hub.AddComponent<MasterMessage>();
        SdkControl.SDKStat = SdkControl.Status.Game;       // 账号登录进了游戏
        using (Server server = new Server())
        {
            ChargeWnd wnd = Open<ChargeWnd>(ChargeWnd.Create);
            ChargeEntry entry = wnd.pnClip.GetComponentInChildren<ChargeEntry>();
            // The first charge entry's label shows its diamonds plus its bonus, and buying it
            // sends an order request with product ID 3.
            Assert.Equal("980 + 100", entry.lbDiamond.text);
            Click(entry.btnBuy.gameObject);
            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_MASTER_CHARGE_ORDER);
            Assert.Equal(3, Converter.Bytes2Struct<CMD_G_MasterCharge>(req.byteData).iPID);

            // 服务器: 订单号; 没有平台支付时选充值卡支付
            Receive(CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_MASTER_CHARGE_ORDER,
                new CMD_G_MasterChargeOrder { dwUserID = 7, iPID = 3, cOrderNo = "order-3" });
            DlgPaySelection dlg = wnd.GetComponentInChildren<DlgPaySelection>();
            Assert.NotNull(dlg);
            Assert.Contains("98", dlg.lbAmount.text);
            dlg.inputCardNo.text = "1234567890";
            dlg.inputCardPwd.text = "secret";
            Click(dlg.btnCardPay);
            // The card payment attempt ends in the failure toast, so no diamonds are added.
            Assert.StartsWith("支付请求提交失败", Toast.LastText);     // 未支付
        }
    }

    // ---- 月卡 ----

    [Fact]
    public void MonthCardRenewAndRewardGoToTheServerAndShowTheDaysLeft()
    {
        // Activities 4101 and 4102 must exist before the window opens; the renew reply is then
        // stored on 4101 as its days left.
        StartTown(iDiamond: 1000);
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(4101, 0, 0), Activity(4102, 0, 0));
        using (Server server = new Server())
        {
            MonthCardWnd wnd = Open<MonthCardWnd>(() => MasterWnd.Create("Activities/MonthCardWnd"));
            // Buying asks for confirmation first; the renew request is sent only after the message
            // box's OK.
            Click(wnd.mBuyBtn);
            StepUntil(() => PopupWnd.Instance is MessageBox, 50);
            Assert.Contains("购买月卡", ((MessageBox)PopupWnd.Instance).lbContent.text);
            Click(((MessageBox)PopupWnd.Instance).btnOK);
            Assert.Equal((uint)CMD_GAME.SUB_G_MONTH_CARD_RENEW, server.Next(CMD_GAME.SUB_G_MONTH_CARD_RENEW).dwSubID);

            Receive(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_RENEW_INFO,
                new CMD_G_MonthCardRenewInfo { iTime = 30, iDiamod = 700 });
            // The renew reply takes 1000 diamonds down to 700 and sets 30 days, and the window's
            // image digits show 30.
            Assert.Equal(30, ActivitiesData.GetByID(4101).GetLeftTimes());
            Assert.Equal(700, TownMain.GetMasterInfo().iDiamond);
            Assert.Equal("30", Digits(wnd.mLeftDayObj.GetComponent<Number>()));

            Click(wnd.mGetGiftBtn);
            Assert.Equal((uint)CMD_GAME.SUB_G_MONTH_CARD_REWARD, server.Next(CMD_GAME.SUB_G_MONTH_CARD_REWARD).dwSubID);
            Receive(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_REWARD_INFO,
                new CMD_G_MonthCardRewardInfo { iDiamod = 800 });
            // After the reward reply, activity 4101 is marked complete and the window shows 0
            // diamonds still to claim today.
            Assert.Equal((int)ActivityStatusControl.E_CompeleteStatus.eComplete, ActivitiesData.GetByID(4101).GetCompeleteState());
            Assert.Equal("0", Digits(wnd.mGetDiamondObj.GetComponent<Number>()));  // 今天已领
        }
    }

    // ---- 首充, 礼包, CDKEY ----

    [Fact]
    public void FirstChargeRewardIsRequestedOnceCharged()
    {
        // Status 1 on activity 1901 is what makes the first-charge button appear and lets the
        // panel send a claim.
        StartTown();
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(1901, 1 /* 可领取 */, 1));
        // 活动到了, 城里出现首充按钮
        Assert.True(Buttons().btnFirstCharge.activeSelf);
        using (Server server = new Server())
        {
            Click(Buttons().btnFirstCharge);
            StepUntil(() => MasterWnd.GetInstance<FirstChargePanel>() != null, 50);
            Frames(3);
            FirstChargePanel wnd = MasterWnd.GetInstance<FirstChargePanel>();
            Assert.Equal(3, wnd.m_objReward.transform.childCount);    // 金币, 钻石, 木材
            Click(wnd.m_btRecive);

            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_ACTIVE_REWARD_REQUEST);
            // The claim request names the activity it is for, here 1901.
            Assert.Equal(1901, Converter.Bytes2Struct<CMD_G_ActiveEventRewardRequest>(req.byteData).iActiveID);
        }
    }

    [Fact]
    public void FirstChargeBeforeChargingIsRefused()
    {
        // Status 3 on 1901 means no charge has been made, so the claim press only shows a toast.
        StartTown();
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(1901, 3 /* 过期(未充值) */, 1));
        FirstChargePanel wnd = Open<FirstChargePanel>(FirstChargePanel.Create);
        Click(wnd.m_btRecive);
        Assert.Equal("进行一次充值才可以领取哦！", Toast.LastText);
    }

    [Fact]
    public void GiftBagPurchaseSendsTheRequestAndUsesUpTheBag()
    {
        StartTown(iDiamond: 1000);
        // Activity 3401 with quantity 1 backs gift bag 34, so the panel shows 1 purchase left.
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(3401, 1 /* 可领取 */, 1));
        using (Server server = new Server())
        {
            BuyGiftBagPanel wnd = Open<BuyGiftBagPanel>(() => BuyGiftBagPanel.Create(34));
            Assert.Equal("1", wnd.m_lbTime.text);
            Click(wnd.m_btBuy);
            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_ACTIVE_REWARD_REQUEST);
            Assert.Equal(3401, Converter.Bytes2Struct<CMD_G_ActiveEventRewardRequest>(req.byteData).iActiveID);

            // 服务器: 买到了; 次数用完
            Receive(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_REWARD,
                new CMD_G_ActiveEventReward { iAEID = 3401, iDiamod = 800, iGold = 5000 });
            Assert.Equal(800, TownMain.GetMasterInfo().iDiamond);
            Assert.Equal("0", wnd.m_lbTime.text);
        }
    }

    [Fact]
    public void CDKeyPanelRefusesAnEmptyKeyAndSendsAKey()
    {
        StartTown();
        using (Server server = new Server())
        {
            CDKeyPanel wnd = Open<CDKeyPanel>(CDKeyPanel.Create);
            // An empty key is refused with a toast before anything is sent; a non-empty key is
            // sent as typed in cCDKEY.
            wnd.m_inputCDKey.text = string.Empty;
            Click(wnd.m_btOK);
            Assert.Equal("CDKey不能为空哦！", Toast.LastText);

            wnd.m_inputCDKey.text = "VIP-2026";
            Click(wnd.m_btOK);
            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_CDKEY_REWARD);
            Assert.Equal("VIP-2026", Converter.Bytes2Struct<CMD_G_CDKEYReward>(req.byteData).cCDKEY);
        }
        // Runs after the server is disposed, which is possible because Receive dispatches directly
        // without a socket; the invalid-key reply only shows a toast.
        Receive(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_CDKEY_INVALID, new byte[0]);
        Assert.Contains("无效的CDKEY", Toast.LastText);
    }

    // ---- 补偿奖励 ----

    [Fact]
    public void CompensationListShowsThePresentsAndClaimsOne()
    {
        StartTown();
        // Presents come in on MAIN_G_ENTER_ENV, the message used while entering the game, and
        // CompensationPanel.Check opens the list only when there are some.
        ReceiveAll(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ACTIVE_PRESENT,
            new CMD_G_Present { dwUID = 7, iIndex = 1, iP_ID = 1001, iP_Count = 3, iSLotID = 1 },
            new CMD_G_Present { dwUID = 7, iIndex = 2, iP_ID = 2001, iP_Count = 1, iSLotID = 2 });
        using (Server server = new Server())
        {
            CompensationPanel.Check();
            StepUntil(() => MasterWnd.GetInstance<CompensationPanel>() != null, 50);
            Frames(2);
            CompensationPanel wnd = MasterWnd.GetInstance<CompensationPanel>();
            Assert.Equal(2, wnd.m_itemList.transform.childCount);

            CompensationItem item = wnd.m_itemList.GetComponentInChildren<CompensationItem>();
            // The first item's get button sends the present back with its iIndex and the player's
            // dwUID.
            Click(item.m_btGet);
            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_ACTIVE_PRESENT);
            CMD_G_Present present = Converter.Bytes2Struct<CMD_G_Present>(req.byteData);
            Assert.Equal(1, present.iIndex);
            Assert.Equal(7u, present.dwUID);

            // The success reply carries the claimed index as a 4-byte int; index 1 is removed,
            // leaving one present out of two.
            Receive(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_PRESENT_SUC, BitConverter.GetBytes(1));
            Assert.Equal(1, ActivitiesData.GetPresentsData().Count);
            Assert.Equal("奖励领取成功!", Toast.LastText);
        }
    }

    // ---- 转盘 ----

    [Fact]
    public void TurntableDrawIsSentAndTheWheelStopsOnTheReward()
    {
        // Ten slots with gold rewards of 100, 200 and so on, so the fourth slot, index 3, holds
        // 400. iCount 0 means no draws used yet, so ten remain.
        StartTown(iGold: 1000);
        CMD_G_TurntableInfo info = new CMD_G_TurntableInfo { iTurntableID = 1, iCount = 0, iOpen = 1, reward = new G_NomalValue[LotteryActivitiesPanel.SLOT_SIZE] };
        for (int i = 0; i < info.reward.Length; i++)
            info.reward[i] = new G_NomalValue { iType = RES_TYPE.RES_TYPE_RESOURCE, iID = (int)E_PropItemType.eGold, iCount = 100 * (i + 1) };
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_UPDATE, info);

        using (Server server = new Server())
        {
            LotteryActivitiesPanel wnd = Open<LotteryActivitiesPanel>(LotteryActivitiesPanel.Create);
            Assert.Contains("10", wnd.m_lbTime.text);      // 今日剩余次数 10
            Assert.Contains("100", wnd.m_lbCost.text);     // 100 金币一次
            Click(wnd.m_turntable.m_btGo);
            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_TURNTABLE_DRAW);
            Assert.Equal(1, Converter.Bytes2Struct<CMD_G_TurntableDrawRequest>(req.byteData).iTurntableID);

            // 服务器: 中在第 4 格(400 金币)
            Receive(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_REWARD,
                new CMD_G_ActiveEventReward { iAEID = 3, iGold = 1300 });
            // The wheel spins over many frames; the larger budget waits until the master returns
            // to STAT_TOWN, after which only the light at index 3 is on and 10 - 1 = 9 draws
            // remain.
            StepUntil(() => MasterData.Status == MasterData.MasterStatus.STAT_TOWN, 2000);
            Assert.Equal(3, Array.FindIndex(wnd.m_turntable.m_lights, light => light.activeSelf));   // 亮着的灯
            Assert.Equal(9, TurntableData.FindTurnTableByType(1).GetLeftTime());
            Assert.Equal(MasterData.MasterStatus.STAT_TOWN, MasterData.Status);
        }
    }

    [Fact]
    public void TurntableWithoutGoldOrTimesDoesNotDraw()
    {
        // With 50 gold against a 100 cost the draw is refused first for gold; then iCount 10 uses
        // up the day's draws and the toast changes.
        StartTown(iGold: 50);
        CMD_G_TurntableInfo info = new CMD_G_TurntableInfo { iTurntableID = 1, iCount = 0, iOpen = 1, reward = new G_NomalValue[LotteryActivitiesPanel.SLOT_SIZE] };
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_UPDATE, info);
        LotteryActivitiesPanel wnd = Open<LotteryActivitiesPanel>(LotteryActivitiesPanel.Create);
        Click(wnd.m_turntable.m_btGo);
        Assert.Equal("您的金币不足！", Toast.LastText);

        info.iCount = 10;   // 今天的次数用完
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_UPDATE, info);
        Click(wnd.m_turntable.m_btGo);
        Assert.Equal("您的次数已用完！", Toast.LastText);
    }

    [Fact]
    public void ActivitiesPanelListsTheActivitiesAndTheDiscountedGoods()
    {
        StartTown();
        // Three activities give three rows named after their IDs; activity 1 with status 1 shows
        // as claimable and 4001 as in progress.
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(1, 1, 1), Activity(3301, 0, 1), Activity(4001, 0, 1));
        Click(Buttons().btnActivities);
        StepUntil(() => MasterWnd.GetInstance<ActivitiesMainPanel>() != null, 50);
        Frames(3);
        ActivitiesMainPanel wnd = MasterWnd.GetInstance<ActivitiesMainPanel>();
        Assert.Equal(3, wnd.m_activityList.transform.childCount);
        Assert.Contains("可领取", wnd.m_activityList.transform.Find("1").GetComponentInChildren<UILabel>().text);
        Assert.Equal("七龙珠  进行中", wnd.m_activityList.transform.Find("4001").GetComponentInChildren<UILabel>().text);

        // The discount list's first item shows the shop price of 5 and the discounted price of 3.
        DiscountItem item = wnd.m_discountList.GetComponentInChildren<DiscountItem>();
        Assert.Equal("木材", item.m_lbName.text);
        Assert.Equal("5", item.m_lbOldPrice.text);     // 商城原价 5 钻石
        Assert.Equal("3", item.m_lbNewPrice.text);
    }

    [Fact]
    public void FamilyReunionDinnerIsSetInTownAndServedOnClick()
    {
        StartTown();
        // A TownItem object under City must exist before the activity update, because the dinner
        // is parented to it when activity 3101 arrives.
        GameObject townItem = new GameObject("TownItem");
        townItem.transform.parent = new GameObject("City").transform;
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(3101, 1, 1));
        FamilyReunionDinner dinner = FamilyReunionDinner.Instance;
        Assert.NotNull(dinner);
        Assert.Same(townItem.transform, dinner.transform.parent);
        Assert.True(dinner.m_effect.activeSelf);        // 开饭了

        using (Server server = new Server())
        {
            // Clicking the dinner sends a claim for activity 3101.
            Click(dinner.gameObject);
            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_ACTIVE_REWARD_REQUEST);
            Assert.Equal(3101, Converter.Bytes2Struct<CMD_G_ActiveEventRewardRequest>(req.byteData).iActiveID);
        }

        // 领过了: 桌上没有了
        Receive(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_REWARD, new CMD_G_ActiveEventReward { iAEID = 3101, iFood = 100 });
        Assert.False(FamilyReunionDinner.Instance.m_effect.activeSelf);
        Click(FamilyReunionDinner.Instance.gameObject);
        Assert.Equal("大餐已经领取完了！", Toast.LastText);
    }

    [Fact]
    public void ActivityButtonsDinnerAndTreasureAreInTheTownRebuiltOnEnterFinish()
    {
        // Unlike the other tests this one starts the full host and loads the town scene, so it
        // shows the buttons, the dinner and the treasure are rebuilt when the town loads again.
        Host.Start(Host.FindRoot(), StartTests.NewData());
        Host.Frames(1);
        new PlayerData(7);
        TownMain.SetMasterInfo(new CMD_G_MasterData(), false);
        Application.LoadLevel(ValidateServer.TOWN_SCENE);  // 进入游戏: 先进的城镇收着数据
        Frames(2);
        // Activity and event data arrive while the first town is loaded; Loading.LoadLevel then
        // rebuilds the town, and the test waits until ActivitiesNetMsg exists again.
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(3101, 1, 1));
        ReceiveAll(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_EVENTS, new CMD_G_Event { dwUserID = 7, iIndex = 0, et = ENUM_EventType.EVENT_TREASURE });
        Loading.LoadLevel(ValidateServer.TOWN_SCENE);      // 数据收齐(SUB_G_ENTER_FINISH): 城镇重搭
        StepUntil(() => TownMain.FindObjectOfType(typeof(ActivitiesNetMsg)) != null, 50);
        Frames(3);

        Assert.NotNull(Buttons());
        Assert.True(FamilyReunionDinner.Instance != null);
        // The treasure event was sent with iIndex 0 but is looked up with 2; the test only checks
        // that a treasure is found.
        Assert.True(Treasure.GetEventTreasure(2) != null);
    }

    // ---- 黑市 ----

    // 市场的消息处理者在城里; 活动列表里的黑市按钮打开黑市
    static BlackShop OpenBlackShop()
    {
        // Black market messages need the market sender, parser and MasterMessage on one object;
        // activity 1 makes the black shop button appear, and clicking it inside Open waits for the
        // window.
        GameObject hub = new GameObject("MasterMessage");
        hub.AddComponent<MarketEventSender>();
        hub.AddComponent<MarketEventParser>();
        hub.AddComponent<MasterMessage>();
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(1, 0, 1));
        return Open<BlackShop>(() => Click(Buttons().btnBlackShop));
    }

    [Fact]
    public void BlackMarketShowsTheRefreshedGoodsAndRefreshesForDiamonds()
    {
        StartTown(iDiamond: 100);
        using (Server server = new Server())
        {
            BlackShop wnd = OpenBlackShop();
            // A refresh naming two goods fills two slots, the first costing 5000 gold and the
            // second 5 diamonds, and with fewer than six goods the tips label is shown.
            Receive(CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_REFRESH_BLACK,
                new CMD_G_MarketRefreshBlack { dwUserID = 7, iGoodsID1 = 2001, iGoodsID2 = 1001 });

            ShopSlot[] slots = wnd.pnClip.GetComponentsInChildren<ShopSlot>();
            Assert.Equal(2, slots.Length);
            Assert.Equal(5000, slots[0].priceGold);     // 铁剑 5000 金币
            Assert.Equal(5, slots[1].priceDiamond);     // 木材 5 钻石
            Assert.True(wnd.lbTips.gameObject.activeSelf);   // 不足 6 件
            Assert.Contains(":", wnd.lbNextRefresh.text);

            // 木材卖完了: 第 2 格的库存为 0, 它的格子买不了
            Receive(CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_RESERVE_UPDATE,
                new CMD_G_MarketGoodsInfo { iMarketType = 3, iGoodsID = 1001, iNum = 0 });
            Assert.Equal(0, PlayerData.MyData.GetData<CMD_G_ItemData>((int)DATANAME.BLACK_MARKET, 2).iCount);
            Assert.False(slots[1].bBuyable);

            // 再刷新一次: 6 件, 格子够了
            Receive(CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_REFRESH_BLACK,
                new CMD_G_MarketRefreshBlack { dwUserID = 7, iGoodsID1 = 1001, iGoodsID2 = 2001, iGoodsID3 = 1001, iGoodsID4 = 2001, iGoodsID5 = 1001, iGoodsID6 = 2001 });
            Assert.Equal(6, wnd.pnClip.GetComponentsInChildren<ShopSlot>().Length);
            Assert.False(wnd.lbTips.gameObject.activeSelf);

            // 花钻石刷新: 先问, 确认后发请求
            Click(wnd.btnRefresh.gameObject);
            StepUntil(() => PopupWnd.Instance is MessageBox, 50);
            Frames(2);
            MessageBox box = (MessageBox)PopupWnd.Instance;
            Assert.Contains("20", box.lbContent.text);
            Click(box.btnOK);
            Assert.Equal((uint)CMD_GAME.SUB_G_MARKET_REFRESH_REQUEST, server.Next(CMD_GAME.SUB_G_MARKET_REFRESH_REQUEST).dwSubID);
        }
    }

    [Fact]
    public void ShopGoodsAreBoughtFromTheirTipUntilTheGoldRunsOut()
    {
        // With 6000 gold and a 5000 sword, the plus button cannot raise the amount past 1, since 2
        // × 5000 = 10000 > 6000.
        StartTown(iGold: 6000);
        using (Server server = new Server())
        {
            BlackShop wnd = OpenBlackShop();
            Receive(CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_REFRESH_BLACK,
                new CMD_G_MarketRefreshBlack { dwUserID = 7, iGoodsID1 = 2001 });
            BuyDialog dlg = BuyFromTip(wnd);
            Assert.Equal("1", dlg.inputAmount.label.text);
            Click(dlg.btnPlus.gameObject);
            Assert.Equal(1, dlg.Num);                       // 6000 金币只够买一把 5000 的铁剑
            Click(dlg.btnBuy.gameObject);
            CMD_G_MarketShoppingInfo buy = Converter.Bytes2Struct<CMD_G_MarketShoppingInfo>(server.Next(CMD_GAME.SUB_G_MARKET_SHOPPING).byteData);
            Assert.Equal(2001, buy.iGoodsID);
            Assert.Equal(1, buy.iNum);

            // 服务器: 金币剩 1000; 再买就不够了
            Receive(CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_UPDATE_MASTER, new CMD_G_MarketMaster { iGold = 1000, iDiamond = 1000 });
            Click(BuyFromTip(wnd).btnBuy.gameObject);
            Assert.Equal(0u, server.Next(CMD_GAME.SUB_G_MARKET_SHOPPING, 30).dwSubID);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(GuideLack)));

            // 木材: 打字回车的数量
            Receive(CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_REFRESH_BLACK, new CMD_G_MarketRefreshBlack { dwUserID = 7, iGoodsID1 = 1001 });
            dlg = BuyFromTip(wnd);
            // A typed amount only counts once submitted; 3 is then sent as iNum.
            dlg.inputAmount.text = "3";
            dlg.inputAmount.Submit();
            Click(dlg.btnBuy.gameObject);
            Assert.Equal(3, Converter.Bytes2Struct<CMD_G_MarketShoppingInfo>(server.Next(CMD_GAME.SUB_G_MARKET_SHOPPING).byteData).iNum);
        }
    }

    // 点商品格子出提示, 提示的购买按钮打开购买对话框
    static BuyDialog BuyFromTip(ShopWnd wnd)
    {
        // Clicks the first shop slot to open its item tip, then the tip's use button to open the
        // buy dialog, and returns that dialog.
        Click(wnd.pnClip.GetComponentInChildren<ShopSlot>().gameObject);
        Click(((ItemTip)UnityEngine.Object.FindObjectOfType(typeof(ItemTip))).btnUse.gameObject);
        return (BuyDialog)UnityEngine.Object.FindObjectOfType(typeof(BuyDialog));
    }

    [Fact]
    public void ChangeNameRefusesABadNameAndSendsAGoodOne()
    {
        StartTown();
        // The rename item must exist both in player data and in the bag slot that ChangeName.Show
        // is given.
        PlayerData.MyData[(int)MASTER_DATA.ITEM, 101] = new CMD_G_ItemData { iIndex = 101, iID = 1001, iCount = 1 };
        BagSlot slot = new GameObject("Bag").AddComponent<BagSlot>();
        slot.AddObj(new CMD_G_ItemData { iIndex = 101, iID = 1001, iCount = 1 });
        using (Server server = new Server())
        {
            ChangeName.Show(slot, 17);
            Frames(2);
            ChangeName dlg = (ChangeName)UnityEngine.Object.FindObjectOfType(typeof(ChangeName));
            Assert.Equal("请输入修改后的用户名", dlg.lbTip.text);

            // "ab" is two letters, below the four-letter minimum in the toast, so nothing is sent.
            dlg.InChangeName.text = "ab";
            Click(dlg.IBtOk.gameObject);
            Assert.Equal("角色名长度不能小于2个汉字或4个字母", Toast.LastText);

            dlg.InChangeName.text = "新名字";
            Click(dlg.IBtOk.gameObject);
            // A valid name goes out as a use-item request carrying the new name and the item's bag
            // index 101.
            CMD_G_UseItem use = Converter.Bytes2Struct<CMD_G_UseItem>(server.Next(CMD_GAME.SUB_G_USE_ITEM).byteData);
            Assert.Equal("新名字", use.sName);
            Assert.Equal(101, use.iIndex);
        }
    }

    // ---- 在线礼包 ----

    [Fact]
    public void OnlineGiftShowsTheCountdownToTheGift()
    {
        StartTown();
        // A time of 600 seconds shows as 10:00 on the tip, and the reward list holds one entry.
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(3501, 0, 1, 1, 600));
        Click(Buttons().btnOnlineGift);
        StepUntil(() => MasterWnd.GetInstance<OnlineGiftBagTip>() != null, 50);
        Frames(2);
        OnlineGiftBagTip tip = MasterWnd.GetInstance<OnlineGiftBagTip>();
        Assert.Contains("10:00", tip.m_time.m_label.text);
        Assert.Equal(1, tip.m_objReward.transform.childCount);   // 500 金币

        // 在线时间到了: 点按钮领取
        ReceiveAll(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE, Activity(3501, 1, 1, 1, 0));
        using (Server server = new Server())
        {
            Click(Buttons().btnOnlineGift);
            CMD_Net_Mes req = server.Next(CMD_GAME.SUB_G_ACTIVE_REWARD_REQUEST);
            Assert.Equal(3501, Converter.Bytes2Struct<CMD_G_ActiveEventRewardRequest>(req.byteData).iActiveID);
        }
    }
}
