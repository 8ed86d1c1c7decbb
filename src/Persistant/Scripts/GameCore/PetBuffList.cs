/*
 * Lists the pet's buffs as pooled slots stacked vertically inside a clip panel. InitDisplay builds
 * one slot per valid buff after loading the slot prefab, and UpdateDisplay can add one more slot
 * and re-lay them all out. RemoveBuff and OnDestroy return slots to the pool.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetBuffList : MasterWnd {
	
	private List<PetBuffSlot> listBuff = new List<PetBuffSlot>();

    public UIPanel pnClip;

	protected override void OnDestroy() {
		foreach (PetBuffSlot slot in listBuff)
			slot.DestroyPooled();
		base.OnDestroy();
	}

	protected override IEnumerator InitDisplay() {
		yield return 1;
		
		AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIUnit/PetBuffSlot", (go) => {
            XMap<long, System.ValueType> mapBuff = PlayerData.MyData.GetDict((int)MASTER_DATA.PET_BUFF);
            foreach (CMD_G_BuffData data in mapBuff.Values)
            {
                G_ItemBase buffBase = new G_ItemBase();
                // Buffs with no ID or no item base entry get no slot.
                if (data.iID <= 0 || !ScriptInfo.GetItemBase(data.iID, ref buffBase)) 
                        continue;

                 PetBuffSlot slot = BaseSlot.CreatePooled(pnClip.gameObject, go, data) as PetBuffSlot;
                 slot.name = data.iGroup.ToString();
				listBuff.Add(slot);
			}
			UpdateDisplay(null);
		});
	}

	public void RemoveBuff(PetBuffSlot slot) {
		Debug.Log("RemoveBuff : Group = " + slot.name);
		listBuff.Remove(slot);
		slot.DestroyPooled();
		UpdateDisplay(null);
	}

	public override void UpdateDisplay(object obj) {
		if (obj is CMD_G_BuffData) {
			CMD_G_BuffData data = (CMD_G_BuffData)obj;
			GameObject go = AssetBundleLoader.GetPrefab("DynamicPrefabs/UIUnit/BuffSlot");
            PetBuffSlot slot = BaseSlot.CreatePooled(pnClip.gameObject, go, data) as PetBuffSlot;
            slot.name = data.iGroup.ToString();
			listBuff.Add(slot);
		}
		// Each slot sits 100 units below the previous one, so the third slot (i=2) is at y=-200.
		// Layout follows list order, so removing a slot shifts the later ones up.
		for (int i = 0; i < listBuff.Count; i++) {
            listBuff[i].transform.localPosition = new Vector3(0, -100 * i, 0); 
			
		}
	}
}
