/*
 * Drives a countdown label. SetTime stores the seconds, Update subtracts frame time unless the
 * timer is static, and UpdateLabel formats the rounded-up remainder according to m_eTimeType.
 */
using UnityEngine;

/// <summary>
/// 倒计时文字: SetTime(秒数, 是否静止, 到时回调). 不静止时每帧减少, 到 0 时调用回调.
/// m_eTimeType 决定显示 时:分:秒、时:分 还是 分:秒.
/// </summary>
public class CityTime : MonoBehaviour
{
	public UILabel m_label;
	public E_TimeType m_eTimeType = E_TimeType.ehh_mm_ss;

	private float m_fLeftTime;
	private bool m_bStatic = true;
	private TargetFun m_onTimeOut;

	public void SetTime(float fTime, bool bStatic = true, TargetFun onTimeOut = null)
	{
		// Negative input is treated as 0.
		m_fLeftTime = Mathf.Max(0, fTime);
		m_bStatic = bStatic;
		m_onTimeOut = onTimeOut;
		UpdateLabel();
	}

	void Update()
	{
		// A static or finished timer neither changes nor redraws.
		if (m_bStatic || m_fLeftTime <= 0)
		{
			return;
		}
		m_fLeftTime -= Time.deltaTime;
		if (m_fLeftTime <= 0)
		{
			m_fLeftTime = 0;
			UpdateLabel();
			if (m_onTimeOut != null)
			{
				// The callback is cleared before it runs, so it fires once and may call SetTime to
				// start a new countdown with a new callback.
				TargetFun fun = m_onTimeOut;
				m_onTimeOut = null;
				fun();
			}
			return;
		}
		UpdateLabel();
	}

	void UpdateLabel()
	{
		if (m_label == null)
		{
			// Falls back to a UILabel on the same object; without one, nothing is drawn.
			m_label = GetComponent<UILabel>();
			if (m_label == null)
			{
				return;
			}
		}
		// Rounded up, so 59.2 s shows as a full minute.
		int t = Mathf.CeilToInt(m_fLeftTime);
		switch (m_eTimeType)
		{
		case E_TimeType.ehh_mm:
			// Hours and minutes only, so 3725 s shows as 01:02.
			m_label.text = string.Format("{0:00}:{1:00}", t / 3600, t % 3600 / 60);
			break;
		case E_TimeType.ett_ss_ff:
			// Minutes and seconds, so 125 s shows as 02:05; hours fold into minutes.
			m_label.text = string.Format("{0:00}:{1:00}", t / 60, t % 60);
			break;
		default:
			m_label.text = string.Format("{0:00}:{1:00}:{2:00}", t / 3600, t % 3600 / 60, t % 60);
			break;
		}
	}
}
