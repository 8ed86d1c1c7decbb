/*
 * Decodes a server battle record into static arrays that the battle scene replays. Each Set* entry
 * point first writes mode settings into BattleMain, then hands the packet to ParseTeamPVE or
 * ParseTeamPVP. Those parsers strip a fixed-size CMD_TeamFighting header, decompress the body when
 * flagged, and read a fixed team struct followed by a run of CMD_G_FightingSave records. The round
 * lengths, winners, both teams and right-side display data stay in the public static fields until
 * ClearData nulls them. Any reader must therefore run after a Set* call and before the next
 * ClearData.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class BattleMultiplayer : MonoBehaviour
{
	/// <summary>
	/// Per-round lengths copied from the team body; their sum becomes
	/// BattleMain.m_iBattleTotalFrames.
	/// </summary>
	public static int[]					m_iLengths;
	/// <summary>
	/// Per-round winner codes; the last entry equal to 1 or 2 decides BattleMain.m_iFinalWinner.
	/// </summary>
	public static int[]					m_iWinners;
	public static CMD_G_MasterInfo[]	m_LeftUnitsData = new CMD_G_MasterInfo[ 3 ];
	public static CMD_G_MasterInfo[]	m_RightUnitsData = new CMD_G_MasterInfo[ 3 ];
	/// <summary>
	/// Right-side display data, one slot per unit: PVE fills it from the highest-grade monster, PVP
	/// from the rival's own grade, occupation and nickname.
	/// </summary>
	public static int[]					m_RightUnitTopLevels = new int[ 3 ];
	public static int[]					m_RightUnitTopAvatars = new int[ 3 ];
	public static string[]				m_RightUnitTopNames = new string[ 3 ];
	/// <summary>
	/// Records decoded after the team struct; BattleProgressCaster indexes them by move index.
	/// </summary>
	public static CMD_G_FightingSave[]	m_FightData;

	/// <summary>
	/// Nulls every static array, so the field initializers above no longer apply and a later parse
	/// must allocate them again, which both parsers do. Also clears BattleMain's result data and
	/// forces a garbage collection.
	/// </summary>
	public static void ClearData()
	{
		m_iLengths = null;
		m_iWinners = null;
		m_FightData = null;
		m_LeftUnitsData = null;
		m_RightUnitsData = null;
		m_RightUnitTopAvatars = null;
		m_RightUnitTopLevels = null;
		m_RightUnitTopNames = null;
		BattleMain.ClearResultData();
		System.GC.Collect();
	}
	/// <summary>
	/// The scene background is derived from packet size: byteData.Length % 6 + 1 lies in 1..6, e.g.
	/// a 1000-byte packet gives 1000 % 6 = 4, so background 5.
	/// </summary>
	public static bool SetTeamPVE( CMD_Net_Mes netData )
	{
		BattleMain.m_iSceneBg = ( netData.byteData.Length % 6 ) + 1;
		BattleMain.m_bMultiplayerBattle = true;
		BattleMain.m_BattleType = BattleMain.BattleType.TeamPVE;
		return ParseTeamPVE( netData );
	}
	public static bool SetTeamPVP( CMD_Net_Mes netData )
	{
		BattleMain.m_iSceneBg = ( netData.byteData.Length % 6 ) + 1;
		BattleMain.m_bMultiplayerBattle = true;
		BattleMain.m_BattleType = BattleMain.BattleType.PVP;
		return ParseTeamPVP( netData );
	}
	/// <summary>
	/// Tower, dragon island and seek modes set both opponent bits in m_BattleDataInitState and
	/// leave m_iSceneBg at its previous value, unlike the team modes.
	/// </summary>
	public static bool SetTowerPVE( CMD_Net_Mes netData )
	{
		BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.OpponentsLeft | BattleMain.DataInitState.OpponentsRight;
		BattleMain.m_bMultiplayerBattle = false;
		BattleMain.m_BattleType = BattleMain.BattleType.TowerPVE;
		return ParseTeamPVE( netData );
	}
	public static bool SetTowerPVP( CMD_Net_Mes netData )
	{
		BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.OpponentsLeft | BattleMain.DataInitState.OpponentsRight;
		BattleMain.m_bMultiplayerBattle = false;
		BattleMain.m_BattleType = BattleMain.BattleType.TowerPVP;
		return ParseTeamPVP( netData );
	}
	/// <summary>
	/// Boss modes also reset m_bScenarioPassed before parsing.
	/// </summary>
	public static bool SetWorldBossPVE( CMD_Net_Mes netData )
	{
		BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.OpponentsLeft | BattleMain.DataInitState.OpponentsRight;
		BattleMain.m_iSceneBg = ( netData.byteData.Length % 6 ) + 1;
		BattleMain.m_bMultiplayerBattle = false;
		BattleMain.m_BattleType = BattleMain.BattleType.WorldBossPVE;
		BattleMain.m_bScenarioPassed = false;
		return ParseTeamPVE( netData );
	}
	/// <summary>
	/// bMultiplayerBattle lets the caller choose the multiplayer flag; it defaults to true.
	/// </summary>
	public static bool SetTeamBossPVE( CMD_Net_Mes netData, bool bMultiplayerBattle = true )
	{
		BattleMain.m_iSceneBg = ( netData.byteData.Length % 6 ) + 1;
		BattleMain.m_bMultiplayerBattle = bMultiplayerBattle;
		BattleMain.m_BattleType = BattleMain.BattleType.TeamBossPVE;
		BattleMain.m_bScenarioPassed = false;
		return ParseTeamPVE( netData );
	}
	public static bool SetDragonIslandPVE( CMD_Net_Mes netData )
	{
		BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.OpponentsLeft | BattleMain.DataInitState.OpponentsRight;
		BattleMain.m_bMultiplayerBattle = false;
		BattleMain.m_BattleType = BattleMain.BattleType.DragonIslandPVE;
		return ParseTeamPVE( netData );
	}
	public static bool SetSeekPVP( CMD_Net_Mes netData )
	{
		// Only the seek entry point moves the master into the battle status.
		MasterData.Status = MasterData.MasterStatus.STAT_BATTLE;
		BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.OpponentsLeft | BattleMain.DataInitState.OpponentsRight;
		BattleMain.m_bMultiplayerBattle = false;
		BattleMain.m_BattleType = BattleMain.BattleType.SeekPVP;
		return ParseTeamPVP( netData );
	}
	#region PVE
	/// <summary>
	/// Layout is a CMD_TeamFighting header, then a body (decompressed with CLZF2 when bCompression
	/// is nonzero) holding FightingTeamPVE followed by CMD_G_FightingSave records. byteData must be
	/// at least as long as the header, or the copy or the body allocation throws.
	/// </summary>
	static bool ParseTeamPVE( CMD_Net_Mes netData)
	{
		int headLength = Marshal.SizeOf( typeof( CMD_TeamFighting ) );
		// The header is copied into unmanaged memory so PtrToStructure can read it, and the buffer
		// is freed right after.
		System.IntPtr pHeadData = Marshal.AllocHGlobal( headLength );
		Marshal.Copy( netData.byteData, 0, pHeadData, headLength );
		CMD_TeamFighting teamHead = (CMD_TeamFighting)Marshal.PtrToStructure( pHeadData, typeof( CMD_TeamFighting ) );
		Marshal.FreeHGlobal( pHeadData );
		
		byte[] bNetBodyData = new byte[ netData.byteData.Length - headLength ];
		System.Array.Copy( netData.byteData, headLength, bNetBodyData, 0, netData.byteData.Length - headLength );
		Debug.Log( "compress:" + teamHead.bCompression );
		if( teamHead.bCompression != 0 )
			bNetBodyData = CLZF2.DllDecompress( bNetBodyData );
		Debug.Log("bNetBodyData length:"+bNetBodyData.Length);

		FightingTeamPVE teamBody = StructTool.StructFromBytes<FightingTeamPVE>(bNetBodyData);
		m_iLengths = teamBody.iLen;
		BattleMain.m_iBattleTotalFrames = 0;
		foreach( int iLength in m_iLengths )
			BattleMain.m_iBattleTotalFrames += iLength;

		m_iWinners = teamBody.iWiner;
		// Scans from the last round backward; e.g. iWiner {1, 2, 0} skips the 0 and picks 2. If no
		// entry is 1 or 2, m_iFinalWinner keeps its previous value.
		for( int i = ( m_iWinners.Length - 1 ); i >= 0; i-- )
		{
			if( m_iWinners[ i ] == 1 || m_iWinners[ i ] == 2 )
			{
				BattleMain.m_iFinalWinner = m_iWinners[ i ];
				break;
			}
		}

		// Extract player team(left)
		m_LeftUnitsData = teamBody.MasterInfo;


		// Extract monster team(right)
		m_RightUnitsData = new CMD_G_MasterInfo[ 3 ];
		m_RightUnitTopLevels = new int[ 3 ];
		m_RightUnitTopAvatars = new int[ 3 ];
		m_RightUnitTopNames = new string[ 3 ];
		int iTopLevel = 0;
		// baseInfo is reused and refilled by each lookup.
		G_MonsterBaseInfo baseInfo = new G_MonsterBaseInfo();
		// Each of the three monster slots copies its stats, then scans its five army IDs, skipping
		// zeros, for the highest iGrade. The strict comparison keeps the first of equal grades,
		// and a slot whose IDs are all zero keeps level 0, avatar 0 and a null name.
		for( int i = 0; i < 3; i++ )
		{
			m_RightUnitsData[i].iOccupation = 0;
			m_RightUnitsData[i].iArmyID = teamBody.MonsterInfo[ i ].iMonsterID;
			m_RightUnitsData[i].iHpMax = teamBody.MonsterInfo[ i ].iMaxHP;
			m_RightUnitsData[i].iMpMax = teamBody.MonsterInfo[ i ].iMaxMP;
			m_RightUnitsData[i].iSkillEquip = teamBody.MonsterInfo[ i ].iSkillEquip;
			// Figure out the top level and first-top level avatar
			iTopLevel = 0;
			for( int j = 0; j < 5; j++ )
			{
				if( m_RightUnitsData[ i ].iArmyID[ j ] != 0 )
				{
					ScriptInfo.GetMonsterBaseInfoData( m_RightUnitsData[ i ].iArmyID[ j ], ref baseInfo );
					if( baseInfo.iGrade > iTopLevel )
					{
						iTopLevel = baseInfo.iGrade;
						m_RightUnitTopLevels[ i ] = baseInfo.iGrade;
						m_RightUnitTopAvatars[ i ] = baseInfo.iType;
						m_RightUnitTopNames[ i ] = Converter.RealTrim( ref baseInfo.cName );
					}
				}
			}
		}
		int sum = 0;
		foreach( int a in teamBody.iLen )
		{
			sum += a;
			Debug.Log( a.ToString() );
		}

		// settle fight data
		m_FightData = StructTool.StructsFromBytes<CMD_G_FightingSave>(bNetBodyData, Marshal.SizeOf(typeof(FightingTeamPVE)));
		Debug.Log("3p success!");
		return true;
	}

	#endregion PVE
	#region PVP
	/// <summary>
	/// Same header and decompression steps as ParseTeamPVE, but the body is FightingTeamPVP. Its
	/// RivalInfo supplies the right team directly, so no monster lookup is needed.
	/// </summary>
	static bool ParseTeamPVP( CMD_Net_Mes netData )
	{
		int headLength = Marshal.SizeOf( typeof( CMD_TeamFighting ) );
		System.IntPtr pHeadData = Marshal.AllocHGlobal( headLength );
		Marshal.Copy( netData.byteData, 0, pHeadData, headLength );
		CMD_TeamFighting teamHead = (CMD_TeamFighting)Marshal.PtrToStructure( pHeadData, typeof( CMD_TeamFighting ) );
		Marshal.FreeHGlobal( pHeadData );

		byte[] bNetBodyData = new byte[ netData.byteData.Length - headLength ];
		System.Array.Copy( netData.byteData, headLength, bNetBodyData, 0, netData.byteData.Length - headLength );
		Debug.Log( "compress:" + teamHead.bCompression );
		if( teamHead.bCompression != 0 )
			bNetBodyData = CLZF2.DllDecompress( bNetBodyData );
		Debug.Log("bNetBodyData length:"+bNetBodyData.Length);
		// Size of the team struct, used below as the offset where the fight records start.
		int teamBodyLength = Marshal.SizeOf(typeof(FightingTeamPVP));

		FightingTeamPVP teamBody = StructTool.StructFromBytes<FightingTeamPVP>(bNetBodyData);
		
		m_iLengths = teamBody.iLen;
		BattleMain.m_iBattleTotalFrames = 0;
		foreach( int iLength in m_iLengths )
			BattleMain.m_iBattleTotalFrames += iLength;
		
		m_iWinners = teamBody.iWiner;
		for( int i = ( m_iWinners.Length - 1 ); i >= 0; i-- )
		{
			if( m_iWinners[ i ] == 1 || m_iWinners[ i ] == 2 )
			{
				BattleMain.m_iFinalWinner = m_iWinners[ i ];
				break;
			}
		}
		
		// Extract team
		m_LeftUnitsData =  teamBody.MasterInfo;
		m_RightUnitsData = teamBody.RivalInfo;
		m_RightUnitTopLevels = new int[ 3 ];
		m_RightUnitTopAvatars = new int[ 3 ];
		m_RightUnitTopNames = new string[ 3 ];
		
		// Display data comes straight from each rival: grade as level, occupation as avatar, and
		// the trimmed nickname.
		for( int i = 0; i < 3; i++ )
		{
			m_RightUnitTopLevels[ i ] = teamBody.RivalInfo[ i ].iGrade;
			m_RightUnitTopAvatars[ i ] = teamBody.RivalInfo[ i ].iOccupation;
			m_RightUnitTopNames[ i ] = Converter.RealTrim( ref teamBody.RivalInfo[ i ].cNickName );
		}

		int sum = 0;
		foreach( int a in teamBody.iLen )
		{
			sum += a;
			Debug.Log( a.ToString() );
		}
		
		// settle fight data
		m_FightData = StructTool.StructsFromBytes<CMD_G_FightingSave>(bNetBodyData, teamBodyLength);
		Debug.LogError("3p success!");
		return true;
	}
	#endregion PVP
	#region REWARD
	/// <summary>
	/// Forwards the reward packet unchanged to BattleMain.SetResultData.
	/// </summary>
	public static void SetTeamReward( CMD_Net_Mes netData )
	{
		Debug.Log( "SetTeamReward" );
		BattleMain.SetResultData( netData );
	}
	#endregion
}
