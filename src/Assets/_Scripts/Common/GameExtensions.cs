using UnityEngine;

/// <summary>
/// 常用的扩展方法: byte[].RealTrim, GameObject.AddChild (string.Format 见 WhiteCat.StringExtensions)
/// </summary>
public static class GameExtensions
{
	/// 去掉结尾的 '\0' 后的 UTF-8 文字
	public static string RealTrim(this byte[] data)
	{
		return Converter.RealTrim(data);
	}

	/// 在 parent 下加一个预制(见 AssetBundleLoader.AddChild)
	public static GameObject AddChild(this GameObject parent, string path, object param = null, AssetBundleLoader.DelegateAdded onAdded = null)
	{
		return AssetBundleLoader.AddChild(parent, path, param, onAdded);
	}
}
