using UnityEngine;

/// <summary>
/// 建筑头顶状态图标(可新建, 空闲, 可收获, 事件...), 像 HeadState 一样上下浮动, 点击由建筑接收.
/// </summary>
public class BuildingHeadState : HeadState
{
	public const string PATH = "DynamicPrefabs/CityUnit/BuildingHeadState";

	public UISprite m_spIcon;	//状态图标
	public UISprite m_spBack;	//背景

	public static void Create(GameObject parent, string strIcon, bool bHideBack, AssetBundleLoader.DelegateAdded onCreated)
	{
		AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
		{
			BuildingHeadState headState = go.GetComponent<BuildingHeadState>();
			if (headState != null)
			{
				headState.Init(strIcon, bHideBack);
			}
			if (onCreated != null)
			{
				onCreated(go);
			}
		});
	}

	/// <summary>
	/// 设置图标, bHideBack 为 true 时不显示背景
	/// </summary>
	public void Init(string strIcon, bool bHideBack = false)
	{
		if (m_spIcon != null)
		{
			m_spIcon.spriteName = strIcon;
			m_spIcon.MakePixelPerfect();
		}
		if (m_spBack != null)
		{
			m_spBack.gameObject.SetActive(!bHideBack);
		}
	}
}
