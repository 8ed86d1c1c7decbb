/*
 * Shared timer, move index and end flag for battle progress steps; subclasses set the flag through
 * EndProgress.
 */
using UnityEngine;

public class BattleProgressBase
{
	protected float		m_fTimer;
	protected int		m_iCurrentMoveIndex;
	protected bool		m_bProgressEnd;

	public bool IsProgressEnd()
	{
		return m_bProgressEnd;
	}

	protected void EndProgress()
	{
		m_bProgressEnd = true;
	}
}
