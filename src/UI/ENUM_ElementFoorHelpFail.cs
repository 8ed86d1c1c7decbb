using UnityEngine;

/// <summary>
/// Codes 1 to 7; EEFHF_ONCE_A_DAY is 7, and 0 names no member.
/// </summary>
public enum ENUM_ElementFoorHelpFail
{
	/*help*/  
    EEFHF_HELP_ALEADY_FAIL = 1,///帮助已经请求过次数了    
    EEFHF_NO_FRIEND_FAIL,  ///没有帮助请求的好友	        
    EEFHF_FRIEND_NO_SLOT_FAIL, ///好友没有合适的位置用来占领
    EEFHF_HELP_FULL_FAIL, ///助战次数已经满了	
    EEFHF_HELP_MAX_FAIL, ///最大助战次数达到                
    EEFHF_HELP_NO_PASS,   ///没有通过关卡 
    EEFHF_ONCE_A_DAY,  ///一天只能占领一次
    
}
