/*
 * Shows reward previews for dragon ball ids 101 and 102, and opens the info window from a button.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelDragonBallInfo : MonoBehaviour {

	public IconValue[] iconValues;

	public GameObject buttonInfo;  // Use this for initialization
	void Start () {
		GlobalMethod.RegistObjectMessage(buttonInfo, gameObject, "ButtonInfo");
		InitDisplay ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void InitDisplay () {
		for (int l = 0; l < 2; l ++) {
			G_DragonBall dragonBall = new G_DragonBall ();
			// Id 101 + l fills slots l * 2 and l * 2 + 1, so 101 uses slots 0–1 and 102 uses slots
			// 2–3. Only the first two item rewards are shown, with a count of 0; resource rewards
			// are ignored.
			if (ScriptInfo.GetDragonBall (101 + l, ref dragonBall) > 0) {
				List<G_Resource> listRes = new List<G_Resource> ();
				List<G_Resource> listItem = new List<G_Resource> ();
				GlobalMethod.PickCostReward (dragonBall.iRewardID, listRes, listItem);
				int i = 0;
				foreach (var item in listItem) {
					if (i >= 2) {
						break;
					}
					iconValues [l * 2 + i].gameObject.SetActive (true);
					iconValues [l * 2 + i].Init (GuideLack.ELackType.ELT_ITEM, item.iID, 0);
					i++;
				}	
			}
		}
	}

	void ButtonInfo(GameObject go){
		AssetBundleLoader.AddChild(Unit.goTemp, "DynamicPrefabs/DragonBall/WndDBInfo");
	}
}
