/*
 * Shows what raising the battle flag to a given level costs and grants, then on OK checks the cost
 * item before sending the upgrade request. Show loads the prefab and calls Init in the load
 * callback. Init stores the type and level, which OnButtonOK reads later.
 */
using UnityEngine;

/// <summary>
/// 战旗升级: 显示升到 iLevel 级的消耗和加成, 确定时发出升级请求.
/// </summary>
public class DlgBattleFlagUpgrade : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/UIDialog/DlgBattleFlagUpgrade";

	public UILabel lbInfo;
	public GameObject btnOK;
	public GameObject btnCancel;

	int mType;
	int mLevel;

	public static void Show(GameObject parent, int iType, int iLevel)
	{
		AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
		{
			go.GetComponent<DlgBattleFlagUpgrade>().Init(iType, iLevel);
		});
	}

	void Init(int iType, int iLevel)
	{
		mType = iType;
		mLevel = iLevel;
		BaseWnd.InitCollider(gameObject, string.Empty, true);
		UIEventListener.Get(btnOK).onClick = OnButtonOK;
		UIEventListener.Get(btnCancel).onClick = delegate(GameObject go) { Destroy(gameObject); };
		G_BattleFlag flag = ElmPowerStructs.GetBattleFlag(iLevel);
		// The slot factor is a fraction shown as a percentage, so 0.15 displays as 15.
		lbInfo.text = UILabelEx.Format("战旗升到{0}级: 格子 {1}, 纹章加成 {2}%\n消耗 {3} x{4}", iLevel, flag.nSlot,
			flag.fSlotFator * 100f, Item.ColorName(flag.iCostItemID), flag.iCostItemCnt);
	}

	void OnButtonOK(GameObject go)
	{
		G_BattleFlag flag = ElmPowerStructs.GetBattleFlag(mLevel);
		LackRes[] res = new LackRes[] { new LackRes((int)GuideLack.ELackType.ELT_ITEM, flag.iCostItemID, flag.iCostItemCnt) };
		// The request is sent only when CalcLackResource returns true; the dialog is destroyed
		// either way.
		if (MasterData.CalcLackResource(ref res, true))
		{
			// Sends the stored flag type; the level is used only to look up the cost.
			ElmPowerEventSender.Sender.SendBattleFlagUpgrade(mType);
		}
		Destroy(gameObject);
	}
}
