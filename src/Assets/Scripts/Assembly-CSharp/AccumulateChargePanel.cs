/*
 * Lists every accumulated-charge activity as a reward row and lets the player claim the rows that
 * are ready. UpdateDisplay rebuilds the rows from ActivitiesData each time it runs. A claimable
 * row's name carries its activity ID, which ClickGet sends to the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 累计充值活动: 每一档的奖励和状态, 可领取的点了领奖
/// </summary>
public class AccumulateChargePanel : MasterWnd
{
	public GameObject m_rewardList;
	public UILabel m_lbDesc;

	public static void Create()
	{
		MasterWnd.Create("Activities/AccumulateChargePanel");
	}

	protected override IEnumerator InitDisplay()
	{
		// Waits one frame before the first draw.
		yield return null;
		UpdateDisplay();
	}

	public override void UpdateDisplay(object obj = null)
	{
		GlobalMethod.DestroyChildren(m_rewardList.transform);

		List<object> datas = new List<object>();
		ActivitiesData.GetDataByType((int)E_ActivityType.E_Type_AccumulateCharge, datas);
		// With no activity of this type stored, the event is treated as over and the list stays
		// empty.
		if (datas.Count == 0)
		{
			m_lbDesc.text = UILabelEx.Get("活动已经结束啦");
			return;
		}

		G_ActiveEventType typeInfo = ((ActivitiesData)datas[0]).GetTypeInfo();
		// The description comes from the first entry, which has the lowest ID because
		// GetDataByType sorts by ID.
		m_lbDesc.text = UILabelEx.Get(Converter.RealTrim(typeInfo.cDescript));

		for (int i = 0; i < datas.Count; ++i)
		{
			ActivitiesData data = (ActivitiesData)datas[i];
			GameObject go = NGUITools.AddChild(m_rewardList);
			// The row name holds the activity ID, which ClickGet parses back.
			go.name = data.GetID().ToString();
			go.transform.localPosition = new Vector3(0f, -i * 100f, 0f);
			data.SetReward(go);
			// Only rows in the completed (claimable) state get a collider and a click handler.
			if (data.GetCompeleteState() == (int)ENUM_ActiveStatus.ACTIVE_COMPLETED)
			{
				NGUITools.AddWidgetCollider(go);
				GlobalMethod.RegistObjectMessage(go, base.gameObject, "ClickGet", UIButtonMessage.Trigger.OnClick, false);
			}
		}
	}

	void ClickGet(GameObject go)
	{
		ActivitiesNetMsg.SendActiveRequest(int.Parse(go.name));
	}
}
