/*
 * STATUS_NULL is 0 and the default, then STATUS_WIN is 1 and STATUS_LOSE is 2.
 */
using UnityEngine;

public enum ENUM_PVP_CHALLENG_STATUS  
{
	STATUS_NULL = 0,			//挑战状态为空，则开始挑战，赢取奖励
	STATUS_WIN,					//挑战状态为赢，则代表自己赢了，没发取奖励；为输则挑战状态为空，重新挑战
	STATUS_LOSE,				//挑战状态为负，则不需要取奖励，重新挑战
}
