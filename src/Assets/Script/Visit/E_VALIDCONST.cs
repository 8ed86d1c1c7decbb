/// <summary>
/// 探访用到的数值(G_ValueRange 的ID, 取 fMaxVal)
/// </summary>
public enum E_VALIDCONST
{
	e_Visit_Min_Grade = 501,		// 探访开放的等级
	e_goodwill_count = 502,			// 每天善意探访次数
	e_malice_count = 503,			// 每天恶意探访次数
	e_seek_refresh_diamond = 504,	// 付费刷新探访信息的钻石
	e_rescue_coin = 505,			// 营救的赎金(金币)
}
