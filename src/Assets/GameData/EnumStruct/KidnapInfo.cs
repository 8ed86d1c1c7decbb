/**
 * 
 * @file KidnapInfo.cs
 * 
 * @type struct
 * @class KidnapInfo
 * @brief 被绑票数据结构体
 * 
 * @date 2013-10-14
*/
public struct KidnapInfo
{
	/// <summary>
	/// The only unsigned field; Num and iPetId are signed ints.
	/// </summary>
	public uint owerUserId;//归属玩家id
	public int Num;//人数
	public int iPetId;//如果绑的是龙的话，龙的id
}
