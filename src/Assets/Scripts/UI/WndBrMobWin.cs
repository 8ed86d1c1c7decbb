/*
 * Fills the mob victory page. Reward amounts become "+value" labels, and the drop list is built by
 * GoodsText, which the PVP win page also uses. Star sprites are lit up to the earned star count.
 */
using UnityEngine;

/// <summary>
/// 战斗结果：打怪胜利页，显示星级、经验、金币、钻石、潜能、技能点与掉落物品
/// </summary>
public class WndBrMobWin : MonoBehaviour
{
    public UILabel m_lbExp;
    public UILabel m_lbGold;
    public UILabel m_lbDiamond;
    public UILabel m_lbPotential;
    public UILabel m_lbSkillPoint;
    public UILabel m_lbGoods;
    public GameObject m_goStars;

    public void SetData(CMD_G_FightingReward fr, int starMax)
    {
        m_lbExp.text = "+" + fr.iExperience;
        m_lbGold.text = "+" + fr.iGold;
        m_lbDiamond.text = "+" + fr.iDiamond;
        m_lbPotential.text = "+" + fr.iPotential;
        m_lbSkillPoint.text = "+" + fr.iSkillPoint;
        m_lbGoods.text = GoodsText(fr.iGoods, fr.iGoodsCount);

        // Expects children named Star1 to StarN under m_goStars, where N is starMax. With starMax
        // 3 and iStarCount 2, Star1 and Star2 get the lit sprite and Star3 gets the unlit one.
        for (int i = 0; i < starMax; i++)
        {
            UISprite star = m_goStars.transform.FindChild("Star" + (i + 1)).GetComponent<UISprite>();
            star.spriteName = i < fr.iStarCount ? "xing_1" : "xing_0";
        }
    }

    /// <summary>
    /// 掉落物品：每行 名字 x数量
    /// </summary>
    public static string GoodsText(int[] goods, int[] counts)
    {
        string text = string.Empty;
        if (goods == null)
            return text;
        for (int i = 0; i < goods.Length; i++)
        {
            // Zero IDs are skipped. A missing count defaults to 1, and an item not found in the
            // table uses its numeric ID as its name.
            if (goods[i] == 0)
                continue;
            G_ItemBase item = new G_ItemBase();
            string name = ScriptInfo.GetItemBase(goods[i], ref item) ? Converter.Bytes2String(item.szName) : goods[i].ToString();
            int count = counts != null && i < counts.Length ? counts[i] : 1;
            text += (text.Length > 0 ? "\n" : string.Empty) + name + " x" + count;
        }
        return text;
    }
}
