/// <summary>
/// 建筑主状态
/// </summary>
public enum BuildingMainState
{
	eFree,			//空闲
	eProducting,	//生产中
	eHavest,		//可收获
	eHavested,		//已收获
	eUpGrading,		//升级(建造)中
	eUpGraded,		//升级完成
	eEvent,			//发生事件
	eEvented,		//事件已领奖
	eEventTimeOut,	//事件超时
}
