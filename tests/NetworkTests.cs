using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

// 网络核心：CCSocket 的帧经过本机 socket 到达程序登记的处理者
[Collection("Game")]
public class NetworkTests
{
    class EnterHandler : GameMsgHandler
    {
        public CMD_G_EnterGame received;
        public int count;

        void Awake()
        {
            RegisterNetEvent(NETMSG_MAINID.NETMSG_GAME_FULL, (uint)NETMSG_GAME_SUBID.NETSUB_C2S_ENTER_GAME);
        }

        public override void HandleNetMsg(CMD_Net_Mes netData)
        {
            received = Converter.Bytes2Struct<CMD_G_EnterGame>(netData.byteData);
            count++;
        }
    }

    static void StepUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void FramedMessageReachesTheRegisteredHandlerBothWays()
    {
        EngineLoop.Reset();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        EnterHandler handler = new GameObject("handler").AddComponent<EnterHandler>();

        CMD_G_EnterGame sent = new CMD_G_EnterGame { dwUserID = 7, highValidate = 1L << 40, lowvalidate = -3 };
        byte[] data = Converter.Struct2Bytes<CMD_G_EnterGame>(sent);
        // 未连上时发的消息，连上后发出
        HandleGameNetMessage.Connect("127.0.0.1", port);
        HandleGameNetMessage.SendNetData(data, NETMSG_MAINID.NETMSG_GAME_FULL, (uint)NETMSG_GAME_SUBID.NETSUB_C2S_ENTER_GAME);
        CCSocket server = new CCSocket(listener.AcceptSocket());
        server.Receive();

        object mes = null;
        StepUntil(() => server.GetNetMes(ref mes));
        CMD_Net_Mes atServer = (CMD_Net_Mes)mes;
        Assert.Equal(NETMSG_MAINID.NETMSG_GAME_FULL, atServer.dwMainID);
        Assert.Equal((uint)Marshal.SizeOf(sent), atServer.dwDataSize);

        server.Send(atServer.dwMainID, atServer.dwSubID, atServer.byteData, atServer.dwDataSize, false);
        server.Send(NETMSG_MAINID.NETMSG_GAME_FULL, 999, new byte[0], 0, false); // 没人登记的消息
        StepUntil(() => handler.count > 0);
        Assert.Equal(1, handler.count);
        Assert.Equal(sent.dwUserID, handler.received.dwUserID);
        Assert.Equal(sent.highValidate, handler.received.highValidate);
        Assert.Equal(sent.lowvalidate, handler.received.lowvalidate);

        server.Close();
        HandleGameNetMessage.HInstance?.OnLogout();
        listener.Stop();
    }

    [Fact]
    public void RefusedConnectionEndsInError()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        CCSocket socket = new CCSocket();
        socket.ConnectIP("127.0.0.1", port);
        for (int i = 0; i < 200 && socket.GetNS() == NetState.NSConnecting; i++) Thread.Sleep(5);
        Assert.Equal(NetState.NSNetError, socket.GetNS());
    }

    [Fact]
    public void AnnouncementWindowShowsItsDataAndClosesOnItsButton()
    {
        EngineLoop.Reset();
        PlayerData.GlobalData = new PlayerData(0, false);
        CMD_G_Announcement notice = new CMD_G_Announcement();
        notice.cContent = "今晚维护";
        PlayerData.GlobalData[(int)MASTER_DATA.ANNOUNCEMENT, 1] = notice;

        GameAnnouncementPanel.Create(false);
        StepUntil(() => PopupWnd.Instance != null);
        EngineLoop.Step();
        GameAnnouncementPanel wnd = (GameAnnouncementPanel)PopupWnd.Instance;
        Assert.Contains("今晚维护", wnd.m_lbAnnouncement.textLabel.text);

        wnd.btnClose.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        StepUntil(() => PopupWnd.Instance == null);
        Assert.Null(PopupWnd.Instance);
    }
}
