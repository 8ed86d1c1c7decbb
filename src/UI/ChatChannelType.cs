using UnityEngine;

/// <summary>
/// Implicit values run from WHOLE 0 to NUL 5; inserting a member renumbers all that follow.
/// </summary>
public enum ChatChannelType
{
	WHOLE = 0,		//综合频道
	WORLD,			//世界频道
	SYSTEM,			//系统频道
	PRIVATE,        //私聊频道
	TEAM,			//战阵频道
	NUL,			//空
}
