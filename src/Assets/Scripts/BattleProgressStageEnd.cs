/*
 * Finishes at once: Init marks the step as ended, and there is no per-frame work.
 */
using UnityEngine;

public class BattleProgressStageEnd : BattleProgressBase
{
	public void Init()
	{
		m_bProgressEnd = true;
	}
}
