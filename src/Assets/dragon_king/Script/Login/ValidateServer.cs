/*
 * Runs the validation-server step of login. Connect records the address, closes any previous
 * instance and adds a fresh component, with its own socket, to the persistent login object. Update
 * polls that socket each frame, sends the validate request once on connecting, and drains incoming
 * messages into HandleMessage. A missing lord opens the create-lord panel. On enter-game success,
 * EnterGame registers game-server listeners, connects to the game server, closes this connection
 * and loads the town. OnEnterFinish reloads the town once the entry data is complete.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 验证服务器：验证账号，没有领主时创建领主，通过后连接游戏服务器进入游戏
/// </summary>
public class ValidateServer : MonoBehaviour
{
    public const string TOWN_SCENE = "Town";
    public static Game_Server mGameServer;
    public static string m_strIP;
    public static int m_iPort;
    public static int m_iSid;
    /// 刚创建的领主: 第一次进城时播放开场剧情
    public static bool m_bNewLord;
    /// 进入游戏的数据还没收齐(SUB_G_ENTER_FINISH 之前): 先进的城镇收着数据, 收齐后按数据重搭城镇
    public static bool m_bEntering;
    static ValidateServer m_instance;
    CCSocket m_socket = new CCSocket();
    bool m_bValidated = false;

    public static NetState GetNetState()
    {
        return m_instance == null ? NetState.NSNone : m_instance.m_socket.GetNS();
    }

    public static void Connect(string strIP, int iPort, int iSid)
    {
        m_strIP = strIP;
        m_iPort = iPort;
        m_iSid = iSid;
        // Closing before AddComponent keeps a single live instance and socket. The address fields
        // are set first because Close leaves them alone.
        Close();
        m_instance = InitLoginScenes.GetNetLogin().AddComponent<ValidateServer>();
        Debug.Log("Connect to Validate >> " + strIP + ":" + iPort);
        IPAddress address;
        // A literal IP address goes to ConnectIP; anything else is passed to ConnectHost as a host
        // name.
        if (IPAddress.TryParse(strIP, out address))
            m_instance.m_socket.ConnectIP(strIP, iPort);
        else
            m_instance.m_socket.ConnectHost(strIP, iPort);
        NetWaiting.Show(0, 0, string.Empty);
    }

    public static void Close()
    {
        if (m_instance != null)
        {
            m_instance.m_socket.Close();
            Destroy(m_instance);
            m_instance = null;
        }
    }

    static void Send<T>(NETMSG_VALIDATE_SUBID sub, T data)
    {
        // Sends are dropped without error when no instance exists. The payload length is the
        // marshalled size of the struct.
        if (m_instance != null)
            m_instance.m_socket.Send(NETMSG_MAINID.NETMSG_VALIDATE_MAINID, (uint)sub, Converter.Struct2Bytes<T>(data), (uint)Marshal.SizeOf(data), true);
    }

    public static void SendCreateLordInfo(uint dwUserID, string strName, int iProfession)
    {
        CMD_V_CreateRole role = new CMD_V_CreateRole();
        role.dwUserID = dwUserID;
        // This game ID is the one stored when the server answered NETSUB_S2C_VALIDATE_NO_ROLE.
        role.dwGameID = PlayerInfo.m_dwGameID;
        role.cUserName = strName;
        role.cProfession = (byte)iProfession;
        role.cImsi = GetPhoneInfo.GetIMSI();
        role.cImei = GetPhoneInfo.GetIMEI();
        Send(NETMSG_VALIDATE_SUBID.NETSUB_C2S_CREATE_ROLE, role);
    }

    void Update()
    {
        NetState ns = m_socket.GetNS();
        if (ns == NetState.NSConnected && !m_bValidated)
        {
            // m_bValidated limits this branch to once per instance. Each Connect creates a new
            // instance, so every connection sends one validate request.
            m_bValidated = true;
            NetWaiting.Hide();
            m_socket.Receive();
            CMD_V_EnterGame enter = new CMD_V_EnterGame();
            enter.dwUserID = PlayerInfo.m_validate.iUserID;
            enter.iSid = m_iSid;
            enter.highValidate = PlayerInfo.m_validate.highValidate;
            enter.lowvalidate = PlayerInfo.m_validate.lowvalidate;
            Send(NETMSG_VALIDATE_SUBID.NETSUB_C2S_VALIDATE, enter);
        }
        else if (ns == NetState.NSNetError)
        {
            NetWaiting.Hide();
            MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("连接服务器失败"), null, null, null, null, null, null);
            Close();
            return;
        }
        object mes = null;
        // The m_instance check stops draining as soon as a handled message closes or replaces this
        // connection, as VALIDATE_FAIL and ENTER_GAME_SUCCESS do. Messages still queued on the old
        // socket are left unhandled.
        while (m_instance == this && m_socket.GetNetMes(ref mes))
        {
            HandleMessage((CMD_Net_Mes)mes);
        }
    }

    void HandleMessage(CMD_Net_Mes mes)
    {
        if (mes.dwMainID != NETMSG_MAINID.NETMSG_VALIDATE_MAINID)
            return;
        switch ((NETMSG_VALIDATE_SUBID)mes.dwSubID)
        {
            case NETMSG_VALIDATE_SUBID.NETSUB_S2C_VALIDATE_FAIL:
                MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("验证失败"), null, null, null, null, null, null);
                StartLoginPanel.BackHere();
                Close();
                break;
            case NETMSG_VALIDATE_SUBID.NETSUB_S2C_VALIDATE_NO_ROLE:
                // Stores the game ID for SendCreateLordInfo before the create-lord panel opens.
                PlayerInfo.m_dwGameID = Converter.Bytes2Struct<CMD_V_ValidateInfo>(mes.byteData).dwGameID;
                MasterWnd.Create("Login/CreateLordsPanel");
                break;
            case NETMSG_VALIDATE_SUBID.NETSUB_S2C_CREATE_ROLE_FAIL:
                CMD_V_CreateRoleFail fail = Converter.Bytes2Struct<CMD_V_CreateRoleFail>(mes.byteData);
                // Error ID 2 shows the name-taken text; any other ID shows the generic failure
                // text.
                MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get(fail.cbErrorID == 2 ? "领主名字已存在" : "创建领主失败"), null, null, null, null, null, null);
                break;
            case NETMSG_VALIDATE_SUBID.NETSUB_S2C_CREATE_ROLE_SUCCESS:
                CMD_V_CreateRoleSuccess suc = Converter.Bytes2Struct<CMD_V_CreateRoleSuccess>(mes.byteData);
                TownMain.MasterName = Converter.RealTrim(suc.cName);
                m_bNewLord = true;
                break;
            case NETMSG_VALIDATE_SUBID.NETSUB_S2C_ENTER_GAME_SUCCESS:
                CMD_V_EnterGameSuccess enter = Converter.Bytes2Struct<CMD_V_EnterGameSuccess>(mes.byteData);
                EnterGame(enter);
                break;
        }
    }

    /// <summary>
    /// 进入游戏时收到的领主数据
    /// </summary>
    static void OnMasterInfo(CMD_Net_Mes mes)
    {
        CMD_G_MasterData master = Converter.Bytes2Struct<CMD_G_MasterData>(mes.byteData);
        TownMain.SetMasterInfo(master);
    }

    /// <summary>
    /// 进入游戏的数据收齐: 城镇按领主的数据重搭(空闲工人、建筑的状态)
    /// </summary>
    static void OnEnterFinish(CMD_Net_Mes mes)
    {
        // The flag limits the reload to once per EnterGame, even if the finish message repeats.
        if (!m_bEntering)
            return;
        m_bEntering = false;
        Loading.LoadLevel(TOWN_SCENE);
    }

    /// <summary>
    /// 连接游戏服务器，进入城镇
    /// </summary>
    void EnterGame(CMD_V_EnterGameSuccess info)
    {
        mGameServer = info.GameServer;
        SdkControl.SetValidatedUser();
        PlayerInfo.m_dwGameID = info.dwUserID;
        MasterData.InitClientPlayer(info.dwUserID);
        // The listeners are registered, and m_bEntering set, before connecting, so they are in
        // place when the game server's entry data comes in.
        HandleGameNetMessage.AddListener(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_MASTER_INFO, OnMasterInfo);
        m_bEntering = true;
        HandleGameNetMessage.AddListener(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ENTER_FINISH, OnEnterFinish);
        CMD_G_EnterGame enter = new CMD_G_EnterGame();
        enter.dwUserID = info.dwUserID;
        enter.highValidate = info.highValidate;
        enter.lowvalidate = info.lowvalidate;
        // The address is trimmed with RealTrim. The enter-game request carrying the validate
        // tokens is passed as Connect's callback rather than sent here.
        HandleGameNetMessage.Connect(Converter.RealTrim(info.GameServer.cAddr), info.GameServer.wPort, () =>
            HandleGameNetMessage.SendNetData(Converter.Struct2Bytes<CMD_G_EnterGame>(enter), NETMSG_MAINID.NETMSG_GAME_FULL,
                (uint)NETMSG_GAME_SUBID.NETSUB_C2S_ENTER_GAME));
        Close();
        // This first town load happens while m_bEntering is still true. OnEnterFinish loads the
        // town again once SUB_G_ENTER_FINISH arrives.
        Loading.LoadLevel(TOWN_SCENE);
    }
}
