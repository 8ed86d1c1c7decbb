/*
 * A progress step that ends on its first Progress call after Reset.
 */
using UnityEngine;

public class BattleProgressEnd : BattleProgressBase
{
	public void Init()
	{
	}
	
	public void Reset()
	{
		m_bProgressEnd = false;
	}
	
	public void Progress()
	{
		EndProgress();
	}
}
