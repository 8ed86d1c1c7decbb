/*
 * Turns an award into floating labels on the city event layer. Only positive amounts become rows,
 * stacked upward from pos. Each row is a loaded prefab that Init sets up and that gets a MoveUp
 * component. Gold awards also spawn GOLDS_COUNT coin sprays at pos.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 收获时在建筑上飘起的奖励(图标 + 数量), 金币还会喷出几枚金币(GoldsSpray)
/// </summary>
public class AwardItem : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/CityUnit/AwardItem";
	public const string GOLDS_PATH = "DynamicPrefabs/CityUnit/GoldsSpray";
	public const string PARENT = "City/CityEvent";
	public const int GOLDS_COUNT = 5;
	public const float ITEM_SPACE = 40;

	public UISprite m_spIcon;
	public UILabel m_lbNum;


	/// <summary>
	/// 在 pos 处飘出全部奖励
	/// </summary>
	public static void CreateManyAwardItems(Vector3 pos, AwardItemsInfo award)
	{
		List<KeyValuePair<string, int>> items = new List<KeyValuePair<string, int>>();
		AddItem(items, "icon_jinbi", award.iGold);
		AddItem(items, "icon_liangshi", award.iFood);
		AddItem(items, "icon_jingyan", award.iXp);
		AddItem(items, "icon_minxin", award.iCivi);
		// A prop with ID 0 passes amount 0, so AddItem drops it whatever its count.
		AddItem(items, "icon_item_" + award.iProp1, award.iProp1 == 0 ? 0 : award.iPropNum1);
		AddItem(items, "icon_item_" + award.iProp2, award.iProp2 == 0 ? 0 : award.iPropNum2);

		GameObject parent = GameObject.Find(PARENT);
		if (parent == null)
		{
			// Without the parent nothing is shown, not even the coins.
			return;
		}

		for (int i = 0; i < items.Count; ++i)
		{
			// Rows are placed by list index, so skipped awards leave no gaps: gold 100 and exp 20
			// sit at heights 0 and 40.
			Vector3 itemPos = pos + new Vector3(0, i * ITEM_SPACE, -2);
			CreateAwardItem(parent, itemPos, items[i].Key, items[i].Value);
		}

		if (award.iGold > 0)
		{
			for (int i = 0; i < GOLDS_COUNT; ++i)
			{
				GameObject gold = AssetBundleLoader.AddChild(parent, GOLDS_PATH);
				if (gold != null)
				{
					gold.transform.localPosition = pos;
				}
			}
		}
	}

	static void AddItem(List<KeyValuePair<string, int>> items, string strIcon, int iNum)
	{
		if (iNum > 0)
		{
			items.Add(new KeyValuePair<string, int>(strIcon, iNum));
		}
	}

	static void CreateAwardItem(GameObject parent, Vector3 pos, string strIcon, int iNum)
	{
		AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
		{
			go.transform.localPosition = pos;
			AwardItem item = go.GetComponent<AwardItem>();
			if (item != null)
			{
				item.Init(strIcon, iNum);
			}
			// Added only when the prefab has none, so a prefab that already moves is not given a
			// second mover.
			if (go.GetComponent<MoveUp>() == null)
			{
				go.AddComponent<MoveUp>();
			}
		});
	}

	void Init(string strIcon, int iNum)
	{
		if (m_spIcon != null)
		{
			m_spIcon.spriteName = strIcon;
			m_spIcon.MakePixelPerfect();
		}
		if (m_lbNum != null)
		{
			m_lbNum.text = "+" + iNum;
		}
	}
}
