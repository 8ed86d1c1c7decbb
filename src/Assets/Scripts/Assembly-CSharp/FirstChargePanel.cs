/*
 * Window for the activity with type id 19. InitPanel takes the first matching activity data, or
 * shows a toast and destroys the window if there is none, and UpdateDisplay lays out its rewards.
 * The charge button opens the charge window. The receive button checks the completion state and
 * sends the activity request only when it is completed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FirstChargePanel : MasterWnd
{	
	public static void Create() {
		MasterWnd.Create("Activities/FirstChargePanel");
	}	

	protected override IEnumerator InitDisplay()
	{
		yield return null;
		InitPanel();
	}
	private void Start()
	{
		GlobalMethod.RegistObjectMessage(m_btCharge, base.gameObject, "ClickCharge", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btRecive, base.gameObject, "ClickRecive", UIButtonMessage.Trigger.OnClick, true);
	}
	
	void InitPanel() {
				
		List<object> firstChargeDatas = new List<object>();
		ActivitiesData.GetDataByType(19, firstChargeDatas);
		
		if (firstChargeDatas.Count <= 0) {
			Toast.Show(UILabelEx.Get("亲，首充礼包活动已经结束啦"), null, "DynamicPrefabs/UIToast/Toast");
			GameObject.Destroy(gameObject);
			return;
		}
		
		
		// When several entries of type 19 exist, only the first one is used.
		m_chargeData = (ActivitiesData)firstChargeDatas[0];
		
		UpdateDisplay();
	}
	
	public override void UpdateDisplay(object obj = null) {
		
		List<UnityEngine.Transform> allObjs = m_chargeData.SetReward(m_objReward);
		
		SortChildren.Sort(allObjs, 85, 85, 1, 4, SortChildren.Side.Left, false);
		
	}
	
	void ClickCharge() {
		ChargeWnd.Create();
	}
	
	void ClickRecive() {
	
		// Any state other than out-of-time, received or completed falls through with no message
		// and no request.
		ENUM_ActiveStatus status = (ENUM_ActiveStatus)m_chargeData.GetCompeleteState();
		if (ENUM_ActiveStatus.ACTIVE_OUTOFTIME == status) {
			Toast.Show(UILabelEx.Get("进行一次充值才可以领取哦！"), null, "DynamicPrefabs/UIToast/Toast");
		}
		else if (ENUM_ActiveStatus.ACTIVE_RECEVED == status) {
			Toast.Show(UILabelEx.Get("您已经领取过礼包了！"), null, "DynamicPrefabs/UIToast/Toast");
		}
		else if (ENUM_ActiveStatus.ACTIVE_COMPLETED == status) {
			ActivitiesNetMsg.SendActiveRequest(m_chargeData.GetID());
		}
		
	}
	
	public UnityEngine.GameObject m_btCharge;
	public UnityEngine.GameObject m_btRecive;
	public UnityEngine.GameObject m_objReward;
	
	ActivitiesData m_chargeData;

}
