/*
 * Shows an mm:ss countdown that destroys itself when it reaches zero. Create reuses the live
 * instance through Ready, or loads the prefab with the seconds as its parameter.
 */
using UnityEngine;

/// <summary>
/// 屏幕上的活动倒计时(竞技场杀戮活动开启时): 显示剩余的 分:秒, 到 0 时消失
/// </summary>
public class TimeCountDown : MonoBehaviour
{
	public UILabel m_lbTime;

	private static TimeCountDown m_instance = null;
	private float m_fLeftTime;

	public static void Create(int iSeconds)
	{
		if (m_instance != null)
		{
			m_instance.Ready(iSeconds);
			return;
		}
		AssetBundleLoader.AddChild(BaseWnd.GetLayer(BaseWnd.LAYER_TOAST), "DynamicPrefabs/Activities/TimeCountDown", iSeconds);
	}

	void Ready(object param)
	{
		m_instance = this;
		// The parameter has to be a boxed int; any other type throws on this cast.
		m_fLeftTime = (int)param;
		ShowTime();
	}

	void Update()
	{
		m_fLeftTime -= Time.deltaTime;
		// The object is destroyed on the first frame the time reaches zero, and OnDestroy then
		// clears the static instance.
		if (m_fLeftTime <= 0f)
		{
			Destroy(gameObject);
			return;
		}
		ShowTime();
	}

	void ShowTime()
	{
		// Rounds up, so 59.2 s left shows 01:00.
		int iSeconds = Mathf.Max(0, Mathf.CeilToInt(m_fLeftTime));
		m_lbTime.text = string.Format("{0:00}:{1:00}", iSeconds / 60, iSeconds % 60);
	}

	void OnDestroy()
	{
		if (m_instance == this)
			m_instance = null;
	}
}
