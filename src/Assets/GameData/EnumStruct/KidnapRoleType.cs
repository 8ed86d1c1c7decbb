/**
* 
* @file KidnapRoleType.cs
* 
* @type enum
* @brief 绑票的角色类型枚举
* 
* @date 2013-10-14
*/
public enum KidnapRoleType
{
	/// <summary>
	/// Values 1 and 2 equal HostageType Saintess and Farmer; this enum has no pet.
	/// </summary>
	KidnapRoleType_Saintess = 1, // 苏茜
	KidnapRoleType_Farmer = 2, // 农民

}
