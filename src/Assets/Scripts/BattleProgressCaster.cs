/*
 * Plays back the HP and then MP changes recorded for one move on one caster unit. Reset binds the
 * move index and game objects and immediately applies the first nonzero HP entry. Each later
 * Progress call adds frame time and steps through the six HP slots, then the six MP slots,
 * skipping zero entries. It finally refreshes the unit's states, restores the "daiji" sprite and
 * marks the progress ended. All values come from BattleMultiplayer.m_FightData, so that must be
 * parsed before Reset.
 */
using UnityEngine;

public class BattleProgressCaster : BattleProgressBase
{
	private const float m_fTimeLength = 0.0f;

	private enum ProgressState
	{
		Hp,
		Mp,
		End
	};
	/// <summary>
	/// Advances Hp, then Mp, then End; PerHpStart and PerMpStart skip straight ahead when every
	/// remaining entry is zero.
	/// </summary>
	private ProgressState	m_ProgressState;
	private GameObject		m_goCaster;
	private GameObject		m_goCasterSprite;
	/// <summary>
	/// Slot 0..5 within iSkillStatusHP or iSkillStatusMP. Reset does not clear it, so it relies on
	/// the field default or on the End and state-change paths setting it back to 0.
	/// </summary>
	private int				m_iCasterCpAffectIndex;

	public void Init()
	{
	}
	
	public void Reset( int icmi, ref GameObject goCaster, ref GameObject goCasterSprite )
	{
		m_bProgressEnd = false;
		m_fTimer = 0f;
		m_iCurrentMoveIndex = icmi;
		m_goCaster = goCaster;
		m_goCasterSprite = goCasterSprite;
		m_ProgressState = ProgressState.Hp;
		PerHpStart();
	}
	
	public void Progress()
	{
		m_fTimer += Time.deltaTime;
		
		switch( m_ProgressState )
		{
		case ProgressState.Hp:
			ProgressHp();
			break;
		case ProgressState.Mp:
			ProgressMp();
			break;
		// Reached on the Progress call after the last MP slot, so the unit's affected states are
		// refreshed once per move.
		case ProgressState.End:
			m_goCaster.GetComponent<BattleUnit>().RefreshAffectedStates( m_iCurrentMoveIndex, false );
			EndProgress();
			m_fTimer = 0f;
			m_iCasterCpAffectIndex = 0;
			m_goCasterSprite.GetComponent<UISpriteAnimationEx>().SetCurSprite( "daiji", false, null ); 
			break;
		default:
			break;
		}
	}

	private void PerHpStart()
	{
		// Skips zero HP entries; reaching slot 6 means none remain, so MP playback starts at slot
		// 0 and the damage label is cleared.
		while( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusHP[ m_iCasterCpAffectIndex ] == 0 )
		{
			m_iCasterCpAffectIndex++;
			if( 6 <= m_iCasterCpAffectIndex )
			{
				m_ProgressState = ProgressState.Mp;
				m_iCasterCpAffectIndex = 0;
				m_fTimer = 0f;
				PerMpStart();
				m_goCaster.transform.FindChild( "LabelDmg" ).gameObject.GetComponent<UILabel>().text = string.Empty;
				return;
			}
		}
		
		m_fTimer = 0f;
		bool bCalculate = false;
		// Changes are applied only when cbAttackUser is below 10.
		if( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].cbAttackUser < 10 )
			bCalculate = true;

		// Move 0 has no previous record, so only the HP change is applied, without hit effects or
		// status comparison.
		if( m_iCurrentMoveIndex == 0 )
		{
			if( bCalculate )
				m_goCaster.GetComponent<BattleUnit>().ChangeHp( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusHP[ m_iCasterCpAffectIndex ] );
		}
		else
		{
			G_SkillMain sm = new G_SkillMain();
			ScriptInfo.GetSkillMain( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex - 1 ].cbAction, ref sm );

			if( bCalculate )
			{
				// A negative value plays the 伤害 effect with the "shouji" sprite; zero never
				// reaches here, so any other value plays 治疗.
				if( 0 > BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusHP[ m_iCasterCpAffectIndex ] )
				{
					m_goCasterSprite.GetComponent<UISpriteAnimationEx>().SetCurSprite( "shouji", false, null );
					m_goCaster.transform.FindChild( "LabelDmg" ).GetComponent<BattleHitFx>().SetFx( BattleHitFx.EHitFx.伤害, BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusHP[ m_iCasterCpAffectIndex ] );
					Debug.Log( "hurted status" );
				}
				else
					m_goCaster.transform.FindChild( "LabelDmg" ).GetComponent<BattleHitFx>().SetFx( BattleHitFx.EHitFx.治疗, BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusHP[ m_iCasterCpAffectIndex ] );

				m_goCaster.GetComponent<BattleUnit>().ChangeHp( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusHP[ m_iCasterCpAffectIndex ] );
				// status
				int row = m_goCaster.GetComponent<BattleUnit>().GetPosition() - 1;
				int dataIndex = row * 6 + m_iCasterCpAffectIndex;
				if( 60 > dataIndex && BattleMain.m_iBattleTotalFrames > m_iCurrentMoveIndex )
				{
					// When the status at this slot differs from the previous move's, the previous
					// move's status is removed from the unit.
					if( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].cbStatus[ dataIndex ] != BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex - 1 ].cbStatus[ dataIndex ] )
						m_goCaster.GetComponent<BattleUnit>().RemoveAffectedState( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex - 1 ].cbStatus[ row * 6 + m_iCasterCpAffectIndex ] );
				}
				else
				{
					Debug.LogWarning( "cbStatus index exceed:" + dataIndex + ":" + 60.ToString() );
					Debug.LogWarning( "m_iCurrentMoveIndex index exceed:" + m_iCurrentMoveIndex + ":" + BattleMain.m_iBattleTotalFrames );
				}
			}
		}
	}

	private void ProgressHp()
	{
		// m_fTimer starts at 0 and only grows by Time.deltaTime, so this return is not taken and
		// each Progress call advances one slot.
		if( 0f > m_fTimer )
			return;

		m_fTimer = 0f;
		m_iCasterCpAffectIndex++;
		
		if( m_iCasterCpAffectIndex >= 6 )
		{
			m_ProgressState = ProgressState.Mp;
			m_iCasterCpAffectIndex = 0;
			PerMpStart();
			m_goCaster.transform.FindChild( "LabelDmg" ).gameObject.GetComponent<UILabel>().text = string.Empty;
		}
		else
			PerHpStart();
	}

	/// <summary>
	/// Mirror of PerHpStart for iSkillStatusMP, without hit effects or status handling; exhausting
	/// all six slots moves straight to End.
	/// </summary>
	private void PerMpStart()
	{
		while( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusMP[ m_iCasterCpAffectIndex ] == 0 )
		{
			m_iCasterCpAffectIndex++;
			if( 6 <= m_iCasterCpAffectIndex )
			{
				m_ProgressState = ProgressState.End;
				m_iCasterCpAffectIndex = 0;
				m_fTimer = 0f;
				m_goCaster.transform.FindChild( "LabelDmg" ).gameObject.GetComponent<UILabel>().text = string.Empty;
				return;
			}
		}
		
		m_fTimer = 0f;
		bool bCalculate = false;
		if( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].cbAttackUser < 10 )
			bCalculate = true;

		if( m_iCurrentMoveIndex == 0 )
		{
			if( bCalculate )
				m_goCaster.GetComponent<BattleUnit>().ChangeMp( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusMP[ m_iCasterCpAffectIndex ] );
		}
		else
		{
			G_SkillMain sm = new G_SkillMain();
			ScriptInfo.GetSkillMain( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex - 1 ].cbAction, ref sm );
			
			if( bCalculate )
			{
				m_goCaster.GetComponent<BattleUnit>().ChangeMp( BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ].iSkillStatusMP[ m_iCasterCpAffectIndex ] );
			}
		}
	}
	
	private void ProgressMp()
	{
		if( 0f > m_fTimer )
			return;
		
		m_fTimer = 0f;
		m_iCasterCpAffectIndex++;
		
		if( m_iCasterCpAffectIndex >= 6 )
		{
			m_ProgressState = ProgressState.End;
			m_iCasterCpAffectIndex = 0;
			m_goCaster.transform.FindChild( "LabelDmg" ).gameObject.GetComponent<UILabel>().text = string.Empty;
		}
		else
			PerMpStart();
	}
}
