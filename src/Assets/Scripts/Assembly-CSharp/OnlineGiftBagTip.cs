/*
 * Tip window for an online activity. Show opens the prefab and passes the activity data in its
 * creation callback, and UpdateDisplay sets the countdown from the data's remaining completion
 * time and fills the reward list.
 */
using UnityEngine;

public class OnlineGiftBagTip : MasterWnd
{
	public CityTime m_time;
	public UnityEngine.GameObject m_objReward;
	private ActivitiesData m_data;

	// Use this for initialization
	void Start ()
	{
	
	}

	public static void Show(ActivitiesData onlineData) {
		MasterWnd.Create("Activities/OnlineGiftBagTip", null, delegate(GameObject go){
			OnlineGiftBagTip wnd = go.GetComponent<OnlineGiftBagTip>();
			wnd.Init(onlineData);
		});
	}

	void Init(ActivitiesData onlineData) {

		m_data = onlineData;
		UpdateDisplay();
	}

	public void UpdateDisplay() {

		m_time.SetTime(m_data.GetCompeletLeftTime(), false, null);
		m_data.SetReward(m_objReward);
	}
}
