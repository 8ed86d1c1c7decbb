/*
 * Moves a town object frame by frame. Update first counts down any stay; otherwise it moves
 * m_fSpeed units per second toward m_vTarget and takes the next node of m_path on arrival.
 * Finishing the path, a stay or a counted animation calls the virtual MoveEnd. Its default,
 * BaseAI, picks another stay or random walk, so an idle object keeps wandering.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 城镇里会走动的物体(工人...): 沿 CityMap 的路从一个节点走到另一个节点, 到了调用 MoveEnd.
/// 闲着时(BaseAI)原地待一会或随便走走.
/// </summary>
public class CityObject : MonoBehaviour
{
	public float m_fSpeed = 80;			//每秒走的距离
	public UISprite m_sprite;			//形象

	protected int m_iCurMapID;			//当前(或要去的)节点

	private List<int> m_path = new List<int>();
	private bool m_bMoving;
	private Vector3 m_vTarget;
	private float m_fStayTime;
	private string m_strAnimation;
	private int m_iAnimationTimes;

	protected void Init(int iMapID)
	{
		m_iCurMapID = iMapID;
		m_path.Clear();
		m_bMoving = false;
		m_fStayTime = 0;
	}

	/// <summary>
	/// 到达目的地(或待够了)
	/// </summary>
	protected virtual void MoveEnd()
	{
		BaseAI();
	}

	/// <summary>
	/// 闲着: 待一会或随便走走
	/// </summary>
	protected void BaseAI()
	{
		// Integer Random.Range excludes its upper bound, so this is 0 or 1 with even odds.
		if (Random.Range(0, 2) == 0)
		{
			Stay(Random.Range(1f, 3f));
		}
		else
		{
			RunToRandID();
		}
	}

	/// <summary>
	/// 沿地图的路走到节点
	/// </summary>
	protected void RunTo(int iMapID)
	{
		m_fStayTime = 0;
		// When there is no path, or the object is already at the node, the path becomes just the
		// target node and the object walks straight there.
		if (!CityMap.FindPath(m_iCurMapID, iMapID, m_path) || m_path.Count == 0)
		{
			m_path.Clear();
			m_path.Add(iMapID);
		}
		// The destination is stored before walking, so the next path is planned from it.
		m_iCurMapID = iMapID;
		NextStep();
	}

	protected void RunToRandID()
	{
		int iMapID = CityMap.RandEmptyBoxID();
		if (iMapID == -1)
		{
			Stay(1);
			return;
		}
		RunTo(iMapID);
	}

	/// <summary>
	/// 直走到某个位置(在建筑旁边调整站位)
	/// </summary>
	protected void BaseAdjustMove(Vector3 pos)
	{
		m_fStayTime = 0;
		m_path.Clear();
		m_vTarget = CityMap.AdjustZ(pos);
		m_bMoving = true;
	}

	/// <summary>
	/// 只改目的地, 不走
	/// </summary>
	protected void ChangeDestination(int iMapID)
	{
		m_iCurMapID = iMapID;
	}

	protected void StopMove()
	{
		m_path.Clear();
		m_bMoving = false;
		m_fStayTime = 0;
	}

	/// <summary>
	/// 原地待 fTime 秒
	/// </summary>
	protected void Stay(float fTime)
	{
		// StopMove zeroes the stay time, so it has to run before the new time is set.
		StopMove();
		m_fStayTime = fTime;
	}

	/// <summary>
	/// 播放以 strPrefix 开头的动画; iTimes 大于 0 时播这么多遍后算这一步做完(MoveEnd)
	/// </summary>
	protected void ChangeAnimation(string strPrefix, int iFPS, int iTimes = 0)
	{
		if (m_sprite == null)
		{
			return;
		}
		UISpriteAnimationEx ani = m_sprite.GetComponent<UISpriteAnimationEx>();
		if (ani == null)
		{
			ani = m_sprite.gameObject.AddComponent<UISpriteAnimationEx>();
		}
		ani.mFPS = iFPS;
		m_strAnimation = strPrefix;
		m_iAnimationTimes = iTimes;
		if (iTimes > 0)
		{
			ani.SetCurSprite(strPrefix, false, OnAnimationOnce);
		}
		else
		{
			ani.SetCurSprite(strPrefix, true, null);
		}
	}

	void OnAnimationOnce(GameObject go)
	{
		// With iTimes 3, the first two callbacks replay the animation and the third calls MoveEnd.
		if (--m_iAnimationTimes > 0)
		{
			go.GetComponent<UISpriteAnimationEx>().SetCurSprite(m_strAnimation, false, OnAnimationOnce);
		}
		else
		{
			MoveEnd();
		}
	}

	void NextStep()
	{
		if (m_path.Count == 0)
		{
			m_bMoving = false;
			MoveEnd();
			return;
		}
		m_vTarget = CityMap.AdjustZ(CityMap.GetPositon(m_path[0]));
		m_path.RemoveAt(0);
		m_bMoving = true;
	}

	protected virtual void Update()
	{
		if (m_fStayTime > 0)
		{
			m_fStayTime -= Time.deltaTime;
			if (m_fStayTime <= 0)
			{
				m_fStayTime = 0;
				MoveEnd();
			}
			// Returning keeps the object still for the rest of the stay.
			return;
		}

		if (!m_bMoving)
		{
			return;
		}

		Vector3 pos = transform.localPosition;
		Vector3 dir = m_vTarget - pos;
		float fStep = m_fSpeed * Time.deltaTime;
		// Snapping once the target is within one step avoids overshooting. At 80 units per second
		// and 0.02 s per frame, a step is 1.6 units.
		if (dir.magnitude <= fStep)
		{
			transform.localPosition = m_vTarget;
			if (m_path.Count > 0)
			{
				NextStep();
			}
			else
			{
				m_bMoving = false;
				MoveEnd();
			}
		}
		else
		{
			transform.localPosition = CityMap.AdjustZ(pos + dir.normalized * fStep);
		}
	}
}
