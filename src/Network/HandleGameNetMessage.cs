/*
 * Holds the one game-server socket on a DontDestroyOnLoad object. The listener, parser and
 * send-queue collections are static, so they outlive any one connection instance. Each frame,
 * Update runs only while the socket is connected. On the first connected frame it starts
 * receiving, fires the connect callback and flushes queued sends. After that it sends posted
 * messages and drains up to MAX_MES_PER_FRAME received messages through Dispatch. Outgoing order
 * is kept because messages queued before connecting go out before any posted ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 与游戏服务器的连接(进入游戏后的唯一连接).
/// Connect(ip, port) 建立连接; SendNetData 立刻发送(未连上时先存起来, 连上后按顺序发出);
/// PostNetData 放到下一帧再发. 每帧把收到的全部消息分发给:
///   1. 用 RegisterNetEvent 登记了它的 GameMsgHandler;
///   2. 用 AddListener 登记了它的回调;
///   3. 用 RegisterParser 登记的 EventParser: 消息的主消息号为其 MainMessage(或进入游戏时的 MAIN_G_ENTER_ENV),
///      子消息号在其 listSubMessages 里, 就调用它以子消息名命名的方法(如 SUB_G_FIGHTTEAM_LIST(CMD_Net_Mes)).
/// </summary>
public class HandleGameNetMessage : MonoBehaviour
{
	public delegate void NetMsgListener(CMD_Net_Mes netData);

	/// 当前的游戏服务器连接
	public static HandleGameNetMessage HInstance = null;

	// 回调: 消息号 -> 回调
	private static Dictionary<long, List<NetMsgListener>> m_listeners = new Dictionary<long, List<NetMsgListener>>();
	// 消息解析者
	private static List<EventParser> m_parsers = new List<EventParser>();
	// 未连上时要发的消息 / 下一帧要发的消息
	private static List<CMD_Net_Mes> m_waitSend = new List<CMD_Net_Mes>();
	private static List<CMD_Net_Mes> m_postSend = new List<CMD_Net_Mes>();

	/// <summary>
	/// Caps how many received messages are handled in one frame. The rest stay in the socket for
	/// the following frames.
	/// </summary>
	private const int MAX_MES_PER_FRAME = 256;

	private CCSocket m_socket = new CCSocket();
	private bool m_bStartConnect = false;
	private ConnectedCallBack m_connectedCallBack = null;

	/// 连接游戏服务器(已有连接时先关掉). 连上后调用 callBack
	public static HandleGameNetMessage Connect(string strIP, int iPort, ConnectedCallBack callBack = null)
	{
		// Only the first call creates the object. Later calls reconnect the same instance.
		if (HInstance == null)
		{
			GameObject go = new GameObject("HandleGameNetMessage");
			DontDestroyOnLoad(go);
			HInstance = go.AddComponent<HandleGameNetMessage>();
		}
		HInstance.ConnectServer(strIP, iPort, callBack);
		return HInstance;
	}

	void ConnectServer(string strIP, int iPort, ConnectedCallBack callBack)
	{
		Debug.Log("Connect to Game >> " + strIP + ":" + iPort);
		m_connectedCallBack = callBack;
		System.Net.IPAddress addr;
		// A literal IP address connects directly. Anything else goes through host name resolution.
		if (System.Net.IPAddress.TryParse(strIP, out addr))
			m_socket.ConnectIP(strIP, iPort);
		else
			m_socket.ConnectHost(strIP, iPort);
		// Stays true until the first connected Update. Until then SendNetData queues messages even
		// if the socket already reports connected.
		m_bStartConnect = true;
	}

	/// 网络状态
	public static NetState GetNS()
	{
		if (HInstance == null)
			return NetState.NSNetClose;
		return HInstance.m_socket.GetNS();
	}

	/// 发送消息
	public static void SendNetData(byte[] data, CMD_GAME main, CMD_GAME sub)
	{
		SendNetData(data, (uint)main, (uint)sub);
	}

	public static void SendNetData(byte[] data, int main, int sub)
	{
		SendNetData(data, (uint)main, (uint)sub);
	}

	public static void SendNetData(byte[] data, uint main, uint sub)
	{
		CMD_Net_Mes mes = new CMD_Net_Mes(main, sub, data);
		// The message is queued when there is no instance, no connection, or the connect handshake
		// in Update hasn't run yet. Queued messages go out in call order once connected.
		if (HInstance == null || HInstance.m_socket.GetNS() != NetState.NSConnected || HInstance.m_bStartConnect)
		{
			Debug.Log("game >> (wait connect) :" + main + "," + sub);
			m_waitSend.Add(mes);
			return;
		}
		HInstance.SendMes(mes);
	}

	/// 下一帧再发送
	public static void PostNetData(byte[] data, CMD_GAME main, CMD_GAME sub)
	{
		PostNetData(data, (uint)main, (uint)sub);
	}

	public static void PostNetData(byte[] data, uint main, uint sub)
	{
		// Posted messages are sent by the next Update that finds the socket connected, after any
		// messages that were waiting for the connection.
		m_postSend.Add(new CMD_Net_Mes(main, sub, data));
	}

	void SendMes(CMD_Net_Mes mes)
	{
		Debug.Log("game >> :" + mes.dwMainID + "," + mes.dwSubID);
		m_socket.Send(mes.dwMainID, mes.dwSubID, mes.byteData, mes.dwDataSize, true, false);
	}

	/// 登记回调
	public static void AddListener(uint main, uint sub, NetMsgListener listener)
	{
		long key = GameMsgHandler.MakeKey(main, sub);
		List<NetMsgListener> list;
		if (!m_listeners.TryGetValue(key, out list))
		{
			list = new List<NetMsgListener>();
			m_listeners.Add(key, list);
		}
		// The same delegate is stored once per message number.
		if (!list.Contains(listener))
			list.Add(listener);
	}

	public static void AddListener(CMD_GAME main, CMD_GAME sub, NetMsgListener listener)
	{
		AddListener((uint)main, (uint)sub, listener);
	}

	/// 登记消息解析者
	public static void RegisterParser(EventParser parser)
	{
		if (parser != null && !m_parsers.Contains(parser))
			m_parsers.Add(parser);
	}

	public static void UnregisterParser(EventParser parser)
	{
		m_parsers.Remove(parser);
	}

	/// 把一条消息分发给登记了它的全部处理者, 返回交给了几个
	public static int Dispatch(CMD_Net_Mes netData)
	{
		// Delivery order is GameMsgHandler subclasses first, then AddListener callbacks, then
		// EventParsers. Each successful delivery adds one to the count.
		int count = GameMsgHandler.Dispatch(netData);

		List<NetMsgListener> list;
		if (m_listeners.TryGetValue(GameMsgHandler.MakeKey(netData.dwMainID, netData.dwSubID), out list))
		{
			NetMsgListener[] listeners = list.ToArray();
			for (int i = 0; i < listeners.Length; ++i)
			{
				listeners[i](netData);
				++count;
			}
		}

		EventParser[] parsers = m_parsers.ToArray();
		for (int i = 0; i < parsers.Length; ++i)
		{
			if (parsers[i] == null)
			{
				// A destroyed parser compares equal to null through Unity's ==. The reference
				// comparison removes that exact instance.
				m_parsers.RemoveAll(p => (object)p == (object)parsers[i]);
				continue;
			}
			if (CallParser(parsers[i], netData))
				++count;
		}

		// The message is only logged when no handler, listener or parser took it.
		if (count == 0)
			Debug.Log("未处理的消息：MainID =" + netData.dwMainID + "\tSubID =" + netData.dwSubID);
		return count;
	}

	// 消息号 -> CMD_GAME 里它的名字(第一次用时建好)
	private static Dictionary<uint, List<string>> m_subNames;

	static List<string> SubNames(uint sub)
	{
		// Built once on first use. Several enum names can share a value, so each value maps to a
		// list of names.
		if (m_subNames == null)
		{
			m_subNames = new Dictionary<uint, List<string>>();
			string[] names = Enum.GetNames(typeof(CMD_GAME));
			Array values = Enum.GetValues(typeof(CMD_GAME));
			for (int i = 0; i < names.Length; ++i)
			{
				uint value = (uint)(CMD_GAME)values.GetValue(i);
				if (!m_subNames.ContainsKey(value))
					m_subNames.Add(value, new List<string>());
				m_subNames[value].Add(names[i]);
			}
		}
		List<string> list;
		return m_subNames.TryGetValue(sub, out list) ? list : new List<string>();
	}

	static bool CallParser(EventParser parser, CMD_Net_Mes netData)
	{
		// A parser is only tried for its own main id or for MAIN_G_ENTER_ENV, and only for sub ids
		// listed in listSubMessages.
		if (netData.dwMainID != (uint)parser.MainMessage && netData.dwMainID != (uint)CMD_GAME.MAIN_G_ENTER_ENV)
			return false;
		List<CMD_GAME> subs = parser.listSubMessages;
		if (subs == null || !subs.Contains((CMD_GAME)netData.dwSubID))
			return false;

		// 同一个值可能有几个名字, 找有对应方法的那个
		foreach (string name in SubNames(netData.dwSubID))
		{
			// The method is looked up by the enum name, as a public or non-public instance method
			// taking exactly one CMD_Net_Mes. The first name with a matching method is invoked and
			// the others are skipped.
			MethodInfo method = parser.GetType().GetMethod(name,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new Type[] { typeof(CMD_Net_Mes) }, null);
			if (method != null)
			{
				method.Invoke(parser, new object[] { netData });
				return true;
			}
		}
		return false;
	}

	void Update()
	{
		NetState ns = m_socket.GetNS();
		if (ns != NetState.NSConnected)
			return;

		// This runs on the first frame the socket reports connected after ConnectServer. The order
		// is: start receiving, run the callback, then flush queued sends.
		if (m_bStartConnect)
		{
			m_bStartConnect = false;
			m_socket.Receive();
			if (m_connectedCallBack != null)
			{
				// The field is cleared before the call, so the callback runs once even if it
				// reconnects.
				ConnectedCallBack callBack = m_connectedCallBack;
				m_connectedCallBack = null;
				callBack();
			}
			// The queue is copied and cleared first, so messages queued during sending wait for
			// the next connection instead of being lost mid-loop.
			CMD_Net_Mes[] waits = m_waitSend.ToArray();
			m_waitSend.Clear();
			for (int i = 0; i < waits.Length; ++i)
				SendMes(waits[i]);
		}

		if (m_postSend.Count > 0)
		{
			CMD_Net_Mes[] posts = m_postSend.ToArray();
			m_postSend.Clear();
			for (int i = 0; i < posts.Length; ++i)
				SendMes(posts[i]);
		}

		for (int i = 0; i < MAX_MES_PER_FRAME; ++i)
		{
			object obj = null;
			// A null object means the socket has nothing more buffered this frame.
			m_socket.GetNetMes(ref obj);
			if (obj == null)
				break;
			CMD_Net_Mes mes = (CMD_Net_Mes)obj;
			Debug.Log("game <<: " + mes.dwMainID + "," + mes.dwSubID);
			Dispatch(mes);
			// If a handler logged out or reconnected, HInstance no longer points here and this
			// instance stops dispatching.
			if (HInstance != this)
				break;		// 处理中登出了
		}
	}

	/// 登出: 关闭连接
	public void OnLogout()
	{
		m_socket.Close();
		// The queues are static, so they are cleared here so that messages from the old session
		// are not sent on the next connection.
		m_waitSend.Clear();
		m_postSend.Clear();
		if (HInstance == this)
			HInstance = null;
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		// HInstance is cleared only when it still refers to this instance, so destroying an old
		// connection leaves a newer one registered.
		m_socket.Close();
		if (HInstance == this)
			HInstance = null;
	}
}
