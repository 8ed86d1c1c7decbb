using UnityEngine;

/// <summary>
/// Numbered 1 to 14 by position: ERROR_PAYDIAMOD is 5, ERROR_DIAMOD 10, ERROR_PASS_SCENE 14.
/// </summary>
public enum ENUM_DUPLICATE
{
	ERROR_FOOD = 1,     	    //粮食不足
	ERROR_PPHYSICAL,    	    //体力不足
	ERROR_GOODS,		        //物品不足
	ERROR_CONDITION,	        //条件不满足
    ERROR_PAYDIAMOD,            //钻石不足
    ERROR_NO_NUM,               //没有次数了
    ERROR_DATA,                 //数据错误
    ERROR_WORLD_GRADE,          //世界等级不足
    ERROR_SCENE_GRADE,          //场景等级不足
    ERROR_DIAMOD,               //玩家钻石不足
    ERROR_TASK,                 //任务未完成
    ERROR_DIFFICULTY, 		  //难度不足
    ERROR_MAX_NUM,           //当日最大次数达到
    ERROR_PASS_SCENE,        //上个副本场景没有通关
}
