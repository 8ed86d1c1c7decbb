/*
 * Declares fixed-layout records whose fields are laid out in declaration order, so the marshaling
 * attributes can turn each record into a flat block of unmanaged memory and back. Each field's
 * offset follows from the sizes of the fields before it. Most structs set Pack=4, so no field is
 * aligned beyond four bytes. Fixed-length strings and arrays are stored inline at their declared
 * size rather than as references. Adding, removing or reordering a field shifts every later offset
 * and the total size, so any side reading these layouts must change with them.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Layout trace: iIsWin at 0, iBuildId at 4, the two four-int arrays at 8 and 24, the 33-byte
/// string at 40 to 72, then three padding bytes so dwUserID lands at 76, for a total of 80 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SeekPlunderReturn
{
	public int iIsWin;
	public int iBuildId;
	/// <summary>
	/// ByValArray embeds exactly SizeConst elements inline; when marshaling to unmanaged memory, an
	/// array shorter than four elements throws an ArgumentException.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public int[] iResType;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public int[] iResCount;
	/// <summary>
	/// ByValTStr reserves 33 characters inline, which are single bytes under the default Ansi
	/// character set; a longer string is cut to 32 characters plus the terminating null, and
	/// reading stops at the first null.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=33)]
	public string cTeamName;
	public uint dwUserID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SeekRescurApply
{
	public uint dwUserID;
	public uint dwDstUserID;
	public int iType;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SeekSpiteSuc
{
	public int iTimes;
	public uint dwUserId;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SeekWallAdditionUpGradeApply
{
	public uint dwUserID;
	public int iID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SeekWallAdditionUpGradeFail
{
	/// <summary>
	/// The only field here is one int, so the struct marshals to four bytes.
	/// </summary>
	public int iFail;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SeekWallAdditionUpGradeReturn
{
	public int iID;
	public int iGrade;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public int[] iResType;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public int[] iResCount;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SeekedPlayerGet
{
	public uint dwUserID;
	public int iType;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SeekedPlayerReturn
{
	/// <summary>
	/// Each UserInfo element is embedded whole, five after five, so this struct's size is ten times
	/// UserInfo's marshaled size plus the two trailing ints; both arrays must hold exactly five
	/// elements.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public UserInfo[] lFriend;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public UserInfo[] lRandPlayer;
	public int iType;
	public int iNum;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SellItem
{
	public uint dwUserID;
	public int iSlot;
	public int iCount;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SellItemFail
{
	public uint dwUserID;
	/// <summary>
	/// An enum field marshals as its underlying integer type, so the size of this struct follows
	/// that enum's declaration.
	/// </summary>
	public ENUM_UseItemFail enFail;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SellItemSuc
{
	public uint dwUserID;
	public int iGold;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SignReward
{
	public uint dwUserID;
	public int iSigned;
	public int iDiamond;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SignRewardFail
{
	public uint dwUserID;
	public ENUM_SignRewardFail enFail;
}

/// <summary>
/// All eight fields are four bytes wide, so they sit at offsets 0 through 28 with no padding and
/// the struct is 32 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SignRewardSuc
{
	public uint dwUserID;
	public int nSigned;
	public int iGold;
	public int iFood;
	public int iStamina;
	public int iTalent;
	public int iPrestige;
	public int iDiamond;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SkillData
{
	public int iID;
	public int iSkillSoul;
	public int Used;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SmithingEquip
{
	public uint dwUserID;
	public int index;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SmithingEquipFail
{
	public uint dwUserID;
	public ENUM_SmithingEquipFail enFail;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SmithingEquipSuc
{
	public uint dwUserID;
	/// <summary>
	/// key is unsigned, unlike the signed iLevel after it, so values above int.MaxValue keep their
	/// meaning here.
	/// </summary>
	public uint key;
	public int iLevel;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SortBag
{
	/// <summary>
	/// One uint only, so the struct is four bytes.
	/// </summary>
	public uint dwUserID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_SpeedUpNeedResource
{
	public uint dwUserID;
	public int iBuildID;
	public int iDiamod;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TOPCHALLENGE
{
	public uint dwUserID;
	public uint dwDstUserID;
	public int iDiamond;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TOPINFO
{
	/// <summary>
	/// bCompression is declared as a four-byte int, not a bool, so its value is copied as a raw int
	/// with no bool conversion.
	/// </summary>
	public int bCompression;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TalentData
{
	public int iID;
	public int iStatus;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskData
{
	public uint dwUserID;
	public int iSubTaskID;
	public int iDoneTime;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskEventInfo
{
	public int iTaskMainType;
	public int iTaskSubType;
	public int iSubType;
	public int iLevel;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskFastSuc
{
	public uint dwUserID;
	public int iTaskID;
	public int iDiamod;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskInquiry
{
	public uint dwUserID;
	public int iTaskID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskReply
{
	public int iTaskID;
	public int iStatus;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskRequest
{
	public uint dwUserID;
	public int iTaskID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskRequestFail
{
	public uint dwUserID;
	public int iTaskID;
	public ENUM_TaskRequestFail enFail;
}

/// <summary>
/// Eleven four-byte fields with no padding give a 44-byte struct; the order of the reward counts
/// fixes each one's offset.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskReward
{
	public uint dwUserID;
	public int iTaskID;
	public int iGold;
	public int iDiamod;
	public int iCiviliNum;
	public int iXp;
	public int iFood;
	public int iPotential;
	public int iPrestige;
	public int iSoul;
	public int iStamina;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskRole
{
	public uint dwUserID;
	public int iRoleType;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TaskUpdate
{
	public uint dwUserID;
	public int iSubTaskID;
	public int iTime;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateAddInfo
{
	public uint dwUserID;
	public int iAddInfo;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateAddRoom
{
	public uint dwUserID;
	public int iRoomID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateAutoMatch
{
	public uint dwUserID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateBegin
{
	public uint dwUserID;
	public int iRoomID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateBeginInfo
{
	public uint dwUserID;
	public uint dwDstID;
	public int iBeginInfo;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateChangeInfo
{
	public uint dwUserID;
	public int iChangeInfo;
	public uint dwDstUserID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateChangeRoomInfo
{
	public uint dwUserID;
	public int iSceneID;
	public int iDifficulty;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateClear
{
	public uint dwUserID;
	public uint dwDstUserID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateCreateInfo
{
	public uint dwUserID;
	public int iCreateInfo;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateCreateRoom
{
	public uint dwUserID;
	public int iSceneID;
	public int iDifficulty;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateEnter
{
	public uint dwUserID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateEnterRoom
{
	/// <summary>
	/// Holds only two ints and, unlike the nearby team structs, no dwUserID, so its size is eight
	/// bytes.
	/// </summary>
	public int iSceneLen;
	public int iRoomLen;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateFastAddRoom
{
	public uint dwUserID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateInviteInfo
{
	public uint dwUserID;
	public int iInviteInfo;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateInvitePlayer
{
	public uint dwUserID;
	public uint dwFirendID;
	public int iRoomID;
	public int iSceneID;
	public int iDifficulty;
	public int iType;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateLeave
{
	public uint dwUserID;
	public uint dwDstID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicatePos
{
	public uint dwUserID;
	public int iRoomID;
	/// <summary>
	/// Three uints stored inline take 12 bytes after the two leading fields, for a total of 20; the
	/// array must have exactly three elements.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
	public uint[] dwUserPos;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicatePosInfo
{
	public uint dwUserID;
	public int iChangeInfo;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateReady
{
	public uint dwUserID;
	public int iRoomID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateRefuse
{
	public uint dwUserID;
	public uint dwDstID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateRoom
{
	public int iRoomID;
	public uint dwUserID;
	public int iCount;
	public int iSceneID;
	public int iDifficulty;
	/// <summary>
	/// The 32-character buffer leaves room for 31 characters plus the null, since ByValTStr always
	/// writes a terminator.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cName;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateRoomInfo
{
	public uint dwUserID;
	public uint dwRoomMasterID;
	public int iRoomID;
	public int iSceneID;
	public int iDifficulty;
	/// <summary>
	/// Three PVPUserInfo records come first, then two three-int arrays; all three arrays must have
	/// exactly three elements when marshaled out.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
	public PVPUserInfo[] UserInfo;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
	public int[] iStatus;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
	public int[] iFightingTime;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateScene
{
	public int iSceneID;
	/// <summary>
	/// Two-element arrays fill offsets 4 to 11 and 12 to 19, so the struct is 20 bytes.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
	public int[] iDifficulty;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
	public int[] iWin;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TeamDuplicateUpdata
{
	public uint dwUserID;
	public int iFightingTimes;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_ThrowDice
{
	public uint dwUserID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_Throw_Fail
{
	public ENUM_ThrowFail enFail;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_Throw_Suc
{
	public int iNum;
	public int iBeginPoint;
	public int iPoint;
	public int iEventID;
	public int iBeginChest;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TitleData
{
	public int iTitleID;
	public int iEffectiveTime;
	/// <summary>
	/// The trailing byte takes one byte at offset 8, and the struct is padded to 12 bytes so that
	/// consecutive elements stay four-byte aligned.
	/// </summary>
	public byte bIsUse;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TitleList
{
	/// <summary>
	/// 128 ints inline make this a 512-byte struct; the array must be exactly 128 elements long.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=128)]
	public int[] iTitle;
}

/// <summary>
/// Without a StructLayout attribute, a C# struct still uses sequential layout, with default
/// packing; for these fields the offsets come out as 0, 4 and 8 with a 12-byte size, the same as
/// under Pack=4.
/// </summary>
public struct CMD_G_TitleToTime
{
	public uint dwUserID;
	public int iTitleID;
	public byte bIsUse;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TitleUse
{
	public uint dwUserID;
	public int iTitleID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TitleUseFail
{
	public uint dwUserID;
	public ENUM_UseTitleFail enFail;
	public int iTitleID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TitleUseSuc
{
	public int iType;
	public int iTitleID;
	public int iLeftTime;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopChallengeFail
{
	public uint dwDstUserID;
	public int iErrorCode;
	/// <summary>
	/// Pack=4 caps the long's alignment at four; here it already falls on offset 8, iDiamond
	/// follows at 16, and the total is 20 bytes rather than the 24 that eight-byte packing would
	/// give.
	/// </summary>
	public long lLeftTime;
	public int iDiamond;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopContinuousWin
{
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cName;
	public int iGrade;
	public int iOccupation;
	public int iContinuousWinNum;
	public int iFightingPower;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopFightingFlag
{
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cName;
	public int iGrade;
	public int iOccupation;
	public int iFightingFlagPower;
	/// <summary>
	/// Trace: dwUserID 0, cName 4 to 35, the three ints at 36, 40 and 44, cFightingTeam 48 to 79,
	/// for 80 bytes in all.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cFightingTeam;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopFightingPower
{
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cName;
	public int iGrade;
	public int iOccupation;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cFightingTeam;
	public int iFightingPower;
	public int iTopFightingPower;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopFightingTeam
{
	public uint dwFightingTeamID;
	public int iTopFightingTeam;
	/// <summary>
	/// The two name buffers are adjacent, 32 bytes each, starting at offset 8, so iPlayerNum sits
	/// at 72.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cFightingTeamName;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cMasterName;
	public int iPlayerNum;
	public int iFightingPower;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopGrade
{
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cName;
	public int iGrade;
	public int iOccupation;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cFightingTeam;
	public int iFightingPower;
	public int iTopGrade;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopPlunder
{
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cName;
	public int iGrade;
	public int iOccupation;
	public int iPlunderNum;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cFightingTeam;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopRanking
{
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cName;
	public int iGrade;
	public int iOccupation;
	public int iRankingGrade;
	public int iFightingPower;
	public int iWinTimes;
	public int iTopRanking;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopReward
{
	public uint dwUserID;
	public int iType;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopRewardReturn
{
	public int iType;
	public int iRanking;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TopRewardStatus
{
	public int iType;
	public int iStatus;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerData
{
	public uint dwUserID;
	public int iCPID;
	public int iTime;
	public int iTreasureID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerFightExample
{
	public int iCPID;
	public int iTime;
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cNickName;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerFriendOccupySlot
{
	public uint dwFriendID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cNickName;
	public int iCPID;
	public int iSlotID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerLookFight
{
	public uint dwUserID;
	public int iCPID;
	public int iTime;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerMSG
{
	public uint dwUserID;
	public int iType;
	public long iTime;
	/// <summary>
	/// The long iTime sits at 8, and the 255-byte string fills offsets 16 to 270; one padding byte
	/// rounds the struct to 272.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=255)]
	public string cMSG;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerMSGRead
{
	public uint dwUserID;
	public int iType;
	public long iTime;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerPassApply
{
	public uint dwUserID;
	public int iCPID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerPassReward
{
	/// <summary>
	/// The embedded CMD_G_NormalReward is stored inline first, so every later field's offset
	/// depends on that type's marshaled size.
	/// </summary>
	public CMD_G_NormalReward gReward;
	public int iCPID;
	public int iScore;
	public int iTreasure;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public int[] iItemID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public int[] iItemNum;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerRaidsApply
{
	public uint dwUserID;
	public int iBeginCPID;
	public int iEndCPID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerSlotAward
{
	public uint dwUserID;
	public int iFloor;
	public int iSlot;
	/// <summary>
	/// The embedded type here is G_NormalReward, not CMD_G_NormalReward, so this struct's size
	/// comes from that type's own layout.
	/// </summary>
	public G_NormalReward gReward;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerSlotAwardGet
{
	public uint dwUserID;
	public int iFloor;
	public int iSlot;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerSlotReward
{
	public CMD_G_NormalReward gReward;
	public int iFloor;
	public int iSlot;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerTreasureAbandon
{
	public uint dwUserID;
	public int iCPID;
	public int iTreasureID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerTreasureReward
{
	/// <summary>
	/// Two copies of the same reward type are stored back to back, gCost before gReward; swapping
	/// them changes which values land in which field.
	/// </summary>
	public CMD_G_NormalReward gCost;
	public CMD_G_NormalReward gReward;
	public int iCPID;
	public int iTreasureID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TowerUseTreasure
{
	public uint dwUserID;
	public int iCPID;
	public int iTreasureID;
	public int iUseType;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TurntableBroadcast
{
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cNickName;
	public int iTurntableID;
	/// <summary>
	/// The embedded G_NomalValue starts at offset 36, after the 32-byte name and the int.
	/// </summary>
	public G_NomalValue reward;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TurntableDrawRequest
{
	public uint dwUserID;
	public int iTurntableID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_TurntableInfo
{
	public int iTurntableID;
	public int iCount;
	public int iOpen;
	/// <summary>
	/// Fourteen G_NomalValue records follow the three ints inline; the array must have exactly 14
	/// elements.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=14)]
	public G_NomalValue[] reward;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_UpdataArmyInfo
{
	public uint dwUserID;
	public int iOldArmyID;
	public int iFood;
	public int iGold;
	/// <summary>
	/// Four four-byte fields come before it, so the embedded ArmyInfo starts at offset 16.
	/// </summary>
	public ArmyInfo Armyinfo;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_UpdateVisitorInfo
{
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
	public string cUserName;
	public int iOccupation;
	public int iGrade;
	/// <summary>
	/// seekInfo starts at offset 44, so every field after it moves whenever SeekInfo's size
	/// changes.
	/// </summary>
	public SeekInfo seekInfo;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
	public int[] present;
	public int bIsKidnap;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
	public int[] iPlunderBID;
	/// <summary>
	/// Stored as 256 raw bytes rather than ByValTStr, so marshaling does no character conversion;
	/// turning them into text is left to the code that reads them.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=256)]
	public byte[] cVisitDesc;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_UpgradeBuild
{
	public uint dwUserID;
	public int iBuildID;
}

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct CMD_G_UpgradeBuildSpeedUp
{
	/// <summary>
	/// Two four-byte fields make an eight-byte struct with the same layout as CMD_G_UpgradeBuild
	/// above.
	/// </summary>
	public uint dwUserID;
	public int iBuildID;
}
