/*
 * Keeps one static table, keyed by combined message number, of the MonoBehaviour handlers
 * registered for each message. Each handler also records its own keys so it can remove itself in
 * one call. Dispatch looks up the key of an incoming message and calls HandleNetMsg on each live
 * handler in registration order. Entries whose Unity object has been destroyed are pruned at that
 * point.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏服务器消息处理者的基类(BattleMain, PetMessage, VisitNetMsg, ActivitiesNetMsg, EventNetMsg ...).
/// 子类在 Start 里用 RegisterNetEvent(main, sub) 登记自己要的消息, 收到时 HandleGameNetMessage
/// 调用 HandleNetMsg; 在 OnDestroy 里用 UnregisterNetEventSelf 注销.
/// 已被销毁的处理者在分发时自动去掉.
/// </summary>
public class GameMsgHandler : MonoBehaviour
{
	// 消息号(main << 32 | sub) -> 登记了它的处理者
	private static Dictionary<long, List<GameMsgHandler>> m_handlers = new Dictionary<long, List<GameMsgHandler>>();
	// 本对象登记过的消息号
	private List<long> m_myEvents = new List<long>();

	public static long MakeKey(uint mainID, uint subID)
	{
		// The main id goes in the high 32 bits and the sub id in the low 32. For example, main 3
		// and sub 5 give 0x0000000300000005. The sub value is unsigned, so the OR cannot touch the
		// high half.
		return ((long)mainID << 32) | subID;
	}

	/// 登记一个消息
	public void RegisterNetEvent(CMD_GAME main, CMD_GAME sub)
	{
		RegisterNetEvent((uint)main, (uint)sub);
	}

	public void RegisterNetEvent(uint mainID, uint subID)
	{
		long key = MakeKey(mainID, subID);
		List<GameMsgHandler> list;
		if (!m_handlers.TryGetValue(key, out list))
		{
			list = new List<GameMsgHandler>();
			m_handlers.Add(key, list);
		}
		// Registering the same message twice leaves a single entry, so the handler is called once
		// per message.
		if (!list.Contains(this))
			list.Add(this);
		if (!m_myEvents.Contains(key))
			m_myEvents.Add(key);
	}

	/// 注销一个消息
	public void UnregisterNetEvent(CMD_GAME main, CMD_GAME sub)
	{
		UnregisterNetEvent((uint)main, (uint)sub);
	}

	public void UnregisterNetEvent(uint mainID, uint subID)
	{
		long key = MakeKey(mainID, subID);
		List<GameMsgHandler> list;
		if (m_handlers.TryGetValue(key, out list))
		{
			list.Remove(this);
			// An empty list is removed so that Dispatch returns 0 through the dictionary miss.
			if (list.Count == 0)
				m_handlers.Remove(key);
		}
		m_myEvents.Remove(key);
	}

	/// 注销本对象登记的全部消息
	public void UnregisterNetEventSelf()
	{
		// The keys are copied first because UnregisterNetEvent removes entries from m_myEvents
		// while the loop runs.
		long[] keys = m_myEvents.ToArray();
		for (int i = 0; i < keys.Length; ++i)
		{
			UnregisterNetEvent((uint)(keys[i] >> 32), (uint)(keys[i] & 0xFFFFFFFF));
		}
	}

	/// 处理登记过的消息, 子类重写
	public virtual void HandleNetMsg(CMD_Net_Mes netData)
	{
	}

	/// 把消息交给登记了它的全部处理者, 返回交给了几个
	public static int Dispatch(CMD_Net_Mes netData)
	{
		long key = MakeKey(netData.dwMainID, netData.dwSubID);
		List<GameMsgHandler> list;
		if (!m_handlers.TryGetValue(key, out list))
			return 0;

		// 处理过程中可能有登记/注销, 用拷贝
		GameMsgHandler[] handlers = list.ToArray();
		int count = 0;
		for (int i = 0; i < handlers.Length; ++i)
		{
			GameMsgHandler handler = handlers[i];
			// Unity's overloaded == reports a destroyed component as null. The object-reference
			// comparison below then removes exactly that stale instance from the live list.
			if (handler == null)
			{
				// 已被销毁
				list.RemoveAll(h => (object)h == (object)handler);
				continue;
			}
			handler.HandleNetMsg(netData);
			++count;
		}
		return count;
	}
}
