/*
 * Plays one skill frame of the fight for the caster. Reset reads frame icmi from
 * BattleMultiplayer.m_FightData and loads that frame's skill into the shared
 * BattleMain.m_SkillMain. It then starts the attack animation and shows the skill name and the
 * effect on each target. Progress runs once per frame; for melee skills it moves the caster's
 * sprite holder out and back over 0.6 s. When the time is up, Progress puts everything back and
 * calls EndProgress. BattleProgressTarget.Reset reads the static CurrentMoveIndex, so it must run
 * after this Reset.
 */
using UnityEngine;

/// <summary>
/// 施放技能：施法者播放攻击动作并显示技能名；近战（BattleMain.MoveType.Fighter）冲向目标再退回，
/// 其余在原地放技能；目标身上播放技能特效
/// </summary>
public class BattleProgressSkill : BattleProgressBase
{
	private const float m_fTimeLength = 0.6f;
	private const float m_fRushLength = 120f;

	/// <summary>
	/// 正在施放的技能所在的帧（目标阶段按它结算）
	/// </summary>
	public static int CurrentMoveIndex { get; private set; }

	private GameObject		m_goCaster;
	private GameObject		m_goCasterSprite;
	private Transform		m_tCasterSpObj;
	private float			m_fDirection;

	public void Init()
	{
	}

	public void Reset( int icmi, ref GameObject goCaster, ref GameObject goCasterSprite )
	{
		m_bProgressEnd = false;
		m_fTimer = 0f;
		m_iCurrentMoveIndex = icmi;
		CurrentMoveIndex = icmi;
		m_goCaster = goCaster;
		m_goCasterSprite = goCasterSprite;
		m_tCasterSpObj = m_goCasterSprite.transform.parent;

		// The attacker index modulo POST_COUNT picks the rush direction. An index below
		// Position_maxcount is on the left and rushes toward +x; any other index rushes toward -x.
		CMD_G_FightingSave save = BattleMultiplayer.m_FightData[ m_iCurrentMoveIndex ];
		// A fresh instance is filled by ref on each Reset. Progress reads its iMovement, and the
		// code below reads its name and effect.
		BattleMain.m_SkillMain = new G_SkillMain();
		ScriptInfo.GetSkillMain( save.cbAction, ref BattleMain.m_SkillMain );

		// 左方向右打，右方向左打
		m_fDirection = ( save.cbAttackUser % CMD_BATTLE.POST_COUNT ) < (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount ? 1f : -1f;

		m_goCasterSprite.GetComponent<UISpriteAnimationEx>().SetCurSprite( "gongji", false, null );

		Transform skillName = m_goCaster.transform.FindChild( "LabelSkill" );
		if( skillName != null && BattleMain.m_SkillMain.szName != null )
			skillName.GetComponent<UILabel>().text = Converter.Bytes2String( BattleMain.m_SkillMain.szName );

		// 目标身上的技能特效
		if( BattleMain.m_SkillMain.iSkillEffect != 0 && save.cbTarget != null )
		{
			// The loop is bounded by both arrays. A zero entry in cbTarget means that slot is not
			// targeted and gets no effect.
			for( int i = 0; i < save.cbTarget.Length && i < BattleMain.m_goBattleUnit.Length; i++ )
			{
				if( save.cbTarget[ i ] == 0 || BattleMain.m_goBattleUnit[ i ] == null )
					continue;
				BattleMain.AddSkillEffect( BattleMain.m_goBattleUnit[ i ].transform.FindChild( "SpObj" ).gameObject, BattleMain.m_SkillMain.iSkillEffect, "SkillEffect", Vector3.zero, null, BattleInitState.NULL, false );
			}
		}
	}

	public void Progress()
	{
		m_fTimer += Time.deltaTime;

		if( BattleMain.m_SkillMain.iMovement == (int)BattleMain.MoveType.Fighter && m_tCasterSpObj != null )
		{
			// 前半冲出，后半退回
			float half = m_fTimeLength * 0.5f;
			// With half = 0.3 s: at t = 0.15 the rate is 0.5, so the sprite is 60 units toward the
			// target. At t = 0.45 the rate is also 0.5, on the way back. From 0.6 s on, Max keeps
			// the rate at 0.
			float rate = m_fTimer < half ? m_fTimer / half : Mathf.Max( 0f, ( m_fTimeLength - m_fTimer ) / half );
			Vector3 pos = m_tCasterSpObj.localPosition;
			m_tCasterSpObj.localPosition = new Vector3( m_fDirection * m_fRushLength * rate, pos.y, pos.z );
		}

		if( m_fTimer >= m_fTimeLength )
		{
			// The last tick can overshoot, so x is snapped back to 0. Non-melee skills pass
			// through here too.
			if( m_tCasterSpObj != null )
			{
				Vector3 pos = m_tCasterSpObj.localPosition;
				m_tCasterSpObj.localPosition = new Vector3( 0f, pos.y, pos.z );
			}
			Transform skillName = m_goCaster.transform.FindChild( "LabelSkill" );
			if( skillName != null )
				skillName.GetComponent<UILabel>().text = string.Empty;
			m_goCasterSprite.GetComponent<UISpriteAnimationEx>().SetCurSprite( "daiji", false, null );
			m_fTimer = 0f;
			EndProgress();
		}
	}
}
