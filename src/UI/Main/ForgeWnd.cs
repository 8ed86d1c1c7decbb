using UnityEngine;

/// <summary>
/// 锻造类窗口(强化, 镶嵌...)的基类.
/// </summary>
public class ForgeWnd : MasterWnd
{
}
