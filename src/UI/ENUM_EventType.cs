using UnityEngine;

/// <summary>
/// Explicit values 0 to 4, so member order can change without renumbering.
/// </summary>
public enum ENUM_EventType 
{
	EVENT_PET = 0,//神兽逃跑，将玩家寻找的神兽ID传给AI，可以向这幢建筑寻找
	EVENT_BUILDING = 1,//建筑被烧毁，将被烧毁的建筑ID传给AI
	EVENT_WORKER = 2,//矿工被掳走，玩家可以通过购买苦力来收回，AI可以通过拷贝这块矿土然后才转移到矿峰
	EVENT_FIGHT = 3,//战斗消息（圣女被掳走、侵略机会）
	EVENT_TREASURE = 4,//宝箱事件，目前没有数据结构
}
