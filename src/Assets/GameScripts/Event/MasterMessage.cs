using UnityEngine;

/// <summary>
/// 消息中心: 城镇里的 MasterMessage 物体. 各功能的请求发送者(ClanEventSender ...)和消息解析者(EventParser)
/// 挂在同一物体上: Send(func, param) 交给物体上名为 func 的发送方法(消息框也以 Instance.gameObject 为确认目标);
/// 解析者在这里登记到 HandleGameNetMessage; Parse 把进入游戏时的数据(MAIN_G_ENTER_ENV)存进 PlayerData.
/// </summary>
public class MasterMessage : MonoBehaviour
{
	static MasterMessage mInstance;
	public static MasterMessage Instance { get { return mInstance; } }

	void Awake()
	{
		mInstance = this;
	}

	// 同一物体上的解析者都已加上
	void Start()
	{
		foreach (EventParser parser in GetComponents<EventParser>())
			HandleGameNetMessage.RegisterParser(parser);
	}

	void OnDestroy()
	{
		foreach (EventParser parser in GetComponents<EventParser>())
			HandleGameNetMessage.UnregisterParser(parser);
		if (mInstance == this)
			mInstance = null;
	}

	/// 发送请求: 调用发送者的 func(param)
	public static void Send(string func, object param = null)
	{
		if (mInstance == null)
		{
			Debug.LogError("MasterMessage: no instance for " + func);
			return;
		}
		mInstance.gameObject.SendMessage(func, param, SendMessageOptions.RequireReceiver);
	}

	/// 解析数据消息, 存入玩家数据
	public static void Parse(CMD_GAME main, CMD_GAME sub, CMD_Net_Mes nm)
	{
		switch (sub)
		{
			case CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_INFO:
				// 战队科技等级: 科技ID -> NumberScience
				XMap<long, System.ValueType> dictScience = new XMap<long, System.ValueType>();
				NumberScience[] list = Converter.Bytes2Structs<NumberScience>(nm.byteData, 0);
				if (list != null)
				{
					foreach (NumberScience science in list)
					{
						if (science.iScienceID != 0) dictScience[science.iScienceID] = science;
					}
				}
				PlayerData.MyData[PlayerData.SDIC.SCIENCE_INFO] = dictScience;
				break;
			default:
				Debug.LogWarning("MasterMessage.Parse: " + main + "/" + sub + " not parsed");
				break;
		}
	}
}
