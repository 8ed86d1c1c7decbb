/*
 * Animates a ring of lights for a prize draw. Lottery starts a coroutine that lights one lamp per
 * step, slows over the last steps and calls onEnd when it stops; a call made while it runs is
 * ignored. Start hooks the centre button to ClickRun on the window that contains the turntable.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 转盘: 一圈灯(m_lights, 与奖励格一一对应); Lottery 让亮灯转 iSteps 格, 最后 iSlowSteps 格逐渐变慢,
/// 停在第 iSteps % 灯数 格, 然后调 onEnd.
/// </summary>
public class PrizesTurntable : MonoBehaviour
{
	public GameObject[] m_lights = new GameObject[14];
	public GameObject m_btGo;				// 中间的开始按钮: 点了让所在的窗口开始抽奖(ClickRun)
	public float m_fInterval = 0.05f;		// 转一格的时间
	public float m_fSlowInterval = 0.02f;	// 变慢时每格多加的时间

	bool m_bRunning = false;

	void Start()
	{
		MasterWnd wnd = NGUITools.FindInParents<MasterWnd>(gameObject);
		if (wnd != null && m_btGo != null)
			GlobalMethod.RegistObjectMessage(m_btGo, wnd.gameObject, "ClickRun");
	}

	public void Lottery(int iSteps, int iSlowSteps, CallBackFun onEnd)
	{
		// Ignores a new draw while one is running.
		if (m_bRunning)
			return;
		StartCoroutine(Run(iSteps, iSlowSteps, onEnd));
	}

	IEnumerator Run(int iSteps, int iSlowSteps, CallBackFun onEnd)
	{
		m_bRunning = true;
		// Runs through iSteps + 1 positions and lands on iSteps % light count: 30 steps on 14
		// lights ends on lamp 2.
		for (int step = 0; step <= iSteps; ++step)
		{
			SetLight(step % m_lights.Length);
			int iLeft = iSteps - step;
			float fWait = m_fInterval;
			// During the last iSlowSteps steps each wait grows by m_fSlowInterval: with 5 slow
			// steps, the step with one left waits 0.05 + 4 × 0.02 = 0.13 s.
			if (iLeft < iSlowSteps)
				fWait += (iSlowSteps - iLeft) * m_fSlowInterval;
			// No wait after the final lamp, so onEnd runs right away.
			if (step < iSteps)
				yield return new WaitForSeconds(fWait);
		}
		m_bRunning = false;

		if (onEnd != null)
			onEnd(null);
	}

	void SetLight(int index)
	{
		for (int i = 0; i < m_lights.Length; ++i)
		{
			if (m_lights[i] != null)
				m_lights[i].SetActive(i == index);
		}
	}

	/// 关掉全部灯
	public void SetLightClose()
	{
		for (int i = 0; i < m_lights.Length; ++i)
		{
			if (m_lights[i] != null)
				m_lights[i].SetActive(false);
		}
	}
}
