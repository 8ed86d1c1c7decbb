using UnityEngine;

/// <summary>
/// REWARD_BEG is 1 and REWARD_DATA 2; 0 names no member.
/// </summary>
public enum ENUM_CS_REWARD
{
	REWARD_BEG = 1,		//条件不足
	REWARD_DATA,	    //数据错误
}
