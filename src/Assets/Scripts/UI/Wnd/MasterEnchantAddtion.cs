/*
 * Shows a popup that sums up the enchant rewards for one body ID. Create loads the prefab and
 * passes it the ID. Ready positions and names the window, installs a collider that closes it, and
 * hands the ID to Init. Init walks enchant reward records from ID 1 upward. It counts the rewards
 * the player holds for this body and adds their attributes into the map from
 * MasterData.ResetFightingPower. It then describes what the first unheld reward needs in m_lbDesc
 * and lists the summed nonzero attributes in m_lbAdds. Start wires the exit button to ClickExit,
 * which closes the window.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MasterEnchantAddtion : BaseWnd
{
    public GameObject m_btExit;
    public UILabel[] m_lbAdds;
    public UILabel m_lbDesc;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(this.m_btExit, base.gameObject, "ClickExit", UIButtonMessage.Trigger.OnClick, true);
        OnOpen();
    }
	void Update()
    {
    }

    /// <summary>
    /// Expects param to be a boxed int body ID, such as the one Create passes; the cast throws for
    /// any other type.
    /// </summary>
    void Ready(object param)
    {
        base.transform.localPosition = new Vector3(0f, 0f, -5f);
        base.name = "MasterEnchantAddion";
        MasterWnd.InitCollider(this.gameObject, "ClickExit", true);
        this.Init((int) param);
    }
    public static void Create(GameObject parent, int iBodyID)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIUnit/MasterEnchantAddtion", iBodyID);
    }

    void Init(int iBodyID)
    {
        foreach (UILabel label in this.m_lbAdds)
        {
            label.text = string.Empty;
        }
        // Color tags chosen by enchant index as list[idx - 1], so idx must stay within 1..3.
        List<string> list = new List<string>();
        list.Add("[FFFF00]");
        list.Add("[FF0000]");
        list.Add("[0068E9]");
        XMap<int, float> xmap = MasterData.ResetFightingPower();
        StringBuilder builder = new StringBuilder();
        StringBuilder builder2 = new StringBuilder();
        // num counts held rewards and becomes the stage number in the activated list; num2 is the
        // reward ID being probed, starting at 1.
        int num = 0;
        int num2 = 1;
        // Ends at the first reward ID that GetEnchantReward rejects, or right after describing the
        // first unheld reward for this body.
        while (true)
        {
            G_EnchantReward enchantReward = new G_EnchantReward();
            if (!EnchantStructs.GetEnchantReward(num2, ref enchantReward))
            {
                break;
            }
            if ((enchantReward.iRewardType == 1) && (enchantReward.iBID == iBodyID))
            {
                // A held reward adds its attributes to xmap and its ordinal to builder2; two held
                // rewards give "1，2，", and the trailing separator is trimmed below.
                if (PlayerData.MyData.hasData(0x10, enchantReward.iIndex))
                {
                    MasterData.CalcAttrRewardBattleStatus(xmap, enchantReward.iRewardID);
                    builder2.AppendFormat("{0}，", ++num);
                    num2++;
                    continue;
                }
                // Reached at the first matching reward that is not held, so builder2 holds exactly
                // the rewards before it.
                if (builder2.Length > 0)
                {
                    builder.Append(UILabelEx.Format("已激活第{0}阶奖励\\n", new object[] { builder2.ToString().TrimEnd(new char[] { '，' }) }));
                }
                else
                {
                    builder.Append(UILabelEx.Get("未激活任何奖励\\n"));
                }
                builder.Append(UILabelEx.Get("下一个神秘奖励需要：\\n"));
                for (int j = 0; j < enchantReward.cEnchantGroup.Length; j++)
                {
                    if (enchantReward.cEnchantGroup[j] > 0)
                    {
                        // cEnchantGroup holds three entries per bid: j = 4 gives bid 2 and idx 2.
                        int bid = (j / 3) + 1;
                        int idx = (j % 3) + 1;
                        CMD_G_EnchantData data = PlayerData.MyData.GetData<CMD_G_EnchantData>(15, GlobalMethod.CombineInt32(bid, idx));
                        // With no stored record for this bid/idx, grade -1 is used, so progress
                        // shows as 0/required.
                        if (data.iBID == 0)
                        {
                            data.iBID = bid;
                            data.iIDX = idx;
                            data.iGrade = -1;
                        }
                        // The color tag is argument {3} but is written first; [-] ends the color
                        // after the progress.
                        builder.AppendFormat("{3}{0}: {1}/{2}[-] ", new object[] { UILabelEx.Get(GWord.liEnchantIdx[idx - 1]), data.iGrade + 1, enchantReward.cEnchantGroup[j], list[idx - 1] });
                    }
                }
                break;
            }
            num2++;
        }
        // If the loop ended on a failed lookup (every matching reward held, or none exists),
        // builder is empty and so is the description.
        this.m_lbDesc.text = builder.ToString().TrimEnd(new char[] { ' ' });
        builder = new StringBuilder();
        num = 0;
        // Only nonzero totals are shown, in map order; totals beyond the number of labels are
        // dropped.
        foreach (KeyValuePair<int, float> pair in xmap)
        {
            if ((pair.Value != 0f) && (num < this.m_lbAdds.Length))
            {
                this.m_lbAdds[num++].text = EquipmentTip.AttrInfoFormat(pair.Key, pair.Value, 0, 0f, false);
            }
        }
    }

    void ClickExit()
    {
        OnClose();
    }
}
