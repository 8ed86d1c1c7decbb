/*
 * Converts game structs to and from raw byte arrays, either through native converter functions in
 * the DataConverter library or through the standard Marshal layout. Each native pair receives a
 * struct and an unmanaged buffer with its length. One side of the pair fills the buffer from the
 * struct, and the other fills the struct from the buffer. The generic entry points look up a
 * per-type converter in a static map keyed by the struct's short type name. When no entry exists,
 * they copy through an unmanaged buffer with Marshal.StructureToPtr or PtrToStructure instead.
 * Each conversion runs through a temporary unmanaged block sized by Marshal.SizeOf, which is
 * released once its bytes have been copied.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;


/// <summary>
/// Every member is static, so the conversion code never touches the MonoBehaviour instance. Each
/// extern below belongs to a pair for one struct type. The StringTo... entry takes the struct by
/// ref first, and the ...ToString entry takes the buffer pointer first. Both receive the buffer
/// length in bytes as pLen.
/// </summary>
public class StructTool : MonoBehaviour {

    // 添加一种结构体数据转换，不再用反射
    [DllImport("DataConverter")]
    public static extern int StringToFightingSave(ref CMD_G_FightingSave a, ref System.IntPtr p, Int32 pLen);
    /// <summary>
    /// The struct-first signature matches DelegateBytes2Struct&lt;T&gt;, and the pointer-first
    /// signature matches DelegateStruct2Bytes&lt;T&gt;, which is what lets InsertFunc store a pair
    /// as typed delegates. Because the IntPtr is passed by ref, the native side receives the
    /// address of the variable that holds the buffer address, not the buffer address itself.
    /// </summary>
    [DllImport("DataConverter")]
    public static extern int FightingSaveToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FightingSave a);
    [DllImport("DataConverter")]
    public static extern int StringToFightingReward(ref CMD_G_FightingReward a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightingRewardToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FightingReward a);
    [DllImport("DataConverter")]
    public static extern int StringToEnuipSkillInfo(ref EnuipSkillInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int EnuipSkillInfoToString(ref System.IntPtr p, Int32 pLen, ref EnuipSkillInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToMosterInfo(ref CMD_G_MonsterInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int MosterInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_MonsterInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToEquipSkill(ref CMD_G_EquipSkill a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int EquipSkillToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_EquipSkill a);
    [DllImport("DataConverter")]
    public static extern int StringToEquipSkillSuc(ref CMD_G_EquipSkillSuc a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int EquipSkillSucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_EquipSkillSuc a);
    [DllImport("DataConverter")]
    public static extern int StringToElmAttr(ref CMD_G_ElmAttr a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ElmAttrToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ElmAttr a);
    [DllImport("DataConverter")]
    public static extern int StringToGetElmAttr(ref CMD_G_GetElmAttr a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int GetElmAttrToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_GetElmAttr a);
    [DllImport("DataConverter")]
    public static extern int StringToEatSomeElm(ref CMD_G_EatSomeElm a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int EatSomeElmToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_EatSomeElm a);
    [DllImport("DataConverter")]
    public static extern int StringToEatAllElm(ref CMD_G_EatAllElm a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int EatAllElmToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_EatAllElm a);
    [DllImport("DataConverter")]
    public static extern int StringToEquipData(ref CMD_G_EquipData a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int EquipDataToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_EquipData a);
    [DllImport("DataConverter")]
    public static extern int StringToForgeEquip(ref CMD_G_ForgeEquip a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ForgeEquipToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ForgeEquip a);
    [DllImport("DataConverter")]
    public static extern int StringToForgeEquipSuc(ref CMD_G_ForgeEquipSuc a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ForgeEquipSucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ForgeEquipSuc a);
    [DllImport("DataConverter")]
    public static extern int StringToBattleArrayInfo(ref CMD_G_BattleArrayInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int BattleArrayInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_BattleArrayInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToTaskSystemInfo(ref G_TaskSystem a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int TaskSystemInfoToString(ref System.IntPtr p, Int32 pLen, ref G_TaskSystem a);
    [DllImport("DataConverter")]
    public static extern int StringToActiveData(ref CMD_G_ActiveData a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ActiveDataToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ActiveData a);
    [DllImport("DataConverter")]
    public static extern int StringToPVPFightingInfo(ref PVPFightingInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int PVPFightingInfoToString(ref System.IntPtr p, Int32 pLen, ref PVPFightingInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToLookUserInfo(ref PVPUserInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int LookUserInfoToString(ref System.IntPtr p, Int32 pLen, ref PVPUserInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToPVPFightingRecord(ref CMD_G_PVPFightingRecord a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int PVPFightingRecordToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_PVPFightingRecord a);
    [DllImport("DataConverter")]
    public static extern int StringToPVPRankingInfo(ref CMD_G_PVPRankingInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int PVPRankingInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_PVPRankingInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToPVPInfo(ref CMD_G_PVPInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int PVPInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_PVPInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToPVPFightingReward(ref CMD_G_PVPFightingReward a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int PVPFightingRewardToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_PVPFightingReward a);
    [DllImport("DataConverter")]
    public static extern int StringToTurntableInfo(ref CMD_G_TurntableInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int TurntableInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_TurntableInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToRaidsReward(ref CMD_G_RaidsReward a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int RaidsRewardToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_RaidsReward a);
    // 守护
    [DllImport("DataConverter")]
    public static extern int StringToFightTeamBase(ref CMD_G_FightTeamBase a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightTeamBaseToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FightTeamBase a);
    [DllImport("DataConverter")]
    public static extern int StringToFightTeamMember(ref CMD_G_FightTeamMember a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightTeamMemberToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FightTeamMember a);
    [DllImport("DataConverter")]
    public static extern int StringToFightTeamHelpSummonInfo(ref CMD_G_FightTeamHelpSummonInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightTeamHelpSummonInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FightTeamHelpSummonInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToResSpotInfo(ref CMD_G_ResSpotInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ResSpotInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ResSpotInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToResSpotDepend(ref CMD_G_ResSpotDepend a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ResSpotDependToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ResSpotDepend a);
    [DllImport("DataConverter")]
    public static extern int StringToResSpotDependPost(ref CMD_G_ResSpotDependPost a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ResSpotDependPostToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ResSpotDependPost a);
    // 组队副本
    [DllImport("DataConverter")]
    public static extern int StringToTeamDuplicateRoomInfo(ref CMD_G_TeamDuplicateRoomInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int TeamDuplicateRoomInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_TeamDuplicateRoomInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToTeamDuplicatePos(ref CMD_G_TeamDuplicatePos a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int TeamDuplicatePosToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_TeamDuplicatePos a);
    // 元素之塔
    [DllImport("DataConverter")]
    public static extern int StringToElemTowerSlotInfo(ref ElemTowerSlotInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ElemTowerSlotInfoToString(ref System.IntPtr p, Int32 pLen, ref ElemTowerSlotInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToElementTowerInfo(ref CMD_G_ElementTowerInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ElementTowerInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ElementTowerInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToElementFloor(ref CMD_G_ElementFloor a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ElementFloorToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ElementFloor a);
    [DllImport("DataConverter")]
    public static extern int StringToElementFloorOccupySuc(ref CMD_G_ElementFloorOccupySuc a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ElementFloorOccupySucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ElementFloorOccupySuc a);
    [DllImport("DataConverter")]
    public static extern int StringToTowerPassReward(ref CMD_G_TowerPassReward a, ref System.IntPtr p, Int32 pLen);
    /// <summary>
    /// The writer for CMD_G_TowerPassReward carries a Suc suffix that its reader lacks, and
    /// Struct2Ptr calls it under that name. Match converters to structs by parameter type rather
    /// than by method name.
    /// </summary>
    [DllImport("DataConverter")]
    public static extern int TowerPassRewardSucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_TowerPassReward a);
    // 世界BOSS
    [DllImport("DataConverter")]
    public static extern int StringToWorldBossTopInfo(ref CMD_G_WorldBossInfo a, ref System.IntPtr p, Int32 pLen);
    /// <summary>
    /// CMD_G_WorldBossInfo is converted by the WorldBossTopInfo pair, so search by the struct type
    /// when looking for its converter.
    /// </summary>
    [DllImport("DataConverter")]
    public static extern int WorldBossTopInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_WorldBossInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToWorldBossCurrInfo(ref CMD_G_WorldBossCurrInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int WorldBossCurrInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_WorldBossCurrInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToWorldBossActiveReward(ref CMD_G_WorldBossActiveReward a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int WorldBossActiveRewardToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_WorldBossActiveReward a);
    /// <summary>
    /// Here the writer is declared before the reader, unlike the surrounding pairs. Declaration
    /// order has no effect on binding.
    /// </summary>
    [DllImport("DataConverter")]
    public static extern int MasterDataToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_MasterInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToMasterData(ref CMD_G_MasterInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int StringToFightingTeamPVE(ref FightingTeamPVE a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightTeamPVEToString(ref System.IntPtr p, Int32 pLen, ref FightingTeamPVE a);
    [DllImport("DataConverter")]
    public static extern int StringToFightingTeamPVP(ref FightingTeamPVP a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightTeamPVPToString(ref System.IntPtr p, Int32 pLen, ref FightingTeamPVP a);
    // 组队副本
    [DllImport("DataConverter")]
    public static extern int StringToTeamDuplicateScene(ref CMD_G_TeamDuplicateScene a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int TeamDuplicateSceneToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_TeamDuplicateScene a);
    [DllImport("DataConverter")]
    public static extern int StringToEnchantReward(ref G_EnchantReward a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int EnchantRewardToString(ref System.IntPtr p, Int32 pLen, ref G_EnchantReward a);
    [DllImport("DataConverter")]
    public static extern int StringToFightTeamRecruit(ref CMD_G_FightTeamRecruit a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightTeamRecruitToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FightTeamRecruit a);
    [DllImport("DataConverter")]
    public static extern int StringToFightTeamInfo(ref CMD_G_FightTeamInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightTeamInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FightTeamInfo a);
    //一战到底
    [DllImport("DataConverter")]
    public static extern int StringToCSSeatFightInfo(ref CMD_G_CSSeatFightInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int CSSeatFightInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_CSSeatFightInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToCSFinalEight(ref CMD_G_CSFinalEight a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int CSFinalEightToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_CSFinalEight a);
    [DllImport("DataConverter")]
    public static extern int StringToCSReadyInfo(ref CMD_G_CSReadyInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int CSReadyInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_CSReadyInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToCSSeatFightSynPos(ref CMD_G_CSSeatFightSynPos a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int CSSeatFightSynPosToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_CSSeatFightSynPos a);
    //神兽
    [DllImport("DataConverter")]
    public static extern int StringToDragonBallFindSuc(ref CMD_G_DragonBallFindSuc a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int DragonBallFindSucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_DragonBallFindSuc a);
    [DllImport("DataConverter")]
    public static extern int StringToDragonBallWishSuc(ref CMD_G_DragonBallWishSuc a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int DragonBallWishSucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_DragonBallWishSuc a);
    [DllImport("DataConverter")]
    public static extern int StringToFightTeamCrusade(ref CMD_G_FightTeam_Crusade a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FightTeamCrusadeToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FightTeam_Crusade a);
    [DllImport("DataConverter")]
    public static extern int StringToResSpotDependApply(ref CMD_G_ResSpotDependApply a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ResSpotDependApplyToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ResSpotDependApply a);
    //宠物
    [DllImport("DataConverter")]
    public static extern int StringToPetInfo(ref PetInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int PetInfoToString(ref System.IntPtr p, Int32 pLen, ref PetInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToTitleList(ref CMD_G_TitleList a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int TitleListToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_TitleList a);
    //仙岛
    [DllImport("DataConverter")]
    public static extern int StringToIslandData(ref CMD_G_IslandData a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int IslandDataToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_IslandData a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekData(ref CMD_G_SeekData a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekDataToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekData a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekedPlayerReturn(ref CMD_G_SeekedPlayerReturn a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekedPlayerReturnToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekedPlayerReturn a);
    [DllImport("DataConverter")]
    public static extern int StringToEnterTown_Others_Suc(ref CMD_G_EnterTown_Others_Suc a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int EnterTown_Others_SucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_EnterTown_Others_Suc a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekGoodWillSuc(ref CMD_G_SeekGoodWillSuc a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekGoodWillSucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekGoodWillSuc a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekGivePresent(ref CMD_G_SeekGivePresent a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekGivePresentToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekGivePresent a);
    [DllImport("DataConverter")]
    public static extern int StringToGetPresentSuc(ref CMD_G_GetPresentSuc a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int GetPresentSucToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_GetPresentSuc a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekGetPresent(ref CMD_G_SeekGetPresent a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekGetPresentToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekGetPresent a);
    [DllImport("DataConverter")]
    public static extern int StringToUpdateVisitorInfo(ref CMD_G_UpdateVisitorInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int UpdateVisitorInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_UpdateVisitorInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekPlunderReturn(ref CMD_G_SeekPlunderReturn a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekPlunderReturnToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekPlunderReturn a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekPlunderFlagReturn(ref CMD_G_SeekPlunderFlagReturn a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekPlunderFlagReturnToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekPlunderFlagReturn a);
    [DllImport("DataConverter")]
    public static extern int StringToKidnapData(ref CMD_G_KidnapData a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int KidnapDataToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_KidnapData a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekWallAdditionUpGradeReturn(ref CMD_G_SeekWallAdditionUpGradeReturn a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekWallAdditionUpGradeReturnToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekWallAdditionUpGradeReturn a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekArmyApply(ref CMD_G_SeekArmyApply a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekArmyApplyToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekArmyApply a);
    [DllImport("DataConverter")]
    public static extern int StringToSeekArmyInfo(ref CMD_G_SeekArmyInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int SeekArmyInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_SeekArmyInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToVisitorTotalInfo(ref CMD_G_VisitorTotalInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int VisitorTotalInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_VisitorTotalInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToErrorInfo(ref CMD_G_ErrorInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int ErrorInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_ErrorInfo a);
    //限时 BOSS
    [DllImport("DataConverter")]
    public static extern int StringToFTTimeBossInfo(ref CMD_G_FTTimeBossInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FTTimeBossInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FTTimeBossInfo a);
    [DllImport("DataConverter")]
    public static extern int StringToFTTimeBossFightInfo(ref CMD_G_FTTimeBossFightInfo a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int FTTimeBossFightInfoToString(ref System.IntPtr p, Int32 pLen, ref CMD_G_FTTimeBossFightInfo a);

    /// <summary>
    /// MasterFightAdd has a native pair but no case in Struct2Ptr, so a boxed MasterFightAdd passed
    /// there goes through the default marshaling branch.
    /// </summary>
    [DllImport("DataConverter")]
    public static extern int StringToMasterFightAdd(ref MasterFightAdd a, ref System.IntPtr p, Int32 pLen);
    [DllImport("DataConverter")]
    public static extern int MasterFightAddToString(ref System.IntPtr p, Int32 pLen, ref MasterFightAdd a);

    /////////////////////////////////////////////////////////////////

    delegate int DelegateBytes2Struct<T>(ref T a, ref System.IntPtr p, Int32 pLen);
    /// <summary>
    /// The two delegate shapes mirror the extern signatures parameter for parameter, so a method
    /// group such as ElmAttrToString converts directly to
    /// DelegateStruct2Bytes&lt;CMD_G_ElmAttr&gt;.
    /// </summary>
    delegate int DelegateStruct2Bytes<T>(ref System.IntPtr p, Int32 pLen, ref T a);

    /// <summary>
    /// Holds one StConv&lt;T&gt; per registered struct. Entries are stored as object because the
    /// map mixes different closed generic types, and callers recover the typed converter with an
    /// as-cast. Keys are typeof(T).Name without a namespace, so two structs with the same short
    /// name would compete for one slot.
    /// </summary>
    static StrMap<object> mapStructs = new StrMap<object>();

    /// <summary>
    /// Registers a native pair for T. For example, InsertFunc&lt;CMD_G_ElmAttr&gt;(ElmAttrToString,
    /// StringToElmAttr) stores a converter under the key "CMD_G_ElmAttr". From then on, the generic
    /// methods route that struct through the native functions instead of Marshal.
    /// </summary>
    static void InsertFunc<T>(DelegateStruct2Bytes<T> toBytes, DelegateBytes2Struct<T> toStruct) where T : struct
    {
        // A second registration under the same name is skipped, so the first converter stays in
        // effect for that name.
        if (!mapStructs.ContainsKey(typeof(T).Name))
        {
            mapStructs.Add(typeof(T).Name, new StConv<T>(toBytes, toStruct));
        }
    }

    /// <summary>
    /// Registers nothing. It writes the current entry count and then each key to the Unity log,
    /// which shows which struct names the generic methods will route through native converters.
    /// </summary>
    public static void InitStructMapFunc()
    {
        Debug.Log("InitStructMapFunc: " + mapStructs.Count);
        foreach (string key in mapStructs.Keys)
        {
            Debug.Log(key);
        }
    }
 
    /// <summary>
    /// Wraps one native pair for T and handles the unmanaged buffer around each call: allocate a
    /// block of Marshal.SizeOf bytes, let the native function read or write it, copy across, and
    /// free it.
    /// </summary>
    private class StConv<T> where T : struct
    {
        private string name;
        /// <summary>
        /// Set once in the constructor and never reassigned, so a converter keeps the pair it was
        /// registered with.
        /// </summary>
        private DelegateStruct2Bytes<T> funcToBytes;
        private DelegateBytes2Struct<T> funcToStruct;

        /// <summary>
        /// Records the short type name, which is the same string InsertFunc uses as the map key.
        /// </summary>
        public StConv(DelegateStruct2Bytes<T> toBytes, DelegateBytes2Struct<T> toStruct)
        {
            name = typeof(T).Name;
            funcToBytes = toBytes;
            funcToStruct = toStruct;
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Produces exactly Marshal.SizeOf(T) bytes. For a 16-byte struct, a 16-byte block is
        /// allocated, the native writer fills it from st, and the 16 bytes are copied into the
        /// returned array.
        /// </summary>
        public byte[] toBytes(T st)
        {
            // st is boxed here, and the boxed value's runtime type is T, so this size equals
            // Marshal.SizeOf(typeof(T)), which the other methods use.
            int size = Marshal.SizeOf(st.GetType());
            IntPtr buffer = Marshal.AllocHGlobal(size);
            byte[] bytes = new byte[size];
            // The native writer must finish filling the buffer before the copy. The copy must
            // happen before FreeHGlobal, or the bytes would be read from released memory.
            funcToBytes(ref buffer, size, ref st);
            Marshal.Copy(buffer, bytes, 0, size);
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }

        /// <summary>
        /// Reads only the first Marshal.SizeOf(T) bytes; any extra bytes are ignored. With a
        /// 20-byte struct, a 24-byte array uses bytes 0 to 19. A 12-byte array logs an error and
        /// returns default(T) without calling native code.
        /// </summary>
        public T fromBytes(byte[] bs)
        {
            T st = default(T);
            int size = Marshal.SizeOf(typeof(T));
            if (size <= bs.Length)
            {
                IntPtr buffer = Marshal.AllocHGlobal(size);
                Marshal.Copy(bs, 0, buffer, size);
                // st is passed by ref, so the native reader fills the default-initialised value in
                // place, and that value is what gets returned.
                funcToStruct(ref st, ref buffer, size);
                Marshal.FreeHGlobal(buffer);
            }
            else
            {
                Debug.LogError(string.Format("bs:{0} < st:{1}", bs.Length, size));
            }
            return st;
        }

        /// <summary>
        /// Allocates size times Length bytes but hands the native writer only size. Each element is
        /// therefore written at the start of the block and copied out to its own offset. For three
        /// 8-byte elements, the copies land at offsets 0, 8 and 16 of a 24-byte array. An empty
        /// input returns an empty array.
        /// </summary>
        public byte[] toBytesArray(T[] st)
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr buffer = Marshal.AllocHGlobal(size * st.Length);
            byte[] bytes = new byte[size * st.Length];
            for (int i = 0; i < st.Length; i++)
            {
                // The copy has to follow each call immediately, because the next iteration
                // overwrites the same region of the buffer.
                funcToBytes(ref buffer, size, ref st[i]);
                Marshal.Copy(buffer, bytes, size * i, size);
            }
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }

        /// <summary>
        /// Splits bs into consecutive struct-sized records and decodes each one through the native
        /// reader, reusing a single size-byte buffer.
        /// </summary>
        public T[] fromBytesArray(byte[] bs)
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr buffer = Marshal.AllocHGlobal(size);
            // A length that is not a whole multiple only logs an error; decoding still continues.
            if (size == 0 || bs.Length % size != 0)
            {
                Debug.LogError(string.Format("bs:{0} !% st:{1}", bs.Length, size));
            }
            // Integer division drops any remainder. With a 12-byte struct and 30 input bytes, the
            // count is 2, and the last 6 bytes are never read.
            int count = bs.Length / size;
            T[] st = new T[count];
            for (int i = 0; i < count; i++)
            {
                Marshal.Copy(bs, size * i, buffer, size);
                // Each element is filled in place through ref st[i], so the array slot itself
                // receives the native result.
                funcToStruct(ref st[i], ref buffer, size);
            }
            Marshal.FreeHGlobal(buffer);
            return st;
        }
    }

    /// <summary>
    /// 根据结构体类型 byte 转为对应结构体
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="bs"></param>
    /// <returns></returns>
    public static T StructFromBytes<T>(byte[] bs) where T : struct
    {
        // Decodes one T from the start of bs. A registered converter takes precedence; otherwise
        // the bytes are copied into unmanaged memory and read with Marshal.PtrToStructure.
        object conv;
        if (mapStructs.TryGetValue(typeof(T).Name, out conv))
        {
            // The as-cast yields null when the entry under this name belongs to a different T with
            // the same short name. Control then skips the else branch and reaches the final
            // return, giving new T().
            StConv<T> sConv = conv as StConv<T>;
            if (sConv != null)
            {
                return sConv.fromBytes(bs);
            }
        }
        else
        {
            // This fallback depends on T's managed marshaling layout, whose size is given by
            // Marshal.SizeOf. A type with non-marshalable fields throws, and the throw is caught
            // below.
            T st = new T();
            int size = Marshal.SizeOf(typeof(T));
            // As in StConv.fromBytes, extra trailing bytes are ignored, and a short array logs the
            // expected and actual lengths and returns the default value.
            if (size <= bs.Length)
            {
                IntPtr buffer = Marshal.AllocHGlobal(size);
                Marshal.Copy(bs, 0, buffer, size);
                // If PtrToStructure throws, the error and type name are logged and st keeps its
                // default value. The buffer is still freed, because FreeHGlobal sits after the
                // catch.
                try
                {
                    st = (T)Marshal.PtrToStructure(buffer, typeof(T));
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(ex.Message + ": " + typeof(T).Name);
                }
                Marshal.FreeHGlobal(buffer);
            }
            else
            {
                Debug.LogError(string.Format("{0} expect {1}, bs = {2}", typeof(T).Name, size, bs.Length));
            }
            return st;
        }
        // Reached only when a map entry exists but cannot be cast to StConv<T>.
        return new T();
    }

    /// <summary>
    /// 根据结构体类型 结构体转为byte []
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="st"></param>
    /// <returns></returns>
    public static byte[] BytesFromStruct<T>(T st) where T : struct
    {
        // Encodes one T to bytes, using a registered converter when one exists and StructureToPtr
        // otherwise.
        object conv;
        if (mapStructs.TryGetValue(typeof(T).Name, out conv))
        {
            StConv<T> sConv = conv as StConv<T>;
            if (sConv != null)
            {
                return sConv.toBytes(st);
            }
        }
        else
        {
            // The result is sized before marshaling. If StructureToPtr or the copy throws, the
            // caller still receives a zero-filled array of the right length, not an exception.
            int size = Marshal.SizeOf(typeof(T));
            byte[] bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // Passing false for fDeleteOld tells Marshal not to free the previous contents of
                // the freshly allocated block.
                Marshal.StructureToPtr(st, buffer, false);
                Marshal.Copy(buffer, bytes, 0, size);
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.Message + ": " + typeof(T).Name);
            }
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }
        // Reached only when a map entry exists under T's name but is not a StConv<T>. In that case
        // the caller receives null rather than an array.
        return null;
    }

    /// <summary>
    /// 把byte数组转为结构体数组
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="bs"></param>
    /// <param name="iOffSet"></param>
    /// <returns></returns>
    public static T[] StructsFromBytes<T>(byte[] bs, int iOffSet = 0) where T : struct
    {
        // Decodes a run of consecutive T records from bs, optionally starting iOffSet bytes in.
        // iOffSet must lie between 0 and bs.Length, or the trimmed array cannot be created.
        object conv;
        byte[] _bs = bs;
        // Trimming copies the tail into a new array so both decode paths can treat position 0 as
        // the first record. For example, 100 bytes with an offset of 4 become 96 bytes, which is
        // eight 12-byte records.
        if (iOffSet != 0)
        {
            _bs = new byte[bs.Length - iOffSet];
            Array.Copy(bs, iOffSet, _bs, 0, bs.Length - iOffSet);
        }
        // Registered types decode through StConv.fromBytesArray; all other types fall through to
        // PtrToStructure.
        if (mapStructs.TryGetValue(typeof(T).Name, out conv))
        {
            StConv<T> sConv = conv as StConv<T>;
            if (sConv != null)
            {
                return sConv.fromBytesArray(_bs);
            }
        }
        else
        {
            int size = Marshal.SizeOf(typeof(T));
            // A mismatched length is reported with the expected record size but is not rejected.
            // The floor division below decides how many records are read.
            if (size == 0 || _bs.Length % size != 0)
            {
                Debug.LogError(string.Format("{0} expect {1} * n, bs = {2}", typeof(T).Name, size, _bs.Length));
            }
            // For example, with 8-byte records and 20 bytes, the count is 2, and the trailing 4
            // bytes are ignored.
            int count = _bs.Length / size;
            T[] st = new T[count];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // A single try wraps the whole loop. If one record fails, the records before it
                // keep their decoded values, the rest stay default, and the partly filled array is
                // still returned.
                for (int i = 0; i < count; i++)
                {
                    Marshal.Copy(_bs, size * i, buffer, size);
                    st[i] = (T)Marshal.PtrToStructure(buffer, typeof(T));
                }
            }
            catch (System.Exception ex)
            {
                // Sends the failing type name to NGUI's debug output as well as the Unity error
                // log.
                NGUIDebug.Log("PtrToStructure: " + typeof(T).Name);
                Debug.LogError(ex.Message + ": " + typeof(T).Name);
            }
            Marshal.FreeHGlobal(buffer);
            return st;
        }
        // Reached only when the map entry cannot be cast to StConv<T>.
        return null;
    }

    /// <summary>
    /// 结构数组转为byte数组
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="sts"></param>
    /// <returns></returns>
    public static byte[] BytesFromStructs<T>(T[] sts) where T : struct
    {
        // Encodes an array of T into one contiguous byte array of Length times Marshal.SizeOf(T)
        // bytes, with element i at offset i times size.
        object conv;
        if (mapStructs.TryGetValue(typeof(T).Name, out conv))
        {
            StConv<T> sConv = conv as StConv<T>;
            if (sConv != null)
            {
                return sConv.toBytesArray(sts);
            }
        }
        else
        {
            int size = Marshal.SizeOf(typeof(T));
            // The output is allocated up front, so any elements left unwritten after a failure
            // stay zero.
            byte[] bytes = new byte[size * sts.Length];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                for (int i = 0; i < sts.Length; i++)
                {
                    // Assigning to object boxes the element for the object overload of
                    // StructureToPtr. The same size-byte buffer is reused for every element.
                    object _st = sts[i];
                    Marshal.StructureToPtr(_st, buffer, false);
                    Marshal.Copy(buffer, bytes, size * i, size);
                }
            }
            catch (System.Exception ex)
            {
                // Although this is the encode direction, the message reads PtrToStructure, so
                // search for that text when tracing this branch in the logs.
                NGUIDebug.Log("PtrToStructure: " + typeof(T).Name);
                Debug.LogError(ex.Message + ": " + typeof(T).Name);
            }
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }
        // Reached only when the map entry cannot be cast to StConv<T>.
        return null;
    }


    /// <summary>
    /// Encodes a boxed struct to bytes without generics. tStruct must be non-null and of a type
    /// Marshal.SizeOf accepts, because its runtime type sets the buffer size.
    /// </summary>
    public static byte[] Struct2Ptr(System.Object tStruct)
    {
        // 获取传入结构体大小
        int iDataSize = Marshal.SizeOf(tStruct.GetType());
        // The result and the unmanaged block have the same size, so the final copy fills tBuffer
        // exactly.
        byte[] tBuffer = new byte[iDataSize];

        // 分配内存
        IntPtr ptrBuffer = Marshal.AllocHGlobal(iDataSize);

        // The switch compares this local against struct type names. A matching case unboxes
        // tStruct to that type and calls the native writer; any other value reaches the default
        // branch.
        string typeName = string.Empty;
        switch (typeName)
        {
            // Each case follows the same pattern: unbox to the exact struct type, which throws
            // InvalidCastException if tStruct is of another type, then let the native writer fill
            // ptrBuffer with iDataSize bytes.
            case "CMD_G_FightingSave":
                CMD_G_FightingSave a = (CMD_G_FightingSave)tStruct;
                FightingSaveToString(ref ptrBuffer, iDataSize, ref a);
                break;
            case "CMD_G_FightingReward":
                CMD_G_FightingReward b = (CMD_G_FightingReward)tStruct;
                FightingRewardToString(ref ptrBuffer, iDataSize, ref b);
                break;
            case "EnuipSkillInfo":
                EnuipSkillInfo c = (EnuipSkillInfo)tStruct;
                EnuipSkillInfoToString(ref ptrBuffer, iDataSize, ref c);
                break;
            case "CMD_G_MonsterInfo":
                CMD_G_MonsterInfo d = (CMD_G_MonsterInfo)tStruct;
                MosterInfoToString(ref ptrBuffer, iDataSize, ref d);
                break;
            case "CMD_G_EquipSkill":
                CMD_G_EquipSkill e = (CMD_G_EquipSkill)tStruct;
                EquipSkillToString(ref ptrBuffer, iDataSize, ref e);
                break;
            case "CMD_G_EquipSkillSuc":
                CMD_G_EquipSkillSuc f = (CMD_G_EquipSkillSuc)tStruct;
                EquipSkillSucToString(ref ptrBuffer, iDataSize, ref f);
                break;
            case "CMD_G_ElmAttr":
                CMD_G_ElmAttr g = (CMD_G_ElmAttr)tStruct;
                ElmAttrToString(ref ptrBuffer, iDataSize, ref g);
                break;
            case "CMD_G_GetElmAttr":
                CMD_G_GetElmAttr h = (CMD_G_GetElmAttr)tStruct;
                GetElmAttrToString(ref ptrBuffer, iDataSize, ref h);
                break;
            case "CMD_G_EatSomeElm":
                CMD_G_EatSomeElm i = (CMD_G_EatSomeElm)tStruct;
                EatSomeElmToString(ref ptrBuffer, iDataSize, ref i);
                break;
            case "CMD_G_EatAllElm ":
                CMD_G_EatAllElm j = (CMD_G_EatAllElm)tStruct;
                EatAllElmToString(ref ptrBuffer, iDataSize, ref j);
                break;
            case "CMD_G_EquipData":
                CMD_G_EquipData k = (CMD_G_EquipData)tStruct;
                EquipDataToString(ref ptrBuffer, iDataSize, ref k);
                break;
            case "CMD_G_ForgeEquip":
                CMD_G_ForgeEquip l = (CMD_G_ForgeEquip)tStruct;
                ForgeEquipToString(ref ptrBuffer, iDataSize, ref l);
                break;
            case "CMD_G_ForgeEquipSuc":
                CMD_G_ForgeEquipSuc m = (CMD_G_ForgeEquipSuc)tStruct;
                ForgeEquipSucToString(ref ptrBuffer, iDataSize, ref m);
                break;
            case "CMD_G_BattleArrayInfo":
                CMD_G_BattleArrayInfo o = (CMD_G_BattleArrayInfo)tStruct;
                BattleArrayInfoToString(ref ptrBuffer, iDataSize, ref o);
                break;
            case "G_TaskSystem":
                G_TaskSystem p = (G_TaskSystem)tStruct;
                TaskSystemInfoToString(ref ptrBuffer, iDataSize, ref p);
                break;
            case "CMD_G_ActiveData":
                CMD_G_ActiveData q = (CMD_G_ActiveData)tStruct;
                ActiveDataToString(ref ptrBuffer, iDataSize, ref q);
                break;
            case "PVPFightingInfo":
                PVPFightingInfo r = (PVPFightingInfo)tStruct;
                PVPFightingInfoToString(ref ptrBuffer, iDataSize, ref r);
                break;
            case "PVPUserInfo":
                PVPUserInfo s = (PVPUserInfo)tStruct;
                LookUserInfoToString(ref ptrBuffer, iDataSize, ref s);
                break;
            case "CMD_G_PVPFightingRecord":
                CMD_G_PVPFightingRecord t = (CMD_G_PVPFightingRecord)tStruct;
                PVPFightingRecordToString(ref ptrBuffer, iDataSize, ref t);
                break;
            case "CMD_G_PVPRankingInfo":
                CMD_G_PVPRankingInfo u = (CMD_G_PVPRankingInfo)tStruct;
                PVPRankingInfoToString(ref ptrBuffer, iDataSize, ref u);
                break;
            case "CMD_G_PVPInfo":
                CMD_G_PVPInfo v = (CMD_G_PVPInfo)tStruct;
                PVPInfoToString(ref ptrBuffer, iDataSize, ref v);
                break;
            case "CMD_G_PVPFightingReward":
                CMD_G_PVPFightingReward w = (CMD_G_PVPFightingReward)tStruct;
                PVPFightingRewardToString(ref ptrBuffer, iDataSize, ref w);
                break;
            case "CMD_G_TurntableInfo":
                CMD_G_TurntableInfo x = (CMD_G_TurntableInfo)tStruct;
                TurntableInfoToString(ref ptrBuffer, iDataSize, ref x);
                break;
            case "CMD_G_RaidsReward":
                CMD_G_RaidsReward y = (CMD_G_RaidsReward)tStruct;
                RaidsRewardToString(ref ptrBuffer, iDataSize, ref y);
                break;
            case "CMD_G_FightTeamBase":
                CMD_G_FightTeamBase z = (CMD_G_FightTeamBase)tStruct;
                FightTeamBaseToString(ref ptrBuffer, iDataSize, ref z);
                break;
            case "CMD_G_FightTeamMember":
                CMD_G_FightTeamMember aa = (CMD_G_FightTeamMember)tStruct;
                FightTeamMemberToString(ref ptrBuffer, iDataSize, ref aa);
                break;
            case "CMD_G_FightTeamHelpSummonInfo":
                CMD_G_FightTeamHelpSummonInfo ab = (CMD_G_FightTeamHelpSummonInfo)tStruct;
                FightTeamHelpSummonInfoToString(ref ptrBuffer, iDataSize, ref ab);
                break;
            case "CMD_G_ResSpotInfo":
                CMD_G_ResSpotInfo ac = (CMD_G_ResSpotInfo)tStruct;
                ResSpotInfoToString(ref ptrBuffer, iDataSize, ref ac);
                break;
            case "CMD_G_ResSpotDepend":
                CMD_G_ResSpotDepend ad = (CMD_G_ResSpotDepend)tStruct;
                ResSpotDependToString(ref ptrBuffer, iDataSize, ref ad);
                break;
            case "CMD_G_ResSpotDependPost":
                CMD_G_ResSpotDependPost ae = (CMD_G_ResSpotDependPost)tStruct;
                ResSpotDependPostToString(ref ptrBuffer, iDataSize, ref ae);
                break;
            case "CMD_G_TeamDuplicateRoomInfo":
                CMD_G_TeamDuplicateRoomInfo af = (CMD_G_TeamDuplicateRoomInfo)tStruct;
                TeamDuplicateRoomInfoToString(ref ptrBuffer, iDataSize, ref af);
                break;
            case "CMD_G_TeamDuplicatePos":
                CMD_G_TeamDuplicatePos ag = (CMD_G_TeamDuplicatePos)tStruct;
                TeamDuplicatePosToString(ref ptrBuffer, iDataSize, ref ag);
                break;
            case "ElemTowerSlotInfo":
                ElemTowerSlotInfo ah = (ElemTowerSlotInfo)tStruct;
                ElemTowerSlotInfoToString(ref ptrBuffer, iDataSize, ref ah);
                break;
            case "CMD_G_ElementTowerInfo":
                CMD_G_ElementTowerInfo ai = (CMD_G_ElementTowerInfo)tStruct;
                ElementTowerInfoToString(ref ptrBuffer, iDataSize, ref ai);
                break;
            case "CMD_G_ElementFloor":
                CMD_G_ElementFloor aj = (CMD_G_ElementFloor)tStruct;
                ElementFloorToString(ref ptrBuffer, iDataSize, ref aj);
                break;
            case "CMD_G_ElementFloorOccupySuc":
                CMD_G_ElementFloorOccupySuc ak = (CMD_G_ElementFloorOccupySuc)tStruct;
                ElementFloorOccupySucToString(ref ptrBuffer, iDataSize, ref ak);
                break;
            case "CMD_G_TowerPassReward":
                CMD_G_TowerPassReward al = (CMD_G_TowerPassReward)tStruct;
                TowerPassRewardSucToString(ref ptrBuffer, iDataSize, ref al);
                break;
            case "CMD_G_WorldBossInfo":
                CMD_G_WorldBossInfo am = (CMD_G_WorldBossInfo)tStruct;
                WorldBossTopInfoToString(ref ptrBuffer, iDataSize, ref am);
                break;
            case "CMD_G_WorldBossCurrInfo":
                CMD_G_WorldBossCurrInfo an = (CMD_G_WorldBossCurrInfo)tStruct;
                WorldBossCurrInfoToString(ref ptrBuffer, iDataSize, ref an);
                break;
            case "CMD_G_WorldBossActiveReward":
                CMD_G_WorldBossActiveReward ao = (CMD_G_WorldBossActiveReward)tStruct;
                WorldBossActiveRewardToString(ref ptrBuffer, iDataSize, ref ao);
                break;
            case "G_EnchantReward":
                G_EnchantReward ar = (G_EnchantReward)tStruct;
                EnchantRewardToString(ref ptrBuffer, iDataSize, ref ar);
                break;
            case "CMD_G_FightTeamRecruit":
                CMD_G_FightTeamRecruit au = (CMD_G_FightTeamRecruit)tStruct;
                FightTeamRecruitToString(ref ptrBuffer, iDataSize, ref au);
                break;
            case "CMD_G_FightTeamInfo":
                CMD_G_FightTeamInfo av = (CMD_G_FightTeamInfo)tStruct;
                FightTeamInfoToString(ref ptrBuffer, iDataSize, ref av);
                break;
            // Marshals the boxed value with the standard layout rules into the same buffer, so the
            // copy below behaves the same whichever branch ran.
            default:    // byte数组
                Marshal.StructureToPtr(tStruct, ptrBuffer, false);
                break;
        }

        // The copy out has to happen before FreeHGlobal, because the bytes live only in the
        // unmanaged block until then.
        Marshal.Copy(ptrBuffer, tBuffer, 0, iDataSize);
        Marshal.FreeHGlobal(ptrBuffer);

        // 虽然每当转换一种类型 分支就会添加一项
        // 但是最后一项不需要分支就能转换
        return tBuffer;
    }
}
