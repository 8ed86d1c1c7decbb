using UnityEngine;
using System.Collections;

/// <summary>
/// 聊天输入: wholeChat 是收到的全部世界聊天(WholeChat), BytesToString 把以 0 结尾的 UTF-8 字节转成字符串.
/// </summary>
public class ChatInput : MonoBehaviour
{
	public static ArrayList wholeChat = new ArrayList();

	static ChatInput mInstance;

	void Awake()
	{
		mInstance = this;
	}

	public static string BytesToString(byte[] bytes)
	{
		return Converter.Bytes2String(bytes);
	}

	/// 登出时: 清掉聊天记录, 关掉输入框
	public static void Destroy()
	{
		wholeChat.Clear();
		ChatMessage.Clear();
		if (mInstance != null)
		{
			Object.Destroy(mInstance.gameObject);
			mInstance = null;
		}
	}
}
