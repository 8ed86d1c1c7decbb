/*
 * Holds the state of a dungeon raid (auto-sweep) and receives its server messages: start, per-run
 * reward, failure, and the diamond price for speeding up. The static Trusteeship data is driven by
 * a hidden persistent object, created on first access to mTrusteeship, which registers for the
 * messages and ticks the countdown every frame. After every message the raid window is flagged to
 * refresh.
 */
using UnityEngine;

/// <summary>
/// 副本扫荡(托管)的数据和消息: 扫荡开始、每次的奖励、结束/失败, 花钻石加速.
/// 第一次用到时建一个跨场景的对象接收扫荡消息; 扫荡时可以回城(mTownOpen).
/// </summary>
public class DuplicateData : GameMsgHandler
{
	//每关扫荡耗时(秒)
	public static int mTrusteeDelayTime = 60;
	//扫荡中能回城
	public static bool mTownOpen = true;

	private static Trusteeship m_trusteeship = new Trusteeship();
	private static DuplicateData m_instance;

	/// <summary>
	/// The first read creates a GameObject kept across scene loads; its Awake registers the four
	/// raid messages and its Update ticks the timer, so the raid continues while other scenes are
	/// shown.
	/// </summary>
	public static Trusteeship mTrusteeship
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject("DuplicateData");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<DuplicateData>();
			}
			return m_trusteeship;
		}
	}

	void Awake()
	{
		RegisterNetEvent(CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUB_G_RAIDS_SUC);
		RegisterNetEvent(CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUB_G_RAIDS_REWARD);
		RegisterNetEvent(CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUG_G_RAIDS_FAIL);
		RegisterNetEvent(CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUB_G_RAIDS_SPEED_DIAMOD);
	}

	void OnDestroy()
	{
		UnregisterNetEventSelf();
		// Only the registered instance resets the raid data, so a stray extra copy being destroyed
		// does not end a running raid.
		if (m_instance == this)
		{
			m_instance = null;
			m_trusteeship.RaidClose();
		}
	}

	void Update()
	{
		m_trusteeship.Update(Time.deltaTime);
	}

	public override void HandleNetMsg(CMD_Net_Mes netData)
	{
		switch ((CMD_GAME)netData.dwSubID)
		{
		case CMD_GAME.SUB_G_RAIDS_SUC:
			// A start that arrives while a raid is already running is ignored; the run count comes
			// from the raid window's mCount.
			if (!m_trusteeship.mIsPlaying)
			{
				m_trusteeship.RaidStart(WndTrusteeship.mCount, mTrusteeDelayTime);
			}
			break;
		case CMD_GAME.SUB_G_RAIDS_REWARD:
			m_trusteeship.RaidReward(Converter.Bytes2Struct<CMD_G_RaidsReward>(netData.byteData), mTrusteeDelayTime);
			break;
		case CMD_GAME.SUG_G_RAIDS_FAIL:
			if (m_trusteeship.mIsPlaying)
			{
				m_trusteeship.RaidStop();
			}
			break;
		case CMD_GAME.SUB_G_RAIDS_SPEED_DIAMOD:
			{
				CMD_G_RaidsSpeedDiamod data = Converter.Bytes2Struct<CMD_G_RaidsSpeedDiamod>(netData.byteData);
				// The absolute value is used only for the prompt text; the raw signed value is
				// passed as the callback argument and sent back unchanged by SendRaidsSpeed when
				// the player confirms.
				MessageBox.Show(MessageBox.MB.CONFIRM, UILabelEx.Format("消耗{0}钻石加速扫荡", Mathf.Abs(data.iDiamod)), gameObject, "SendRaidsSpeed", data.iDiamod);
			}
			break;
		}
		WndTrusteeship.mIsUpdate = true;
	}

	void SendRaidsSpeed(object iDiamod)
	{
		CMD_G_RaidsSpeed speed = new CMD_G_RaidsSpeed();
		speed.dwUserID = PlayerInfo.m_dwGameID;
		speed.iDiamod = (int)iDiamod;
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes<CMD_G_RaidsSpeed>(speed), CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUB_G_RAIDS_SPEED);
	}
}
