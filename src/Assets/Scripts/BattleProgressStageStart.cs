/*
 * Starts one battle of a multi-battle fight. Reset adds this battle's frame count (when m_iLengths
 * covers the current index) to BattleMain.m_iNextBattleFrameSum. Progress then pulls each unit's
 * sprite holder toward x = 0 and ends once every unit is in place.
 */
using UnityEngine;

/// <summary>
/// 一场战斗开始：双方单位从屏幕外走回站位
/// </summary>
public class BattleProgressStageStart : BattleProgressBase
{
	private const float m_fMoveSpeed = 8.0f;

	public void Init()
	{
	}

	public void Reset()
	{
		m_bProgressEnd = false;
		m_fTimer = 0f;

		// 这一场战斗的最后一帧之后是下一场
		if( BattleMultiplayer.m_iLengths != null && BattleMain.m_iCurrentBattleIndex < BattleMultiplayer.m_iLengths.Length )
			BattleMain.m_iNextBattleFrameSum += BattleMultiplayer.m_iLengths[ BattleMain.m_iCurrentBattleIndex ];
	}

	public void Progress()
	{
		m_fTimer += Time.deltaTime;

		bool bAllInPlace = true;
		for( int i = 0; i < BattleMain.m_goBattleUnit.Length; i++ )
		{
			GameObject go = BattleMain.m_goBattleUnit[ i ];
			if( go == null )
				continue;
			Transform spObj = go.transform.FindChild( "SpObj" );
			if( spObj == null )
				continue;
			Vector3 pos = spObj.localPosition;
			// Within 1 unit the sprite is snapped to exactly 0, because the multiplication below
			// would only shrink x and never reach 0. A missing unit or a missing SpObj counts as
			// in place.
			if( Mathf.Abs( pos.x ) < 1f )
			{
				spObj.localPosition = new Vector3( 0f, pos.y, pos.z );
				continue;
			}
			bAllInPlace = false;
			// At 60 fps, dt is about 0.0167 and the factor is about 0.867, so x = 200 becomes
			// about 173. If a frame takes longer than 0.125 s, Clamp01 makes the factor 0 and the
			// unit jumps straight into place.
			spObj.localPosition = new Vector3( pos.x * Mathf.Clamp01( 1f - m_fMoveSpeed * Time.deltaTime ), pos.y, pos.z );
		}

		if( bAllInPlace )
		{
			m_fTimer = 0f;
			EndProgress();
		}
	}
}
