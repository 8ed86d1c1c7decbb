using UnityEngine;

/// <summary>
/// Numbering differs from ChatChannelType: WORLD is 0 here and 1 there, so integer casts between
/// them mismatch.
/// </summary>
public enum ChatShortCutType
{
	WORLD,			//世界频道
	PRIVATE,        //私聊频道
	TEAM,			//战阵频道
}
