/*
 * Init copies one CMD_G_WorldBossUserInfo record into the four labels, formatting damage with
 * HurtTxt.
 */
using UnityEngine;

/// <summary>
/// BOSS伤害排名的一行: 名次、名字、伤害和伤害百分比
/// </summary>
public class BossRankingInfo : MonoBehaviour
{
    public UILabel lbRanking;
    public UILabel lbName;
    public UILabel lbHurt;
    public UILabel lbPercent;

    /// 伤害值的显示: 过万以"万"为单位
    public static string HurtTxt(int iHurt)
    {
        if (iHurt >= 10000)
        {
            // 123456 shows as 12.3 plus the unit; 9999 stays 9999.
            return (iHurt / 10000f).ToString("0.0") + UILabelEx.Get("万");
        }
        return iHurt.ToString();
    }

    public void Init(CMD_G_WorldBossUserInfo info)
    {
        lbRanking.text = info.iRanking.ToString();
        lbName.text = Converter.Bytes2String(info.cNickName);
        lbHurt.text = HurtTxt(info.iHurtValue);
        // The share arrives as a fraction: 0.1234 shows as 12.34%.
        lbPercent.text = (info.fHurtPercent * 100).ToString("0.00") + "%";
    }
}
