/*
 * Applies the results of the frame that BattleProgressSkill last reset, so this must run after
 * that step's Reset. Reset goes through each slot once and shows the number, changes HP and MP,
 * and kills units flagged dead. Progress waits 0.4 s, puts every living active unit back into its
 * idle animation, then ends.
 */
using UnityEngine;

/// <summary>
/// 技能命中目标：按技能所在帧的 cbTarget（CMD_BATTLE.TargetType）与 iReduceHP/iReduceMP
/// 显示伤害或治疗数字、改变生命与魔法，标记死亡的目标倒下
/// </summary>
public class BattleProgressTarget : BattleProgressBase
{
	private const float m_fTimeLength = 0.4f;

	public void Init()
	{
	}

	public void Reset()
	{
		m_bProgressEnd = false;
		m_fTimer = 0f;
		m_iCurrentMoveIndex = BattleProgressSkill.CurrentMoveIndex;

		CMD_G_FightingSave save = BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ];
		for( int i = 0; i < CMD_BATTLE.POST_COUNT && i < BattleMain.m_goBattleUnit.Length; i++ )
		{
			GameObject go = BattleMain.m_goBattleUnit[ i ];
			if( go == null )
				continue;
			// Missing or short arrays count as 0, and a slot with no flag and no change is
			// skipped.
			int target = save.cbTarget != null && i < save.cbTarget.Length ? save.cbTarget[ i ] : 0;
			int hp = save.iReduceHP != null && i < save.iReduceHP.Length ? save.iReduceHP[ i ] : 0;
			int mp = save.iReduceMP != null && i < save.iReduceMP.Length ? save.iReduceMP[ i ] : 0;
			if( target == 0 && hp == 0 && mp == 0 )
				continue;

			BattleUnit unit = go.GetComponent<BattleUnit>();
			BattleHitFx hitFx = go.transform.FindChild( "LabelDmg" ).GetComponent<BattleHitFx>();
			if( hp != 0 )
			{
				// With the Heal bit set, the magnitude is added, so a heal of -50 still adds 50.
				// Without it the magnitude is subtracted, and the Critical bit picks the crit
				// display.
				if( 0 != ( target & (int)CMD_BATTLE.TargetType.Heal ) )
				{
					hitFx.SetFx( BattleHitFx.EHitFx.治疗, hp );
					unit.ChangeHp( Mathf.Abs( hp ) );
				}
				else
				{
					hitFx.SetFx( 0 != ( target & (int)CMD_BATTLE.TargetType.Critical ) ? BattleHitFx.EHitFx.暴击 : BattleHitFx.EHitFx.伤害, hp );
					// The hit animation plays only on living units. If the blow is fatal, the
					// ChangeHp call after it starts the death animation, which replaces the hit
					// animation.
					if( !unit.IsDead )
						go.transform.FindChild( "SpObj/sp" ).GetComponent<UISpriteAnimationEx>().SetCurSprite( "shouji", false, null );
					unit.ChangeHp( -Mathf.Abs( hp ) );
				}
			}
			// MP is subtracted as given, with no Abs, so a negative entry raises MP, clamped to
			// the unit's maximum.
			if( mp != 0 )
				unit.ChangeMp( -mp );
			// The Dead flag sets HP to 0 even when the HP change alone would not.
			if( 0 != ( target & (int)CMD_BATTLE.TargetType.Dead ) && unit.Hp > 0 )
				unit.ChangeHp( -unit.Hp );
		}
	}

	public void Progress()
	{
		m_fTimer += Time.deltaTime;
		if( m_fTimer < m_fTimeLength )
			return;

		for( int i = 0; i < BattleMain.m_goBattleUnit.Length; i++ )
		{
			GameObject go = BattleMain.m_goBattleUnit[ i ];
			// Dead units are skipped so they keep their death pose.
			if( go == null || !go.activeSelf || go.GetComponent<BattleUnit>().IsDead )
				continue;
			go.transform.FindChild( "SpObj/sp" ).GetComponent<UISpriteAnimationEx>().SetCurSprite( "daiji", false, null );
		}
		m_fTimer = 0f;
		EndProgress();
	}
}
