/// <summary>
/// 服务器发来的广播/记录文本(探访记录, 战队日志...)
/// </summary>
public static class ChatBroadcast
{
	/// 服务器文本 -> 显示文本(本地化)
	public static string ParseTxt(string txt)
	{
		if (string.IsNullOrEmpty(txt))
			return string.Empty;
		return UILabelEx.Get(txt);
	}
}
