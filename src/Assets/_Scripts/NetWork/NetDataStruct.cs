/*
 * Value-type records for combat stats, resources, teams, scenes, pets, PvP users, rankings and
 * names. Most use 4-byte packing with fixed-size inline strings and arrays, so marshaling can map
 * a flat byte block onto them field by field. Each ByValTStr string becomes a fixed character
 * buffer ending in a terminator, and each ByValArray becomes a fixed run of elements inside the
 * struct. Field order sets the byte offsets, so reordering, resizing or inserting a field shifts
 * every later offset. Structs without StructLayout still get sequential layout, which C# gives
 * structs by default.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public struct tagAttr
{
    public int iAID;
    public float fValue;
};

public struct tagStatus
{
    public int iSID;
    public float fValue;
    public float fIncValue;
};

public struct tagMaterial
{
    public int iMID;
    public int iCount;
};

/// <summary>
/// Marshals to 120 bytes: eight ints, six floats and four more ints take 72, the 8-int status array
/// takes 32, and the four trailing fields take 16.
/// </summary>
public struct MasterCombatStatus
{
    public int iMaxHP;			//最大HP
    public int iMaxMP;			//最大MP
    public int iCurrentHP;
    public int iCurrentMP;
    public int iStrength;
    public int iAgility;
    public int iIntellect;
    public int iSpirit;
    public float fHitRate;		//命中
    public float fDodgeRate;		//闪避
    public float fCritRate;		//暴击
    public float fResilient;		//韧性
    public float fDmgIncPercent;	//增伤
    public float fDmgDecPercent;	//免伤
    public int iAttack;
    public int iDefence;
    public int iHPRecover;
    public int iMPRecover;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public int[] iStatus;		//对应的是Status表里的ID为索引
    public float fHPPersent;
    public int exFightingPower;
    public float fEquipPercent;//装设百分比加成
    public float fSpeed;//攻速
}


/// <summary>
/// The combat status is embedded by value after two 4-byte fields, so the whole record is 8 + 120 =
/// 128 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct MasterFightAdd
{
    public uint dwUserID;
    public int iType;
    public MasterCombatStatus mcs;
};

/// <summary>
/// Eleven 4-byte fields, 44 bytes with no padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct ResActive
{
    public int      iSceneID;                       //资源所在场景ID
    public int      iSpot;                           //资源所在位置
    public int      iResEffect;                     //加成类型1.资源固定加成2.资源百分比加成3.资源存储量加成
    public int      iProductType;                   //产出物类型1.资源2.物品
    public int      iResID;                         //产出的资源类型
    public int      iProductNum;                    //产出数量
    public int      iProductTime;                   //产出时间单位(分)（5分钟或10分85%短线重连钟）
    public int      iProtectTime;                   //保护时间（秒）（默认5分钟）
    public int      iFocusOccupyACTVType;           //攻方与守方的同时消费。根据消费的倍率，重算产出时间
    public int      iFocusOccupyACTVNum;            //攻方消费的精力数
    public float    fProductMultiple;               //战斗配置的收益倍率
};


/// <summary>
/// A 4-byte id followed by a 32-byte name, 36 bytes when marshaled; the name keeps at most 31
/// characters.
/// </summary>
public struct ResFightTeamInfo
{
    public uint dwTeamID;                             //战队ID
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cName;							//战队名
};


/// <summary>
/// An id, a 32-byte nickname, then two ints: 44 bytes.
/// </summary>
public struct ResFightTeamMemInfo
{
    public uint dwUserID;							//成员userID	
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cNickName;                        //成员昵称
    public int iOccupation;                         //成员职业
    public int iFightingPower;                      //成员战力
};


/// <summary>
/// The 2-byte port at offset 64 is followed by two padding bytes, so iSid starts at 68 and iIndex
/// at 72, for 76 bytes in total.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct SaveValidate
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cAddr;		//AS服务器IP
    public UInt16 wPort;		//AS服务器端口
    public int iSid;		//HTTP消息包识别
    public int iIndex;		//保存校验值
};

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct SceneInfo
{
    public int iWorldSceneID;
    public int iSceneID;		//副本ID
    public int iDifficulty; //副本难度
    public int iSceneStar; //3星评价
    public int iFightingNum; //副本挑战次数
};

/// <summary>
/// Wraps a SceneInfo by value together with an open flag. It has no layout attributes, so the bool
/// marshals at the default four-byte size.
/// </summary>
public struct SceneInfoEx
{
    public SceneInfo sceneInfo;
    public bool isOpen;
};


/// <summary>
/// Four ints and then a 6-int skill array, 40 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct PetInfo
{
    public int iPetID;
    public int iChangeID;
    public int iGrade;
    public int iExp;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public int[] iSkillID;
};


/// <summary>
/// The name ends at offset 44, where the one-byte fighting flag sits, and three padding bytes push
/// iContinuousWin to 48. The later arrays hold 6, 7 and 18 entries of other structs, and their
/// sizes set the remaining offsets.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct PVPUserInfo
{
    public uint dwUserID;
    public int iGrade;
    public int iOccupation;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    public byte bFightingStatus;//是否处于战斗中
    public int iContinuousWin;//连胜
    public int iRanking;//排名
    public int iPrestige;//声望
    public int iMaxHP;
    public int iMaxMP;
    public int iAttack;
    public int iDefence;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public CMD_G_ItemData[] EquipedItemData;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public CMD_G_EquipData[] EquipmentInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public CMD_G_ItemData[] EquipedElmData;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public CMD_G_ElmAttr[] ElmAttrInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public CMD_G_BattleFlag[] BattleFlag;//战备旗
    public PetInfo pi;
    public CMD_G_ItemData PetEquipedItemData;
    public CMD_G_EquipData PetEquipmentInfo;
    public Int32 iFightingPower;
    public Int32 iAllFightingPower;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
    public CMD_G_EnchantData[] enchantData;
    public Int32 iVIPLevel;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cFightTeam;
    public Int32 iRank;
    public int iTitleId;
};

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_CSFightRecord
{
    public uint dwUserID;							//玩家ID
    public int iFightType;							//战斗类型	
    public uint dwFightID;							//战斗ID
    /// <summary>
    /// All three names take NeConstDefine.MAX_NAME_LENGTH as their buffer size, which the attribute
    /// requires to be a compile-time constant.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NeConstDefine.MAX_NAME_LENGTH)]
    public string cPerson1Name;		//玩家1
    public int iPersonLevel1;				//玩家1等级
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NeConstDefine.MAX_NAME_LENGTH)]
    public string cPerson2Name;		//玩家2
    public int iPersonLevel2;				//玩家2等级
    public int iCSTime;									//发生时间
    public int iFightResult;              //是否胜利 1
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NeConstDefine.MAX_NAME_LENGTH)]
    public string cTeamName;		//战队名
};


/// <summary>
/// The flag byte at offset 12 is followed directly by the eight reward bytes at 13 to 20, and the
/// struct is padded to 24 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct WorldSceneInof
{
    public int iDuplicateID;    // 副本ID
    public int iSceneID;
    public uint dwUserID;
    public byte bOpenScene;  //是否 开启副本 时间到开启  消费钻石开启
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public byte[] bReward;   //领取星级奖励，可以获取的类别为[0]与[1]  0已领取， 1可领取， 2不可领取
};


public enum PresentType
{
    PresentType_Res = 1,
    PresentType_Item = 2,
};

// 宝箱奖励. //
public struct TreasurePosition
{
    public Treasure treasure;
    public int iEventID;
}


public struct NumberScience
{
    public uint dwUserID;
    public int iScienceID;
    public int iScienceGrade;
};

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct WallAddition
{
    public int iID;
    public int iGrade;
};

/// <summary>
/// A 32-byte team name followed by three 4-byte fields, 44 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct TeamSeek
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cTName;       /**< 战队名称 */
    public int iFightResult;    /**< 是否胜利 1 */
    public uint dwUserID;    /**< 玩家ID */
    public int iType;            /**< 侦查目标类型，1：玩家 2：战队 3：资源*/
};

/// <summary>
/// Has no StructLayout but still marshals sequentially: an int and then two 4-int arrays, 36 bytes.
/// </summary>
public struct SeekInfo
{
    public int iType;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iNum;
};



/// <summary>
/// An id, a 32-byte name, then four ints: 52 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct RankingInfo
{
    public uint dwDstUserId; // 排行榜玩家ID
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string CUserName;// 玩家名称
    public int iGrade;// 玩家等级
    public int iRank;// 玩家排名
    public int iPrestige;// 玩家声望
    public int iOccupation;// 玩家职业
};

/// <summary>
/// A 33-byte buffer, so it holds up to 32 characters plus the terminator.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct SCPvPRecordIndex
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cIndex;//6位数字字符
};

/// <summary>
/// Holds exactly 256 raw bytes, with no structure given here.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct TotalInfo
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cInfo;
};

/// <summary>
/// Sequential by default: an id, a 32-byte name and three ints, 48 bytes.
/// </summary>
public struct UserInfo
{
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    public int iOccupation;
    public int iLevel;
    public int iStatus;
};

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct UserName
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
};

/// <summary>
/// The four 4-byte fields end at 16 and the 33-byte name runs to 49. Padding moves iGameServerID to
/// 52, the second 33-byte name ends at 89, and the total rounds up to 92.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct UserReadyInfo
{
    public int iPersonPowerId;
    public int iPersonPowerGrade;
    public int iPersonPowerXp;
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserName;
    public int iGameServerID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cFightTeamName;
};
