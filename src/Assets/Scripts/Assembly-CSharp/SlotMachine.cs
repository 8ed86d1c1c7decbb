/*
 * Animates a slot machine with two reels of prize cells. Init copies the cells of each reel, sorts
 * them by name and lines them up. Run starts a coroutine that shifts both reels one cell per step
 * and slows near the end. It then sets the winning cell to the top row of its reel and turns the
 * light on. Result indexes count across both reels, reel A first and then reel B.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角子机: 两条奖励链(TChainA 放前一半奖励, TChainB 放后一半); Run 让两条链滚动,
/// 停下时中奖的一格(iSteps % 奖励数)在它那条链的正中, 灯亮.
/// </summary>
public class SlotMachine : MonoBehaviour
{
	public Transform TChainA;
	public Transform TChainB;
	public GameObject m_light;
	public float m_fCellHeight = 85f;
	public float m_fInterval = 0.05f;

	List<Transform> m_chainA = new List<Transform>();
	List<Transform> m_chainB = new List<Transform>();
	bool m_bRunning = false;
	int m_iResult = -1;

	/// 两条链的奖励格(按名字即位置排好)
	public void Init(List<Transform> chainA, List<Transform> chainB)
	{
		m_chainA = new List<Transform>(chainA);
		m_chainB = new List<Transform>(chainB);
		// Ordinal name order fixes each cell's slot in its reel.
		m_chainA.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		m_chainB.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		Place(m_chainA, 0);
		Place(m_chainB, 0);
	}

	public bool IsRunning()
	{
		return m_bRunning;
	}

	public void Run(int iSteps, int iSlowSteps)
	{
		if (m_bRunning)
			return;
		StartCoroutine(Roll(iSteps, iSlowSteps));
	}

	IEnumerator Roll(int iSteps, int iSlowSteps)
	{
		m_bRunning = true;
		// The light stays off while rolling and comes back on once the reels stop.
		SetLightClose();
		int iTotal = m_chainA.Count + m_chainB.Count;
		for (int step = 0; step <= iSteps; ++step)
		{
			Place(m_chainA, step);
			Place(m_chainB, step);
			int iLeft = iSteps - step;
			if (step < iSteps)
				yield return new WaitForSeconds(m_fInterval * (iLeft < iSlowSteps ? 1 + iSlowSteps - iLeft : 1));
		}

		if (iTotal > 0)
		{
			// With 4 cells per reel and 21 steps, 21 % 8 = 5 is reel B index 1, so reel B turns to
			// put that cell on top; reel A stays where the last step left it.
			m_iResult = iSteps % iTotal;
			if (m_iResult < m_chainA.Count)
				Place(m_chainA, m_iResult);
			else
				Place(m_chainB, m_iResult - m_chainA.Count);
		}
		if (m_light != null)
			m_light.SetActive(true);
		m_bRunning = false;
	}

	// 第 iTop 格放在链的正中, 其余依次往下
	void Place(List<Transform> chain, int iTop)
	{
		if (chain.Count == 0)
			return;
		for (int i = 0; i < chain.Count; ++i)
		{
			if (chain[i] == null)
				continue;
			// The row is (i - iTop) wrapped into 0..Count-1: with 5 cells and iTop 2, cell 0 gives
			// ((-2 % 5) + 5) % 5 = 3, so y = -255 at a cell height of 85.
			int iRow = ((i - iTop) % chain.Count + chain.Count) % chain.Count;
			Vector3 pos = chain[i].localPosition;
			pos.y = -iRow * m_fCellHeight;
			chain[i].localPosition = pos;
		}
	}

	public void SetLightClose()
	{
		if (m_light != null)
			m_light.SetActive(false);
	}
}
