/*
 * Shows a dragon ball's rewards in a spawned panel and then signals completion. Create adds the
 * prefab under a parent and calls SetMultiple. SetMultiple fills the reward icons for the given id
 * and schedules OnEnd 1.1 seconds later, which runs the optional callback. Meanwhile Update spins
 * up to three strips at relative speeds 1, 2 and 1.5.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultipleAnimation : MonoBehaviour {	

	public Transform m_tStripSlow;
	public Transform m_tStripFast;
	public Transform m_tStripMid;
	public ArtDigits artMultiple;
	public IconValue[] iconValues;

	int multiple;	
	
	public delegate void OnFinish();
	public MultipleAnimation.OnFinish onFinishFunc;
	public int dragonID;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (null != m_tStripSlow)
		{
			m_tStripSlow.RotateAroundLocal(Vector3.forward, Time.deltaTime);
		}

		if (null != m_tStripFast)
		{
			m_tStripFast.RotateAroundLocal(Vector3.forward, Time.deltaTime*2);
		}
		
		if (null != m_tStripMid)
		{
			m_tStripMid.RotateAroundLocal(Vector3.forward, Time.deltaTime*1.5f);
		}
	}	
	
	public void SetMultiple(int id, MultipleAnimation.OnFinish func = null) {
		dragonID = id;
		onFinishFunc = func;
		RewardItem ();
		ShowMultiple();		
	}
	
	void RandMultiple() {
	}
	
	void ShowMultiple() {
		Invoke("OnEnd", 1.1f);
	}
	
	void OnEnd() {
		if( onFinishFunc != null) {
			onFinishFunc();
		}
	}

	void RewardItem () {
		G_DragonBall dragonBall = new G_DragonBall();
		// Icons are filled only when the config lookup returns a positive value. Resource rewards
		// take the first slots and item rewards follow them. Anything past iconValues.Length is
		// dropped: with 3 slots, 2 resources and 2 items, the second item is not shown. Unused
		// slots keep their previous state.
		if(ScriptInfo.GetDragonBall(dragonID, ref dragonBall) > 0)
		{
			List<G_Resource> listRes = new List<G_Resource>();
			List<G_Resource> listItem = new List<G_Resource>();
			GlobalMethod.PickCostReward(dragonBall.iRewardID, listRes, listItem);
			int i = 0;
			foreach(var res in listRes){
				if(i >= iconValues.Length) break;
				iconValues[i].gameObject.SetActive (true);
				iconValues[i].Init(GuideLack.ELackType.ELT_RES, res.iID, res.iCount, "x");
				i++;
			}
			foreach(var item in listItem){
				if(i >= iconValues.Length) break;
				iconValues[i].gameObject.SetActive (true);
				iconValues[i].Init(GuideLack.ELackType.ELT_ITEM, item.iID, item.iCount, "x");
				i++;
			}
		}

	}

	public static void Create(GameObject parent, int id, MultipleAnimation.OnFinish func = null)
	{
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/DragonBall/MultipleAnimation", null, (go)=>{
			go.transform.localPosition = new Vector3(0f, 0f, -5f);
			go.GetComponent<MultipleAnimation>().SetMultiple(id, func);
		});
	}
}
