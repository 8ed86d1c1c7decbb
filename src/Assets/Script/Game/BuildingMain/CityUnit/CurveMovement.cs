/*
 * Moves an object along a uniformly accelerated path each frame until its time runs out, then
 * notifies onFinished and any OneStepEnd receiver.
 */
using UnityEngine;

/// <summary>
/// 匀加速运动: 初速度(vx, vy)、加速度(ax, ay), 走 fTime 秒; 走完向物体发 OneStepEnd.
/// </summary>
public class CurveMovement : MonoBehaviour
{
	public CurveMovementMsg onFinished;

	private Vector3 m_speed;
	private Vector3 m_acceleration;
	private float m_fLeftTime;
	private E_PositionType m_ePositionType;
	private bool m_bMoving;

	/// <summary>
	/// Reuses an existing component, so a second call restarts the motion from the current position
	/// with the new values.
	/// </summary>
	public static CurveMovement AnyMovement(GameObject go, float fXSpeed, float fYSpeed, float fXAcceleration, float fYAcceleration, float fTime, E_PositionType eType)
	{
		CurveMovement movement = go.GetComponent<CurveMovement>();
		if (movement == null)
		{
			movement = go.AddComponent<CurveMovement>();
		}
		movement.m_speed = new Vector3(fXSpeed, fYSpeed, 0);
		movement.m_acceleration = new Vector3(fXAcceleration, fYAcceleration, 0);
		movement.m_fLeftTime = fTime;
		movement.m_ePositionType = eType;
		movement.m_bMoving = true;
		return movement;
	}

	public Vector3 GetCurSpeed()
	{
		return m_speed;
	}

	void Update()
	{
		if (!m_bMoving)
		{
			return;
		}
		// Clamped so the last frame stops exactly at fTime. Example: with speed (10,0),
		// acceleration (0,-20) and a delta of 0.1, the object moves by (1,-0.1) and its speed
		// becomes (10,-2).
		float fDelta = Mathf.Min(Time.deltaTime, m_fLeftTime);
		Vector3 offset = m_speed * fDelta + m_acceleration * (fDelta * fDelta / 2);
		m_speed += m_acceleration * fDelta;
		if (m_ePositionType == E_PositionType.eLocal)
		{
			transform.localPosition += offset;
		}
		else
		{
			transform.position += offset;
		}
		m_fLeftTime -= fDelta;
		if (m_fLeftTime <= 0)
		{
			m_bMoving = false;
			if (onFinished != null)
			{
				onFinished(this);
			}
			SendMessage("OneStepEnd", SendMessageOptions.DontRequireReceiver);
		}
	}
}
