/*
 * Tracks one unit's HP, MP, status list and heraldry flags, and mirrors them on its bars and
 * icons. The unit's position is parsed from the object name and decides its side. SetMaxHpMp adds
 * the unit's maximum to its side's static totals. ChangeHp moves the current total by the clamped
 * change. This class only ever adds to those totals; it never resets them. When HP drops to 0,
 * Dead plays the death animation and the heraldry death effect and clears the states. Update then
 * fades the sprite out over 1 s.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗单位：战斗场景中的 BattleUnit1 ~ BattleUnit10，1~5 为左方（玩家），6~10 为右方。
/// 形象在 SpObj/sp，宠物在 spPet/sp，伤害数字在 LabelDmg；
/// 记录自己的生命、魔法与状态，并累计左右两方的总血量给战斗界面的总血条。
/// </summary>
public class BattleUnit : MonoBehaviour
{
	/// <summary>
	/// 赢家标识（同 CMD_BATTLE.WINER_*）
	/// </summary>
	public enum WINER
	{
		WINER_NULL	= 0,
		WINER_RIGHT	= 1,
		WINER_LEFT	= 2,
		WINER_DRAW	= 3,
	}

	/// <summary>
	/// 纹章（装备技能）特效类型：暗、光、光暗
	/// </summary>
	[System.Flags]
	public enum HeraldryEffectType
	{
		Null			= 0,
		Dark			= 1,
		Light			= 2,
		/// <summary>
		/// Equals 3, so OR-ing Dark and Light gives the same dictionary key as equip value 3.
		/// </summary>
		LightAndDark	= Dark | Light,
	}

	/// <summary>纹章类型 -> 身上的特效(sk_ 图集)</summary>
	public static Dictionary<int, int> mHeraldryEffect = new Dictionary<int, int>()
	{
		{ (int)HeraldryEffectType.Dark, 901 },
		{ (int)HeraldryEffectType.Light, 902 },
		{ (int)HeraldryEffectType.LightAndDark, 903 },
	};

	/// <summary>纹章类型 -> 死亡时的特效(sk_ 图集)</summary>
	public static Dictionary<int, int> mHeraldryDeadEffect = new Dictionary<int, int>()
	{
		{ (int)HeraldryEffectType.Dark, 911 },
		{ (int)HeraldryEffectType.Light, 912 },
		{ (int)HeraldryEffectType.LightAndDark, 913 },
	};

	// 左右两方的总血量
	public static float	m_fLeftTotalHpRate = 0f;
	/// <summary>
	/// Filled by RefreshTotalHpRate as current divided by max, or 0 when a side's max is 0.
	/// </summary>
	public static float	m_fRightTotalHpRate = 0f;
	public static int	m_iLeftTotalHpCurrent = 0;
	public static int	m_iLeftTotalHpMax = 0;
	public static int	m_iRightTotalHpCurrent = 0;
	public static int	m_iRightTotalHpMax = 0;

	private const int	STATUS_COUNT = CMD_BATTLE.STATUSEX;
	private const float	DEAD_TIME = 1.0f;

	public UISlider		m_HpBar;
	public UISlider		m_MpBar;
	public UILabel		m_lbName;

	/// <summary>
	/// 0 means the name has not been parsed yet.
	/// </summary>
	private int			m_iPosition = 0;
	private int			m_iHp = 0;
	private int			m_iHpMax = 0;
	private int			m_iMp = 0;
	private int			m_iMpMax = 0;
	private bool		m_bDead = false;
	/// <summary>
	/// A value of -1 means no death fade is running.
	/// </summary>
	private float		m_fDeadTimer = -1f;
	private AudioClip	m_HitSound;
	private HeraldryEffectType m_Heraldry = HeraldryEffectType.Null;
	private List<int>	m_listStates = new List<int>();

	/// <summary>
	/// 宠物形象
	/// </summary>
	public UISprite m_spPet
	{
		// The child is looked up on every access, so "spPet/sp" must exist under this unit.
		get { return transform.FindChild( "spPet/sp" ).GetComponent<UISprite>(); }
	}

	UISprite Sprite
	{
		get { return transform.FindChild( "SpObj/sp" ).GetComponent<UISprite>(); }
	}

	public int Hp { get { return m_iHp; } }
	public bool IsDead { get { return m_bDead; } }

	/// <summary>
	/// 是否左方单位(1~5)
	/// </summary>
	bool IsLeft
	{
		// For example, if Position_maxcount is 5, BattleUnit1 to BattleUnit5 are left and
		// BattleUnit6 and up are right. An unparsed position of 0 also counts as left.
		get { return GetPosition() <= (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount; }
	}

	/// <summary>
	/// 站位 1~10（由物体名 BattleUnitN 得出）
	/// </summary>
	public int GetPosition()
	{
		// "BattleUnit7" gives 7. A name that fails to parse leaves 0, and the parse is tried again
		// on every call.
		if( m_iPosition == 0 )
			int.TryParse( gameObject.name.Replace( "BattleUnit", string.Empty ), out m_iPosition );
		return m_iPosition;
	}

	/// <summary>
	/// 加载形象图集，完成后调用 func
	/// </summary>
	public void LoadAtlas( string path, bool bMaster, string name, int iOccupation, BattleMain.DelegateFinish func )
	{
		// This clears death and states but not HP or MP; those are set by SetMaxHpMp.
		m_bDead = false;
		m_fDeadTimer = -1f;
		m_listStates.Clear();
		if( m_lbName != null )
			m_lbName.text = name;

		AssetBundleLoader.LoadAtlas( path, Sprite, ( atlas, sp ) =>
		{
			if( sp != null )
			{
				sp.atlas = atlas;
				sp.alpha = 1f;
				sp.MakePixelPerfect();
			}
			// The callback runs even when the sprite is missing, so the caller's loading sequence
			// goes on.
			if( func != null )
				func();
		} );
	}

	/// <summary>
	/// 清掉形象（多人战斗中换下一队时）
	/// </summary>
	public void ClearAtlas()
	{
		Sprite.atlas = null;
		m_spPet.atlas = null;
		m_HitSound = null;
		m_listStates.Clear();
		m_Heraldry = HeraldryEffectType.Null;
		m_bDead = false;
		m_fDeadTimer = -1f;
		// The unit's own HP is zeroed, but the side totals keep what this unit added. Deactivating
		// the unit makes the loops that check activeSelf skip it.
		m_iHp = m_iHpMax = m_iMp = m_iMpMax = 0;
		gameObject.SetActive( false );
	}

	public void LoadHitSound( string path )
	{
		m_HitSound = Resources.Load( path, typeof( AudioClip ) ) as AudioClip;
	}

	/// <summary>
	/// 设置生命、魔法上限（生命满），并计入本方总血量
	/// </summary>
	public void SetMaxHpMp( int iHpMax, int iMpMax, int iMp )
	{
		m_iHpMax = iHpMax;
		// HP starts full and MP is clamped, so iMp 150 with a maximum of 100 gives 100. The full
		// maximum is added to both the side's current and maximum totals, so calling this twice on
		// one unit counts it twice.
		m_iHp = iHpMax;
		m_iMpMax = iMpMax;
		m_iMp = Mathf.Clamp( iMp, 0, iMpMax );
		m_bDead = false;

		if( IsLeft )
		{
			m_iLeftTotalHpMax += iHpMax;
			m_iLeftTotalHpCurrent += iHpMax;
		}
		else
		{
			m_iRightTotalHpMax += iHpMax;
			m_iRightTotalHpCurrent += iHpMax;
		}
		RefreshTotalHpRate();
		RefreshBars();
	}

	/// <summary>
	/// 生命改变（负数为伤害），生命归零时死亡
	/// </summary>
	public void ChangeHp( int iValue )
	{
		// Dead units ignore every change, including heals, so the side total stays the same for
		// them.
		if( m_bDead )
			return;

		int old = m_iHp;
		// With HP 30/100 and a value of -50, HP becomes 0 and the change is -30, so the side total
		// drops by 30, not 50.
		m_iHp = Mathf.Clamp( m_iHp + iValue, 0, m_iHpMax );
		int change = m_iHp - old;
		if( IsLeft )
			m_iLeftTotalHpCurrent += change;
		else
			m_iRightTotalHpCurrent += change;
		RefreshTotalHpRate();
		RefreshBars();

		// The sound plays only on a real loss. The AudioSource is added the first time it is
		// needed and reused after that.
		if( change < 0 && m_HitSound != null )
		{
			AudioSource source = GetComponent<AudioSource>();
			if( source == null )
				source = gameObject.AddComponent<AudioSource>();
			source.clip = m_HitSound;
			source.Play();
		}

		// Death fires only on the move from positive to 0, so a unit with max HP 0 never dies
		// here.
		if( m_iHp == 0 && old > 0 )
			Dead();
	}

	public void ChangeMp( int iValue )
	{
		// MP has no dead check and is clamped to the range 0 to m_iMpMax.
		m_iMp = Mathf.Clamp( m_iMp + iValue, 0, m_iMpMax );
		RefreshBars();
	}

	/// <summary>
	/// 纹章特效：装备技能 1 暗 2 光 3 光暗
	/// </summary>
	public void SetHeraldryData( EnuipSkillInfo info, bool bShow )
	{
		// The flags build up over all equip entries: entries 1 and 2 together give LightAndDark,
		// the same as a 3. Any other values are ignored.
		m_Heraldry = HeraldryEffectType.Null;
		if( info.iSkillEquip != null )
		{
			for( int i = 0; i < info.iSkillEquip.Length; i++ )
			{
				switch( info.iSkillEquip[ i ] )
				{
				case 1:
					m_Heraldry |= HeraldryEffectType.Dark;
					break;
				case 2:
					m_Heraldry |= HeraldryEffectType.Light;
					break;
				case 3:
					m_Heraldry |= HeraldryEffectType.LightAndDark;
					break;
				}
			}
		}

		Transform old = transform.FindChild( "SpObj/Heraldry" );
		if( old != null )
			Destroy( old.gameObject );
		// Null (0) has no key, so a unit without heraldry gets no effect, and any old one is still
		// removed.
		if( bShow && mHeraldryEffect.ContainsKey( (int)m_Heraldry ) )
			BattleMain.AddSkillEffect( transform.FindChild( "SpObj" ).gameObject, mHeraldryEffect[ (int)m_Heraldry ], "Heraldry", Vector3.zero );
	}

	/// <summary>
	/// 按第 iMoveIndex 帧的战斗数据刷新身上的状态；bClear 时全部去掉
	/// </summary>
	public void RefreshAffectedStates( int iMoveIndex, bool bClear )
	{
		m_listStates.Clear();
		if( !bClear && BattleMultiplayer.m_FightData != null && iMoveIndex < BattleMultiplayer.m_FightData.Length )
		{
			int[] status = BattleMultiplayer.m_FightData[ iMoveIndex ].cbStatus;
			// Each position owns STATUS_COUNT values in cbStatus; position 3 starts at 2 ×
			// STATUS_COUNT. Zero values are skipped, so the icons are packed from State1.
			int begin = ( GetPosition() - 1 ) * STATUS_COUNT;
			for( int i = 0; i < STATUS_COUNT && status != null && begin + i < status.Length; i++ )
			{
				if( status[ begin + i ] != 0 )
					m_listStates.Add( status[ begin + i ] );
			}
		}
		RefreshStateIcons();
	}

	public void RemoveAffectedState( int iState )
	{
		if( m_listStates.Remove( iState ) )
			RefreshStateIcons();
	}

	void RefreshStateIcons()
	{
		for( int i = 0; i < STATUS_COUNT; i++ )
		{
			Transform t = transform.FindChild( "States/State" + ( i + 1 ) );
			if( t == null )
				continue;
			UISprite sp = t.GetComponent<UISprite>();
			if( sp != null )
				sp.spriteName = i < m_listStates.Count ? "st_" + m_listStates[ i ] : string.Empty;
			t.gameObject.SetActive( i < m_listStates.Count );
		}
	}

	void RefreshBars()
	{
		if( m_HpBar != null )
			m_HpBar.sliderValue = m_iHpMax > 0 ? (float)m_iHp / m_iHpMax : 0f;
		if( m_MpBar != null )
			m_MpBar.sliderValue = m_iMpMax > 0 ? (float)m_iMp / m_iMpMax : 0f;
	}

	static void RefreshTotalHpRate()
	{
		m_fLeftTotalHpRate = m_iLeftTotalHpMax > 0 ? (float)m_iLeftTotalHpCurrent / m_iLeftTotalHpMax : 0f;
		m_fRightTotalHpRate = m_iRightTotalHpMax > 0 ? (float)m_iRightTotalHpCurrent / m_iRightTotalHpMax : 0f;
	}

	void Dead()
	{
		m_bDead = true;
		// Setting the timer to 0 starts the fade that Update runs.
		m_fDeadTimer = 0f;
		UISpriteAnimationEx anim = Sprite.GetComponent<UISpriteAnimationEx>();
		if( anim != null )
			anim.SetCurSprite( "siwang", false, null );
		if( mHeraldryDeadEffect.ContainsKey( (int)m_Heraldry ) )
			BattleMain.AddSkillEffect( transform.FindChild( "SpObj" ).gameObject, mHeraldryDeadEffect[ (int)m_Heraldry ], "HeraldryDead", Vector3.zero, null, BattleInitState.NULL, false );
		m_listStates.Clear();
		RefreshStateIcons();
	}

	void Update()
	{
		if( m_fDeadTimer < 0f )
			return;

		// 死亡后形象淡出
		m_fDeadTimer += Time.deltaTime;
		// At 0.25 s alpha is 0.75. At 1 s the timer goes back to -1 and the sprite stays at alpha
		// 0.
		Sprite.alpha = Mathf.Clamp01( 1f - m_fDeadTimer / DEAD_TIME );
		if( m_fDeadTimer >= DEAD_TIME )
			m_fDeadTimer = -1f;
	}
}
