/*
 * Keeps the last awakened instance so static callers can set its chat label; calls made while
 * there is no instance are ignored.
 */
using UnityEngine;

/// <summary>
/// 城里显示的最新一条聊天
/// </summary>
public class TownChat : MonoBehaviour
{
	public UILabel m_lbChat;

	private static TownChat m_instance = null;

	void Awake()
	{
		m_instance = this;
	}

	public static void UpdateTownChat(string strChat)
	{
		if (m_instance != null)
			m_instance.m_lbChat.text = strChat;
	}

	void OnDestroy()
	{
		if (m_instance == this)
			m_instance = null;
	}
}
