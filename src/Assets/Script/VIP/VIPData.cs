/*
 * Static store of the player's VIP state as last sent by the server, plus queries over the VIP
 * script tables. The remaining time is derived from the receive moment, so it counts down without
 * further messages. Privilege lookups go grade to privilege list to privilege rows and match by
 * type. Expire and GiftReceived change the stored copy directly.
 */
using UnityEngine;

/// <summary>
/// 自己的 VIP 数据: 服务器发来的 VIP 等级, 剩余时间, 今日礼包;
/// 等级的配置(G_VipType)和特权(G_VipPriList, G_VipPrivilege)从脚本表读.
/// </summary>
public class VIPData
{
	private static CMD_G_VipInfo m_info;
	/// <summary>
	/// Uses realtimeSinceStartup, which keeps counting while the game is paused or its time is
	/// scaled.
	/// </summary>
	private static float m_fRecvTime;		// 收到信息的时刻, 用来算剩余时间

	public static void SetData(CMD_G_VipInfo info)
	{
		m_info = info;
		m_fRecvTime = Time.realtimeSinceStartup;
	}

	/// VIP 到期
	public static void Expire()
	{
		// Grade 0 makes IsVIP false, which also zeroes GetGiftID and empties GetVipType.
		m_info.iVipGrade = 0;
		m_info.lLeftTime = 0;
		m_info.iGiftID = 0;
	}

	/// 今天的礼包已领取
	public static void GiftReceived()
	{
		m_info.iGiftID = 0;
	}

	public static int GetGrade()
	{
		return m_info.iVipGrade;
	}

	public static bool IsVIP()
	{
		return m_info.iVipGrade > 0;
	}

	/// 已是最高等级的 VIP
	public static bool IsVIPFull()
	{
		G_VipGradeList list = new G_VipGradeList();
		ScriptInfo.GetVipGradeList(ref list);
		int iMax = 0;
		for (int i = 0; i < list.iGradeNum; ++i)
		{
			if (list.iGradeList[i] > iMax)
				iMax = list.iGradeList[i];
		}
		// The max is taken over all configured grades; with no VIP the result is false, even if
		// the table's highest grade is 0.
		return IsVIP() && m_info.iVipGrade >= iMax;
	}

	/// 剩余时间(秒)
	public static long GetLeftTime()
	{
		// For example, 3600 seconds received at 100 s, read at 400.5 s, gives 3600 - 300 = 3300.
		// The result is clamped at 0 once expired.
		long left = m_info.lLeftTime - (long)(Time.realtimeSinceStartup - m_fRecvTime);
		return left > 0 ? left : 0;
	}

	/// 今天可领的礼包, 0 = 已领取(或不是 VIP)
	public static int GetGiftID()
	{
		return IsVIP() ? m_info.iGiftID : 0;
	}

	public static G_VipType GetVipType()
	{
		G_VipType vipType = new G_VipType();
		// A non-VIP gets a default struct.
		if (IsVIP())
			ScriptInfo.GetVipTypeInfo(m_info.iVipGrade, ref vipType);
		return vipType;
	}

	/// 等级 iGrade 中 eType 类的特权, 有时返回 true
	public static bool GetPrivilege(int iGrade, E_VIP_Define eType, ref G_VipPrivilege pri)
	{
		// Grade 0 or below has no privileges, so no lookup is done.
		if (iGrade <= 0)
			return false;
		G_VipPriList priList = new G_VipPriList();
		ScriptInfo.GetVipPriList(iGrade, ref priList);
		for (int i = 0; i < priList.iPriNum; ++i)
		{
			G_VipPrivilege info = new G_VipPrivilege();
			// The first privilege in the grade's list with the matching type wins; rows whose
			// lookup returns zero are skipped.
			if (ScriptInfo.GetVipPrivilege(priList.iPriList[i], ref info) != 0 && info.iPriType == (int)eType)
			{
				pri = info;
				return true;
			}
		}
		return false;
	}

	/// 自己的 eType 类特权, 没有时 iPriType 为 VIP_NOT_THIS_PRI, fPriProperty 为 0
	public static G_VipPrivilege GetPrivilegeByType(E_VIP_Define eType)
	{
		G_VipPrivilege pri = new G_VipPrivilege();
		if (!GetPrivilege(m_info.iVipGrade, eType, ref pri))
			pri.iPriType = (int)E_VIP_Define.VIP_NOT_THIS_PRI;
		return pri;
	}

	/// 自己的 eType 类特权的值, 没有时为 0
	public static float GetPrivilegeInfoByType(E_VIP_Define eType)
	{
		return GetPrivilegeByType(eType).fPriProperty;
	}

	/// 有 eType 类特权的最低 VIP 等级, 没有时为 -1
	public static int GetVipGradeByPrivilegeType(E_VIP_Define eType)
	{
		G_VipPrivilege pri = new G_VipPrivilege();
		return GetVipGradeByPrivilegeType(eType, ref pri);
	}

	public static int GetVipGradeByPrivilegeType(E_VIP_Define eType, ref G_VipPrivilege pri)
	{
		G_VipGradeList list = new G_VipGradeList();
		ScriptInfo.GetVipGradeList(ref list);
		int iFound = -1;
		for (int i = 0; i < list.iGradeNum; ++i)
		{
			int iGrade = list.iGradeList[i];
			G_VipPrivilege info = new G_VipPrivilege();
			// The grade comparison runs before the lookup, so higher grades skip the table work
			// once a lower match is found. With grades [1, 2, 3] and the privilege at 2 and 3, the
			// result is 2.
			if ((iFound == -1 || iGrade < iFound) && GetPrivilege(iGrade, eType, ref info))
			{
				iFound = iGrade;
				pri = info;
			}
		}
		return iFound;
	}

	/// 强化没有冷却
	public static bool GetCanStrengNoCost()
	{
		// True when the current grade has a privilege of this type, whatever its value.
		return GetPrivilegeByType(E_VIP_Define.VIP_PRIVILEGE_CLODDOWN).iPriType != (int)E_VIP_Define.VIP_NOT_THIS_PRI;
	}

	/// 开了神兽的 VIP 技能槽
	public static bool GetPetSkill()
	{
		return GetPrivilegeByType(E_VIP_Define.VIP_PRIVILEGE_PET_SKILL).iPriType != (int)E_VIP_Define.VIP_NOT_THIS_PRI;
	}
}
