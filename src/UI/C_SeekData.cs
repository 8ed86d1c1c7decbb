/*
 * Fixed-capacity arrays of nested records each take SizeConst times their element size when
 * marshaled, so every field's offset depends on all the arrays before it. Changing any SizeConst
 * or element type shifts every field after it. No StructLayout is declared, so default packing
 * applies rather than Pack = 4.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public struct C_SeekData
{
	//已经发放的礼物数量
	public int iGoodWillTimes;

	//侵略次数
	public int iSpiteTimes;

	//送出的礼物
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public G_CostRewardGroup[] aPresent;

	//送出的战阵
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public TeamSeek[] aTeamSeek;

	//圣女
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public KidnapInfo[] aSaintessInfo;

	//农民
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public KidnapInfo[] aFarmerInfo;

	//神兽
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public KidnapInfo[] aPetInfo;

	//神兽ID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public int[] aPetId;//5个显示策划需求,设的32个数值防止内存偏移


	//好友
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public UserInfo[] lFriend;
	//随机玩家
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public UserInfo[] lRandPlayer;
	//总信息
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public CMD_G_UpdateVisitorInfo[] info;

	/// <summary>
	/// Three inline G_CostRewardGroup slots, so unmarshaling yields a three-element array.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public G_CostRewardGroup[] aGivePresent;

	/// <summary>
	/// Two inline WallAddition slots, laid out between aGivePresent and iSaintessNum.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public WallAddition[] aWallInfo;

	//领取好友赠送的礼物的数量
	public int iSaintessNum;

	//示好次数
	public int iAddSpiteTimes;

	//总信息
	public CMD_G_VisitorTotalInfo VisitorTotalInfo;
}
