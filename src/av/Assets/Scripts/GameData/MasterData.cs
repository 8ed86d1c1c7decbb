/// <summary>
/// Defines fixed-layout record structs for game data: events, fight teams, armies, bosses,
/// buildings, items, shops, scenes and monsters. It also defines two id callback delegates and one
/// caption constant. No struct has methods; each is a row shape. C# gives structs sequential layout
/// by default, and G_ItemTitle sets Pack = 4, so field order and declared types fix every byte
/// offset when a record is marshaled. Text and fixed lists are ByValArray or ByValTStr blocks of a
/// set length stored inline, so changing a SizeConst or inserting a field moves every later field.
/// Structs refer to one another only through plain id fields, and nothing here checks those links.
/// </summary>
public delegate void FunApply(uint id);
/// <summary>
/// Same id callback as FunApply with a name string added, so one handler call receives both the id
/// and its text.
/// </summary>
public delegate void FunApplyName(uint id, string strName);

public static class GText
{
    /// <summary>
    /// A const is copied into each referencing call site at compile time, so code built against it
    /// keeps the old text until that code is rebuilt.
    /// </summary>
    public const string txtClanCreateCaption = "创建战队";
}

#region 活动事件 CS
/// <summary>
/// Four 4-byte fields in declaration order make a 16-byte record; iProperty1 is read as an int and
/// fProperty2 as a float, so a source row must hold them in that order and type.
/// </summary>
public struct G_ActiveEventData
{
    public int iAEID;                           //活动ID
    public int iType;                           //活动类型
    public int iProperty1;                      //属性1
    public float fProperty2;                    //属性2
}

/// <summary>
/// Sixteen ints, 64 bytes: the id, six resource amounts, four item id/count pairs as separate
/// fields (pair n is iPropIDn with iPropNumn), then iDiamod last.
/// </summary>
public struct G_ActiveEventReward
{
    public int iAEID;                           //活动ID
    public int iGold;
    public int iFood;
    public int iXP;
    public int iTalent;
    public int iPrestige;
    public int iStamina;
    public int iPropID1;
    public int iPropNum1;
    public int iPropID2;
    public int iPropNum2;
    public int iPropID3;
    public int iPropNum3;
    public int iPropID4;
    public int iPropNum4;
    public int iDiamod;
}

/// <summary>
/// Text is kept as raw byte blocks rather than strings, so readers must decode it. Marshaled
/// offsets: iType 0, cName 4, cDescript 36, cDescript2 292, cPicName 548, iVipGrade 580 through
/// iSortID 592, for 596 bytes in all.
/// </summary>
public struct G_ActiveEventType
{
    public int iType;                           //活动类型

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cName;                        //名字

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDescript;                    //描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDescript2;                   //描述2

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cPicName;                     //图片名字

    public int iVipGrade;
    public int iGradeDown;
    public int iGradeUp;
    public int iSortID;
}
#endregion

#region 战队版数据配置 CS
//服务端规则版本号
public struct G_FightTeamResCount
{
    /// <summary>
    /// Two ints, 8 bytes per row.
    /// </summary>
    public int iGrade;
    public int iResCount;
};

/// <summary>
/// Twelve bytes; iDuration is in minutes, so 90 means an hour and a half, and converting to seconds
/// multiplies by 60.
/// </summary>
public struct G_FightTeamRecruit
{
    public int iIndex;		// 序号
    public int iDiamod;		// 钻石
    public int iDuration;	// 时间，单位为分钟
}

/// <summary>
/// Eleven ints fill bytes 0–43, cBossDes runs 44–299, and iBossFistReward sits at 300, for 304
/// bytes; inserting an int before cBossDes shifts both the description and the last field by 4.
/// </summary>
public struct G_FightTeamUpgrade
{
    public int iTeamGrade;
    public int iType; // 受G_TeamType的约束
    public int iKillBoss;
    public int iItemGroupID;
    public int iPeopleNum;
    public int iResoureSpot;
    public int iOpenBoss;
    public int iRecommendFight;
    public int iBossReward;
    public int iBossExpend;
    public int iBossFightExpend;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cBossDes;				//Boss描述

    public int iBossFistReward; // 第一次击杀奖励
}

/// <summary>
/// Three ints, two floats and an int make 24 bytes; the degree and fund amounts are floats, so
/// fractional values such as 0.5 can be stored.
/// </summary>
public struct G_FightTeamDonate
{
    public int iIndex;	            // 序号
    public int iDonateID;	        // 捐赠rand_item信息
    public int iDonateType;	        // 1为普通捐赠，2为联如捐赠
    public float fDonateDeg;		// 捐赠度
    public float fFightTeamRes;	    // 战队资金
    public int iDailyLimit;		    // 每日捐赠次数限制
}

/// <summary>
/// Offsets: iBlessID 0, cName 4, cDescribe 36, cPicName 292, then eight 4-byte fields from
/// iMaxGrade at 324 to iUpGradeRule at 352, for 356 bytes.
/// </summary>
public struct G_FightTeamBless
{
    public int iBlessID;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cName;                    //Bless名字

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDescribe;                //描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cPicName;                 //图片名字

    public int iMaxGrade;                   //最大等级
    public int iTeamGrade;                  //要求的战队等级
    public int iPreBless;                   //前提Bless
    public int iAdditionType;               //TEAM_BlessAddType
    public int iAdditionObj;                //影响类型
    public int iAttrID;                     //ATTRID
    public float fAttrVal;                  //影响数值
    public int iUpGradeRule;                //升级规则用的Rule ID
}

/// <summary>
/// Five 4-byte fields, 20 bytes, with fSuccessPer the only float.
/// </summary>
public struct G_BlessUpgrade
{
    public int iBlessID;                    //Bless ID
    public int iGrade;                      //等级
    public int iExpend;                     //消耗
    public float fSuccessPer;               //成功率
    public int iTeamGrade;                  //要求的战队等级
}
#endregion

#region 技能升级 CS
//技能升级
public struct G_CSActivityInfo
{
    /// <summary>
    /// One int plus the 257-byte block is 261 bytes, and sequential layout rounds that up to a
    /// multiple of 4, so the record takes 264 bytes with 3 padding bytes at the end.
    /// </summary>
    public int iActiveID;						//0 用户信息
	
	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 257 )]
    public byte[] cDes;							//描述
}
//战力鼓舞
public struct G_CSFightInspire
{
    /// <summary>
    /// Offsets: four ints at 0–15, iPowerID at 16–31, iNum at 32–47 and cIcon at 48–80, so 81 bytes
    /// round up to 84.
    /// </summary>
    public int iInspireID;			//gm_constance.h中G_Column
    public int iGrade;				//对应CS_FightInspire的级别
    public int iCostID;				//消耗物品
    public int iExp;				//放入的经验

    /// <summary>
    /// iPowerID and iNum both have 4 inline slots, so one index from 0 to 3 is valid for both.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iPowerID;			//启用的战力
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iNum;				//每项增加多少战力

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 33)]
    public byte[] cIcon;			//图标名称
}
//计费点配置
public struct G_ChargeData
{
    /// <summary>
    /// Four ints fill 0–15 and cProductID takes 65 bytes at 16–80 under the default ANSI charset.
    /// iGoodId therefore lands at 84 after 3 padding bytes and iGoodNum at 88, for 92 bytes.
    /// </summary>
    public int iPID;			//平台方发送的计费点编号
    public int iRMB;			//人民币价格
    public int iDiamond;		//获得钻石数量
    public int iExtern;			//获得额外数据
    /// <summary>
    /// ByValTStr stores the string inline with a terminating zero, so at most 64 characters survive
    /// and longer ids are cut.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 65 )]
    public string cProductID;   //苹果计费服务器ID

	public int iGoodId;			// 特定商品物品id 1999 表示加一个vip体验卡
	public int iGoodNum;		// 获得商品的数量
};
/// <summary>
/// Six 4-byte fields, 24 bytes, with fOdds the only float.
/// </summary>
public struct G_CSFightBet
{
    public int iRound;			//场次轮次
    public int iIndex;			//投注编号用于操作
    public int iResID;			//投注资源类型
    public int iNum;			//默认投注数量
    public float fOdds;			//投注赔率
    public int iRewardID;		//奖励ID
};
//六强赛奖励
public struct G_CSFinalEightReward
{
    public int iRound;			//场次轮次
    public int iWin;			//投注编号用于操作
    public int iRewardID;		//资源类型
}
#endregion

#region 弗拉格部队 CS
//弗拉格部队
public struct G_ArmyFighting
{
    /// <summary>
    /// iID at 0 and cName at 4–35, then 28 four-byte fields from offset 36, for 148 bytes. The
    /// field order and types match G_MonsterBaseInfo exactly, so the two share one layout; editing
    /// either one alone breaks that match.
    /// </summary>
    public int iID;							//标识符ID
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cName;					//TB_Name=32
    public int iType;						//FightType 战斗类型		
    public int iGrade;						//等级
    public int iBaseHP;						//基础生命
    public float fHpCeiling;                //生命上限系数
    public int iBaseMP;						//基础魔法
    public int iBasePower;					//基础力量
    public int iBaseAgile;					//基础敏捷
    public int iBaseIntelligence;			//基础智力
    public int iBaseSprite;					//基础精神
    public int iBaseAttack;					//基础攻击
    public int iBaseDefense;				//基础防御
    public float fHitRate;					//命中率
    public float fDodgeRate;				//闪避率	
    public float fToughness;				//韧性	
    public float fCritRate;					//致命几率
    public float fSpeed;					//速度
    /// <summary>
    /// Skills are four separate ints, not an array, each at its own offset; iSkill1 is at 100 and
    /// iSkill4 at 112.
    /// </summary>
    public int iSkill1;						//技能－ＳＰ技能
    public int iSkill2;						//技能－通常攻击
    public int iSkill3;						//技能－狂暴技能
    public int iSkill4;						//技能－
    public int iXP;							//经验
    public int iMoney;						//金钱
    public float fDmgIncPercent;            //伤害增加系数
    public float fDmgDecPercent;            //伤害减低系数
    public int iRewardID;					//奖励ID
    public int iRewardRate;					//爆率
    public int iEffectID;					//特效ID 关联在FightActionType里

    public int iHitSound;					//受击音效
}
#endregion

#region 兵种 CS
//兵种 CS_Army
public struct G_Army
{
    /// <summary>
    /// Offsets: iArmyID 0, cArmyName 4–67, cDescription 68–323, cResource 324–355, four ints
    /// 356–371, iItemID 372–379 and iItemNum 380–387, for 388 bytes.
    /// </summary>
    public int iArmyID;							//兵种ID							//主键ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] cArmyName;					//兵种名称

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDescription;					//兵种描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cResource;					//士兵剪影效果

    public int iArmyCampGrade;					//兵营建筑等级
    public int iAdvancedGrade;					//高级兵种条件
    public int iAdcancedSoldier;				//进化出兵力要求
    public int iGold;							//升级需要的金币

    /// <summary>
    /// iItemID and iItemNum each hold two inline ints, so index 0 or 1 is valid for both.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
    public int[] iItemID;						//升级需要的物品id 资源算与物品里[对应 GOODS_RESOURCE_BEGIN]

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
    public int[] iItemNum;                      //2物品数目
};
//兵种2级升级CS_ArmyGrade
public struct G_ArmyGrade
{
    /// <summary>
    /// Six ints, 24 bytes.
    /// </summary>
    public int iArmyID;							//兵种ID
    public int iArmyGrade;						//升级兵种级别
    public int iGold;							//需要金钱
    public int iFood;							//需要粮食
    public int iGoods;                          //需要物品库ID
    public int iCount;							//物品数量		
}
//弗拉格兵力 CS_ArmyFoodData
public struct G_AttributesReward
{
    /// <summary>
    /// After the 4-byte iID come four pairs, each an int type followed by a float amount. Each pair
    /// takes 8 bytes, for 36 bytes in all.
    /// </summary>
    public int iID;                             //ID
    public int iResType1;                       //类型1
    public float fResNum1;                      //数量1
    public int iResType2;                       //类型2
    public float fResNum2;                      //数量2
    public int iResType3;                       //类型3
    public float fResNum3;                      //数量3 
    public int iResType4;                       //类型4
    public float fResNum4;                      //数量4
}
#endregion

#region 兵营 CS
//兵营
public struct G_Barrack
{
    public int iBuildGrade;						//建筑等级
    public int iSupplyMax;						//招兵上限
};
#endregion

#region 阵型配置 CS
//阵型配置 CS_BattleArray
public struct G_BattleArray
{
    /// <summary>
    /// iBattleArrayID 0 and fHpCeiling 4, then four int increases at 8–23 and eight floats at
    /// 24–55, for 56 bytes.
    /// </summary>
    public int iBattleArrayID;                  //阵型ID

    public float fHpCeiling;                    //生命值提升百分比

    public int iStrengthIncrease;               //力量增加值

    public int iDexterityIncrease;              //敏捷增加值

    public int iIntelligenceIncrease;           //智力增加值

    public int iSpiritIncrease;                 //灵力增加值

    public float fAimIncrease;                  //命中率增加值

    public float fDodgeIncrease;                //闪避率增加值

    public float fCriticalHitIncrease;          //暴击几率增加值

    public float fConstitutionIncrease;         //体质几率增加

    public float fDamageIncrease;               //伤害增加值

    public float fAbsorbDamageIncrease;         //物理吸收增加值

    public float fHpReply;                      //生命回复增加值

    public float fMpReply;                      //灵力回复增加值
};
#endregion

#region 战旗配置CS_BattleFlag
/// <summary>
/// Four ints and the float fSlotFator, 20 bytes.
/// </summary>
public struct G_BattleFlag
{
    public int iLevel;                          //战旗等级
    public int nSlot;                           //沾加格数
    public int iCostItemID;                     //升级消耗ID
    public int iCostItemCnt;                    //升级消耗数量
    public float fSlotFator;                    //可以携带自己的小弟百分比
}
#endregion

#region 副本BOSS CS
//暴击等级评分规则 CS_BossAct
public struct G_BossAct
{
    /// <summary>
    /// Eight 4-byte fields, 32 bytes; iCoolTime is in minutes, so 30 means 1800 seconds.
    /// </summary>
    public int iActType;	//行为ID
    public int iLimit;	    //使用次数限制
    public int iCoolTime;	//冷却时间(分钟)
    public int iConsumeType;	//消耗类型
    public int iConsumeID;	    //消耗ID
    public int iConsumeNum;	    //消耗数量
    public float fSucRate;		//成功率
    public int iActNum;		//增加次数
};
//暴击等级评分规则 CS_BOSSActEffect
public struct G_BossActEffect
{
    /// <summary>
    /// Four 4-byte fields at 0–15 are followed by 32 inline floats at 16–143, for 144 bytes;
    /// iAttack is read as a float because of its declared type.
    /// </summary>
    public int iActNum;			        //行为编号
    public int iShowID;					//名称ID
    public float iAttack;				//增涨攻击
    public int iCourage;				//增涨胆魄
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public float[] fSucRate;	        //行为时候的带出的抵挡概率
};
//暴击等级评分规则 CS_BossBase
public struct G_BossBase
{
    /// <summary>
    /// Offsets: five 4-byte fields at 0–19, cDesc 20–275, iRewardID 276 and cBossName 280–311, for
    /// 312 bytes.
    /// </summary>
    public int iAEID;			                //　活动ID
    public int iBossID;                         //Boss　ID
    public int iMonsterGroupID;                 //monster group
    public float fPlayerArg;                    //玩家系数
    public float fGradeArg;                     //等级系数

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDesc;				        //Boss描述

    public int iRewardID;		                //BOSS活动的固定奖励

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cBossName;		            //Boss名字
}
//暴击等级评分规则 CS_BossGradeRule
public struct G_BossGradeRule
{
    /// <summary>
    /// Three ints, 12 bytes; iTime is in seconds, so 120 means two minutes after the start.
    /// </summary>
    public int iGradeRuleID;	//规则类型
    public int iTime;			//开始时间(秒)
    public int iAddGrade;	    //倍数
}
//暴击等级评分规则 CS_BossReward
public struct G_BossReward
{
    /// <summary>
    /// Six ints, 24 bytes; iTopBegin and iTopEnd are stored as separate ints with no ordering
    /// enforced between them.
    /// </summary>
    public int iRewardID;		//奖励ID
    public int iType;	        //计算评分的方式
    public int iTopBegin;	    //开始排名
    public int iTopEnd;         //结束排名
    public int iPropID;	        //奖励类型
    public int iPropNum;		//奖励数量
}
//暴击等级评分规则 CS_BossSkillRule
public struct G_BossSkillRule
{
    /// <summary>
    /// Two ints and a float, 12 bytes.
    /// </summary>
    public int iSkillID;		//技能ID
    public int iTargetID;		//目标状态
    public float fGain;			//增涨伤
}
#endregion

#region 建筑CS
/// <summary>
/// iNum and then 128 inline ints make 516 bytes. iProductList always has exactly 128 slots whatever
/// iNum holds, so any index above 127 throws.
/// </summary>
public struct G_BuildTypeProductType
{
    public int iNum;           //产品数量服务器建筑产品对应的产品类型
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 128)]
    public int[] iProductList;//产品列表
}
/// <summary>
/// Five ints followed by the 32-byte strName, for 52 bytes.
/// </summary>
public struct G_Building
{
    public int iID;				//服务器建筑唯一标示
    public int iBT;				//服务器对应的建筑类型
    public int iMasterGrade;	//玩家等级
    public int iCivilGrade;		//平民等级
    public int iTaskID;			//任务系统
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] strName;		//建筑名称
}
/// <summary>
/// Sixteen bytes; fProbability is a percent, so 12.5 means one chance in eight.
/// </summary>
public struct G_BuildingEventProbability
{
    public int iIndex;	//建筑事件生成概率	编号
    public int iEventID;	//建筑事件生成概率	事件ID
    public float fProbability;	    //建筑事件生成概率	生成概率(%)
    public int iBuildID;    //建筑事件生成概率本事件关联关键建筑项目ID
}
/// <summary>
/// Three ints, 12 bytes.
/// </summary>
public struct G_BuildingProduct
{
    public int iBuildType;      // 服务器建筑类型
    public int iBuildGrade;     // 建筑等级
    public int iProductType;    // 服务器建筑产品类型（充当）
}
/// <summary>
/// Eleven 4-byte fields, 44 bytes; the floats fGoldCF and fFoodCF each sit right after the int
/// amount they qualify.
/// </summary>
public struct G_BuildingProductInfo
{
    public int iID;			// 唯一标示
    public int iTime;		// 产品生产所需时间
    public int iWorkerCount;	    // 产品所需人口
    public int iGold;				// 所需金钱量
    public float fGoldCF;	// 产品数量的对所需的金钱的累加程度
    public int iFood;				// 所需粮食量	
    public float fFoodCF;	// 产物数量的对所需的粮食的累加程度
    public int iItemID;		// 需要物品的ID
    public int iItemNum;	// 需要物品的数量
    public int iStamina;	// 需要体力
    public int iCivil;		// 需要民心
}

/// <summary>
/// Offsets: iID 0, strName 4–35, iMaxGrade 36 and strDescr 40–295, for 296 bytes.
/// </summary>
public struct G_BuildingType
{
    public int iID;			// 唯一标示
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] strName;		    // 建筑名称
    public int iMaxGrade;	//建筑最大等级
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] strDescr;		    // 建筑描述
}
/// <summary>
/// Seventeen ints, 68 bytes; the four resource id/amount pairs are separate fields between iFood
/// and iCiliviNum.
/// </summary>
public struct G_BuildingUpgrade
{
    public int iBT;			    // 唯一标示
    public int iGrade;			// 要升级到的级别，对应表CS_Building中的Grade字段
    public int iNeedTime;		// 升级所需要时间
    public int iGold;			// 所需金钱量
    public int iDiamond;		// 所需钻石量
    public int iWorker;		    // 所需劳动力
    public int iFood;			// 所需粮食量
    public int iProp1;			// 资源1	
    public int iPropNum1;	    // 资源数量1
    public int iProp2;			// 资源2		
    public int iPropNum2;	    // 资源数量2
    public int iProp3;			// 资源	
    public int iPropNum3;	    // 资源数量3	
    public int iProp4;			// 资源	
    public int iPropNum4;	    // 资源数量4
    public int iCiliviNum;		// 需要民心
    public int iXp;			// 给玩家增加的经验
}
/// <summary>
/// Three ints, 12 bytes.
/// </summary>
public struct G_BuildingUpgrdeEffect
{
    public int iType;	//0为城镇中心类型，2为资源建筑类型
    public int iGrade;	//建筑等级
    public int iWorkers;	//劳动力上限
}
#endregion

#region 民心升级
/// <summary>
/// Two ints and two floats fill 0–15, then cCivilName takes 16–47, for 48 bytes.
/// </summary>
public struct G_CivilUpgrade
{
    public int iCivilGrade;                     //民心等级
    public int iCivilDegree;                    //民心度
    public float fDomesticRat;
    public float fWarRat;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cCivilName;                   //名称
}
#endregion

#region 职业属性
/// <summary>
/// iClassID 0, strName 4–35 and strIntro 36–291. Six ints follow at 292, then five floats at 316,
/// three ints at 336 and three floats at 348, for 360 bytes.
/// </summary>
public struct G_ClassStatus
{
    public int iClassID;                        //职业ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] strName;                      //名称

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] strIntro;                     //介绍

    public int iHitSound;                       //受击音效
    public int iStrength;                       //力量
    public int iAgility;                        //敏捷
    public int iIntellect;                      //智力
    public int iSpirit;                         //精神
    public int iMana;
    public float fHitRate;                      //命中率
    public float fDodgeRate;                    //闪避率
    public float fCritRate;                     //致命率
    public float fResilient;                    //韧性
    public float fCritPower;
    public int iHealth;                         //生命
    public int iAttack;                         //攻击
    public int iDefence;                        //防御
    public float fHealthPercent;                //生命增加比例
    public float fDmgIncPercent;                //伤害增加
    public float fDmgDecPercent;                //伤害减少
}
#endregion

#region 消耗奖励组
/// <summary>
/// Four TeamResoure and two TeamItem records are stored inline after iGroupID, followed by two
/// ints, so the size depends on those two layouts.
/// </summary>
public struct G_CostRewardGroup
{
    public int iGroupID;                        //组ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
    public TeamResoure[] res;                   //资源

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
    public TeamItem[] item;                     //物品

    public int iItemGroup1;
    public int iItemGroup2;
}
#endregion

#region 每日任务
/// <summary>
/// Offsets: iQuestId 0, szSubQuestName 4–67, two ints 68–75, szSubQuestDesc 76–331 and iIconID 332,
/// for 336 bytes.
/// </summary>
public struct G_DailyQuest
{
    public int iQuestId;                        //任务ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] szSubQuestName;               //任务名称

    public int iCompleteTimes;                  //完成次数
    public int iActiveReward;                   //活跃度奖励

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] szSubQuestDesc;               //任务描述

    public int iIconID;                         //图标ID
}

/// <summary>
/// Fifteen ints, 60 bytes; item slot 1 pairs iItem1Type with iItem1Value, while slots 2–4 pair
/// iItemNType with iItemNNum.
/// </summary>
public struct G_DailyQuestReward
{
    public int iLevel;
    public int iActiveValue;
    public int iGold;
    public int iFood;
    public int iStamina;
    public int iTalent;
    public int iPrestige;
    public int iItem1Type;
    public int iItem1Value;
    public int iItem2Type;
    public int iItem2Num;
    public int iItem3Type;
    public int iItem3Num;
    public int iItem4Type;
    public int iItem4Num;
}

/// <summary>
/// Fifteen ints, 60 bytes. It has the same item run as G_DailyQuestReward but starts with iDate
/// alone and ends with iDiamonCost, so rows of one can't be read as the other.
/// </summary>
public struct G_DailySignIn
{
    public int iDate;
    public int iGold;
    public int iFood;
    public int iStamina;
    public int iTalent;
    public int iPrestige;
    public int iItem1Type;
    public int iItem1Value;
    public int iItem2Type;
    public int iItem2Num;
    public int iItem3Type;
    public int iItem3Num;
    public int iItem4Type;
    public int iItem4Num;
    public int iDiamonCost;
}
#endregion

#region 龙珠
/// <summary>
/// Three ints, 12 bytes.
/// </summary>
public struct G_DragonBall
{
    public int iDBID;
    public int iCostID;                         //消耗ID
    public int iRewardID;                       //奖励ID
}
#endregion

#region 副本 Scene CS
/// <summary>
/// Three ints at 0–11, cSceneName 12–43, cDescription 44–299 and ten ints 300–339, for 340 bytes.
/// G_FightingScene matches only through iSceneID and then adds two difficulty ints, so the two
/// can't be swapped.
/// </summary>
public struct G_DuplicateScene
{
    //基础属性
    public int iWorldSceneID;						//区域ID
    public int iSceneID;							//副本ID

    //常规属性
    public int iEntranceResID;						//入口资源ID 区域副本名字(BuildType)

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cSceneName;						//副本名称

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDescription;						//副本描述

    public int iMosterGroupID;						//怪物组ID
        
    public int iOpenCondition;						//开放条件

    public int iFood;								//消耗资源-粮食

    public int iPphysical;							//消耗资源-体力

    public int iGoods;								//消耗资源-物品ID

    public int iCount3;							    //消耗资源-物品数量

    public int iStarLevelID;						//星级评分ID

    public int iReward;								//奖励ID

    public int iScenePlotID;						//场景剧情ID

    public int iPowerValue;							//战力
};
#endregion

#region 元素配置
//元素配置 CS_ElmMarrow
public struct G_ElmMarrow
{
    /// <summary>
    /// Two ElmAttr records sit inline between fExtraExpRate and iRule, so the size depends on the
    /// ElmAttr layout.
    /// </summary>
    public int iID;								//基础的物品ID
    public int iType;                           //类型 
    public int iBaseExp;                        //基础经验
    public float fExtraExpRate;                 //额外经验倍率，策划一般选择元素精华特有的属性

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
    public ElmAttr[] elmAttr;             //定义了策划通常选择对应ElmEssenceAttrID类型，为了确定是哪个元素施加效果

    public int iRule;                           //重生成属性的规则，随着该数据可以找到CS_ElmBevelAttr
}
//元素碎屑 CS_ElmRubble
public struct G_ElmRubble
{
    /// <summary>
    /// Two ints, 8 bytes.
    /// </summary>
    public int iID;                             //基础的物品ID
    public int iBaseExp;                        //基础经验
}
//元素升级 CS_ElmUpgrade
public struct G_ElmUpgrade
{
    /// <summary>
    /// Five ints, 20 bytes.
    /// </summary>
    public int iQuality;                        //几级材料
    public int iLevel;                          //元素的等级
    public int iUpgradeExp;                     //需要的经验，现阶段服务器不做强制验证
    public int iCostResID;                      //消耗的资源ID
    public int iCostResCnt;                     //消耗的资源数量
}
#endregion

#region 附魔配置
//附魔配置 CS_EnchantData
public struct G_EnchantData
{
    /// <summary>
    /// Five ints, 20 bytes.
    /// </summary>
    public int iBID;                            //配置ID
    public int iIDX;					        //属性加成增加位置
    public int iAID;						    //增加的什么属性ID
    public int iGrade;                          //Enchant等级
    public int iRuleID;                         //附魔增益的规则ID
}

//附魔配置 CS_EnchantReward
public struct G_EnchantReward
{
    /// <summary>
    /// Four ints fill 0–15 and cEnchantGroup takes 18 bytes at 16–33. Two padding bytes put iBID at
    /// 36, and cDes runs 40–295, for 296 bytes.
    /// </summary>
    public int iIndex;						    //索引
    public int iFront;                          //启动条件必须先前ID
    public int iRewardType;					    //所属类型	
    public int iRewardID;					    //技能配置ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 18)]
    public byte[] cEnchantGroup;			    //附魔装备，Equip.iID 来索引装备组标号

    public int iBID;					        //装备组索引的结果
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDes;							//装备组备注
}
//附魔配置 CS_EnchantUpgrade
public struct G_EnchantUpgrade
{
    /// <summary>
    /// Eight 4-byte fields, 32 bytes. The rates are per-mille floats, so dividing by 1000 gives the
    /// ratio: 900 becomes 0.9 and 200 becomes 0.2.
    /// </summary>
    public int iRID;							//对应属性表ID
    public int iGrade;							//对应属性表等级，如 攻击1级

    public float fAttrValue;                    //加成，策划配置200代表20%对应ElmAttr.iAttrValue
    public float fSucPresent;                   //基础的成功率定义千分比90%的成功机率填900
    public float fAddPresent;                   //玩家每次失败后，成功率增幅（千分比 策划根据设定）
    public int iMinTry;                         //最少尝试次数，在次数内都是成功
    public int iMaxTry;				            //最大尝试次数，大于此数设定成功机率为100%

    public int iCostID;                         //升级需要的游戏中的资源ID(非物品)
}
#endregion

#region 装备组CS_EquipForge
public struct G_EquipForge
{
    //以下是通过部队挖掘锻造获取的情况
    public int iLevel;	                        //区域等级(每个装备组都对应N套可能性 策划规则配置)
    public int iAID;						    //属性ID 对应装备(服务器保存对应的属性ID与Index均不改变)
    public int iWeighting;                      //基础权重
    public float fLower;                        //标准装备，随机的基础概率
    public float fUpper;                        //标准装备，随机的加成概率
    public float fVIPLower;                     //VIP，随机的基础概率
    public float fVIPUpper;                     //VIP，随机的加成概率
}
#endregion

#region 装备开孔CS_EquipPunch
public struct G_EquipPunch//装备开孔
{
    /// <summary>
    /// Five ints, 20 bytes.
    /// </summary>
    public int iIndex;//开孔编号
    public int iGold;//金钱
    public int iDiamond;//钻石
    public int iItemID;//道具ID
    public int iItemNum;//道具数量
}
#endregion

#region 装备技能CS_EquipSkill
public struct G_EquipSkill
{
    /// <summary>
    /// Four ints, 16 bytes; iMinLevel and iMaxLevel are separate ints that bound the level span for
    /// iSkill.
    /// </summary>
    public int iID;
    public int iMinLevel;
    public int iMaxLevel;
    public int iSkill;
}
#endregion

#region 装备类型 CS_Equipment
public struct G_Equipment
{
    /// <summary>
    /// Two tagStatus records sit inline after three ints, so the size depends on the tagStatus
    /// layout.
    /// </summary>
    public int iID;//原型ID 在CS_Equipment_XX文件里定义的ID
    public int iEID;//装备组［同类型装备的组ID］
    public int iSlot;//挖坑数
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
    public tagStatus[] Status;//装备属性
    public float fGoldCoefficient1;//强化系数
    public float fGoldCoefficient2;
    public int iGoods;//物品库ID
    public int iCount;//物品数量 
}
#endregion

#region 事件表CS_Event
public struct G_Event
{
    /// <summary>
    /// Offsets: iID 0, cName 4–35, cDes 36–291, iLasting 292, cDialog 296–551, cChoice1 552–807,
    /// cChoice2 808–1063 and cIcon 1064–1095, for 1096 bytes.
    /// </summary>
    public int iID;					//事件ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cName;			//事件名称

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDes;			    //事件描述

    public int iLasting;			//事件持续时间
   
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDialog;		    //事件对白,如果类型为战斗的，填写怪物ID
   
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cChoice1;		    //事件选择1
   
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cChoice2;			//事件选择2

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cIcon;			//icon图片,用于目前事件小菜单显示
}
//事件奖励CS_EventAward
public struct G_EventAward
{
    /// <summary>
    /// Ten 4-byte fields, 40 bytes; ints and floats interleave, with iCivi an int among the float
    /// gold, food and xp factors.
    /// </summary>
    public int iEventID;//事件ID	事件ID
    public int iAwardID;//事件奖励ID	事件ID
    public float fGold;//事件奖励	通过事件获得的奖励	金币修正系数
    public int iCivi;//事件奖励		平民修正系数
    public float fFood;//事件奖励		食物修正系数
    public float fXp;//事件奖励		伯爵经验
    public int iProp1;//事件奖励	物品奖励	奖励资源类型
    public int iPropNum1;//事件奖励		奖励道具数
    public int iProp2;//事件奖励	物品奖励3	奖励资源类型
    public int iPropNum2;//事件奖励		奖励道具数
}

#endregion

#region 战斗中的事件CS_FightEventProbablity
public struct G_FightEventProbablity
{
    /// <summary>
    /// Six 4-byte fields, 24 bytes; the floats are fProbability at offset 8 and fScale at the end.
    /// </summary>
    public int iIndex;//序号ID     Key 战斗中的事件
    public int iEventID;//事件生成概率	事件ID
    public float fProbability;
    //事件生成概率	事件生成概率
    public int iMosterGroup;//事件生成概率	怪兽ID
    public int iMosterFace;//事件生成概率	怪兽表情
    public float fScale;//事件生成概率	怪兽相对场景的比例
}
#endregion

#region 物品合成CS_FormulaData
public struct G_Hunt//物品合成公式
{
    /// <summary>
    /// Three ints, 12 bytes.
    /// </summary>
    public int iBuildGrade;//建筑等级          Key1 物品合成
    public int iResources;//物品ID             Key2
    public int iHuntCount;//数量               DB
}
#endregion

#region 战队积分配置 CS_FightingMark
public struct G_FightingMark
{
    /// <summary>
    /// iUserGrade 0, cUserName 4–35 and three ints 36–47, for 48 bytes.
    /// </summary>
    public int iUserGrade;//积分记录时玩家的等级
    [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32 )]
    public byte[] cUserName;//积分记录时的玩家名字 
    public int iUserFaceID;//积分记录时玩家的头像ID
    public int iUserScore;//添加积分
    public int iFightingSceneID;//战队副本的编辑
}
#endregion

#region 战队副本 CS_Scene
public struct G_FightingScene
{

    //基础属性
    public int iWorldSceneID;						//区域ID
    /// <summary>
    /// Five ints at 0–19, cSceneName 20–51, cDescription 52–307 and fifteen ints 308–367, for 368
    /// bytes.
    /// </summary>
    public int iSceneID;							//副本ID
    public int iDifficultyNum;						//难度等级    ID=0
    public int iDifficultyCurrent;					//难度等级    ID=0

    //常规属性
    public int iEntranceResID;						//入口资源ID 区域副本名字(BuildType)

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cSceneName;						//副本名称

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDescription;						//副本描述

    public int iMosterGroupID;						//怪物组ID

    public int iOpenCondition;						//开放条件
    public int iOpenGrade;							//开放等级
    public int iOpenTask;							//开放条件任务

    public int iFood;								//消耗资源-粮食
    public int iPphysical;							//消耗资源-体力
    public int iGoods;								//消耗资源-物品
    public int iCount;							    //消耗资源-物品数量


    public int iStarLevelID;						//星级评分ID
    public int iMaxStar;							//最大星级

    public int iReward;								//奖励ID

    public int iScenePlotID;						//场景剧情ID

    public int iFreeNum;							//免费次数
    public int iMaxNum;                             //副本开放次数

    public int iPowerValue;							//战力
};
#endregion

#region 锻造大师合成内存对象
public struct G_ForgeData
{
    /// <summary>
    /// The key is unsigned, so it is read as 0 to 4294967295; two CMD_G_Forge records follow
    /// inline.
    /// </summary>
    public uint key;		// 不包含等级信息的装备id

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
	public CMD_G_Forge[] Forge;
}
#endregion


#region 功能开启CS_FunctionOpen
public struct G_FunctionOpen
{
    /// <summary>
    /// Two ints, cName 8–39 and two ints, for 48 bytes.
    /// </summary>
    public int iIndex;						    //序号ID
    public int iOpenType;					    //开启类型

    [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32 )]
    public byte[] cName;						//功能描述
    public int iOpenGrade;					    //开启时的玩家等级
    public int iOpenTask;					    //解锁此功能需要前置的任务
}
#endregion

#region 物品 CS_GoodsCount
public struct G_GoodsCount
{
    /// <summary>
    /// iGoodsGroupID and 16 inline ints make 68 bytes. G_GoodsGroup and G_GoodsWeights have the
    /// same key field and 16-slot arrays, so one index from 0 to 15 is valid for all three.
    /// </summary>
    public int iGoodsGroupID;			//物品表对应的游戏中ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
    public int[] Count;					// 第i个ID的权重
};
#endregion

#region 物品 CS_GoodsGroup
public struct G_GoodsGroup
{
    /// <summary>
    /// iGoodsGroupID and 16 inline ints, 68 bytes.
    /// </summary>
    public int iGoodsGroupID;			//物品表对应的游戏中ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
    public int[] iGoodsID;				//第i个ID对应数目
};
#endregion

#region 物品 CS_GoodsWeights
public struct G_GoodsWeights
{
    /// <summary>
    /// Offsets: iGoodsGroupID 0, iDropCount 4, Weights 8–71 and iFakePro 72, for 76 bytes.
    /// </summary>
    public int iGoodsGroupID;			//物品表对应的游戏中[GM_define.h GOODS_GROUPID_BEGIN  + N]

    public int iDropCount;				//每次掉落物品数目

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
    public int[] Weights;				// 第i个ID的权重

    public int iFakePro;				//假掉落概率
};
#endregion


#region 伯爵等级表 CS_GradeStatus
public struct G_GradeStatus
{
    /// <summary>
    /// Eighteen 4-byte fields, 72 bytes; fSpeed at offset 36 sits between the int stats and iMana.
    /// </summary>
    public int iClassID;					//职业ID
    public int iLevel;						//等级

    public int iHealth;						//生命
    public int iAttack;						//攻击
    public int iDefence;					//防御
    public int iStrength;					//力量
    public int iAgility;					//敏捷 
    public int iIntellect;					//智力
    public int iSpirit;						//精神
    public float fSpeed;					//移动速度
    public int iMana;						//魔法
    public float fHitRate;					//命中率
    public float fDodgeRate;				//闪避率
    public float fCritRate;					//致命率
    public float fResilient;				//韧性
    public float fDmgIncPercent;			//伤害增加
    public float fDmgDecPercent;			//伤害减少
    public float fHealthPercent;			//生命增加比例
}
#endregion

#region 游戏帮助
public struct G_HelpId
{
    /// <summary>
    /// iMainId and 8 inline ints, 36 bytes.
    /// </summary>
    public int iMainId;			//帮助的大标题

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
    public int[] iSubId;        //帮助小标题
};

#pragma warning disable 0169
/// <summary>
/// Without an access modifier the struct is internal; its three private ints take 12 bytes.
/// </summary>
struct G_HelpInfoId
{
    int iMainId;
    int iSubId;
    int iInfoId;
};
#pragma warning restore 0169

public struct G_HelpInfo
{
    /// <summary>
    /// 4 + 256 + 9 × 384 gives 3716 bytes; cDesc1 starts at 260 and each later block 384 bytes
    /// further on, so cDesc9 starts at 3332.
    /// </summary>
    public int iInfoId;			// 帮助的大标题

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cName;        //帮助信息描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc1;        //帮助1小描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc2;        //帮助2小描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc3;        //帮助3小描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc4;        //帮助4小描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc5;        //帮助5小描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc6;        //帮助6小描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc7;        //帮助7小描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc8;        //帮助8小描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] cDesc9;        //帮助9小描述
}
#endregion

#region 物品结构CS_ItemBase
/// <summary>
/// Offsets: four ints 0–15, szIcon 16–47, szName 48–111, szDesc 112–495 and six ints 496–519, for
/// 520 bytes.
/// </summary>
public struct G_ItemBase
{
    //基础数据
    public int iID;						//物品编号
    public int iTID;					//对应原型ID，对应CS_Item_XX
    public int iClass;					//物品大类
    public int iLevel;					//物品子类

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] szIcon;				//图标
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] szName;				//名字

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 384)]
    public byte[] szDesc;				//描述

    public int iQuality;				//品质
    public int iStackNum;				//堆叠数量
    public int iMaxNum;					//最大叠加上限
    public int iEquipSkill;				//mb需要技能
    public int iBackup;					//修改 策划团队使用（原先使用时间现在修复）
    public int iSellPrice;				//出售价格(客户端 会显示出此价格)
}
#endregion

#region 物品构成体Buff CS_ItemBuff
/// <summary>
/// Four tagAttr records sit inline after four ints, so the size depends on the tagAttr layout.
/// </summary>
public struct G_ItemBuff
{
    public int iID;						//物品编号
    public int iGroup;					//分组，相同分组的buff对象，相同类型只取最高的
    public int iPriority;				//buff在hud上的优先级用于排序（大的在前面）
    public int iDuration;				//buff持续时间, 0表示永久生效（策划长期存在！）

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
    public tagAttr[] Attr;				//效果
};
#endregion

#region 物品宝箱表 CS_ItemChest
/// <summary>
/// Two ResAmount records follow iID and iType, then three ints.
/// </summary>
public struct G_ItemChest
{
    public int iID;//物品编号
    public int iType;//宝箱类型 1为随机资源数，2为随机挑选一个物品id
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
    public ResAmount[] stRes;//配置随机资源的类型和最低最高数量(两组)
    public int iGoods1;//放到箱子的物品组
    public int iGoods2;//放到箱子的物品组
    public int iMaxGoods;//消耗击打次数
};
#endregion

#region 物品碎片表 CS_ItemChip
/// <summary>
/// Four ints, 16 bytes.
/// </summary>
public struct G_ItemChip
{
    public int iID;						//物品编号
    public int iCount;					//物品碎片数量
    public int iItemID;                 //物品编号
    public int iCostGold;				//金币
};
#endregion

#region 书本CS_ItemDesign
/// <summary>
/// Four tagMaterial records sit inline between iID and the two trailing ints.
/// </summary>
public struct G_ItemDesign
{
    public int iID;						//物品编号

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
    public tagMaterial[] materials;

    public int iItemID;				    //获得的物品ID
    public int iCostGold;				//金币
};
#endregion

#region 物品效果表CS_ItemEffect
/// <summary>
/// Four ints and the float fValue last, 20 bytes.
/// </summary>
public struct G_ItemEffect
{
    public int iID;						//物品编号
    public int iFunction;				//功能类型
    public int iObject;					//对象类型
    public int iLimit;					//限制(如果对象类型为系统属性时，这里保存的为系统属性中直接表示的属性id，对于该属性有影响的t_buff都在这里计算)
    public float fValue;				//效果数值
};
#endregion

#region 物品宝石配置（镶嵌的时候到tag_Custom_Equer中D判断一驴次物品WEAPON类型并且iStat相同时）
/// <summary>
/// Two tagAttr records follow three ints.
/// </summary>
public struct G_ItemGem                 //装备宝石
{
    public int iID;						//宝石编号:
    public int iType;					//宝石类型
    public int iLevel;					//宝石等级
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
    public tagAttr[] Attr;				//效果
};
#endregion

#region 物品资源表 CS_ItemResource
/// <summary>
/// Three ints, 12 bytes.
/// </summary>
public struct G_ItemResource
{
    public int iID;						//物品编号
    public int iRID;						//资源ID
    public int iValue;						//资源值
};
#endregion

#region ?CS_ItemTitle
/// <summary>
/// Three ints need no padding, so Pack = 4 leaves the record at 12 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct G_ItemTitle
{
    private int iItemID;//需要肖耗的道具ID
    private int iTitleID;//对应增加军衔的时效ID
    private int iEffectiveTime;//军城时效
};
#endregion

#region 商城货物表 CS_MarketBlackGoods
/// <summary>
/// Eight ints, 32 bytes; iMinGrade and iMaxGrade are stored side by side at offsets 24 and 28.
/// </summary>
public struct G_MarketBlackGoods
{
    public int iGoodsID;							//货物ID

    public int iGoodsStatus;						//状态 0 正常 1 推荐 2 最新 3 最热

    public int iGold;							    //价格 金币

    public int iDiamod;							    //价格 钻石

    public int iOnceNum;							//每天可以购买的限制 0为没限制

    public int iWeight;							    //权重

    public int iMinGrade;							//最小出现等级

    public int iMaxGrade;							//最大出现等级
};
#endregion

#region 商城每日货物表 CS_MarketLimit
/// <summary>
/// Two ints, 8 bytes.
/// </summary>
public struct G_MarketLimit
{
    public int iGoodsID;							//货物ID

    public int iNum;							    //每次商店刷新，产生这个物品的个数，比如我让你1次行2个，是否你2次买具有随机性
};
#endregion

#region 商城道具 CS_MarketMallGoods
/// <summary>
/// Five ints, 20 bytes.
/// </summary>
public struct G_MarketMallGoods
{
    public int iGoodsID;							//货物ID

    public int iGoodsStatus;						//状态 0 正常 1 推荐 2 最新 3 最热	

    public int iDiamod;							    //价格 钻石

    public int iOnceNum;							//每次可以购买的限制 0为没限制

    public int iDayNum;							    //每天可以购买的限制 0为没限制
};
#endregion

#region 商城货物表 CS_MarketNormalGoods
/// <summary>
/// Eight ints, 32 bytes.
/// </summary>
public struct G_MarketNormalGoods
{
    public int iGoodsID;							//货物ID

    public int iGoodsStatus;						//状态 0 正常 1 推荐 2 最新 3 最热

    public int iGold;							    //价格 金币

    public int iDiamod;							    //价格 钻石

    public int iItemID;                             //商品ID

    public int iNum;                                //数量

    public int iOnceNum;							//每次可以购买的限制 0为没限制

    public int iDayNum;							    //每天可以购买的限制 0为没限制
};
#endregion

#region CS_MasterExperience
/// <summary>
/// Two ints, 8 bytes.
/// </summary>
public struct G_MasterExperience
{
    public int iLevel;							//伯爵等级

    public int iMaxExp;							//该伯爵等级下，伯爵必要升级经验
}
#endregion

#region CS_MasterTitle
/// <summary>
/// Offsets: iID 0, iType 4, cName 8–39, four ints 40–55, four floats 56–71, three ints 72–83, three
/// floats 84–95, cDescript 96–351 and cGetWay 352–607. iMana sits at 608, after both text blocks,
/// for 612 bytes.
/// </summary>
public struct G_MasterTitle
{
    public int iID;							    //称号ID

    public int iType;							//类型类型不敏感，但是Legate与Sir的概念要搞清楚 必须是1~5的序数

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cName;                        //称号，点击展示其属性 显示玩家称号使用

    public int iStrength;							//力量

    public int iIntellect;							//智力

    public int iSpirit;								//灵力

    public int iAgility;							//敏节

    public float fHitRate;							//命中率

    public float fDodgeRate;						//闪避率

    public float fCritRate;							//致命率

    public float fResilient;						//体质

    public int iAttack;							    //攻击

    public int iDefence;							//防御

    public int iHealth;							    //生命

    public float fDmgIncPercent;					//伤害增加
    public float fDmgDecPercent;					//伤害减少

    public float fHealthPercent;					//生命增加比例

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cDescript;						//描述

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] cGetWay;							//获得方式

    public int iMana;							    //魔法
}
#endregion

#region CS_MonsterBaseInfo 怪物基础爱表
/// <summary>
/// Same field order and types as G_ArmyFighting, 148 bytes; iXP is at offset 116.
/// </summary>
public struct G_MonsterBaseInfo
{
    public int iID;							//ID

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cName;					//名字

    public int iType;						//战斗类型，表示其在战斗中的的默认战斗行带路策略
    public int iGrade;						//等级 显示使用

    public int iBaseHP;						//基础生命
    public float fHpCeiling;                //生命上限系数
    public int iBaseMP;						//基础魔法
    public int iBasePower;					//基础力量
    public int iBaseAgile;					//基础敏捷
    public int iBaseIntelligence;			//基础智力
    public int iBaseSprite;					//基础精神
    public int iBaseAttack;					//基础攻击
    public int iBaseDefense;				//基础防御
    public float fHitRate;					//命中率
    public float fDodgeRate;				//闪避率
    public float fToughness;				//韧性
    public float fCritRate;					//致命几率
    public float fSpeed;					//速度

    public int iSkill1;						//技能一
    public int iSkill2;						//技能二
    public int iSkill3;						//技能三
    public int iSkill4;						//技能四

    public int iXP;							//就小怪单体攻击而言它死后伯爵获得的经验
    public int iMoney;						//掉落金币数量

    public float fDmgIncPercent;            //伤害增加系数
    public float fDmgDecPercent;            //伤害减低系数

    public int iRewardID;					//奖励ID
    public int iRewardRate;					//掉落概率

    public int iEffectID;					//技能特效

    public int iHitSound;					//受击音效
};
#endregion

#region 怪物组 CS_MosterGroup
/// <summary>
/// Eleven ints, 44 bytes, with the five monster slot ids at offsets 8 through 24.
/// </summary>
public struct G_MonsterGroup
{
    public int iDuplicateID;

    //怪物信息
    public int iMonsterContingent;				//本位置怪物组文件索引
    public int iBeforeMoster1;					//该怪物前面的怪物１
    public int iBeforeMoster2;					//该怪物前面的怪物２
    public int iMediumMoster;					//小怪
    public int iAfterMoster1;					//该怪物后面的怪物１
    public int iAfterMoster2;					//该怪物后面的怪物２
    public int iHPStrengthen;					//副本关卡HP的加强
    public int iPowerStrengthen;				//腕力核定

    //爆率关联
    public int iDropGroupID;					//关联物品组ID
    public int iDropProbability;				//掉率系数
}
#endregion
