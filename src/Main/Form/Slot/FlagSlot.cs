using UnityEngine;

/** 战旗上的纹章格子 */
public class FlagSlot : ElmSlot
{
}
