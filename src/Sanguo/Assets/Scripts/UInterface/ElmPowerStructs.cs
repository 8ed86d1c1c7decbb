/*
 * Wraps native ScriptModule lookups that fill a config struct passed by ref, giving each table a
 * Get method that returns the filled struct. Only GetElmMarrow checks the native result, logging
 * an error unless it is 1. The other wrappers return the struct regardless of what the native call
 * reported.
 */
using System.Runtime.InteropServices;

/// <summary>
/// 元素之力的配置表(ScriptModule): 纹章精华, 微粒, 纹章升级, 战旗; 纹章属性和额外战斗力的计算.
/// </summary>
public class ElmPowerStructs
{
	[DllImport("ScriptModule")]
	public static extern int G_GetElmMarrow(int iID, ref G_ElmMarrow marrow);

	[DllImport("ScriptModule")]
	public static extern int G_GetElmRubble(int iID, ref G_ElmRubble rubble);

	/// 纹章升级规则 iRule 的 iLevel 级
	[DllImport("ScriptModule")]
	public static extern int G_GetElmUpgrade(int iRule, int iLevel, ref G_ElmUpgrade upgrade);

	[DllImport("ScriptModule")]
	public static extern int G_GetBattleFlag(int iLevel, ref G_BattleFlag flag);

	/// iLevel 级纹章的属性值(基础值 fValue)
	[DllImport("ScriptModule")]
	public static extern float G_CalcElmAttr(int iLevel, float fValue);

	/// 吞噬型纹章(基础经验为负)在 iLevel 级的额外战斗力
	[DllImport("ScriptModule")]
	public static extern float G_CalcExFighting(int iBaseExp, int iLevel);

	public static G_ElmMarrow GetElmMarrow(int iID)
	{
		G_ElmMarrow marrow = new G_ElmMarrow();
		// A result other than 1 is logged with the ID, but the struct is still returned to the
		// caller.
		if (G_GetElmMarrow(iID, ref marrow) != 1)
		{
			UnityEngine.Debug.LogError("error elm marrow id = " + iID);
		}
		return marrow;
	}

	public static G_ElmRubble GetElmRubble(int iID)
	{
		G_ElmRubble rubble = new G_ElmRubble();
		G_GetElmRubble(iID, ref rubble);
		return rubble;
	}

	public static G_ElmUpgrade GetElmUpgrade(int iRule, int iLevel)
	{
		G_ElmUpgrade upgrade = new G_ElmUpgrade();
		G_GetElmUpgrade(iRule, iLevel, ref upgrade);
		return upgrade;
	}

	public static G_BattleFlag GetBattleFlag(int iLevel)
	{
		G_BattleFlag flag = new G_BattleFlag();
		G_GetBattleFlag(iLevel, ref flag);
		return flag;
	}
}
