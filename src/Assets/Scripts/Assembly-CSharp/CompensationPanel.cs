/*
 * Lists pending compensation presents. Check reads the stored presents, and if there are any,
 * Create opens the panel and hands them over once its object exists. UpdateDisplay then rebuilds
 * one CompensationItem per entry.
 */
using System;
using UnityEngine;

public class CompensationPanel : MasterWnd
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void Check() {
		XMap<int, object> presents = ActivitiesData.GetPresentsData();
		if (null == presents || 0 == presents.Count) {
			return;
		}

		Create(presents);
	}


	public static void Create(XMap<int, object> presents) {

		if (null == presents || 0 == presents.Count) {
			return;
		}

		// InitPanel runs in the creation callback, so the data reaches the panel only after its
		// object exists.
		MasterWnd.Create("Activities/CompensationPanel", null, delegate(UnityEngine.GameObject go){
			CompensationPanel cp = go.GetComponent<CompensationPanel>();
			cp.InitPanel(presents);

		});
	}

	void InitPanel(XMap<int, object> presents) {
		m_data = presents;
		UpdateDisplay();
	}
	
	
	public override void UpdateDisplay(object obj = null) {

		GlobalMethod.DestroyChildren(m_itemList.transform);
		// Every value must be a CMD_G_Present, because the foreach cast throws on anything else.
		foreach (CMD_G_Present d in m_data.Values) {
			CompensationItem.Create(m_itemList, d);
		}
	}

	public UnityEngine.GameObject m_itemList;

	private XMap<int, object> m_data;
}
