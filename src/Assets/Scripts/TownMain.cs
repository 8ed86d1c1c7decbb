using UnityEngine;

/// <summary>
/// 城镇场景：领主数据
/// </summary>
public class TownMain : MonoBehaviour
{
    static CMD_G_MasterData m_masterInfo;

    /// <summary>
    /// 内政加成
    /// </summary>
    public static float DomesticRat = 1f;

    public static CMD_G_MasterData MasterInfo
    {
        get { return m_masterInfo; }
    }

    public static string MasterName
    {
        get { return Converter.RealTrim(m_masterInfo.cNickName ?? string.Empty); }
        set { m_masterInfo.cNickName = value; }
    }

    public static CMD_G_MasterData GetMasterInfo()
    {
        return m_masterInfo;
    }

    public static void SetMasterInfo(CMD_G_MasterData info, bool bUpdate = true)
    {
        m_masterInfo = info;
        if (bUpdate)
        {
            Debug.Log(string.Format("Master {0}: grade {1}, gold {2}, diamond {3}", MasterName, info.iGrade, info.iGold, info.iDiamond));
        }
    }

    /// <summary>
    /// 按资源类型(ScriptInfo.VALUE_TYPE_*)取领主数据
    /// </summary>
    public static int GetDataByType(ref CMD_G_MasterData info, int iType)
    {
        switch (iType)
        {
            case ScriptInfo.VALUE_TYPE_GOLD: return info.iGold;
            case ScriptInfo.VALUE_TYPE_DIAMOND: return info.iDiamond;
            case ScriptInfo.VALUE_TYPE_WORKER: return info.iWorker;
            case ScriptInfo.VALUE_TYPE_FOOD: return info.iFood;
            case ScriptInfo.VALUE_TYPE_STAMINA: return info.iStamina;
            case ScriptInfo.VALUE_TYPE_TALENTNUM: return info.iPotential;
            case ScriptInfo.VALUE_TYPE_MASTERLEVEL: return info.iGrade;
            case ScriptInfo.VALUE_TYPE_RANKLEVEL: return info.iRank;
            case ScriptInfo.VALUE_TYPE_CIVILILEVEL: return info.iCiviliGrade;
            case ScriptInfo.VALUE_TYPE_MASTERXP: return info.iGradeXp;
            case ScriptInfo.VALUE_TYPE_RANKXP: return info.iRankXp;
            case ScriptInfo.VALUE_TYPE_CIVILIXP: return info.iCiviliNum;
        }
        return 0;
    }

    /// <summary>
    /// 按资源类型设领主数据，返回与原值之差
    /// </summary>
    public static int SetDataByType(int iType, int iValue, ref CMD_G_MasterData info)
    {
        int iOld = GetDataByType(ref info, iType);
        switch (iType)
        {
            case ScriptInfo.VALUE_TYPE_GOLD: info.iGold = iValue; break;
            case ScriptInfo.VALUE_TYPE_DIAMOND: info.iDiamond = iValue; break;
            case ScriptInfo.VALUE_TYPE_WORKER: info.iWorker = iValue; break;
            case ScriptInfo.VALUE_TYPE_FOOD: info.iFood = iValue; break;
            case ScriptInfo.VALUE_TYPE_STAMINA: info.iStamina = iValue; break;
            case ScriptInfo.VALUE_TYPE_TALENTNUM: info.iPotential = iValue; break;
            case ScriptInfo.VALUE_TYPE_MASTERLEVEL: info.iGrade = iValue; break;
            case ScriptInfo.VALUE_TYPE_RANKLEVEL: info.iRank = iValue; break;
            case ScriptInfo.VALUE_TYPE_CIVILILEVEL: info.iCiviliGrade = iValue; break;
            case ScriptInfo.VALUE_TYPE_MASTERXP: info.iGradeXp = iValue; break;
            case ScriptInfo.VALUE_TYPE_RANKXP: info.iRankXp = iValue; break;
            case ScriptInfo.VALUE_TYPE_CIVILIXP: info.iCiviliNum = iValue; break;
        }
        return iValue - iOld;
    }
}
