/*
 * Builds the scripted battle's unit tables and frame list from a tab-separated text resource.
 * LoadScript first resets both unit tables and the frames. It then sends each non-empty line that
 * does not start with "#" to SetUnit or ParseFrame by its first column, and logs and skips lines
 * with any other tag. If the resource is missing, the result is empty units and zero frames. A bad
 * number makes Parse throw, which stops loading.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 剧情战斗（BattleMain.BattleType.Scene，开场剧情后的第一场战斗）的脚本：
/// 不经服务器，双方单位与每一帧都读自资源 Battle/BattleScript。每行以 Tab 分隔：
///   L 站位(0~4) 职业ID 生命 魔法        左方单位
///   R 站位(0~4) 怪物ID 生命 魔法        右方单位
///   F 回合 攻击者站位 技能ID 目标...     一帧；目标为 站位:标记(CMD_BATTLE.TargetType):生命改变[:魔法改变]
/// </summary>
public class BattleScript : MonoBehaviour
{
	public const string SCRIPT_PATH = "Battle/BattleScript";

	public CMD_G_MonsterInfo		m_LeftUnits;
	public CMD_G_MonsterInfo		m_RightUnits;
	/// <summary>
	/// Starts as an empty array, so code reading it before LoadScript sees no frames instead of
	/// null.
	/// </summary>
	public CMD_G_FightingSave[]		m_FightSave = new CMD_G_FightingSave[ 0 ];

	public void LoadScript()
	{
		m_LeftUnits = NewUnits();
		m_RightUnits = NewUnits();
		List<CMD_G_FightingSave> frames = new List<CMD_G_FightingSave>();

		TextAsset text = Resources.Load( SCRIPT_PATH, typeof( TextAsset ) ) as TextAsset;
		if( text == null )
		{
			Debug.LogError( "BattleScript: 没有剧情战斗脚本 " + SCRIPT_PATH );
			// The empty result is stored so that frames from an earlier load do not remain.
			m_FightSave = frames.ToArray();
			return;
		}

		foreach( string raw in text.text.Split( '\n' ) )
		{
			// Trim also removes the "\r" left by CRLF line endings before the line is split.
			string line = raw.Trim();
			if( line.Length == 0 || line.StartsWith( "#" ) )
				continue;
			string[] cols = line.Split( '\t' );
			switch( cols[ 0 ] )
			{
			case "L":
				SetUnit( ref m_LeftUnits, cols );
				break;
			case "R":
				SetUnit( ref m_RightUnits, cols );
				break;
			case "F":
				frames.Add( ParseFrame( cols ) );
				break;
			default:
				Debug.LogError( "BattleScript: 无法识别的行 " + line );
				break;
			}
		}
		m_FightSave = frames.ToArray();
	}

	static CMD_G_MonsterInfo NewUnits()
	{
		CMD_G_MonsterInfo mi = new CMD_G_MonsterInfo();
		// Every array has Position_maxcount entries, so a slot in an L or R line must be below
		// that number. iSkillEquip entries are left at their defaults.
		int count = (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount;
		mi.iMonsterID = new int[ count ];
		mi.iMaxHP = new int[ count ];
		mi.iMaxMP = new int[ count ];
		mi.iSkillEquip = new EnuipSkillInfo[ count ];
		return mi;
	}

	static void SetUnit( ref CMD_G_MonsterInfo mi, string[] cols )
	{
		// For example, "L\t2\t1001\t500\t100" sets slot 2 to ID 1001 with 500 HP and 100 MP. A
		// later line for the same slot overwrites it.
		int pos = int.Parse( cols[ 1 ] );
		mi.iMonsterID[ pos ] = int.Parse( cols[ 2 ] );
		mi.iMaxHP[ pos ] = int.Parse( cols[ 3 ] );
		mi.iMaxMP[ pos ] = int.Parse( cols[ 4 ] );
	}

	static CMD_G_FightingSave ParseFrame( string[] cols )
	{
		CMD_G_FightingSave save = new CMD_G_FightingSave();
		// All arrays are allocated at full size even when the script does not fill them, so battle
		// code that indexes them finds zeros.
		save.cbStatus = new int[ CMD_BATTLE.GAME_PLAYER * CMD_BATTLE.STATUSEX ];
		save.iSkillStatusHP = new int[ CMD_BATTLE.STATUSEX ];
		save.iSkillStatusMP = new int[ CMD_BATTLE.STATUSEX ];
		save.iReduceHP = new int[ CMD_BATTLE.PET_POSTION ];
		save.iReduceMP = new int[ CMD_BATTLE.PET_POSTION ];
		save.cbTarget = new byte[ CMD_BATTLE.POST_COUNT ];

		save.cbRound = int.Parse( cols[ 1 ] );
		save.cbAttackUser = byte.Parse( cols[ 2 ] );
		save.cbAction = int.Parse( cols[ 3 ] );
		// For example, "3:1:-120" sets cbTarget[3] = 1 and iReduceHP[3] = -120; the fourth MP
		// field is optional. The slot must be valid for cbTarget (POST_COUNT) and for the HP and
		// MP arrays (PET_POSTION).
		for( int i = 4; i < cols.Length; i++ )
		{
			string[] target = cols[ i ].Split( ':' );
			int pos = int.Parse( target[ 0 ] );
			save.cbTarget[ pos ] = byte.Parse( target[ 1 ] );
			save.iReduceHP[ pos ] = int.Parse( target[ 2 ] );
			if( target.Length > 3 )
				save.iReduceMP[ pos ] = int.Parse( target[ 3 ] );
		}
		return save;
	}
}
