/*
 * Lists the gift groups the player can give while visiting and sends the ticked ones to the
 * server. InitDisplay rebuilds two static lists, creating one GivePresentItem for each group with
 * a positive id. The cards are laid out in a row 105 units apart as each prefab finishes loading.
 * OnClickGive copies the ids of ticked cards into the request and adds those cards to
 * gSelectPreentItemList. SortPresent lays the row out again from the list's current order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GivePresentWnd : MasterWnd {
	public GameObject mObjItemRoot;
	public UIButton mBtnGive;

	private const float Width = 105f;
	public static List<GivePresentItem> mGivePreentItemList = new List<GivePresentItem>();
	public static List<GivePresentItem> gSelectPreentItemList = new List<GivePresentItem>();

	// Use this for initialization
	void Start () {
		GlobalMethod.RegistObjectMessage( mBtnGive.gameObject, gameObject, "OnClickGive", UIButtonMessage.Trigger.OnClick, true );
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override IEnumerator InitDisplay ()
	{
		mGivePreentItemList.Clear();
		gSelectPreentItemList.Clear();
		// Shared by every load callback and increased inside it, so cards are placed in the order
		// their loads finish, not in array order.
		int index = 0;
		C_SeekData seekData = (C_SeekData)PlayerData.GlobalData[ (int)PlayerData.GlobalDataType.SeekData ];
		G_CostRewardGroup[] tempCost = seekData.aGivePresent;
		for(int i = 0; i < tempCost.Length; i++)
		{
			// Declared inside the loop so each callback keeps its own group.
			G_CostRewardGroup tempGroup = tempCost[i];
			if(tempGroup.iGroupID <= 0)
				continue;
			AssetBundleLoader.AddChild( mObjItemRoot, "DynamicPrefabs/Visit/GivePresentItem",null, delegate(GameObject go) {
				GivePresentItem tempItem = go.GetComponent<GivePresentItem>();
				tempItem.Init(tempGroup);
				go.transform.localPosition = new Vector3(index ++ * Width, 0, 0);
				mGivePreentItemList.Add(tempItem);
			});
		}

		yield return 1;
	}

	void OnClickGive()
	{
		if(mGivePreentItemList.Count <= 0)
		{
			Toast.Show( "当前没有礼物可赠送！", null, "DynamicPrefabs/UIToast/Toast" );
			return;
		}
		CMD_G_SeekGivePresent tempPresent = new CMD_G_SeekGivePresent();
		// The request holds three id slots, and any slot not filled stays 0.
		tempPresent.aPresent = new int[3];
		int i = 0;
		foreach(GivePresentItem itemTemp in mGivePreentItemList)
		{
			if( !itemTemp.IsSelect() )
				continue;
			tempPresent.aPresent[i++] = itemTemp.GetPresentId();
			gSelectPreentItemList.Add(itemTemp);
		}

		// Checked after the loop, so this toast appears when cards exist but none is ticked.
		if(gSelectPreentItemList.Count <= 0)
		{
			Toast.Show( "请选择一个有效的礼物赠送！", null, "DynamicPrefabs/UIToast/Toast" );
			return;
		}
		tempPresent.dwUserID = TownMain.GetMasterInfo().dwUserID;
		byte[] cmdData = Converter.Struct2Bytes( tempPresent );
		HandleGameNetMessage.SendNetData( cmdData, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GIVE_PRESENT );
	}

	public static void SortPresent()
	{
		int tempIndex = 0;
		foreach(GivePresentItem itemTemp in mGivePreentItemList)
		{
			// The card at position k in the list goes to x = k * 105, so the third card lands at
			// 210.
			itemTemp.gameObject.transform.localPosition = new Vector3( tempIndex ++ * Width, 0, 0 );
		}
	}
}
