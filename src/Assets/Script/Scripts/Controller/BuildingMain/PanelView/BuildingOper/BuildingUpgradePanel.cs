/// <summary>
/// 建筑升级面板：建筑事件等数据变化时由 MasterWnd.UpdateDisplay 刷新
/// </summary>
public class BuildingUpgradePanel : MasterWnd
{
}
