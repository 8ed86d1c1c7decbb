/// 活动类型(G_ActiveEventType.iType)
public enum E_ActivityType
{
	E_Type_AccumulateCharge = 1,	// 累计充值
	E_Type_FirstCharge = 19,		// 首充礼包
	E_Type_Khana = 20,				// 卡娜丝大人的签到
	E_Type_PreNewYear = 31,			// 年夜饭
	E_Type_Discount = 33,			// 商城打折(iProperty1: 商品, fProperty2: 折后价)
	E_Type_RedbagSnow = 32,			// 红包雨(不加班的工人)
	E_Type_GiftBag = 34,			// 急速购买礼包
	E_Type_OnlineGift = 35,			// 在线礼包
	E_Type_PVPKill = 36,			// 竞技场杀戮
	E_Type_DragonBall = 40,			// 龙珠
	E_Type_MonthCard = 41,			// 月卡
	E_Type_SCBuildingUP = 51,		// 五一建筑升级
	E_Type_SCPvPFinalEight = 52,	// 跨服战队八强
}
