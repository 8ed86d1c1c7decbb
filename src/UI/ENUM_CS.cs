using UnityEngine;

/// <summary>
/// Starts at 1, so INSPORE_GRADE_MAX is 4; 0 names no member.
/// </summary>
public enum ENUM_CS_INSPORE_ERROR
{
	INSPORE_DATA = 1,		//数据过期
	INSPORE_RES,	        //条件不足
	INSPORE_ID,	            //数据错误
	INSPORE_GRADE_MAX,	    //英雄品质已满
}
