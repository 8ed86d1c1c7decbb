/*
 * Keeps a single dinner table in the player's own town for the activity with type id 31.
 * UpdateDinner destroys the table when no data exists, creates it under City/TownItem when it is
 * missing, and otherwise re-initialises the existing one. Init sets the table sprite and turns the
 * effect on or off from the open state, remaining uses and completion state. A click sends the
 * activity request only when the activity is open, has uses left and is completed. OnDestroy
 * clears the static instance so that the next UpdateDinner builds a new table.
 */
using UnityEngine;

public class FamilyReunionDinner : 	MonoBehaviour{
	
	/// <summary>
	/// Set in the AddChild callback and cleared in OnDestroy; null means no table currently exists.
	/// </summary>
	private static FamilyReunionDinner m_hInstance = null;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private static void Create(UnityEngine.GameObject parent, Vector3 position) {
		
	}
	
	public static FamilyReunionDinner Instance
	{
		get
		{
			return m_hInstance;
		}
	}
	
	public static void UpdateDinner() {
		
		Vector3 positionIndexs = new Vector3(-453.6f, 56.2f);
		
		ActivitiesData data = ActivitiesData.GetFirstDataByType(31);
		
		if (null == data) { // 没有数据

			// Destroy takes effect later in the frame, and OnDestroy is what clears m_hInstance.
			if (null != m_hInstance) {
				GameObject.Destroy(m_hInstance.gameObject);
			}
			
			return;
		}
		
		// Nothing is created or refreshed unless the town type is Own.
		if (BuildingManager.GetTownType() == BuildingManager.TownType.Own) {
			
			if (null == m_hInstance) {
				

				UnityEngine.GameObject goTownItem = UnityEngine.GameObject.Find("City/TownItem");

				if (null != goTownItem) {
					goTownItem.AddChild("DynamicPrefabs/Activities/FamilyReunionDinner", null, delegate(UnityEngine.GameObject go) {
						m_hInstance = go.GetComponent<FamilyReunionDinner>();
						m_hInstance.Init(data);

						go.transform.localPosition = CityMap.AdjustZ(positionIndexs);
					});
				}
				
				
			}
			else {
				m_hInstance.Init(data);
			}
			
		}
	}
	
	void OnClick() {
		
		if (null == m_activityData
		    || m_activityData.GetOpenStatus() != ActivityStatusControl.E_Status.eOpen) {
			Toast.Show(UILabelEx.Get("现在还不是开饭时间！"), null, "DynamicPrefabs/UIToast/Toast");
			return;
		}
		
		
		if (null != m_activityData && m_activityData.GetLeftTimes() > 0
		    && m_activityData.GetCompeleteState() == (int)ENUM_ActiveStatus.ACTIVE_COMPLETED) {
			
			ActivitiesNetMsg.SendActiveRequest(m_activityData.GetID());
		}
		else {
			
			Toast.Show(UILabelEx.Get("大餐已经领取完了！"), null, "DynamicPrefabs/UIToast/Toast");
		}
	}
	
	private void Init(ActivitiesData data) {
		
		m_activityData = data;
		
		// Every branch uses the same desk sprite, and only the effect differs. It is off when the
		// activity is not open or is closed, and also off when it is open but out of uses or not
		// completed. It is on when the activity is open, has uses left and is completed.
		if (data.GetOpenStatus() == ActivityStatusControl.E_Status.eNotOpen || data.GetOpenStatus() == ActivityStatusControl.E_Status.eClose) {
			m_spDesk.spriteName = "canzhuo3";
			
			m_effect.SetActive(false);
		}
		else if (data.GetOpenStatus() == ActivityStatusControl.E_Status.eOpen) {
			
			if (data.GetLeftTimes() <= 0 || data.GetCompeleteState() != (int)ENUM_ActiveStatus.ACTIVE_COMPLETED) {
				
				m_spDesk.spriteName = "canzhuo3";
				
				m_effect.SetActive(false);
			}
			else {
				
				m_spDesk.spriteName = "canzhuo3";
				
				
				m_effect.SetActive(true);
			}
		}

		m_spDesk.MakePixelPerfect();
	}

	void OnDestroy() {
		m_hInstance = null;
	}
	
	public UISprite m_spDesk;
	public UnityEngine.GameObject m_effect;
	
	private ActivitiesData m_activityData;
}
