/*
 * Shows another player's battle flag: its level sprite and text, up to seven element slots on a
 * fixed arc, and the attribute bonuses and fighting power those elements give. Init first picks
 * the flag that matches the player's occupation. It then creates missing slot objects through
 * prefab loads and enables only as many slots as the flag level allows. Next it fills the slots
 * with equipped elements and their rolled attributes, sums those attributes, scales them by the
 * flag's slot factor, and writes the attribute list and power. The detail panel follows the
 * selection state of the detail button.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class ViewPlayerFlagInfo : MonoBehaviour
{
    public GameObject goSlots;
    public GameObject goDetail;
    public UISprite spFlag;
    public UILabel lbName;
    public UILabel lbPower;
    public UILabel lbLevel;
    public UILabel lbFlag;
    public UILabel lbStatus;
    public UIImageButton btnDetail;

    /// <summary>
    /// Local positions for slots 1 to 7, in order; the number of entries sets how many slots Init
    /// tries to create.
    /// </summary>
    private static readonly List<Vector3> listSlotV3 = new List<Vector3>()
    {
        new Vector3(-115, 40),
        new Vector3(-115, -40),
        new Vector3(-85, -115),
        new Vector3(0, -135),
        new Vector3(85, -115),
        new Vector3(115, -40),
        new Vector3(115, 40),
    };
    /// <summary>
    /// Maps each 1-based slot number to its FlagSlot and is filled in the creation callback.
    /// Because the map persists across Init calls, each slot is created only once.
    /// </summary>
    private XMap<int, object> dictSlots = new XMap<int, object>(); //managed by MSlot

    void Start()
    {
        UIEventListener.Get(btnDetail.gameObject).onSelect = OnButtonDetail;
    }

    void Update()
    {

    }

    void OnButtonDetail(GameObject go, bool bSelected)
    {
        goDetail.SetActive(bSelected);
    }

    public void Init(ref PVPUserInfo userInfo)
    {
        lbName.text = userInfo.cUserName;

        // Stays as an empty flag with level 0 when no entry's type matches the occupation.
        CMD_G_BattleFlag battleFlag = new CMD_G_BattleFlag();
        foreach (var item in userInfo.BattleFlag)
        {
            if (item.iType == userInfo.iOccupation)
            {
                battleFlag = item;
                break;
            }
        }
        G_BattleFlag bfBase = ElmPowerStructs.GetBattleFlag(battleFlag.iLevel);
        // Level 0 or below shows the level-1 art greyed out; otherwise, for example, level 3 uses
        // win_qizhi3 in white.
        if (battleFlag.iLevel > 0)
        {
            spFlag.color = Color.white;
            spFlag.spriteName = "win_qizhi" + battleFlag.iLevel;
        }
        else
        {
            spFlag.color = Color.grey;
            spFlag.spriteName = "win_qizhi1";
        }
        spFlag.MakePixelPerfect();
        lbLevel.text = "LV." + battleFlag.iLevel;
        // fSlotFator is displayed as a percentage; for example, 0.15 shows as 15.
        lbFlag.text = UILabelEx.Format("战旗等级 Lv{0}\\n[00FF00](效果增加{1}%)[-]", battleFlag.iLevel, bfBase.fSlotFator * 100);

        //1.
        for (int i = 0; i < listSlotV3.Count; i++)
        {
            object oSlot = null;
            // A new slot is registered only inside its load callback. If that callback runs after
            // Init continues, steps 2 to 4 see only the slots already in dictSlots.
            if (!dictSlots.TryGetValue(i + 1, out oSlot))
            {
                FlagSlot.Create<FlagSlot>(goSlots, "DynamicPrefabs/UIUnit/ElmSlot", (MSlot s) => 
                    {
                        FlagSlot slot = s as FlagSlot;
                        slot.cachedTransform.localPosition = listSlotV3[i];
						slot.RemoveDrag();
                        slot.Enable(false);
                        dictSlots.Add(i + 1, slot);
                    });
            }
            else
            {
                // An existing slot is disabled here and re-enabled in step 2 when the flag's slot
                // count reaches its number.
                FlagSlot slot = (FlagSlot)oSlot;
                slot.Enable(false);
            }
        }
        //2.
        foreach (KeyValuePair<int, object> pair in dictSlots)
        {
            ((FlagSlot)pair.Value).Enable(pair.Key <= bfBase.nSlot);
        }
        //3.
        for (int i = 0; i < dictSlots.Count; i++)
        {
            // Element data is read by slot position, so EquipedElmData needs at least as many
            // entries as there are registered slots. An entry with index 0 empties the slot.
            // Otherwise the item is added, and the ElmAttrInfo entry with the same key becomes the
            // slot's extra data.
            CMD_G_ItemData elmData = userInfo.EquipedElmData[i];
            FlagSlot slot = (FlagSlot)dictSlots[i + 1];
            if (elmData.iIndex != 0)
            {
                slot.AddObj(elmData, null);
                foreach (var item in userInfo.ElmAttrInfo)
                {
                    if (item.key == (long)elmData.key)
                    {
                        slot.Obj.ExtraData = item;
                        break;
                    }
                }
            }
            else
            {
                slot.RemoveObj();
            }
        }
        //4.
        XMap<int, float> dictResetAttr = MasterData.ResetFightingPower();
        foreach (FlagSlot slot in dictSlots.Values)
        {
            if (slot.Obj)
            {
                CMD_G_ItemData elmData = slot.Obj.Data;
                G_ElmMarrow elmMarrow = ElmPowerStructs.GetElmMarrow(elmData.iID);
                var attrValue = (CMD_G_ElmAttr)slot.Obj.ExtraData;
                for (int i = 0; i < elmMarrow.elmAttr.Length; i++)
                {
                    if (elmMarrow.elmAttr[i].iAID != 0)
                    {
						try
						{
	                        var baseAttr = elmMarrow.elmAttr[i];
	                        // Each stored roll interpolates within the base range; for example,
	                        // fMin 10, fMax 20 and a roll of 0.5 give 15, which G_CalcElmAttr then
	                        // adjusts for the element's level. Any exception from this addition,
	                        // such as one caused by an unknown attribute ID, is logged and that
	                        // attribute is skipped.
	                        var realValue = baseAttr.fMin + (baseAttr.fMax - baseAttr.fMin) * attrValue.attrs[i];
	                        dictResetAttr[baseAttr.iAID] += ElmPowerStructs.G_CalcElmAttr(attrValue.iLevel, realValue);
						}
						catch
						{
							Debug.LogError("Unkown AID:" + elmMarrow.elmAttr[i].iAID);
						}
                    }
                }
            }
        }
        //填充属性
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<int, float> pair in dictResetAttr)
        {
            // Only non-zero attributes are listed. Each value is scaled by the slot factor for
            // display while the table itself stays unscaled.
            if (pair.Key != 0 && pair.Value != 0)
            {
                string key = GWord.dictAttrType[pair.Key];
                string value = EquipmentTip.AttrFormat(pair.Key, pair.Value * bfBase.fSlotFator, true);
                sb.AppendFormat("{0}      [00FF00]+{1}[-]\n", UILabelEx.Get(key), value);
            }
        }
        lbStatus.text = sb.ToString();
        // Iterates over a copy of the table, so changes AddBattleAttrs makes to dictResetAttr do
        // not disturb the enumeration. The scaled values are added before the flag's power is
        // calculated.
        foreach (KeyValuePair<int, float> pair in new XMap<int, float>(dictResetAttr))
        {
            var keyAID = pair.Key;
            var valueAtr = pair.Value;
            MasterData.AddBattleAttrs(dictResetAttr, keyAID, valueAtr * bfBase.fSlotFator);
        }
        lbPower.text = UILabelEx.Get("战斗力：") + MasterData.CalcFlagFightingPower(dictResetAttr);
    }
}
