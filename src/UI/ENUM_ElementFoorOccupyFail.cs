using UnityEngine;

/// <summary>
/// Codes 1 to 8 by position; EEFOF_OCCUPY_NO_RES is 6 and EEFOF_OCCUPY_RESTYPE_ERR 8.
/// </summary>
public enum ENUM_ElementFoorOccupyFail
{
	/*occupy*/    
    EEFOF_OCCUPY_ALEADY_FAIL = 1,///节点已经占领失败 
    EEFOF_OCCUPY_FIGHT_FAIL,  ///节点正在占领中争夺中         
    EEFOF_OCCUPY_NO_TOWER_FAIL, ///元素塔不存在	            
    EEFOF_OCCUPY_NO_FOOR_FAIL, ///节点不存在	                
    EEFOF_OCCUPY_SLOT_FAIL, ///没有合适的站位	            
    EEFOF_OCCUPY_NO_RES,  ///钻石不够                
    EEFOF_OCCUPY_NO_TIMES_FAIL,  ///没有挑战次数了                
    EEFOF_OCCUPY_RESTYPE_ERR,///资源类型不可用
}
