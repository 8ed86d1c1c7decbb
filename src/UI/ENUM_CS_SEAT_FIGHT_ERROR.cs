using UnityEngine;

/// <summary>
/// Codes run 1 to 5, ending with SEAT_FIGHT_COOL_TIME at 5.
/// </summary>
public enum ENUM_CS_SEAT_FIGHT_ERROR
{
	SEAT_FIGHT_POS = 1,		    //出战位置错误
	SEAT_FIGHT_SEAT,	        //配置修改错误
	SEAT_FIGHT_CAPTAIN,			//必须上阵
	SEAT_FIGHT_DATA,	        //数据错误
	SEAT_FIGHT_COOL_TIME,	    //冷却时间未到
}
