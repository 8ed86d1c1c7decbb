/*
 * Previews the experience the focused emblem would gain from an eat. On OK it sends the prepared
 * request; on Cancel it clears the focus. Create copies the eating data into a local because a
 * lambda cannot capture a ref parameter, then passes that copy and the request to Init once the
 * prefab loads. The request is held as a ValueType so one field can carry either request struct.
 */
using System;
using UnityEngine;

/// <summary>
/// 吞噬预览: 焦点纹章吞噬选中的纹章/微粒后得到的经验; 确定时发出吞噬请求(一键吞噬或吞噬选中的).
/// </summary>
public class DlgElmEatPreview : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/UIDialog/DlgElmEatPreview";

	public UILabel lbInfo;
	public GameObject btnOK;
	public GameObject btnCancel;

	CMD_G_EatSomeElm mEating;
	ValueType mRequest;

	/// 预览吞噬 eating, 确定时发出 request(CMD_G_EatAllElm 或 CMD_G_EatSomeElm)
	public static void Create(GameObject parent, ref CMD_G_EatSomeElm eating, ValueType request)
	{
		CMD_G_EatSomeElm e = eating;
		AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
		{
			go.transform.localPosition = new Vector3(0f, 0f, -20f);
			go.GetComponent<DlgElmEatPreview>().Init(e, request);
		});
	}

	void Init(CMD_G_EatSomeElm eating, ValueType request)
	{
		mEating = eating;
		mRequest = request;
		BaseWnd.InitCollider(gameObject, string.Empty, true);
		UIEventListener.Get(btnOK).onClick = OnButtonOK;
		UIEventListener.Get(btnCancel).onClick = OnButtonCancel;

		int count = 0;
		int exp = 0;
		XMap<long, ValueType> items = PlayerData.MyData.GetDict((int)MASTER_DATA.ELM_MARROW);
		foreach (int index in eating.arrayDst)
		{
			// Index 0 marks an empty entry and is skipped.
			if (index == 0)
				continue;
			// Each index is compared against every owned item's iIndex, so each matching item is
			// counted.
			foreach (CMD_G_ItemData data in items.Values)
			{
				if (data.iIndex != index)
					continue;
				G_ItemBase itBase = Item.GetBase(data.iID);
				// Soul-type items read their base experience from the rubble table; all other
				// items read it from the marrow table.
				int baseExp = itBase.iTID == (int)Item.Type.ELM_SOUL ? ElmPowerStructs.GetElmRubble(data.iID).iBaseExp : ElmPowerStructs.GetElmMarrow(data.iID).iBaseExp;
				// Counts below 1 still count once. For example, base 20 with iCount 3 adds 60, and
				// with iCount 0 adds 20.
				exp += baseExp * Math.Max(1, data.iCount);
				count++;
			}
		}
		lbInfo.text = UILabelEx.Format("吞噬[00FF00]{0}[-]个纹章或微粒, 获得经验[00FF00]{1}[-]", count, exp);
	}

	void OnButtonOK(GameObject go)
	{
		// Dispatches on the boxed type; anything that is not an eat-all request is cast to the
		// eat-some type.
		if (mRequest is CMD_G_EatAllElm)
			ElmPowerEventSender.Sender.SendEatAllElement((CMD_G_EatAllElm)mRequest);
		else
			ElmPowerEventSender.Sender.SendEatSomeElement((CMD_G_EatSomeElm)mRequest);
		Destroy(gameObject);
	}

	void OnButtonCancel(GameObject go)
	{
		ElmSlot.UnFocus();
		Destroy(gameObject);
	}
}
