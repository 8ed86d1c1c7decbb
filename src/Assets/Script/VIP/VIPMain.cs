/*
 * Static helpers over the VIP script tables. They give a grade's name and privilege text, and find
 * the lowest grade whose privilege list holds the privilege tied to a building or product ID. They
 * also check that requirement against the player's grade, with a toast for products that are still
 * locked.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// VIP 等级与特权的说明, 以及要 VIP 才能开的建筑/生产的判断
/// </summary>
public class VIPMain
{
	/// VIP 等级的名字
	public static string GetVipName(int iGrade)
	{
		G_VipType vipType = new G_VipType();
		// A zero return means the grade is unknown, giving an empty name.
		if (ScriptInfo.GetVipTypeInfo(iGrade, ref vipType) == 0)
			return string.Empty;
		return UILabelEx.Get(Converter.RealTrim(vipType.cName));
	}

	/// VIP 等级的特权说明, 一条一行
	public static string GetVipPrivilegeDesc(int iGrade)
	{
		G_VipPriList priList = new G_VipPriList();
		ScriptInfo.GetVipPriList(iGrade, ref priList);
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < priList.iPriNum; ++i)
		{
			G_VipPrivilege pri = new G_VipPrivilege();
			if (ScriptInfo.GetVipPrivilege(priList.iPriList[i], ref pri) == 0)
				continue;
			if (sb.Length > 0)
				sb.Append("\n");
			// Each line is the privilege ID's string followed by its description; rows that fail
			// to load are left out.
			sb.Append(GlobalMethod.getIDStr(pri.iPriID)).Append(UILabelEx.Get(Converter.RealTrim(pri.cPrides)));
		}
		return sb.ToString();
	}

	/// VIP 等级的特权条数
	public static int GetVipRrivilegeCount(int iGrade)
	{
		G_VipPriList priList = new G_VipPriList();
		ScriptInfo.GetVipPriList(iGrade, ref priList);
		return priList.iPriNum;
	}

	/// 建筑(或生产) iID 要哪个 VIP 等级才能开: 有特权(VIP_PRIVILEGE_BUILD)的值为 iID 时, 为有它的最低等级, 否则 0
	public static int GetOpenVipGrade(int iID)
	{
		int iPriID = ScriptInfo.GetVipPriIDByBuildID(iID);
		// A zero privilege ID means the building needs no VIP, so 0 is returned without scanning.
		if (iPriID == 0)
			return 0;
		G_VipGradeList list = new G_VipGradeList();
		ScriptInfo.GetVipGradeList(ref list);
		int iFound = 0;
		for (int i = 0; i < list.iGradeNum; ++i)
		{
			int iGrade = list.iGradeList[i];
			G_VipPriList priList = new G_VipPriList();
			ScriptInfo.GetVipPriList(iGrade, ref priList);
			for (int j = 0; j < priList.iPriNum; ++j)
			{
				// The lowest grade whose list contains the privilege wins; if grades 3 and 5 both
				// list it, the result is 3. The result stays 0 when no grade lists it.
				if (priList.iPriList[j] == iPriID && (iFound == 0 || iGrade < iFound))
					iFound = iGrade;
			}
		}
		return iFound;
	}

	/// 建筑是否已开放(不要 VIP 或 VIP 等级够了); vip 为要的等级
	public static bool CheckBuildingOpenOr(int iBuildingID, ref int vip)
	{
		vip = GetOpenVipGrade(iBuildingID);
		// Unlocked when no grade is required or the player's grade reaches it; vip is set either
		// way.
		return vip == 0 || VIPData.GetGrade() >= vip;
	}

	public static bool CheckBuildingOpenOr(int iBuildingID)
	{
		int vip = 0;
		return CheckBuildingOpenOr(iBuildingID, ref vip);
	}

	/// 生产是否已开放, 没开放时提示要的 VIP
	public static bool CheckProductOpenOr(int iProductID)
	{
		int vip = 0;
		if (CheckBuildingOpenOr(iProductID, ref vip))
			return true;
		// The toast names the grade that is required.
		Toast.Show("需要VIP[ff0000]" + GetVipName(vip) + "[-]才能开启", null, "DynamicPrefabs/UIToast/Toast");
		return false;
	}

	/// 龙穴的生产是否已开放, 没开放时提示要的 VIP
	public static bool CheckCaveProductOpenOr(int iProductID)
	{
		// Cave products use the same rule as other products.
		return CheckProductOpenOr(iProductID);
	}
}
