using UnityEngine;

/// <summary>
/// Codes 1 to 7; KIDNAP_PET is 7, and 0 names no member.
/// </summary>
public enum ENUM_KIDNAP 
{
	KIDNAP_TYPE = 1,		                //类型错误
	KIDNAP_DATA,		                    //数据过期
	KIDNAP_USER,			                //被掳走的玩家不存在
	KIDNAP_STATUS,		                    //被掳走的玩家不在这个状态（闲置出战状态），闲置状态2，出战状态1
	KIDNAP_NUM,						        //可掠次数为0
	KIDNAP_ENOUGH,					        //矿工已经足够
	KIDNAP_PET,					        	//神兽不能掠走                        
}
