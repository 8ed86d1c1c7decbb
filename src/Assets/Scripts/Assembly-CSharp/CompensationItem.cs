/*
 * One row in the compensation list. Create adds the prefab under a parent and passes the present
 * along; Ready receives it and Init turns it into an item icon with its count. The get button
 * sends a claim for the present's index.
 */
using UnityEngine;

public class CompensationItem : MonoBehaviour {

	public PropItem m_propItem;
	public UnityEngine.GameObject m_btGet;

	private int m_iIndex;
	private CMD_G_Present m_present;

	public static void Create(UnityEngine.GameObject parent, CMD_G_Present present) {

		parent.AddChild("DynamicPrefabs/Activities/CompensationItem", present);
	}

	/// <summary>
	/// Receives the object that was given to AddChild; it must be a CMD_G_Present or the cast
	/// throws.
	/// </summary>
	private void Ready(object param) {
		
		Init((CMD_G_Present)param);
	}


	private void Init(CMD_G_Present present) {

		m_present = present;
		m_iIndex = present.iIndex;

		G_NomalValue v = new G_NomalValue();
		v.iType = RES_TYPE.RES_TYPE_ITEM;
		v.iID = present.iP_ID;
		v.iCount = present.iP_Count;
		m_propItem.SetInfoNew(v, 0, 0, "x");
	}

	// Use this for initialization
	void Start () {

		GlobalMethod.RegistObjectMessage(m_btGet, base.gameObject, "ClickGet", UIButtonMessage.Trigger.OnClick, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ClickGet() {
		// A user id of zero on the present counts as already claimed, so no request is sent.
		if (0 == m_present.dwUID) {
			Toast.Show("你已经领取过该奖励了！", null, "DynamicPrefabs/UIToast/Toast");
			return;
		}

		ActivitiesNetMsg.SendPresentApply(m_iIndex);
	}
	
}
