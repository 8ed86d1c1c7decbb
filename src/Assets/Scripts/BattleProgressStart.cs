/*
 * Begins one frame of the fight. Reset stores the frame index; when that frame opens a new round,
 * it refreshes the status icons of every active unit. A frame opens a new round when it is frame 0
 * or its cbRound differs from the previous frame's. Progress then waits 0.1 s and calls
 * EndProgress.
 */
using UnityEngine;

/// <summary>
/// 一帧战斗开始：新的回合时刷新全部单位的状态，稍作停顿
/// </summary>
public class BattleProgressStart : BattleProgressBase
{
	private const float m_fTimeLength = 0.1f;

	public void Init()
	{
	}

	public void Reset( int icmi )
	{
		m_bProgressEnd = false;
		m_fTimer = 0f;
		m_iCurrentMoveIndex = icmi;

		// With no data, or an index past the end, the refresh is skipped, but the 0.1 s pause
		// still runs.
		if( BattleMultiplayer.m_FightData == null || icmi >= BattleMultiplayer.m_FightData.Length )
			return;
		if( icmi == 0 || BattleMultiplayer.m_FightData[ icmi ].cbRound != BattleMultiplayer.m_FightData[ icmi - 1 ].cbRound )
		{
			for( int i = 0; i < BattleMain.m_goBattleUnit.Length; i++ )
			{
				GameObject go = BattleMain.m_goBattleUnit[ i ];
				if( go != null && go.activeSelf )
					go.GetComponent<BattleUnit>().RefreshAffectedStates( icmi, false );
			}
		}
	}

	public void Progress()
	{
		m_fTimer += Time.deltaTime;
		if( m_fTimer >= m_fTimeLength )
		{
			m_fTimer = 0f;
			EndProgress();
		}
	}
}
