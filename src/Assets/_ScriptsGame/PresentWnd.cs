/*
 * Shows the gifts waiting for the player in a four-column grid and asks the server to hand them
 * over. InitDisplay passes each group with a positive id among the first ten in the seek data to
 * UpdatePresentInfo. UpdatePresentInfo creates one PresentItem for each non-empty resource or item
 * slot. Cells are placed by the mIndex counter, which each load callback advances, so the grid
 * fills in the order loads finish. OnClickGet sends only the player's user id.
 */
using UnityEngine;
using System.Collections;

public class PresentWnd : MasterWnd {
	private const float itemWidth = 80f;
	private const float itemHeight = 68f;
	private const int mLinePresentNum = 4;
	public GameObject mObjRoot;
	public UIButton mBtnGet;

	/// <summary>
	/// Next free grid cell. It is never reset here, so later UpdatePresentInfo calls continue after
	/// the cells already placed.
	/// </summary>
	private int mIndex;
	// Use this for initialization
	void Start () {
		GlobalMethod.RegistObjectMessage( mBtnGet.gameObject, gameObject, "OnClickGet", UIButtonMessage.Trigger.OnClick, true );
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override IEnumerator InitDisplay ()
	{
		C_SeekData seekData = (C_SeekData)PlayerData.GlobalData[ (int)PlayerData.GlobalDataType.SeekData ];

		for(int i = 0; i < 10; i++)
		{
			if(seekData.aPresent[i].iGroupID <= 0)
				continue;
			UpdatePresentInfo(seekData.aPresent[i]);
		}

		yield return 1;
	}

	public void UpdatePresentInfo(G_CostRewardGroup crg)
	{
		{
			for(int i = 0; i < 4; i++)
			{
				if(crg.res[i].iID != 0)
				{
					// Local copy so the delayed callback reads this slot and not the loop
					// variable's final value.
					int index = i;
					AssetBundleLoader.AddChild( mObjRoot, "DynamicPrefabs/Visit/PresentItem",null, delegate(GameObject go) {
						PresentItem tempItem = go.GetComponent<PresentItem>();
						tempItem.Init(PresentType.PresentType_Res, (int)crg.res[index].iID, crg.res[index].iNum);
						// Cell n goes in column n % 4 and row n / 4. For n = 5 that gives x = 1 *
						// 80 + 37 = 117 and y = -68.
						go.transform.localPosition = new Vector3(mIndex % 4 * itemWidth + 37, -mIndex / 4 * itemHeight, 0);
						mIndex ++;
					});
				}
			}
		}

		{
			for(int i = 0; i < 2; i++)
			{
				if(crg.item[i].iID != 0)
				{
					int index = i;
					AssetBundleLoader.AddChild( mObjRoot, "DynamicPrefabs/Visit/PresentItem",null, delegate(GameObject go) {
						PresentItem tempItem = go.GetComponent<PresentItem>();
						tempItem.Init(PresentType.PresentType_Item, (int)crg.item[index].iID, crg.item[index].iNum);
						go.transform.localPosition = new Vector3(mIndex % 4 * itemWidth + 37, -mIndex / 4 * itemHeight, 0);
						mIndex ++;
					});
				}
			}
		}
	}

	void OnClickGet()
	{
		CMD_G_GetSeekedPresent getPresent;
		getPresent.dwUserID = TownMain.GetMasterInfo().dwUserID;
		byte[] cmdData = Converter.Struct2Bytes( getPresent );
		HandleGameNetMessage.SendNetData( cmdData, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_APPLY_PRESENT );
	}
}
