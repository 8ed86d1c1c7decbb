using UnityEngine;

/// <summary>
/// Success is 0; BUYSTATMINA_NO_NUM 1 and BUYSTATMINA_NO_DIAMOD 2 follow implicitly.
/// </summary>
public enum ENUM_BuyStatmina
{
	BUYSTATMINA_SUC = 0,			    /// 购买体力成功
	BUYSTATMINA_NO_NUM, 		    /// 没有这么多次数
	BUYSTATMINA_NO_DIAMOD, 		/// 钻石不够
}
