/*
 * Holds the game's numeric constants and the static access point to configuration tables kept in
 * the native ScriptModule library. On Awake, the first instance claims ownership through a static
 * flag. It copies bundled Resources text assets into folders under the data path when those
 * folders are missing, then calls G_InitModule with the config folder and G_ReadModule to load the
 * tables. Later instances do nothing. The static wrappers forward IDs and ref structs to the
 * native entry points; some report success as a bool, some return the raw Int32 code and some drop
 * it. List queries marshal an unmanaged Int32 buffer sized from the caller's array. Lookups are
 * only meaningful after the owner's Awake has run, and the owner's OnDestroy releases the module
 * and clears the flag so a later instance can load it again.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

//基础枚举
public class ScriptInfo: MonoBehaviour
{
	/// <summary>
	/// Building category IDs for city structures. The core buildings run from 0 to 12 one after
	/// another, while the forest, stone ore and iron ore fields use a separate block from 101 to
	/// 103.
	/// </summary>
	public const int CITY_TYPE_TOTEM				= 0;	// 城市中心
	public const int CITY_TYPE_RESIDENTIAL			= 1;	// 住宅
	public const int CITY_TYPE_HUNT					= 2;	// 猎场
	public const int CITY_TYPE_PANNING				= 3;	// 淘金
	public const int CITY_TYPE_SOLDIER				= 4;	// 士兵营
	public const int CITY_TYPE_DRAGON				= 5;	// 巨龙巢
	public const int CITY_TYPE_TAMEDRAGON			= 6;	// 驯龙巢
	public const int CITY_TYPE_SCIENCE				= 7;	// 科研屋
	public const int CITY_TYPE_BLACKSMITH			= 8;	// 铁匠铺
	public const int CITY_TYPE_MARKET				= 9;	// 市场
	public const int CITY_TYPE_ARENA				= 10;	// 军团斗技场
	public const int CITY_TYPE_WAREHOUSE			= 11;	// 仓库
	public const int CITY_TYPE_DUPLICATE			= 12;	// 副本
	public const int CITY_TYPE_FOREST				= 101;	// 伐木场
	public const int CITY_TYPE_STONEORE				= 102;	// 石矿场
	public const int CITY_TYPE_IRONORE				= 103;	// 铁矿场
	public const int CITY_TYPE_PATCAVE				= 5;	// 魔法洞穴
	
	/// <summary>
	/// Class IDs 1 to 4. The UNIT_TYPE_WARRIOR to UNIT_TYPE_ASSASSIN constants further down are
	/// defined from these, so changing a value here also changes the matching unit type.
	/// </summary>
	public const int CLASS_TYPE_WARRIOR            	= 1;     // 战士
	public const int CLASS_TYPE_MAGE               	= 2;     // 魔法师
	public const int CLASS_TYPE_ARCHER             	= 3;     // 弓箭手
	public const int CLASS_TYPE_ASSASSIN           	= 4;     // 刺客
	public const int CLASS_TYPE_MAX					= 11;	// 职业最大值 
	/// <summary>
	/// Keys into the value table. The numbers 13 through 27, plus 41, 42 and 48, are the same
	/// numbers the ATTR_ constants use, so the two sets line up entry for entry.
	/// </summary>
	public const int VALUE_TYPE_GOLD				= 1;	// 金币
	public const int VALUE_TYPE_DIAMOND				= 2;	// 钻石
	public const int VALUE_TYPE_WORKER				= 3;	// 劳动力
	public const int VALUE_TYPE_FOOD				= 4;	// 食物
	public const int VALUE_TYPE_STAMINA				= 5;	// 体力
	public const int VALUE_TYPE_TALENTNUM			= 6;	// 天赋点数
	public const int VALUE_TYPE_MASTERLEVEL			= 7;	// 领主等级
	public const int VALUE_TYPE_RANKLEVEL			= 8;	// 军团等级
	public const int VALUE_TYPE_CIVILILEVEL			= 9;	// 城市文明度
	public const int VALUE_TYPE_MASTERXP			= 10;	// 领主经验
	public const int VALUE_TYPE_RANKXP				= 11;	// 军团经验
	public const int VALUE_TYPE_CIVILIXP			= 12;	// 城市文明度经验
	public const int VALUE_TYPE_HEALTH				= 13;	// 生命值最值
	public const int VALUE_TYPE_HPPENCENT			= 14;	// 生命百分比
	public const int VALUE_TYPE_MANA				= 15;   // 魔法值最值
	public const int VALUE_TYPE_ATTACK				= 16;	// 攻击力
	public const int VALUE_TYPE_DEFENCE				= 17;	// 防御力
	public const int VALUE_TYPE_STRENTH				= 18;	// 力量
	public const int VALUE_TYPE_AGILITY				= 19;	// 敏捷
	public const int VALUE_TYPE_INTELLENT			= 20;	// 智力
	public const int VALUE_TYPE_SPIRIT				= 21;	// 精神
	/// <summary>
	/// The VAULE_TYPE_ spelling is part of these identifiers, and of the speed-up keys in the 200
	/// block. Any reference must use it exactly as written.
	/// </summary>
	public const int VAULE_TYPE_HITRATE				= 22;	// 命中率
	public const int VAULE_TYPE_DODGERATE			= 23;  // 闪避率
	public const int VAULE_TYPE_CRITRATE			= 24;	// 暴击率
	public const int VAULE_TYPE_RESILIENT			= 25;	// 抗暴率
	public const int VAULE_TYPE_DMGINCPERCENT		= 26;	// 增伤害
	public const int VAULE_TYPE_DMGDECPERCENT		= 27;	// 减免伤害
	public const int VAULE_TYPE_MAXSTAMINA			= 28;	// 体力上限
	public const int VAULE_TYPE_STAMINAINTERVAL		= 29;	// 体力恢复间隔
	public const int VAULE_TYPE_STAMINARESTOR		= 30;	// 体力恢复数量
	public const int VAULE_TYPE_BUILDSPEEDUP		= 31;	// 建造加速
	public const int VAULE_TYPE_HOUSEINTERVAL		= 32;	// 住宅间隔
	public const int VAULE_TYPE_HOUSESTORE			= 33;	// 住宅储量
	public const int VALUE_TYPE_PRODUCTFACTOR		= 34;	// 生产增益
	public const int VALUE_TYPE_BATTLEFACTOR		= 35;	// 战力增益
	/// <summary>
	/// These four keys carry no description. The value 40 is not assigned in this run, which
	/// continues at 41.
	/// </summary>
	public const int VALUE_TYPE_SKILLX1				= 36;
	public const int VALUE_TYPE_SKILLY1				= 37;
	public const int VALUE_TYPE_SKILLX2				= 38;
	public const int VALUE_TYPE_SKILLY2				= 39;
	public const int VALUE_TYPE_HPRECOVER			= 41;	// 生命回复
	public const int VALUE_TYPE_MPRECOVER			= 42;	// 魔法回复
	public const int VALUE_TYPE_FT_DONATE			= 43;	// 军团捐献
	public const int VALUE_TYPE_FT_RES				= 44;	// 公会资源(存储军团当前资金读表)
	public const int VALUE_TYPE_FT_ITEM				= 45;	// 光环道具
	public const int VALUE_TYPE_VIP_UPGRADE			= 46;
	public const int VALUE_TYPE_EQUIPPERCENT		= 47;
	public const int VALUE_TYPE_SPEED				= 48;	// 行走速度
	
	/// <summary>
	/// Capacity keys start at 100 and production speed-up keys at 200. This keeps them apart from
	/// the character and economy keys below 50.
	/// </summary>
	public const int VALUE_TYPE_BAGSLOTS			= 100;	// 背包
	public const int VALUE_TYPE_ELMSLOTS			= 101;	// 元素宝石
	public const int VALUE_TYPE_RESIDENTIALPRODUCT	= 200;	// 住宅品质平均值
	public const int VAULE_TYPE_FARMSPEEDUP			= 201;   // 农场增产
	public const int VAULE_TYPE_PANNINGSPEEDUP		= 202;	// 淘金加速	
	public const int VALUE_TYPE_FORESTSPEEDUP		= 203;   // 伐木场增产
	public const int VALUE_TYPE_STONESPEEDUP		= 204;   // 石矿场增产
	public const int VALUE_TYPE_IRONSPPEDUP			= 205;	// 铁矿场增产
	public const int VALUE_TYPE_CAVESPPEDUP			= 206;	// 洞穴加速
	public const int VALUE_TYPE_TAMEDRAGONSPEEDUP	= 207;   // 驯龙所加速
	public const int VALUE_TYPE_RESIDENTIALBASE		= 208;   // 住宅基础
	public const int VALUE_TYPE_RESFIELDSPEEDUP		= 209;   // 资源地产量加成
	
	/// <summary>
	/// Event keys sit in the 300 range, timing keys in the 400 range and GM and PvP keys in the 500
	/// range. Each block is numbered one after another with no overlap.
	/// </summary>
	public const int VALUE_TYPE_MAXEVENTNUM			= 301;	// 每次随机事件产生个数
	public const int VALUE_TYPE_EVENTNUMONCE		= 302;	// 每次随机产生随机事件个数
	public const int VALUE_TYPE_UPDATEEVENTTIME		= 400;	// 客户端随机时间更新时间
	public const int VALUE_TYPE_DATABASERECONNECTTIME=401;	// 每次数据库断线重连尝试时间
	public const int VALUE_TYPE_HEARTBEATTIME		= 402;	// 数据库心跳时间
	public const int VALUE_TYPE_BUILDINGUPGRADETIME = 403;   // 建筑升级时间屏蔽
	public const int VALUE_TYPE_BUILDINGPRODUCTTIME = 404;   // 建筑生产时间屏蔽
	public const int VALUE_TYPE_DELETEVALIDATE		= 405;	// 删除角色冷却时间
	public const int VALUE_TYPE_HEARTBEATVALUE		= 406;	// 心跳时间屏蔽
	public const int VALUE_TYPE_GMMESSAGETIME		= 500;	// GM消息刷新时间
	public const int VALUE_TYPE_PVPFIGHTINGCOUNT	= 501;	// pvp战斗场景数
	public const int VALUE_TYPE_PVPPOWER			= 502;	// pvp战斗力
	public const int VALUE_TYPE_PVPDEGREEMAX		= 503;	// pvp段位上限
	public const int VALUE_TYPE_PVPEVENTTIME		= 504;	// pvp事件刷新时间
	public const int VALUE_TYPE_PVPSCENECOUNT		= 505;	// pvp胜利值
	public const int VALUE_TYPE_PVPRECEIVE			= 506;	// pvp全天胜利次数
	public const int VALUE_TYPE_PVPDEGREEUP			= 507;	// pvp段位发生改变
	public const int VALUE_TYPE_PVPDEGREEUPTIME		= 508;	// pvp段位改变时间
	public const int VALUE_TYPE_PVPARWARD_L			= 509;	// pvp累计奖励较小值
	public const int VALUE_TYPE_PVPARWARD_H			= 510;	// pvp累计奖励较大值
	public const int VALUE_TYPE_PVPCHEST			= 511;	// pvp宝箱下次刷新时间
	public const int VALUE_TYPE_PVPREFRESH			= 512;  // pvp战斗力增幅百分比
	public const int VALUE_TYPE_PVPFIGHTING			= 513;	// pvp战斗时间
	public const int VALUE_TYPE_PVPFIGHTINGMAX  	= 514;	// 全天PVP总胜利数量上限
	
	/// <summary>
	/// Market and mall keys 601 to 605. The clock keys that follow start again at 610.
	/// </summary>
	public const int VALUE_TYPE_MARKET_REFRESHTIME	= 601;	// 普通市价系统开放领主等级下限
	public const int VALUE_TYPE_MALL_MASTER_LEVEL   = 602;   // 商城系统开放领主等级下限
	public const int VALUE_TYPE_BLACK_MASTER_LEVEL	= 603;	// 黑市系统开放领主等级下限
	public const int VALUE_TYPE_BLACK_TASK			= 604;	// 默认黑市任务物品
	public const int	VALUE_TYPE_BALCK_REFRESH_DIAMOD = 605; // 刷新黑市商店价格
	/// <summary>
	/// Ten normal-market clock keys run from 610 to 619, so CLOCK n equals 609 + n. For example,
	/// CLOCK3 is 609 + 3 = 612.
	/// </summary>
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK1  = 610;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK2  = 611;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK3  = 612;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK4  = 613;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK5  = 614;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK6  = 615;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK7  = 616;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK8  = 617;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK9  = 618;
	public const int VALUE_TYPE_MARKET_NORMAL_CLOCK10 = 619;
	/// <summary>
	/// The matching black-market clock keys run from 620 to 629, so CLOCK n equals 619 + n. For
	/// example, CLOCK10 is 629.
	/// </summary>
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK1 = 620;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK2 = 621;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK3 = 622;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK4 = 623;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK5 = 624;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK6 = 625;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK7 = 626;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK8 = 627;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK9 = 628;
	public const int VALUE_TYPE_MARKET_BLACK_CLOCK10 = 629;
	public const int VALUE_TYPE_PET_SUC_COEFFICIENT	= 701;	// 体力药水合成成功率计算系数
	public const int VALUE_TYPE_PET_FIXATION_SUC	= 702;	// 体力药水固定合成成功率
	
	public const int VALUE_TYPE_WORSHIP_TIME		= 715;
	
	public const int VALUE_TYPE_FIGHTING_ROUND		= 801;	// 战斗回合数
	public const int VALUE_TYPE_STATMINA_COST		= 802;	// 副本行动力
	public const int VALUE_TYPE_DUPLICATE_NUM		= 803;	// 副本可挑战次数
	public const int VALUE_TYPE_STATMINA			= 804;	// 副本行动力
	public const int VALUE_TYPE_STATMINA_TIME		= 805;	// 副本体力回复时间
	public const int VALUE_TYPE_DUPLICATE_BASENUM	= 806;	// 副本目前挑战次数
	
	public const int VALUE_TYPE_VIP_TIME			= 901;	// 终身VIP分钟刷新间隔
	public const int VALUE_TYPE_VIP_EXPIRE_TIME		= 902;	// VIP到期提示(天)
	public const int VALUE_TYPE_VIP_GIFT_CLOCK		= 903;  // VIP礼包时效(天)
	public const int VALUE_TYPE_ONLINE_STATISTIC_TIME		= 904;  // 在线秒数统计时间点(秒)
	public const int VALUE_TYPE_FIGHTTEAM_GRADE     = 909;	// 军团等级
	public const int VALUE_TYPE_FIGHTTEAM_GOLD      = 910;	// 军团资金

	/// <summary>
	/// Enchant and forge keys from 1001 to 1014. The values 1005 to 1007 are not assigned in this
	/// block.
	/// </summary>
	public const int VALUE_TYPE_ENCHANT_GRADE		= 1001;	// 天赋领域的成功概率
	public const int VALUE_TYPE_ENCHANT_LEVEL		= 1002;	// 导致天赋领域失败的角色等级上限
	public const int VALUE_TYPE_PARAM_CLEAR_SMITHING_CD		= 1003;	// 每次洗练天赋清除铁匠铺CD的秒数
	public const int VALUE_TYPE_SMITHING_COOLDOWN	= 1004;	// 洗练天赋的CD时间
	public const int VALUE_TYPE_ENCHANT_ACTIVE_ITEM	= 1008;	// 激活元素的材料
	public const int VALUE_TYPE_FORGE_COST_ITEM		= 1009;	// 回炉需要材料
	public const int VALUE_TYPE_FORGE_GOLD_BASE		= 1010;	// 金币回炉基础数值
	public const int VALUE_TYPE_FORGE_GOLD_FACTOR	= 1011;	// 金币回炉系数数值
	public const int VALUE_TYPE_FORGE_DIAMOND		= 1012;	// 钻石回炉数值
	public const int VALUE_TYPE_INC_BAG_DIAMOND		= 1013;	// 扩展背包价格
	public const int VALUE_TYPE_INC_ELM_DIAMOND		= 1014;	// 扩展元素宝石价格

	public const int VALUE_TYPE_RAIDS_TIME			= 1100;	// 副本扫荡时间
	public const int VALUE_TYPE_RAIDS_SPEED			= 1101;	// 副本扫荡加速(每1分钟消耗钻石数)
	
	public const int VALUE_TYPE_TEAMDUPLICATE_FIGHTINGNUM = 1300;	// 组队副本挑战次数
	public const int VALUE_TYPE_TEAMDUPLICATE_REFRESH = 1302;	// 组队副本重置消费

	public const int VALUE_TYPE_DIAMOND_DONATE_AMOUNT = 1400;			// 军团礼包捐献每满指定额度可领取的额度

	/// <summary>
	/// These two are item IDs, not value-table keys. They sit at 33001 and 33002, well outside the
	/// key ranges around them.
	/// </summary>
	public const int ITEM_PET_REBORN_STONE_NORMAL = 33001;					//普通重生石
	public const int ITEM_PET_REBORN_STONE_ADVANCE = 33002;					//高级重生石

	/// <summary>
	/// Team resource limits from 3001 to 3004. The member bonuses that follow continue at 3005.
	/// </summary>
	public const int VALUE_TYPE_TEAM_MAX_RES_PRODUCT_TIME = 3001;			//最大资源产品在军团驻留时间(秒)
	public const int VALUE_TYPE_TEAM_MAX_RES_KEEP_TIME = 3002;				//最大资源产品最大驻留时间
	public const int VALUE_TYPE_TEAM_MAX_RES_WORKER_NUM = 3003;				//最大军团所需劳动力
	public const int VALUE_TYPE_TEAM_MAX_RES_ACCUMULATE_NUM = 3004;			//最大军团资源累积个数

	/// <summary>
	/// Both bonuses are rates per ten thousand according to their comments, so a table value of
	/// 1500 adds 15 percent.
	/// </summary>
	public const int VALUE_TYPE_TEAM_MEMBER_ELITE_PRODUCT_UP = 3005;		//精英成员产品加值（万分比）
	public const int VALUE_TYPE_TEAM_MEMBER_BOSS_PRODUCT_UP  = 3006;		//团长成员产品加值（万分比）

	public const int VALUE_TYPE_FT_TIME_BOSS_SUMMON			 = 3008;		//军团时间BOSS召唤花费的建设
	public const int VALUE_TYPE_FT_TIME_BOSS_FIGHT			 = 3009;		//军团时间BOSS可以挑战的次数
	
	public const int VALUE_TYPE_TOWER_MAX_HELP_NUM			 = 3100;		//领主塔占领目标最大保护个数
	public const int VALUE_TYPE_TOWER_MAX_BE_HELPED_NUM		 = 3101;		//占领目标可被保护人数上限
	public const int VALUE_TYPE_TOWER_MAX_OCCUPY_NUM		 = 3102;		//领主塔最大占领次数
	/// <summary>
	/// Loss rates read per ten thousand by their comments. For example, 2500 means a quarter of the
	/// resource.
	/// </summary>
	public const int VALUE_TYPE_TOWER_GIVEUP_LOSE_RATE_NUM	 = 3105;		//领主塔放弃占领损失资源万分比
	public const int VALUE_TYPE_TOWER_OCCUPY_LOSE_RATE_NUM	 = 3106;		//领主塔占领损失资源万分比
	public const int VALUE_TYPE_TOWER_PROTECT_TIME			 = 3107;		//领主塔保护时间
	public const int VALUE_TYPE_TOWER_FOCUSOCCUPY_COST	     = 3108;		//领主塔强占需要花费的钻石数量

	public const int VALUE_TYPE_ELMPOWER_EXTRA_EXP			 = 3200;		//元素增幅系统额外经验

	/// <summary>
	/// World boss keys at 4004 to 4006 and monthly-card and island keys from 4400 to 4403. These
	/// are separate blocks in the 4000 range.
	/// </summary>
	public const int VALUE_TYPE_WORLD_BOSS_BUFFER			 = 4004;		//世界BOSS buffer
	public const int VALUE_TYPE_WORLD_BOSS_REVIVE			 = 4005;		//世界BOSS buffer复活
	public const int VALUE_TYPE_WORLD_BOSS_DIAMOND_BATTLE	 = 4006;		//世界BOSS buffer复活
	public const int VALUE_TYPE_MONTH_CART_TIME				 = 4400;		//月卡购买天数
	public const int VALUE_TYPE_MONTH_CART_REWARD			 = 4401;		//月卡奖励
	public const int VALUE_TYPE_MONTH_CART_CONSUME			 = 4402;		//月卡奖励消费
	public const int VALUE_TYPE_DRAGONISLAND_TIMES			 = 4403;		//龙之岛挑战次数

	#region 劫掠系统数值配置
	/// <summary>
	/// Plunder keys from 4501 to 4515, then 4520 and 4521. The values 4516 to 4519 are not
	/// assigned.
	/// </summary>
	public const int VALUE_TYPE_PLUNDER_PROPORTION			 = 4501;		//基础劫掠资源比例
	public const int VALUE_TYPE_PLUNDER_REWARD				 = 4502;		//每日弱点事件奖励资源数
	public const int VALUE_TYPE_PLUNDER_FLAG_REWARD			 = 4503;		//每日全服旗帜持有奖励资源数量
	public const int VALUE_TYPE_PLUNDER_WOMAN				 = 4504;		//美女占领可劫掠军团普通产出的倍数
	public const int VALUE_TYPE_PLUNDER_FARMER				 = 4505;		//农场主占领不可劫掠军团普通产出的倍数
	public const int VALUE_TYPE_RANSOM						 = 4506;		//赎金
	public const int VALUE_TYPE_GOODWILL_TIMES				 = 4507;		//奸细系统 默认奸细配置表ID
	public const int VALUE_TYPE_SPITE_TIMES					 = 4508;		//挫骨鞭系统 配置表ID
	public const int VALUE_TYPE_GOODSEEKED_TIMES			 = 4509;		//我用奸细系统默认价 配置表ID
	public const int VALUE_TYPE_BADSEEKED_TIMES				 = 4510;		//对方用奸细系统默认价 配置表ID
	public const int VALUE_TYPE_UPDATEPRESENT_TIME			 = 4511;		//奸细更新状态时间
	public const int VALUE_TYPE_BUILD_ADDITION				 = 4512;		//建筑类增产转换值
	public const int VALUE_TYPE_SPEEDUP_PRESENT				 = 4513;		//加速类资源分解
	public const int VALUE_TYPE_PLUNDER_WOMAN_BUFFER		 = 4514;		//女士状态劫掠比例buffer
	public const int VALUE_TYPE_SEEK_PRESENTID				 = 4515;		//日本关东版本定制：被侦查，普通事件转换为补给事件时，转换使用的普通事件配置ID
	public const int VALUE_TYPE_SEEK_COOL_TIME				 = 4520;		//日本关东版本定制：再次侦查被占领者冷却时间
	public const int VALUE_TYPE_SEEK_COOL_DIAMOND			 = 4521;		//日本关东版本服VIP特权定制：vip玩家开启再次侦查冷却所需钻石
	#endregion

	/// <summary>
	/// Combat unit kinds. Value 0 is the player; 1 to 4 reuse the class IDs; 11 to 13 are
	/// UNIT_TYPE_ARRAY_FRONT, MIDDLE and BACK; 21 is UNIT_TYPE_ARRAY_ALL; 31 is the pet. The values
	/// 99 and 999 are the all-army and all-unit codes.
	/// </summary>
	public const int UNIT_TYPE_PLAYER				= 0;	// 战斗单位类型：玩家
	/// <summary>
	/// Defined from the CLASS_TYPE_ constants, so warrior through assassin always equal class IDs 1
	/// to 4.
	/// </summary>
	public const int UNIT_TYPE_WARRIOR				= (CLASS_TYPE_WARRIOR);	// 军团战士			
	public const int UNIT_TYPE_MAGE					= (CLASS_TYPE_MAGE);	// 军团法师			
	public const int UNIT_TYPE_ARCHER				= (CLASS_TYPE_ARCHER);	// 军团弓箭手			
	public const int UNIT_TYPE_ASSASSIN				= (CLASS_TYPE_ASSASSIN);	// 军团刺客			
	public const int UNIT_TYPE_ARRAY_FRONT			= 11;	// 阵法位置前
	public const int UNIT_TYPE_ARRAY_MIDDLE			= 12;	// 阵法位置中
	public const int UNIT_TYPE_ARRAY_BACK			= 13;	// 阵法位置后
	public const int UNIT_TYPE_ARRAY_ALL			= 21;	// 阵法位置AOE
	public const int UNIT_TYPE_PET					= 31;	// 宠物
	public const int UNIT_ALL_ARMY					= 99;
	public const int UNIT_ALL_UNIT					= 999;

	/// <summary>
	/// UNIT_PET (1041) and UNIT_TYPE_PET (31) are separate constants with different values. Use the
	/// one the receiving table expects.
	/// </summary>
	public const int UNIT_PET						= 1041;	// 宠物

	// 物品类型
	public const int ITEM_TYPE_NONE					= 0;	// 无
	/// <summary>
	/// Item categories from 1 to 21. The value 14 is not assigned in this list.
	/// </summary>
	public const int ITEM_TYPE_DESIGN				= 1;	// 图纸
	public const int ITEM_TYPE_BUFF					= 2;	// buff
	public const int ITEM_TYPE_CHIP					= 3;	// 杂项
	public const int ITEM_TYPE_EQUIPMENT			= 4;	// 装备
	public const int ITEM_TYPE_GEM					= 5;	// 元素宝石
	public const int ITEM_TYPE_CHEST				= 6;	// 宝箱
	public const int ITEM_TYPE_RESOURCE				= 7;	// 资源类物品
    public const int ITEM_TYPE_EGG                  = 8;    // 体力药水
    public const int ITEM_TYPE_ELMMARROW            = 9;	// 元素箭矢
	public const int ITEM_TYPE_ELMRUBBLE			= 10;	// 元素碎片
	public const int ITEM_TYPE_ELMESSENCE			= 11;	// 元素精华
	public const int ITEM_TYPE_ENCHANTITEM			= 12;	// 领域道具
	public const int ITEM_TYPE_BROADCAST			= 13;	// 语音喇叭 
	public const int ITEM_TYPE_PET_SKILL			= 15;	// 宠物技能道具
	public const int ITEM_TYPE_PET_EGG				= 16;	// 宠物魔法蛋
	public const int ITEM_TYPE_USERNAME_CARD		= 17;	// 改名卡
	public const int ITEM_TYPE_CLANNAME_CARD		= 18;	// 军团改名卡
	public const int ITEM_TYPE_EQUIPMENT_PET		= 19;	// 宠物装备
	public const int ITEM_TYPE_SUMMON				= 20;	// 宠物召唤石(七龙珠)
	public const int ITEM_TYPE_ELMMARROW_DESIGN     = 21;	// 临时箭矢图纸，替换箭矢可制造物品

	// 物品欄位索引規則
	//		 0 - 自动
	//	100 - 200	: 背包欄位
	//   1000 - 1010 : 元素寶石鑲嵌欄位
	//	65536 以上	: 戰場旗幟
	public const int ITEM_SLOT_AUTO					= 0;	// 自动安置
	/// <summary>
	/// Equipment slots are counted from ITEM_SLOT_EQUIPMENT (10): clothing 11, medal 12, neck 13
	/// and ring 14. The derived weapon slot is 10 + 5 = 15, the shoe slot 10 + 6 = 16 and the first
	/// pet equipment slot 10 + 11 = 21.
	/// </summary>
	public const int ITEM_SLOT_EQUIPMENT			= 10;	// 装备栏位
	public const int ITEM_SLOT_CLOTH				= 11;	// 上衣

	public const int ITEM_SLOT_MEDAL				= 12;	// 徽章
	public const int ITEM_SLOT_NECK					= 13;	// 项链
	public const int ITEM_SLOT_RING					= 14;	// 戒指

	/// <summary>
	/// Changing ITEM_SLOT_EQUIPMENT moves these derived slots with it, but not the literal
	/// clothing, medal, neck and ring values above.
	/// </summary>
	public const int ITEM_SLOT_WEAPON				= ((ITEM_SLOT_EQUIPMENT + 5)); // 武器
	public const int ITEM_SLOT_SHOE					= ((ITEM_SLOT_EQUIPMENT + 6)); // 鞋子
	
	public const int ITEM_SLOT_PET1				    = (ITEM_SLOT_EQUIPMENT + 11); // 宠物装备1
	
	/// <summary>
	/// The bag base 100 and element base 1000 are the starts of the index ranges listed in the slot
	/// comment block. A slot number therefore tells its container by range.
	/// </summary>
	public const int ITEM_SLOT_BAG					= 100;	// 背包栏位
	public const int ITEM_SLOT_ELM					= 1000;	// 元素栏位

	/// <summary>
	/// 65536 is 2 to the 16th, the first value of the battle flag range named in the slot comment
	/// block.
	/// </summary>
	public const int ITEM_SLOT_BATTLEFLAG			= 65536;	// 战場旗幟

	// 物品属性索引
	// 领域索引
	public const int ENCHANT_ZEUS					= 1;	// 宙斯
	public const int ENCHANT_POSEIDON				= 2;	// 波塞冬
	public const int ENCHANT_ARES					= 3;	// 阿瑞斯
	public const int ENCHANT_HARDESS				= 4;	// 哈帝斯
	public const int ENCHANT_HERA					= 5;	// 希拉
	public const int ENCHANT_ATHENA					= 6;	// 雅典娜

	// 奖励类型
	public const int REWARD_USER_ATTR				= 1; //属性
	public const int REWARD_USER_WEALTH				= 2; //钱财

	// 道具效果id
	public const int ITEM_EFFECT_ENCHANT			= 1;	// 道具对元素增幅的效果
	public const int ITEM_EFFECT_SCIENCE			= 2;	// 道具对科技解锁的效果

	// 角色属性
	public const int ATTR_HEALTH					= 13;	// 生命值
	public const int ATTR_HPPERCENT					= 14;	// 生命值百分比
	public const int ATTR_MANA						= 15;	// 魔法值
	public const int ATTR_ATTACK					= 16;	// 攻击力
	public const int ATTR_DEFENCE					= 17;	// 防御力
	public const int ATTR_STRENGTH					= 18;	// 力量
	public const int ATTR_AGILITY					= 19;	// 敏捷
	public const int ATTR_INTELLECT					= 20;	// 智力
	public const int ATTR_SPIRIT					= 21;	// 精神
	public const int ATTR_HITRATE					= 22;	// 命中率
	public const int ATTR_DODGERATE					= 23;	// 闪避率
	public const int ATTR_CRITRATE					= 24;	// 暴击率
	public const int ATTR_RESILIENT					= 25;	// 抗暴率
	public const int ATTR_DMGINCPERCENT				= 26;	// 增伤害
	public const int ATTR_DMGDECPERCENT				= 27;	// 减免伤害
	public const int ATTR_HPRECOVER					= 41;	// 生命回复
	public const int ATTR_MPRECOVER					= 42;	// 魔法回复
	public const int ATTR_SPEED						= 48;	// 行走速度

	/// <summary>
	/// Fixed counts rather than IDs. EQUIP_COUNTS is 6, the same as the six equipment slots from 11
	/// to 16 above.
	/// </summary>
	public const int BUFF_SLOTS						= 8;	// 状态数
	public const int SKILL_COUNTS					= 3;	// 技能数量
	public const int EQUIP_COUNTS					= 6;	// 装备欄数量


	#region 消息类型
	/// <summary>
	/// Counts of entries. Where the comments list the indices, they run from 0 to the count minus
	/// one; for example, MATERIAL_TYPES 4 gives indices 0 to 3.
	/// </summary>
	public const int STATUS_TYPES					= 2;	// 状态类型(0: 状态增益; 1: 状态减益)		
	public const int MATERIAL_TYPES					= 4;	// 材料类型(0: 材料1; 1: 材料2; 2: 钻石; 3: 金币)		
	public const int ATTR_TYPES						= 4;	// 属性类型数量				
	public const int GEM_ATTRS						= 2;
	public const int CHEST_RES_CNT					= 2;	// 宝箱可产出的资源数量			
	public const int CHEST_ITEM_CNT					= 6;	// 宝箱可产出的物品数量			
	public const int ENCHANT_ATTR_CNT				= 3;	// 领域属性增益的数量				
	public const int ELM_ATTR_CNT					= 2;	// 元素宝石属性值数量
	public const int TEAM_ATTR_TYPES				= 4;	// 军团属性					
	public const int TEAM_RES_CNT					= 4;	// 军团资源类数量				
	public const int TEAM_ITEM_CNT					= 2;	// 军团光环道具数量
	
	public const int TASK_PARAMETER_NUM				= 4;	// 任务参数数量

	public const int ENCHANT_COUNT					= 18;	// 宝石天赋最大数量
	#endregion

	#region 道具
	/// <summary>
	/// Quality tiers from 0 to 5 in rising order.
	/// </summary>
	public const int ITEM_QUALITY_LEVEL_0			= 0;	// 白色
	public const int ITEM_QUALITY_LEVEL_1			= 1;	// 绿
	public const int ITEM_QUALITY_LEVEL_2			= 2;	// 蓝
	public const int ITEM_QUALITY_LEVEL_3			= 3;	// 紫
	public const int ITEM_QUALITY_LEVEL_4			= 4;	// 红
	public const int ITEM_QUALITY_LEVEL_5			= 5;	// 金
	/// <summary>
	/// Forge type codes 1 and 2.
	/// </summary>
	public const int EQUIP_FORGE_TYPE_NORMAL		= 1;	// 回炉类型1
	public const int EQUIP_FORGE_TYPE_DIAMOND		= 2;	// 回炉类型2
	#endregion

	#region 市场系统
	/// <summary>
	/// Market kinds 1 to 6, followed by goods states 0 to 6.
	/// </summary>
	public const int MARKET_NORMAL_TYPE				= 1;	// 普通市场
	public const int MARKET_MALL_TYPE				= 2;	// 商城
	public const int MARKET_BLACK_TYPE				= 3;	// 黑市
	public const int MARKET_BLACK_PAY_TYPE			= 4;	// 黑市神装
	public const int MARKET_PARSONAL_TYPE           = 5;   // 个人市场
	public const int MARKET_SEEKBLACK_TYPE			= 6;	// 侦察神装市场
	public const int MARKET_GOODS_OFF_LINE			= 0;	// 不在售卖中的物品
	public const int MARKET_GOODS_HOT				= 1;	// 热门物品
	public const int MARKET_GOODS_NEW				= 2;	// 新物品
	public const int MARKET_GOODS_NORMAL			= 3;	// 普通物品
	public const int MARKET_GOODS_OUT				= 4;	// 已售光物品
	public const int MARKET_GOODS_RECOMMEND			= 5;	// 推荐物品
	public const int MARKET_GOODS_DISCOUNT			= 6;	// 打折物品
	#endregion

	#region 日常任务
	/// <summary>
	/// Daily quest IDs 1 to 10 run one after another. The last two jump to 99 and 100.
	/// </summary>
	public const int DAILY_QUEST_SINGIN				= 1;	// 登入游戏
	public const int DAILY_BUILDIND_PRODUCT			= 2;	// 领取建筑产出次数
	public const int DAILY_BUILDIND_UPGRADE			= 3;	// 建筑升级
	public const int DAILY_COMPLETE_EVENT			= 4;	// 随机事件
	public const int DAILY_FINISH_DUNGEON			= 5;	// 副本挑战
	public const int DAILY_ARENA_DUEL				= 6;	// 军团斗技
	public const int DAILY_ARENA_CHEST				= 7;	// 军团斗技宝箱
	public const int DAILY_SMITHING_EQUIPMENT		= 8;	// 铁匠铺
	public const int DAILY_PET_FEED					= 9;	// 宠物喂养
	public const int DAILY_FORGE_EQUIPMENT			= 10;	// 装备回炉
	public const int DAILY_REQ_RANK_SALARY			= 99;	// 请求领取军团俸禄
	public const int DAILY_BUY_STAMINA				= 100;	// 购买体力
	#endregion

	#region 活动
	/// <summary>
	/// Activity IDs 1 to 35 run one after another, then 37 to 43. The value 36 is not assigned.
	/// </summary>
	public const int ACTIVE_RECHARGE_ADDUP			= 1;	// 累计充值
	public const int ACTIVE_RECHARGE_ONCE			= 2;	// 单笔充值
	public const int ACTIVE_CONSUME_ADDUP			= 3;	// 累计消费
	public const int ACTIVE_CONSUME_ONCE			= 4;	// 单笔消费
	public const int ACTIVE_LOGIN_DAYS				= 5;	// 累计登录天数
	public const int ACTIVE_MASTER_LEVEL			= 6;	// 领主等级
	public const int ACTIVE_PET_LEVEL				= 7;	// 宠物等级
	public const int ACTIVE_ARM_LEVEL				= 8;	// 装备强化
	public const int ACTIVE_PET_GET					= 9;	// 获得宠物
	public const int ACTIVE_ARM_GET					= 10;	// 获得装备
	public const int ACTIVE_RANK_LEVEL				= 11;	// 等级排行
	public const int ACTIVE_ARENA_RANKING			= 12;	// 军团斗技场排行
	public const int ACTIVE_GOLD_ADDUP				= 13;	// 累计获得金币
	public const int ACTIVE_FOOD_ADDUP				= 14;	// 累计获得食物
	public const int ACTIVE_CIVIL_ADDUP				= 15;	// 累计获得文明度
	public const int ACTIVE_POTENTIAL_GET			= 16;	// 获得天赋点数
	public const int ACTIVE_DUPLICATE_PASS			= 17;	// 副本通关往后第N个副本
	public const int ACTIVE_MARKET_DISCOUNT			= 18;	// 折扣商店
	public const int ACTIVE_RECHARGE_FIRST			= 19;	// 首次充值
	public const int ACTIVE_LIMITATION				= 20;	// 抢购
	public const int ACTIVE_ONLINE_DUR				= 21;	// 在线时长
	public const int ACTIVE_TURNTABLE				= 22;	// 转盘
	public const int ACTIVE_CDKEY					= 23;	// 兑换码
	public const int ACTIVE_PHONE_SEFICATION		= 24;	// 手机认证登入认证，客户端不需要处理
	public const int ACTIVE_MARKET_PERSONAL = 25; // 市场个人台子每轮根据策划配置生成物品
	public const int ACTIVE_RES = 26; // 展示付费用户资源
	public const int ACTIVE_VIP = 27; // VIP
	public const int ACTIVE_SMS_CHARGE = 28;  // 短信充值
	public const int ACTIVE_DAILY_SIGNIN = 29;  // 每日签到
	public const int ACTIVE_BOSS = 30;// BOSS活动
	public const int ACTIVE_YEAR_DINNER = 31;// 年夜饭活动
	public const int ACTIVE_RED_PACKET = 32; // 红包活动
	public const int ACTIVE_KUA_NIAN = 33; // 年
	public const int ACTIVE_FESTIVAL_PACKET = 34;// 节日礼包
	public const int ACTIVE_NEW_YEAR = 35;// 年夜饭新年活动
	public const int ACTIVE_CITY_LIGHT = 37; //城市亮化活动
	public const int ACTIVE_SERVER_CLAN_PVP = 38;
	public const int ACTIVE_SCPVP_SUPPORT = 39;
	public const int ACTIVE_DRAGON_BALL = 40;//七龙珠
	public const int ACTIVE_51 = 41;//五一
	public const int ACTIVE_MONTHCARD = 42;// 月卡
	public const int ACTIVE_BUILDPRODUCT = 43;// 建筑生产
	public const int ACTIVE_TYPE_MAX				= 35;	// 活动最大时间

	#endregion


	#region 军团科技
	/// <summary>
	/// Team science description keys 1 and 2.
	/// </summary>
	public const int FT_SCIENCE_BUILD				= 1;	// 建设描述科技key
	public const int FT_SCIENCE_FIGHTING			= 2;	// 战斗描述科技key
	#endregion

	// 军团行为
	public const int FRIEND							= 1;
	public const int VISIT							= 2;
	public const int VISITRECORD					= 3;

	static G_BuildingType m_BuildingType;
	static G_Building m_Building;
	static G_BuildingUpgrade m_BuildingUpgrade;


	#region ScriptModule.dll

	/// <summary>
	/// The native lifecycle calls. G_InitModule receives the config folder as bytes plus a length,
	/// G_ReadModule loads the tables and G_ReleaseModule frees them. Awake and OnDestroy call them
	/// in that order. Each DllImport in this region binds to the library named ScriptModule, with
	/// EntryPoint naming the exported function.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_InitModule")]
	static extern Int32 G_InitModule(byte[] pPath, Int32 pathLen);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_ReadModule")]
	static extern Int32 G_ReadModule();
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_ReleaseModule")]
	static extern void G_ReleaseModule();

// 用于城市增产
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBuildingTypeData")]
	static extern Int32 G_GetBuildingTypeData(Int32 iType, ref G_BuildingType pGBT);

	/// <summary>
	/// Most lookups below take IDs by value and fill a caller's struct through ref. The Int32
	/// result is the native status code, which the C# wrappers read in different ways.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBuildingData")]
	static extern Int32 G_GetBuildingData(Int32 iBuildID, ref G_Building pGB);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBuildingUpgradeData")]
	static extern Int32 G_GetBuildingUpgradeData(Int32 iType, Int32 iGrade, ref G_BuildingUpgrade pBu);

	/// <summary>
	/// Declared public, so callers can reach this entry point directly without a wrapper. Several
	/// later entry points are public in the same way.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBuildingUpgradeEffectData")]
	public static extern Int32 G_GetBuildingUpgradeEffectData(Int32 iType, Int32 iGrade, ref G_BuildingUpgrdeEffect pBUE);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetCivilUpgrade")]
	static extern Int32 G_GetCivilUpgrade(Int32 iGrade, ref G_CivilUpgrade pGc);

	// 用于驻扎
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetWarehouse")]
	static extern Int32 G_GetWarehouse(Int32 iBuildID, ref G_Warehouse pWh);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBarrack")]
	static extern Int32 G_GetBarrack(Int32 iBuildID, ref G_Barrack pBarrack);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSoldierType")]
	static extern Int32 G_GetSoldierType(Int32 iType, ref G_SoldierType pSoldierType);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetProductTypeByBuildTypeGrade")]
	static extern Int32 G_GetProductTypeByBuildTypeGrade(Int32 iBuildType, Int32 iGrade, ref G_BuildingProduct pHunt);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetProductTypeByProductID")]
	static extern Int32 G_GetProductTypeByProductID(Int32 productID, ref G_BuildingProduct pHunt);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetProductInfo")]
	static extern Int32 G_GetProductInfo(Int32 ProductID, ref G_BuildingProductInfo pHuntInfo);

	// 用于驯龙所
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTameDragon")]
	static extern Int32 G_GetTameDragon(Int32 iBuildID, ref G_TameDragon pTameDragon);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetProductTypeByBuildType")]
	static extern Int32 G_GetProductTypeByBuildType(Int32 iBuildTypeID, Int32 iGrade, ref G_BuildTypeProductType pProductType);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetClassStatus")]
	static extern Int32 G_GetClassStatus(Int32 iClass, ref G_ClassStatus pGCS);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetGradeStatus")]
	static extern Int32 G_GetGradeStatus(Int32 iClassID, Int32 iLevel, ref G_GradeStatus pGWS);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetRankStatus")]
	static extern Int32 G_GetRankStatus(Int32 iLevel, ref G_RankStatus pGRS);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMasterExperience")]
	static extern Int32 G_GetMasterExperience(Int32 iLevel, ref G_MasterExperience pGME);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTalentStatus")]
	static extern Int32 G_GetTalentStatus(Int32 iTalentID, Int32 iTargetID, ref G_TalentStatus pGTS);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSkillMainData")]
	static extern Int32 G_GetSkillMainData(Int32 iSkillID, ref G_SkillMain pGSM);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSkillAffectData")]
	static extern Int32 G_GetSkillAffectData(Int32 iSkillAffectID, ref G_SkillAffect pGSA);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTalentGroup")]
	static extern Int32 G_GetTalentGroup(Int32 iGroupID, Int32 iTargetID, ref G_TalentGroup pGTG);
	/// <summary>
	/// List queries receive the IntPtr variable holding an unmanaged buffer by reference, plus the
	/// buffer size in bytes. The wrappers further down allocate that buffer and free it again.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTalentList")]
	static extern Int32 G_GetTalentList(int iGroupID, ref IntPtr pBuffer, int buffLen);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTalentGroupList")]
	static extern Int32 G_GetTalentGroupList(ref IntPtr pBuffer, int buffLen);
	// 用于战斗
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetFightingScene")]
	static extern Int32 G_GetFightingScene(Int32 iWorldSceneID, Int32 iSceneID, Int32 iDifficulty, ref G_FightingScene pFightingScene);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSceneReward")]
	static extern Int32 G_GetSceneReward(Int32 iSceneID, Int32 iRewardID, ref G_SceneReward pSceneReward);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTeamDuplicate")]
	static extern Int32 G_GetTeamDuplicate(Int32 iSceneID, Int32 iDifficulty, ref G_TeamDuplicate pTeamDuplicate);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMonsterGroup")]
	static extern Int32 G_GetMonsterGroup(Int32 iDuplicateID, Int32 iMonsterContingent, ref G_MonsterGroup pMonsterGroup);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetGoodsGroup")]
	static extern Int32 G_GetGoodsGroup(Int32 iGoodsGroupID, ref G_GoodsGroup pGoodsGroup);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetGoodsWeights")]
	static extern Int32 G_GetGoodsWeights(Int32 iGoodsGroupID, ref G_GoodsWeights pGoodsWeights);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetGoodsCount")]
	static extern Int32 G_GetGoodsCount(Int32 iGoodsGroupID, ref G_GoodsCount pGoodsCount);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetWorldScene")]
	static extern Int32 G_GetWorldScene(Int32 iDuplicateID, ref G_WorldScene pWorldScene);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetWorldSceneReward")]
	static extern Int32 G_GetWorldSceneReward(Int32 iWorldSceneID, Int32 iRewardID, ref G_WorldSceneReward pWorldSceneReward);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSceneShadeOpen")]
	static extern Int32 G_GetSceneShadeOpen(Int32 iWorldSceneID, ref G_SceneShadeOpen pSceneShadeOpen);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMonsterTypeData")]
	static extern Int32 G_GetMonsterTypeData(Int32 iTypeID, ref G_MonsterType pGMT);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMonsterBaseInfoData")]
	static extern Int32 G_GetMonsterBaseInfoData(Int32 iMonsterID, ref G_MonsterBaseInfo pGMBI);

	// 用于玩家升级
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetValueRange")]
	static extern Int32 G_GetValueRange(Int32 iLevel, ref G_ValueRange pGVR);

	// 用于道具
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemBase")]
	static extern Int32 G_GetItemBase(Int32 iID, ref G_ItemBase pGIB);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemGem")]
	static extern Int32 G_GetItemGem(Int32 iID, ref G_ItemGem pGEQ);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemDesign")]
	static extern Int32 G_GetItemDesign(Int32 iID, ref G_ItemDesign pGID);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetEquipment")]
	static extern Int32 G_GetEquipment(Int32 iID, ref G_Equipment pGEQ);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemBuff")]
	static extern Int32 G_GetItemBuff(Int32 iID, ref G_ItemBuff pGIB);
    [System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemChip")]
	public static extern Int32 G_GetItemChip(Int32 iID, ref G_ItemChip pGIC);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemChest")]
	public static extern Int32 G_GetItemChest(Int32 iID, ref G_ItemChest pGIC);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemEffect")]
	public static extern Int32 G_GetItemEffect(Int32 iID, ref G_ItemEffect gie);
	/// <summary>
	/// Writes one Int32 skill value through ref instead of filling a struct.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetEquipSkill")]
	public static extern Int32 G_GetEquipSkill(Int32 iID, Int32 iLevel, ref Int32 iSkill);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetEquipSkillBySkill")]
	public static extern Int32 G_GetEquipSkillBySkill(Int32 iSkill, ref G_EquipSkill pes);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemList")]
	static extern Int32 G_GetItemList(Int32 iTID, ref IntPtr pBuffer, Int32 buffLen);
	// 用于随机事件
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetEvent")]
	static extern Int32 G_GetEvent(Int32 eventID, ref G_Event pGE);
    [System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetEventAward")]
	static extern Int32 G_GetEventAward(Int32 eventID, Int32 awardID, ref G_EventAward pEA);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetEvent")]
	static extern Int32 G_GetPetEvent(Int32 iIndex, ref G_NormalEventProbability pPe);
	/// <summary>
	/// Takes no arguments and returns an Int32 directly, without filling any struct. The same holds
	/// for the other ...Num entries in this group.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetEventNum")]
	static extern Int32 G_GetPetEventNum();
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetWorkerEvent")]
	static extern Int32 G_GetWorkerEvent(Int32 iIndex, ref G_NormalEventProbability pWe);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetWorkerEventNum")]
	static extern Int32 G_GetWorkerEventNum();
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTreasueEvent")]
	static extern Int32 G_GetTreasueEvent(Int32 iIndex, ref G_NormalEventProbability pNp);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTreasureEventNum")]
	static extern Int32 G_GetTreasureEventNum();
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetFightEvent")]
	static extern Int32 G_GetFightEvent(Int32 iIndex, ref G_FightEventProbablity pNp);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetFightEvntNum")]
	static extern Int32 G_GetFightEvntNum();
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetEventMonsterGroup")]
	static extern Int32 G_GetEventMonsterGroup(Int32 iMosterGroupID, ref G_MonsterGroup pMonsterGroup);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBuildingEvent")]
	static extern Int32 G_GetBuildingEvent(Int32 iIndex, ref G_BuildingEventProbability pGe);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBuildingEventNum")]
	static extern Int32 G_GetBuildingEventNum();
	//用于地区
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetRegionIDByBuildID")]
	static extern Int32 G_GetRegionIDByBuildID(Int32 iBuildID, ref Int32 iRegionID);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetRegionResource")]
	static extern Int32 G_GetRegionResource(Int32 iRegion, ref G_RegionResource pRegionResource);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetRegionLink")]
	static extern Int32 G_GetRegionLink(Int32 iRegionID, ref G_RegionList pRegionLink);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetRegionList")]
	static extern void G_GetRegionList(ref G_RegionList pRegionList);

	/// <summary>
	/// Several task, region and VIP list entries return void, so their wrappers have no code to
	/// report whether the lookup matched.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTaskMasterLevel")]
	static extern void G_GetTaskMasterLevel(Int32 iMasterL, ref G_TaskList taskMasterLevel);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTaskFrontTask")]
	static extern Int32 G_GetTaskFrontTask(Int32 iTaskID, ref G_TaskList taskList);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSubTask")]
	static extern void G_GetSubTask(Int32 iTaskID, ref G_TaskList taskList);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSubTaskInfo")]
	static extern Int32 G_GetSubTaskInfo(Int32 iSubTaskID, ref G_TaskSubTask taskSubTask);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetUpgradeTaskInfo")]
	static extern Int32 G_GetUpgradeTaskInfo(Int32 iSubTaskID, ref G_TaskUpgrade taskUpgrade);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetDuplicateTaskInfo")]
	static extern Int32 G_GetDuplicateTaskInfo(Int32 iSubTaskID, ref G_TaskDuplicate taskDuplicate);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemTaskInfo")]
	static extern Int32 G_GetItemTaskInfo(Int32 iSubTaskID, ref G_TaskItem taskItem);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSmithyTaskInfo")]
	static extern Int32 G_GetSmithyTaskInfo(Int32 iSubTaskID, ref G_TaskSmithy taskSmithy);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPotentialTaskInfo")]
	static extern Int32 G_GetPotentialTaskInfo(Int32 iSubTaskID, ref G_TaskPotential taskPotential);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetCityTaskInfo")]
	static extern Int32 G_GetCityTaskInfo(Int32 iSubTaskID, ref G_TaskCity taskCity);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetArenaTaskInfo")]
	static extern Int32 G_GetArenaTaskInfo(Int32 iSubTaskID, ref G_TaskArena taskArena);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetFightTaskInfo")]
	static extern Int32 G_GetFightTaskInfo(Int32 iSubTaskID, ref G_TaskFight taskFight);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetRewardTaskInfo")]
	static extern Int32 G_GetRewardTaskInfo(Int32 iTaskID, ref G_TaskReward taskReward);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMainTaskRewardType")]
	static extern Int32 G_GetMainTaskRewardType(Int32 iTaskID, ref Int32 iTaskRewardType);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTaskInfo")]
	static extern Int32 G_GetTaskInfo(Int32 iTaskID, ref G_TaskRelation taskRelaltion);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetDailyQuestList")]
	static extern Int32 G_GetDailyQuestList(ref IntPtr pBuffer, int buffLen);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetDailyQuestData")]
	static extern Int32 G_GetDailyQuestData(Int32 iQuestId, ref G_DailyQuest pDQ);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetDailyQuestRewardData")]
	static extern Int32 G_GetDailyQuestRewardData(Int32 iLevel, ref G_DailyQuestReward pDQR);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetDailySignInData")]
	static extern Int32 G_GetDailySignInData(Int32 iDate, Int32 iDiamond, ref G_DailySignIn pDSI);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetArmy")]
	static extern Int32 G_GetArmy(Int32 iID, ref G_Army pGA);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetArmyFighting")]
	static extern Int32 G_GetArmyFighting(Int32 iID, Int32 iLevel, ref G_ArmyFighting pAF);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetArmyGrade")]
	static extern Int32 G_GetArmyGrade(Int32 iID, Int32 iLevel, ref G_ArmyGrade pAG);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetArmyList")]
	static extern Int32 G_GetArmyList(ref IntPtr pBuffer, int buffLen);
	
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetField")]
	static extern Int32 G_GetPetField(Int32 iTrandID, ref G_PetField pGF);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetCaveList")]
	static extern void G_GetPetCaveList(ref G_PetInfoList pPCL);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetCave")]
	static extern Int32 G_GetPetCave(Int32 iID, Int32 iGrade, ref G_PetCave pGPC);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetUpgrade")]
	static extern Int32 G_GetPetUpgrade(Int32 iGrade, ref G_PetUpgrade pGPU);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetAddition")]
	static extern Int32 G_GetPetAddition(Int32 iID, ref G_PetAddition pPA);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetSkill")]
	static extern Int32 G_GetPetSkill(Int32 iID, ref G_PetSkill pGPS);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetDevour")]
	static extern Int32 G_GetPetDevour(Int32 iID, Int32 iItem, ref G_PetDevour pPD);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPetSkillUpGradeEx")]
	public static extern Int32 G_GetPetSkillUpGradeEx(Int32 iID, ref G_PetSkillUpGrade pPSUG);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMarketNormalList")]
	static extern Int32 G_GetMarketNormalList(ref IntPtr pBuffer, int bufflen);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMarketNomalGoods")]
	static extern Int32 G_GetMarketNomalGoods(Int32 iGoodID, ref G_MarketNormalGoods good);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMarketMallList")]
	static extern Int32 G_GetMarketMallList(ref IntPtr pBuffer, int bufflen);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMarketMallGoods")]
	static extern Int32 G_GetMarketMallGoods(Int32 iGoodID, ref G_MarketMallGoods good);
    [System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMarketPersonal")]
	public static extern Int32 G_GetMarketPersonal(Int32 iGoodsID, ref G_MarketMallGoods good);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMarketBlackGoods")]
	static extern Int32 G_GetMarketBlackGoods(Int32 iGoodsID, Int32 iPost, Int32 iGrade, ref G_MarketBlackGoods good);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMarketBlackPayGoods")]
	static extern Int32 G_GetMarketBlackPayGoods(Int32 iGoodID, ref G_MarketBlackGoods good);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBattleArray")]
	public static extern Int32 G_GetBattleArray(Int32 iBattleArrayID, ref G_BattleArray pBA);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetVipTypeInfo")]
	static extern Int32 G_GetVipTypeInfo(Int32 iVipType, ref G_VipType vipType);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetVipItemInfo")]
	static extern Int32 G_GetVipItemInfo(Int32 iVipItemID, ref G_VipItem vipItem);
	/// <summary>
	/// Returns the privilege ID itself as the Int32 result instead of filling a struct.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetVipPriIDByBuildID")]
	static extern Int32 G_GetVipPriIDByBuildID(Int32 iBuildID);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetVipPrivilege")]
	static extern Int32 G_GetVipPrivilege(Int32 iPriID, ref G_VipPrivilege vipPri);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetVipPriList")]
	static extern void G_GetVipPriList(Int32 iGrade, ref G_VipPriList vipList);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetVipGrade")]
	static extern void G_GetVipGrade(ref G_VipGradeList vipList);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetVipRoleAdd")]
	static extern Int32 G_GetVipRoleAdd(Int32 iPriID, ref G_VipRoleAdd vipRoleAdd);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetChargeList")]
	static extern Int32 G_GetChargeList(ref IntPtr pBuffer, int buffLen);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetChargeData")]
	public static extern Int32 G_GetChargeData(Int32 iPID, ref G_ChargeData chargeData);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetActiveEvent")]
	public static extern Int32 G_GetActiveEvent(Int32 iAEID, ref G_ActiveEventData aed);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetActiveEventReward")]
	public static extern Int32 G_GetActiveEventReward(Int32 iAEID, ref G_ActiveEventReward aer);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetActiveEventType")]
	public static extern Int32 G_GetActiveEventType(Int32 iType, ref G_ActiveEventType aet);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTurntableBase")]
	public static extern Int32 G_GetTurntableBase(Int32 iType, ref G_TurntableBase ttb);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTurntableRelation")]
	public static extern Int32 G_GetTurntableRelation(Int32 iTableID, ref G_TurntableRelation ttr);
	/// <summary>
	/// Unlike the other lookups, the filled struct comes first and the type second, and no status
	/// is returned.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTurntableRelationList")]
	public static extern void G_GetTurntableRelationList(ref G_TurntableRelation pttrList, Int32 iType);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTurntableReward")]
	public static extern Int32 G_GetTurntableReward(Int32 iTableItem, ref G_TurntableReward ttr);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetDragonBall")]
	public static extern Int32 G_GetDragonBall(Int32 iDBID, ref G_DragonBall gdb);
    [System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetWorshipType")]
    public static extern Int32 G_GetWorshipType(Int32 iType, ref G_WorshipType wt);
    [System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetWorshipReward")]
    public static extern Int32 G_GetWorshipReward(Int32 iType, Int32 iGrade, ref G_WorshipReward wr);
    [System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_CheckItemForWorship")]
    public static extern Int32 G_CheckItemForWorship(Int32 iItemID, Int32 iType);


	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetResourceArea")]
	public static extern Int32 G_GetResourceArea(Int32 iAreaID, ref G_ResourceArea ra);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetResourceScene")]
	public static extern Int32 G_GetResourceScene(Int32 iSceneID, ref G_ResourceScene rs);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetResourceSpot")]
	public static extern Int32 G_GetResourceSpot(Int32 iSceneID, Int32 iSpotID, ref G_ResourceSpot rs);

	/// <summary>
	/// Returns an Int32 directly with no struct. G_HasResourceSpotKey takes a single 64-bit key
	/// instead of separate scene and spot IDs.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_HasResourceSpot")]
	public static extern Int32 G_HasResourceSpot(Int32 iSceneID, Int32 iSpotID);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_HasResourceSpotKey")]
	public static extern Int32 G_HasResourceSpotKey(Int64 key);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetResourceQuality")]
	public static extern Int32 G_GetResourceQuality(Int32 iQuality, ref G_ResourceQuality rq);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetResoureAreaIDList")]
	public static extern Int32 G_GetResoureAreaIDList(ref IntPtr pBuffer, int bufflen);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetResoureSceneIDList")]
	public static extern Int32 G_GetResoureSceneIDList(Int32 iAreaID, ref IntPtr pBuffer, int bufflen);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetResoureSpotIDList")]
	public static extern Int32 G_GetResoureSpotIDList(Int32 iSceneID, ref IntPtr pBuffer, int bufflen);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetResProductionLimit")]
	public static extern Int32 G_GetResProductionLimit(Int32 iSceneID, Int32 iGrade, ref G_ResProductionLimit pRpl);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetFunctionOpen")]
	public static extern Int32 G_GetFunctionOpen(Int32 iIndex, ref G_FunctionOpen fo);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerArea")]
	public static extern Int32 G_GetTowerArea(Int32 iAreaID, ref G_TowerArea pTA);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerCheckPoint")]
	public static extern Int32 G_GetTowerCheckPoint(Int32 iCPID, ref G_TowerCheckPoint pTC);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerTeamReward")]
	public static extern Int32 G_GetTowerTeamReward(Int32 iRewardID, Int32 iNum, ref G_TowerTeamReward pTTR);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerProductReward")]
	public static extern Int32 G_GetTowerProductReward(Int32 iProductID, Int32 iSlotID, ref G_TowerProductReward pTPR);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerHelpReward")]
	public static extern Int32 G_GetTowerHelpReward(Int32 iHelpID, Int32 iSlotID, ref G_TowerHelpReward pTPR);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerTreasureGroup")]
	public static extern Int32 G_GetTowerTreasureGroup(Int32 iGroupID, ref G_TowerTreasureGroup pTTG);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerTreasureBase")]
	public static extern Int32 G_GetTowerTreasureBase(Int32 iTreasureID, ref G_TowerTreasureBase pTTB);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerAreaList")]
	public static extern void G_GetTowerAreaList(ref G_TowerAreaList pTAL);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTowerCheckPointList")]
	public static extern void G_GetTowerCheckPointList(Int32 iAreaID, ref G_TowerCheckPointList pTCPL);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetAttributesReward")]
	public static extern Int32 G_GetAttributesReward(Int32 iCPID, ref G_AttributesReward pTWR);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBossBase")]
	public static extern Int32 G_GetBossBase(Int32 iAEID, ref G_BossBase pBossBase);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBossAEIDList")]
	public static extern Int32 G_GetBossAEIDList(ref IntPtr pAEIDList, int bufflen);

	/// <summary>
	/// The only entry point here that returns a float, so its result is a value and not an Int32
	/// status.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBossSkillRule")]
	public static extern float G_GetBossSkillRule(Int32 iSkillID, Int32 iTargetID);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBossGradeRule")]
	public static extern Int32 G_GetBossGradeRule(Int32 iGradeRuleID, Int32 iTime);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBossReward")]
	public static extern Int32 G_GetBossReward(Int32 iType, Int32 iTop, ref G_BossReward pBossReward);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBossAct")]
	public static extern Int32 G_GetBossAct(Int32 iActType, ref G_BossAct pBossAct);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBossActEffect")]
	public static extern Int32 G_GetBossActEffect(Int32 iActNum, ref G_BossActEffect pBAE);

	/// <summary>
	/// Fills two separate Int32 outputs through ref in one call.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetBossActMax")]
	public static extern Int32 G_GetBossActMax(ref Int32 iActMaxNum, ref Int32 iCourageMax);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetCSFightBet")]
	public static extern Int32 G_GetCSFightBet(Int32 iRound, Int32 iIndex, ref G_CSFightBet pCSFightBet);
	
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetCSFinalEightReward")]
	public static extern Int32 G_GetCSFinalEightReward(Int32 iRound, Int32 iWin, ref G_CSFinalEightReward pCSFinalEightReward);
	
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetCSFightInspire")]
	public static extern Int32 G_GetCSFightInspire(Int32 iInspireID, Int32 iGrade, ref G_CSFightInspire pCSFightInspire);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetCSFightBetList")]
	public static extern Int32 G_GetCSFightBetList(Int32 iRound, ref IntPtr pCSFightBetList, int buffLen);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetCSActivityInfo")]
	public static extern Int32 G_GetCSActivityInfo(Int32 iActiveID, ref G_CSActivityInfo pCSActivityInfo);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetCSActivityList")]
	public static extern Int32 G_GetCSActivityList(ref IntPtr pActiveID, int buffLen);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetItemTitle")]
	public static extern Int32 G_GetItemTitle(Int32 iItemID, ref G_ItemTitle pit);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMasterTitle")]
	public static extern Int32 G_GetMasterTitle(Int32 iID, ref G_MasterTitle pGMT);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetMasterTitleList")]
	public static extern Int32 G_GetMasterTitleList(ref IntPtr pBuffer, Int32 iBufferLen);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPoint")]
	public static extern Int32 G_GetPoint(Int32 iID, ref G_Point pPoint);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPointInfo")]
	public static extern Int32 G_GetPointInfo(Int32 iID, Int32 iLeverMin, ref G_PointInfo pPointInfo);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPointEvent")]
	public static extern Int32 G_GetPointEvent(Int32 iID, ref G_PointEvent pPointEvent);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetPointChest")]
	public static extern Int32 G_GetPointChest(Int32 iType, Int32 iLimit, ref G_PointChest pPointChest);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetAllPointID")]
	public static extern Int32 G_GetAllPointID(ref IntPtr pBuffer, Int32 iBufferLen);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetAllChestLimit")]
	public static extern Int32 G_GetAllChestLimit(Int32 iType, ref IntPtr pBuffer, Int32 iBufferLen);
	// 获得所有帮助Main项
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetAllMainID")]
	public static extern Int32 G_GetAllMainID(ref IntPtr pArray, Int32 iBuffurLen);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetAllSubID")]
	public static extern Int32 G_GetAllSubID(Int32 MainId, ref IntPtr pArray, Int32 iBuffurLen);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetHelpInfoId")]
	public static extern Int32 G_GetHelpInfoId(Int32 MainId, Int32 SubId, ref Int32 InfoId);
	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetHelpInfo")]
	public static extern Int32 G_GetHelpInfo(Int32 InfoId, ref G_HelpInfo pHelpInfo);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetSeekWallAddition")]
	public static extern Int32 G_GetSeekWallAddition(Int32 iID, Int32 iGrade, ref G_SeekWallAddition pSwa);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetAllWallSkillId")]
	public static extern Int32 G_GetAllWallSkillId(ref IntPtr pBuffer, Int32 iBufferLen);

    /// <summary>
    /// Returns void and writes its two results, an Int32 and an Int64, into the ref arguments.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_VIP4Cost")]
    public static extern void G_VIP4Cost(Int32 iCostDiamod,ref Int32 iDiamod, ref Int64 lTime);

	[System.Runtime.InteropServices.DllImport("ScriptModule", EntryPoint = "G_GetTopReward")]
	public static extern Int32 G_GetTopReward(Int32 iType, Int32 iTop, ref G_TopReward pTopReward);


	#endregion

	// 静态
	private static bool m_bInit = false;
	/// <summary>
	/// Per instance. It is true only on the instance whose Awake claimed the static flag, so only
	/// that instance releases the native module in OnDestroy.
	/// </summary>
	private bool m_bOwner = false;
	/// <summary>
	/// Read-only view of the static flag. It turns true as soon as an instance claims ownership in
	/// Awake, before any native call runs, and stays true even when those calls log errors.
	/// </summary>
	public static bool bInit
	{
		get
		{
			return m_bInit;
		}
	}


	/// <summary>
	/// Unity calls this once per instance when it loads. Folders are extracted first because
	/// G_InitModule is given the config folder. The module is initialised before it is read.
	/// Localisation and struct mapping run last, whatever the native calls returned.
	/// </summary>
	void Awake()
	{
		// The static flag makes the first instance the owner. Any later instance returns here
		// while the owner is alive, so the native module is never initialised twice at once.
		if (!m_bInit)
		{
			m_bInit = true;
			m_bOwner = true;
		}
		else
		{
			return;
		}

		print("script started");
		// All three extracted folders, and the path handed to the native module, are built under
		// this base folder.
		string szPath = UpdateScene.GetDataPath();

		// 初试化模块
		OrganizeConfig("ini", Path.Combine(szPath, "config"));
        // Each first argument names a Resources folder and each second a target subfolder.
        // Extraction is skipped for any target that already exists.
        OrganizeConfig("Story", Path.Combine(szPath, "story"));
		OrganizeConfig("Localize", Path.Combine(szPath, "localize"));

		// The trailing slash is kept in the string handed to the native module, unlike the folder
		// passed to OrganizeConfig above.
		string szConfigPath = Path.Combine(szPath, "config/");
		// The path is sent as ASCII bytes, with the string's character count as the length. Any
		// result other than 1 is only logged, and execution still goes on to G_ReadModule.
		if (G_InitModule(Encoding.ASCII.GetBytes(szConfigPath), szConfigPath.Length) != 1)
		{
			Debug.LogError("G_InitModule");
		}

		// 读取模块
		Int32 iRet = G_ReadModule();
		// Any result other than 1 prints the path and the code and logs an error. Awake then
		// carries on, so later lookups run against whatever the module loaded.
		if (iRet != 1)
		{
			print(szConfigPath + ":" + iRet);
			Debug.LogError("G_ReadModule");
		}

		// Runs whatever the outcome of the two native calls.
		UILabelEx.Localize("chinese");

		StructTool.InitStructMapFunc();
	}

	/// <summary>
	/// Copies every asset from the Resources folder szConfigName into szConfigPath as the asset
	/// name plus .bytes, but only when szConfigPath does not exist yet. If the folder is already
	/// there, even empty or holding older files, nothing is written. For example, "ini" with assets
	/// A and B yields A.bytes and B.bytes on the first run only.
	/// </summary>
	void OrganizeConfig(string szConfigName, string szConfigPath)
	{

		if (!Directory.Exists(szConfigPath))
		{
			Directory.CreateDirectory(szConfigPath);
			// Resources.LoadAll reads the folder from the built-in Resources. An empty result
			// still leaves the newly created directory in place.
			UnityEngine.Object[] arrConfigs = UnityEngine.Resources.LoadAll(szConfigName);
			// The foreach casts each loaded object to TextAsset. Any other asset type in that
			// Resources folder throws InvalidCastException, leaving the target folder created but
			// only partly filled.
			foreach (TextAsset asset in arrConfigs)
			{
				// Path.Combine joins the folder and asset name, then the suffix is appended.
				// asset.bytes supplies the raw content unchanged.
				File.WriteAllBytes(Path.Combine(szConfigPath, asset.name) + ".bytes", asset.bytes);
			}
		}
	}

	// 使用配置
	static public void GetBuildingTypeData(Int32 iType, ref G_BuildingType pGBT)
	{
		// Pass-through whose status code is dropped, so the caller can only judge success from the
		// struct's contents. The same holds for every void wrapper up to GetTameDragon.
		G_GetBuildingTypeData(iType, ref pGBT);
	}

	static public void GetBuildingData(Int32 iBuildID, ref G_Building pGB)
	{
		G_GetBuildingData(iBuildID, ref pGB);
	}

	static public void GetBuildingUpgradeData(Int32 iType, Int32 iGrade, ref G_BuildingUpgrade pBu)
	{
		G_GetBuildingUpgradeData(iType, iGrade, ref pBu);
	}

	static public void GetCiviliUpgrade(Int32 iLevel, ref G_CivilUpgrade pCU)
	{
		G_GetCivilUpgrade(iLevel, ref pCU);
	}

	static public void GetWarehouse(Int32 iBuildID, ref G_Warehouse pWh)
	{
		G_GetWarehouse(iBuildID, ref pWh);
	}

	static public void GetBarrack(Int32 iBuildID, ref G_Barrack pBarrack)
	{
		G_GetBarrack(iBuildID, ref pBarrack);
	}

	static public void GetSoldierType(Int32 iType, ref G_SoldierType pSoldierType)
	{
		G_GetSoldierType(iType, ref pSoldierType);
	}

	static public void GetProductTypeByBuildTypeGrade(Int32 iBuildType, Int32 iGrade, ref G_BuildingProduct pHunt)
	{
		G_GetProductTypeByBuildTypeGrade(iBuildType, iGrade, ref pHunt);
	}

	static public void GetProductTypeByProductID(Int32 productID, ref G_BuildingProduct pHunt)
	{
		G_GetProductTypeByProductID(productID, ref pHunt);
	}

	static public void GetProductInfo(Int32 ProductID, ref G_BuildingProductInfo pHuntInfo)
	{
		G_GetProductInfo(ProductID, ref pHuntInfo);
	}

	static public void GetTameDragon(Int32 iBuildID, ref G_TameDragon pTameDragon)
	{
		G_GetTameDragon(iBuildID, ref pTameDragon);
	}

	/// <summary>
	/// Unlike the void wrappers before it, this returns the native code unchanged.
	/// </summary>
	static public Int32 GetProductTypeByBuildType(Int32 iBuildTypeID, Int32 iGrade, ref G_BuildTypeProductType pProductType)
	{
		return G_GetProductTypeByBuildType(iBuildTypeID, iGrade, ref pProductType);
	}

	/// <summary>
	/// Success means the native result is exactly 1, as in GetClassStatus and GetGradeStatus. Any
	/// other value, including 2, reads as false.
	/// </summary>
	static public bool GetValueRange(Int32 iLevel, ref G_ValueRange pGVR)
	{
		return (1 == G_GetValueRange(iLevel, ref pGVR));
	}

	static public bool GetClassStatus(Int32 iClass, ref G_ClassStatus pGCS)
	{
		return (1 == G_GetClassStatus(iClass, ref pGCS));
	}

	static public bool GetGradeStatus(Int32 iClassID, Int32 iLevel, ref G_GradeStatus pGWS)
	{
		return (1 == G_GetGradeStatus(iClassID, iLevel, ref pGWS));
	}

	/// <summary>
	/// This and GetMasterExperience treat any nonzero result as success. A native 2 is therefore
	/// true here but false in the wrappers that test for exactly 1.
	/// </summary>
	static public bool GetRankStatus(Int32 iLevel, ref G_RankStatus pGRS)
	{
		return (0 != G_GetRankStatus(iLevel, ref pGRS));
	}

	static public bool GetMasterExperience(Int32 iLevel, ref G_MasterExperience pGME)
	{
		return (0 != G_GetMasterExperience(iLevel, ref pGME));
	}

	/// <summary>
	/// Queries the talent once for each of nine target IDs and appends every match to pGTS. The
	/// list is not cleared and must not be null once a match occurs. The return value is the number
	/// added by this call; for example, matches for targets 0 and 12 add two entries and return 2,
	/// even if the list already held five.
	/// </summary>
	static public Int32 GetTalentStatus(Int32 iTalentID, List<G_TalentStatus> pGTS)
	{
		// These nine values equal UNIT_TYPE_PLAYER, the four class unit types,
		// UNIT_TYPE_ARRAY_FRONT, MIDDLE and BACK, and UNIT_TYPE_ARRAY_ALL. UNIT_TYPE_PET (31) and
		// the all-army codes are not queried.
		Int32[] iArrayTargetID = new Int32[] { 0, 1, 2, 3, 4, 11, 12, 13, 21 };
		Int32 iCount = 0;
		foreach (Int32 iTargetID in iArrayTargetID)
		{
			// A new struct per target means each added entry starts from a fresh value, not from
			// the previous target's result.
			G_TalentStatus gts = new G_TalentStatus();

			// Only an exact 1 counts as a match, so any other code leaves both the list and the
			// count unchanged.
			if (G_GetTalentStatus(iTalentID, iTargetID, ref gts) == 1)
			{
				pGTS.Add(gts);

				iCount++;
			}
		}

		return iCount;
	}

	/// <summary>
	/// From here most wrappers return the native code as is, leaving the caller to decide what
	/// counts as success.
	/// </summary>
	static public Int32 GetSkillMain(Int32 iSkillID, ref G_SkillMain pGSM)
	{
		return G_GetSkillMainData(iSkillID, ref pGSM);
	}

	static public Int32 GetSkillAffectData(Int32 iSkillAffectID, ref G_SkillAffect pGSA)
	{
		return G_GetSkillAffectData(iSkillAffectID, ref pGSA);
	}

	static public Int32 GetFightingScene(Int32 iWorldSceneID, Int32 iSceneID, Int32 iDifficulty, ref G_FightingScene pFightingScene)
	{
		// The difficulty is increased by one before the call: a caller's 0 reaches the native
		// table as 1, and 2 reaches it as 3.
		return G_GetFightingScene(iWorldSceneID, iSceneID, iDifficulty + 1, ref pFightingScene);
	}

	static public Int32 GetWorldSceneReward(Int32 iWorldSceneID, Int32 iRewardID, ref G_WorldSceneReward pWorldSceneReward)
	{
		return G_GetWorldSceneReward(iWorldSceneID, iRewardID, ref pWorldSceneReward);
	}

	static public Int32 GetSceneShadeOpen(Int32 iWorldSceneID, ref G_SceneShadeOpen pSceneShadeOpen)
	{
		return G_GetSceneShadeOpen(iWorldSceneID, ref pSceneShadeOpen);
	}

	static public Int32 GetSceneReward(Int32 iSceneID, Int32 iRewardID, ref G_SceneReward pSceneReward)
	{
		// Here the scene ID is increased by one, not the reward ID. Scene 4 is looked up as 5
		// while the reward ID passes through unchanged.
		return G_GetSceneReward(iSceneID + 1, iRewardID, ref pSceneReward);
	}

	static public Int32 GetTeamDuplicate(Int32 iSceneID, Int32 iDifficulty, ref G_TeamDuplicate pTeamDuplicate)
	{
		return G_GetTeamDuplicate(iSceneID, iDifficulty, ref pTeamDuplicate);
	}

	static public Int32 GetMonsterGroup(Int32 iDuplicateID, Int32 iMonsterContingent, ref G_MonsterGroup pMonsterGroup)
	{
		return G_GetMonsterGroup(iDuplicateID, iMonsterContingent, ref pMonsterGroup);
	}

	static public Int32 GetGoodsGroup(Int32 iGoodsGroupID, ref G_GoodsGroup pGoodsGroup)
	{
		return G_GetGoodsGroup(iGoodsGroupID, ref pGoodsGroup);
	}

	static public Int32 GetGoodsWeights(Int32 iGoodsGroupID, ref G_GoodsWeights pGoodsWeights)
	{
		return G_GetGoodsWeights(iGoodsGroupID, ref pGoodsWeights);
	}

	static public Int32 GetGoodsCount(Int32 iGoodsGroupID, ref G_GoodsCount pGoodsCount)
	{
		return G_GetGoodsCount(iGoodsGroupID, ref pGoodsCount);
	}

	static public Int32 GetWorldScene(Int32 iDuplicateID, ref G_WorldScene pWorldScene)
	{
		return G_GetWorldScene(iDuplicateID, ref pWorldScene);
	}

	static public Int32 GetMonsterTypeData(Int32 iTypeID, ref G_MonsterType pGMT)
	{
		return G_GetMonsterTypeData(iTypeID, ref pGMT);
	}

	static public Int32 GetMonsterBaseInfoData(Int32 iMonsterID, ref G_MonsterBaseInfo pGMBI)
	{
		return G_GetMonsterBaseInfoData(iMonsterID, ref pGMBI);
	}

	/// <summary>
	/// Finds the highest-grade monster among the five positions of a monster group and copies it
	/// into pGMBI. It combines GetMonsterGroup and GetMonsterBaseInfoData from this class.
	/// </summary>
	static public Int32 GetMonsterGroupBossInfo(Int32 iGroupID, ref G_MonsterBaseInfo pGMBI)
	{
		G_MonsterGroup stMonsterGroup = new G_MonsterGroup();
		// The group is looked up with the first argument fixed at 1 and iGroupID as the
		// contingent. A result of 0 or less returns 0 at once with pGMBI untouched.
		if (GetMonsterGroup(1, iGroupID, ref stMonsterGroup) > 0)
		{
			Int32 iMaxGrade = 0;
			List<Int32> arrBossID = new List<Int32>();
			// The five position fields are checked in this order, so when grades tie the earlier
			// field wins.
			arrBossID.Add(stMonsterGroup.iBeforeMoster1);
			arrBossID.Add(stMonsterGroup.iBeforeMoster2);
			arrBossID.Add(stMonsterGroup.iMediumMoster);
			arrBossID.Add(stMonsterGroup.iAfterMoster1);
			arrBossID.Add(stMonsterGroup.iAfterMoster2);

			G_MonsterBaseInfo stMonsterBaseInfo = new G_MonsterBaseInfo();
			foreach (Int32 iBossID in arrBossID)
			{
				// A monster whose lookup returns 0 or less is skipped, as is an empty position
				// whose ID finds nothing.
				if (GetMonsterBaseInfoData(iBossID, ref stMonsterBaseInfo) > 0)
				{
					// A strict comparison starting from 0, so only grades above 0 can be chosen.
					// For example, grades 3, 5, 5, 2, 0 pick the second monster.
					if (iMaxGrade < stMonsterBaseInfo.iGrade)
					{
						iMaxGrade = stMonsterBaseInfo.iGrade;
						pGMBI = stMonsterBaseInfo;
					}
				}
			}

			// Returns 1 whenever the group exists, even if no monster qualified and pGMBI still
			// holds the caller's value.
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// The item lookups below report success as a bool on any nonzero native result.
	/// </summary>
	static public bool GetItemBase(Int32 iItemID, ref G_ItemBase pGIB)
	{
		return (0 != G_GetItemBase(iItemID, ref pGIB));
	}

	static public bool GetItemGem(Int32 iItemID, ref G_ItemGem pGIG)
	{
		return (0 != G_GetItemGem(iItemID, ref pGIG));
	}

	static public bool GetItemDesign(Int32 iItemID, ref G_ItemDesign pGIG)
	{
		return (0 != G_GetItemDesign(iItemID, ref pGIG));
	}

	static public bool GetEquipment(Int32 iItemID, ref G_Equipment pGEQ)
	{
		return (0 != G_GetEquipment(iItemID, ref pGEQ));
	}

	static public Int32 GetEvent(Int32 eventID, ref G_Event pGE)
	{
		return G_GetEvent(eventID, ref pGE);
	}

    static public Int32 GetEventAward(Int32 eventID, Int32 awardID, ref G_EventAward pEA)
    {
        return G_GetEventAward(eventID, awardID, ref pEA);
    }

	/// <summary>
	/// Index-based event getters paired with the ...Num counters. Both only forward to the native
	/// module.
	/// </summary>
	static public Int32 GetPetEvent(Int32 iIndex, ref G_NormalEventProbability pPe)
	{
		return G_GetPetEvent(iIndex, ref pPe);
	}

	static public Int32 GetPetEventNum()
	{
		return G_GetPetEventNum();
	}

	static public Int32 GetWorkerEvent(Int32 iIndex, ref G_NormalEventProbability pWe)
	{
		return G_GetWorkerEvent(iIndex, ref pWe);
	}

	static public Int32 GetWorkerEventNum()
	{
		return G_GetWorkerEventNum();
	}

	static public Int32 GetTreasueEvent(Int32 iIndex, ref G_NormalEventProbability pNp)
	{
		return G_GetTreasueEvent(iIndex, ref pNp);
	}

	static public Int32 GetTreasureEventNum()
	{
		return G_GetTreasureEventNum();
	}

	static public Int32 GetFightEvent(Int32 iIndex, ref G_FightEventProbablity pNp)
	{
		return G_GetFightEvent(iIndex, ref pNp);
	}

	static public Int32 GetFightEvntNum()
	{
		return G_GetFightEvntNum();
	}

	static public Int32 GetEventMonsterGroup(Int32 iMosterGroupID, ref G_MonsterGroup pMonsterGroup)
	{
		return G_GetEventMonsterGroup(iMosterGroupID, ref pMonsterGroup);
	}

	static public Int32 GetBuildingEvent(Int32 iIndex, ref G_BuildingEventProbability pGe)
	{
		return G_GetBuildingEvent(iIndex, ref pGe);
	}

	static public Int32 GetBuildingEventNum()
	{
		return G_GetBuildingEventNum();
	}

	static public bool GetItemBuff(Int32 iItemID, ref G_ItemBuff pGIB)
	{
		return (0 != G_GetItemBuff(iItemID, ref pGIB));
	}

	/// <summary>
	/// Writes the region ID through ref and returns the native code.
	/// </summary>
	static public Int32 GetRegionIDByBuildID(Int32 iBuildID, ref Int32 iRegionID)
	{
		return G_GetRegionIDByBuildID(iBuildID, ref iRegionID);
	}

	static public Int32 GetRegionResource(Int32 iRegion, ref G_RegionResource pRegionResource)
	{
		return G_GetRegionResource(iRegion, ref pRegionResource);
	}

	static public Int32 GetRegionLink(Int32 iRegionID, ref G_RegionList pRegionLink)
	{
		return G_GetRegionLink(iRegionID, ref pRegionLink);
	}

	static public void GetRegionList(ref G_RegionList pRegionList)
	{
		G_GetRegionList(ref pRegionList);
	}

	/// <summary>
	/// These army wrappers forward to G_GetArmy, G_GetArmyFighting and G_GetArmyGrade, treating any
	/// nonzero result as success.
	/// </summary>
	static public bool GetArmyBase(Int32 iID, ref G_Army pGA)
	{
		return 0 != G_GetArmy(iID, ref pGA);
	}

	static public bool GetArmyBattle(Int32 iID, Int32 iLevel, ref G_ArmyFighting pAF)
	{
		return 0 != G_GetArmyFighting(iID, iLevel, ref pAF);
	}

	static public bool GetArmyGrade(Int32 iID, Int32 iLevel, ref G_ArmyGrade pAG)
	{
		return 0 != G_GetArmyGrade(iID, iLevel, ref pAG);
	}

	/// <summary>
	/// Fills the caller's array from a native list. It allocates an unmanaged block, lets the
	/// native call write into it, copies the block into the array and frees it. The array's length
	/// sets the capacity, and the native return value comes back unchanged.
	/// </summary>
	static public Int32 GetArmyList(ref Int32[] armys)
	{
		// Allocates 4 bytes per array element. The native call is told the same capacity in bytes;
		// for example, 50 entries give 200.
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(armys.Length * 4);
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		Int32 ret = 0;
		try
		{
			// The pointer variable is passed by reference together with the byte size.
			ret = G_GetArmyList(ref pBuffer, armys.Length * buffLen);
			// Copies the full array length back whatever ret holds, overwriting every element of
			// armys from the buffer.
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, armys, 0, armys.Length);
		}
		finally
		{
			// Freeing happens in finally, so the unmanaged block is released even when the native
			// call or the copy throws.
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	static public void GetTaskMasterLevel(Int32 iMasterL, ref G_TaskList taskMasterLevel)
	{
		G_GetTaskMasterLevel(iMasterL, ref taskMasterLevel);
	}

	static public Int32 GetTaskFrontTask(Int32 iTaskID, ref G_TaskList taskList)
	{
		return G_GetTaskFrontTask(iTaskID, ref taskList);
	}

	static public void GetSubTask(Int32 iTaskID, ref G_TaskList taskList)
	{
		G_GetSubTask(iTaskID, ref taskList);
	}

	static public Int32 GetSubTaskInfo(Int32 iSubTaskID, ref G_TaskSubTask taskSubTask)
	{
		return G_GetSubTaskInfo(iSubTaskID, ref taskSubTask);
	}

	static public Int32 GetUpgradeTaskInfo(Int32 iSubTaskID, ref G_TaskUpgrade taskUpgrade)
	{
		return G_GetUpgradeTaskInfo(iSubTaskID, ref taskUpgrade);
	}

	static public Int32 GetDuplicateTaskInfo(Int32 iSubTaskID, ref G_TaskDuplicate taskDuplicate)
	{
		return G_GetDuplicateTaskInfo(iSubTaskID, ref taskDuplicate);
	}

	static public Int32 GetItemTaskInfo(Int32 iSubTaskID, ref G_TaskItem taskItem)
	{
		return G_GetItemTaskInfo(iSubTaskID, ref taskItem);
	}

	static public Int32 GetSmithyTaskInfo(Int32 iSubTaskID, ref G_TaskSmithy taskSmithy)
	{
		return G_GetSmithyTaskInfo(iSubTaskID, ref taskSmithy);
	}

	static public Int32 GetPotentialTaskInfo(Int32 iSubTaskID, ref G_TaskPotential taskPotential)
	{
		return G_GetPotentialTaskInfo(iSubTaskID, ref taskPotential);
	}

	static public Int32 GetCityTaskInfo(Int32 iSubTaskID, ref G_TaskCity taskCity)
	{
		return G_GetCityTaskInfo(iSubTaskID, ref taskCity);
	}

	static public Int32 GetArenaTaskInfo(Int32 iSubTaskID, ref G_TaskArena taskArena)
	{
		return G_GetArenaTaskInfo(iSubTaskID, ref taskArena);
	}

	static public Int32 GetFightTaskInfo(Int32 iSubTaskID, ref G_TaskFight taskFight)
	{
		return G_GetFightTaskInfo(iSubTaskID, ref taskFight);
	}

	static public Int32 GetRewardTaskInfo(Int32 iTaskID, ref G_TaskReward taskReward)
	{
		return G_GetRewardTaskInfo(iTaskID, ref taskReward);
	}

	static public Int32 GetMainTaskRewardType(Int32 iTaskID, ref Int32 iTaskRewardType)
	{
		return G_GetMainTaskRewardType(iTaskID, ref iTaskRewardType);
	}

	static public Int32 GetTaskInfo(Int32 iTaskID, ref G_TaskRelation taskRelaltion)
	{
		return G_GetTaskInfo(iTaskID, ref taskRelaltion);
	}

	/// <summary>
	/// Same buffer pattern as GetArmyList, sizing the block with SizeOf(Int32) before allocating.
	/// </summary>
	static public Int32 GetDailyQuestList(ref Int32[] quests)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(quests.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetDailyQuestList(ref pBuffer, quests.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, quests, 0, quests.Length);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	static public Int32 GetDailyQuestData(Int32 iQuestId, ref G_DailyQuest pDQ)
	{
		return G_GetDailyQuestData(iQuestId, ref pDQ);
	}

	static public bool GetDailyQuestRewardData(Int32 iLevel, ref G_DailyQuestReward pDQR)
	{
		return (0 != G_GetDailyQuestRewardData(iLevel, ref pDQR));
	}

	static public bool GetDailySignInData(Int32 iDate, Int32 iDiamond, ref G_DailySignIn pDSI)
	{
		return (0 != G_GetDailySignInData(iDate, iDiamond, ref pDSI));
	}

	static public Int32 GetPetField(Int32 iTrandID, ref G_PetField pGF)
	{
		return G_GetPetField(iTrandID, ref pGF);
	}

	static public Int32 GetPetCave(Int32 iID, Int32 iGrade, ref G_PetCave pGPC)
	{
		return G_GetPetCave(iID, iGrade, ref pGPC);
	}

	static public void GetPetCaveList(ref G_PetInfoList pPCL)
	{
		G_GetPetCaveList(ref pPCL);
	}

	static public Int32 GetPetUpgrade(Int32 iGrade, ref G_PetUpgrade pGPU)
	{
		return G_GetPetUpgrade(iGrade, ref pGPU);
	}

	/// <summary>
	/// Logs an error with the ID on any result of 0 or less, then still returns that result so the
	/// caller can branch on it.
	/// </summary>
	static public Int32 GetPetAddition(Int32 iID, ref G_PetAddition pPA)
	{
		Int32 ret = G_GetPetAddition(iID, ref pPA);
		if (ret <= 0)
		{
			Debug.LogError("GetPetAddition fail: id = " + iID);
		}
		return ret;
	}

	static public Int32 GetPetSkill(Int32 iID, ref G_PetSkill pGPS)
	{
		return G_GetPetSkill(iID, ref pGPS);
	}

	/// <summary>
	/// Looks up a devour record by ID and item, then accepts it only when grade lies within the
	/// record's inclusive bounds. The grade itself is never sent to the native module.
	/// </summary>
	static public Int32 GetPetDevour(Int32 iID, Int32 grade, Int32 iItem, ref G_PetDevour pPD)
	{
		// The && chain checks the bounds only after a successful lookup. When the bounds check
		// fails, pPD has already been filled but 0 is returned. For example, bounds 10 to 20
		// accept grade 20 and reject 21.
		if (G_GetPetDevour(iID, iItem, ref pPD) > 0
			&& pPD.iMinGrade <= grade
			&& pPD.iMaxGrade >= grade)
		{
			return 1;
		}
		return 0;
	}

	static public Int32 GetVipTypeInfo(Int32 iVipType, ref G_VipType vipType)
	{
		return G_GetVipTypeInfo(iVipType, ref vipType);
	}

	static public Int32 GetVipItemInfo(Int32 iVipItemID, ref G_VipItem vipItem)
	{
		return G_GetVipItemInfo(iVipItemID, ref vipItem);
	}

	/// <summary>
	/// The native result is the privilege ID itself, so no struct is involved.
	/// </summary>
	static public Int32 GetVipPriIDByBuildID(Int32 iBuildID)
	{
		return G_GetVipPriIDByBuildID(iBuildID);
	}

	static public Int32 GetVipPrivilege(Int32 iPriID, ref G_VipPrivilege vipPri)
	{
		return G_GetVipPrivilege(iPriID, ref vipPri);
	}

	static public void GetVipPriList(Int32 iGrade, ref G_VipPriList vipList)
	{
		G_GetVipPriList(iGrade, ref vipList);
	}

	static public void GetVipGradeList(ref G_VipGradeList vipList)
	{
		G_GetVipGrade(ref vipList);
	}

	static public Int32 GetVipRoleAdd(Int32 iPriID, ref G_VipRoleAdd vipRoleAdd)
	{
		return G_GetVipRoleAdd(iPriID, ref vipRoleAdd);
	}

	/// <summary>
	/// Reads the master title record by title ID through G_GetMasterTitle.
	/// </summary>
	static public Int32 GetTitleRoleAdd(Int32 titleId, ref G_MasterTitle titleRoleAdd)
	{
		return G_GetMasterTitle(titleId, ref titleRoleAdd);
	}

	static public Int32 GetActiveEvent(Int32 iAEID, ref G_ActiveEventData aed)
	{
		return G_GetActiveEvent(iAEID, ref aed);
	}

    /// <summary>
    /// Checks locally held reward overrides before asking the native module, so an override always
    /// takes precedence over the table entry.
    /// </summary>
    static public Int32 GetActiveEventReward(Int32 iAEID, ref G_ActiveEventReward aer)
	{
        // A match in ActivitiesData.rewardsEx returns 1 without a native call. Because aer is
        // bound as an out argument, the lookup assigns it on a miss as well, so the caller's
        // earlier contents are gone before the native call fills it.
        if ( ActivitiesData.rewardsEx.TryGetValue( iAEID, out aer ) == true )
        {
            return 1;
        }

		// Only reached on a miss, and the native code is returned unchanged.
		return G_GetActiveEventReward(iAEID, ref aer);
	}

	static public Int32 GetActiveEventType(Int32 iType, ref G_ActiveEventType aet)
	{
		// The native lookup runs first, and its code is kept for the return.
		Int32 iRet = G_GetActiveEventType(iType, ref aet);
        ActiveDsc dsc;
        if (ActivitiesData.timeDesc.TryGetValue(iType, out dsc))
        {
            // A matching entry in ActivitiesData.timeDesc replaces cDescript2 with the UTF-8 bytes
            // of its text, even when the native lookup failed. The array length follows the
            // encoded text; for example, two CJK characters become 6 bytes.
            aet.cDescript2 = System.Text.Encoding.UTF8.GetBytes(dsc.cBuf);
        }

        // The returned code reflects only the native lookup, not whether the description was
        // replaced.
        return iRet;
	}

	/// <summary>
	/// Same nine-target scan as GetTalentStatus, collecting talent groups and returning how many
	/// were added.
	/// </summary>
	static public Int32 GetTalentGroup(Int32 iGroupID, List<G_TalentGroup> pGTG)
	{
		Int32[] iArrayTargetID = new Int32[] { 0, 1, 2, 3, 4, 11, 12, 13, 21 };
		Int32 iCount = 0;
		// The parameter is not ref, so a list created here stays local. With null input the caller
		// gets only the count back.
		if (pGTG == null)
		{
			pGTG = new List<G_TalentGroup>();
		}
		foreach (Int32 iTargetID in iArrayTargetID)
		{
			G_TalentGroup gtg = new G_TalentGroup();
			if (G_GetTalentGroup(iGroupID, iTargetID, ref gtg) == 1)
			{
				pGTG.Add(gtg);
				iCount++;
			}
		}

		return iCount;
	}

	/// <summary>
	/// Same buffer pattern as GetArmyList: capacity from talents.Length, the whole array copied
	/// back, and the buffer freed in finally.
	/// </summary>
	static public Int32 GetTalentList(Int32 iGroupID, ref Int32[] talents)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(talents.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetTalentList(iGroupID, ref pBuffer, talents.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, talents, 0, talents.Length);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	/// <summary>
	/// Same buffer pattern for talent group IDs. The length of groups fixes both the allocation and
	/// the byte size sent.
	/// </summary>
	static public Int32 GetTalentGroupList(ref Int32[] groups)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(groups.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetTalentGroupList(ref pBuffer, groups.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, groups, 0, groups.Length);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	/// <summary>
	/// Same buffer pattern for normal market goods, returning the native code.
	/// </summary>
	static public Int32 GetMarketNormalList(ref Int32[] goods)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(goods.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetMarketNormalList(ref pBuffer, goods.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, goods, 0, goods.Length);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}

		return ret;

	}

	/// <summary>
	/// Same buffer pattern for mall goods.
	/// </summary>
	static public Int32 GetMarketMallList(ref Int32[] goods)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(goods.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetMarketMallList(ref pBuffer, goods.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, goods, 0, goods.Length);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}

		return ret;

	}

	/// <summary>
	/// The single-good market lookups treat any nonzero native result as found.
	/// </summary>
	static public bool GetMarketNormalGood(Int32 iGoodID, ref G_MarketNormalGoods good)
	{
		return (0 != G_GetMarketNomalGoods(iGoodID, ref good));
	}

	static public bool GetMarketMallGood(Int32 iGoodID, ref G_MarketMallGoods good)
	{
		return (0 != G_GetMarketMallGoods(iGoodID, ref good));
	}

	/// <summary>
	/// Passes 0 for both iPost and iGrade, so this wrapper only ever asks for that pair of values.
	/// </summary>
	static public bool GetMarketBlackGood(Int32 iGoodID, ref G_MarketBlackGoods good)
	{
		return (0 != G_GetMarketBlackGoods(iGoodID, 0, 0, ref good));
	}

	static public bool GetMarketBlackPayGood(Int32 iGoodID, ref G_MarketBlackGoods good)
	{
		return (0 != G_GetMarketBlackPayGoods(iGoodID, ref good));
	}

	/// <summary>
	/// Same buffer pattern for charge entries, filling orders in full from the buffer.
	/// </summary>
	static public Int32 GetChargeList(ref Int32[] orders)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(orders.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetChargeList(ref pBuffer, orders.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, orders, 0, orders.Length);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	static public Int32 GetDragonBall(Int32 iDBID, ref G_DragonBall gdb)
	{
		return G_GetDragonBall(iDBID, ref gdb);
	}

    static public Int32 GetWorshipType(Int32 iType, ref G_WorshipType wt)
    {
        return G_GetWorshipType(iType, ref wt);
    }

    static public Int32 GetWorshipReward(Int32 iType, Int32 iGrade, ref G_WorshipReward wr)
    {
        return G_GetWorshipReward(iType, iGrade, ref wr);
    }

    static public Int32 CheckItemForWorship(Int32 iItemID, Int32 iType)
    {
        return G_CheckItemForWorship(iItemID, iType);
    }

	/// <summary>
	/// Allocates items.Length * 4 bytes and sends items.Length * SizeOf(Int32) as the size, which
	/// is four bytes per entry as well.
	/// </summary>
	static public Int32 GetItemList(Int32 iTID, ref Int32[] items)
	{
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(items.Length * 4);
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		Int32 ret = 0;
		try
		{
			ret = G_GetItemList(iTID, ref pBuffer, items.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, items, 0, items.Length);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	static public Int32 GetItemEffect(Int32 iID, ref G_ItemEffect gie)
	{
		return G_GetItemEffect(iID, ref gie);
	}

	static public Int32 GetEquipSkillBySkill(Int32 iSkill, ref G_EquipSkill pes)
	{
		return G_GetEquipSkillBySkill(iSkill, ref pes);
	}

	/// <summary>
	/// Unlike the earlier list wrappers, this copies only ret entries back, so elements past ret
	/// keep the caller's values. A ret below 0 or above areaIDList.Length makes Marshal.Copy throw,
	/// and finally still frees the buffer. For example, a 64-entry array with ret 12 fills indices
	/// 0 to 11.
	/// </summary>
	public static Int32 GetResoureAreaIDList(ref Int32[] areaIDList)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(areaIDList.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetResoureAreaIDList(ref pBuffer, areaIDList.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, areaIDList, 0, ret);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	/// <summary>
	/// Same count-limited copy as GetResoureAreaIDList: only the first ret scene IDs are written.
	/// </summary>
	public static Int32 GetResoureSceneIDList(Int32 iAreaID, ref Int32[] scences)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(scences.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetResoureSceneIDList(iAreaID, ref pBuffer, scences.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, scences, 0, ret);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	/// <summary>
	/// Same count-limited copy for spot IDs within one scene.
	/// </summary>
	public static Int32 GetResoureSpotIDList(Int32 iSceneID, ref Int32[] spots)
	{
		int buffLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
		IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(spots.Length * buffLen);
		Int32 ret = 0;
		try
		{
			ret = G_GetResoureSpotIDList(iSceneID, ref pBuffer, spots.Length * buffLen);
			System.Runtime.InteropServices.Marshal.Copy(pBuffer, spots, 0, ret);
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pBuffer);
		}
		return ret;
	}

	/// <summary>
	/// A single index lookup. GetFunctionOpenByType below scans with this same entry point.
	/// </summary>
	public static Int32 GetFunctionOpen(Int32 iIndex, ref G_FunctionOpen fo)
	{
		return G_GetFunctionOpen(iIndex, ref fo);
	}

	/// <summary>
	/// Scans the function-open table by index from 0 and stops at the first entry whose iOpenType
	/// equals iType. It returns 1 with fo holding that entry, or 0 when the table ends first.
	/// </summary>
	public static Int32 GetFunctionOpenByType(Int32 iType, ref G_FunctionOpen fo)
	{
		Int32 i = 0;
		// The loop ends when the native lookup returns 0 for an index.
		while (G_GetFunctionOpen(i, ref fo) != 0)
		{
			// For example, if index 2 holds the first match, three lookups run and 1 is returned
			// with fo holding entry 2.
			i++;
			if (fo.iOpenType == iType)
			{
				return 1;
			}
		}
		// With no match, fo holds whatever the last failed lookup left in it.
		return 0;
	}

	/// <summary>
	/// Only the owning instance releases the module, so destroying a later instance that returned
	/// early in Awake changes nothing.
	/// </summary>
	void OnDestroy()
	{
		if (!m_bOwner)
		{
			return;
		}
		m_bOwner = false;
		// Clearing the static flag lets the next instance's Awake initialise again. That Awake
		// skips extraction for folders that now exist.
		m_bInit = false;

		// The native release runs after both flags are cleared.
		G_ReleaseModule();
	}
}
