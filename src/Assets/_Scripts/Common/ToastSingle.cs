/// <summary>
/// 单条飘字: bQueue 为 false 时先清掉正在显示和排队的飘字, 只留这一条; 为 true 时照常排队.
/// </summary>
public static class ToastSingle
{
	public static void Show(string text, bool bQueue)
	{
		if (!bQueue)
			Toast.ClearToasts();
		Toast.Show(text);
	}
}
