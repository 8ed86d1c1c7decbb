/*
 * Lists the servers in the static m_gameServerList, one label per entry under a grid. Each label
 * is named "Server" plus its index, and the click handler parses that index back. It then stores
 * the chosen server for ValidateServer, tells the SDK its name and starts the validation
 * connection.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 服务器列表：选一个服务器后连接验证服务器
/// </summary>
public class ServerListPanel : MasterWnd
{
    public const string WIN_PATH = "Login/ServerListPanel";
    public static List<Game_Server> m_gameServerList = new List<Game_Server>();
    /// <summary>
    /// 从创建领主界面返回
    /// </summary>
    public static bool m_bBack = false;
    public UIGrid m_grid;
    public GameObject m_btBack;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(m_btBack, gameObject, "ClickBack", UIButtonMessage.Trigger.OnClick, true);
        for (int i = 0; i < m_gameServerList.Count; ++i)
        {
            GameObject item = new GameObject("Server" + i);
            item.transform.parent = m_grid.transform;
            item.AddComponent<UILabel>().text = m_gameServerList[i].cRoomName;
            GlobalMethod.RegistObjectMessage(item, gameObject, "ClickServer", UIButtonMessage.Trigger.OnClick, true);
        }
        m_grid.Reposition();
        m_bBack = false;
    }

    void ClickServer(GameObject item)
    {
        // "Server3" minus the six-letter prefix leaves "3", so index 3 is used. The list must not
        // change between Start and the click.
        Game_Server server = m_gameServerList[int.Parse(item.name.Substring("Server".Length))];
        ValidateServer.mGameServer = server;
        SdkControl.SetServer(server.cRoomName);
        ValidateServer.Connect(server.cAddr, server.wPort, server.iSid);
    }

    void ClickBack()
    {
        StartLoginPanel.BackHere();
    }

    public static void Create()
    {
        MasterWnd.Create(WIN_PATH);
    }
}
