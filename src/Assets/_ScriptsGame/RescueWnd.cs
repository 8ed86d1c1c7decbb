/*
 * Offers two ways to rescue the user whose id is in the static mUserId: fighting or paying gold.
 * Both buttons send the same rescue request and differ only in iType, 1 for fight and 2 for gold.
 * InitDisplay fills the description with the price read from a value range lookup.
 */
using UnityEngine;
using System.Collections;

public class RescueWnd : MasterWnd {
	public UIButton mBtnFight;
	public UIButton mBtnGold;
	public UILabel mLbDesc;
	public static uint mUserId;

	// Use this for initialization
	void Start () {
		GlobalMethod.RegistObjectMessage( mBtnFight.gameObject, gameObject, "OnClickFight", UIButtonMessage.Trigger.OnClick, true );
		GlobalMethod.RegistObjectMessage( mBtnGold.gameObject, gameObject, "OnClickGold", UIButtonMessage.Trigger.OnClick, true );
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override IEnumerator InitDisplay ()
	{
		G_ValueRange outRange = new G_ValueRange();
		ScriptInfo.GetValueRange( (int)E_VALIDCONST.e_rescue_coin, ref outRange);
		// The range's maximum is shown as a positive number, so a stored -500 would display as
		// 500.
		mLbDesc.text = string.Format("战斗：战斗胜利才能营救成功\n赎金：支付{0}金币可营救成功", Mathf.Abs(outRange.fMaxVal));

		yield return 1;
	}

	void OnClickFight()
	{
		CMD_G_SeekRescurApply rescueApply;
		rescueApply.dwUserID = TownMain.GetMasterInfo().dwUserID;
		// mUserId must be set by other code before either button is clicked; nothing in this class
		// sets it.
		rescueApply.dwDstUserID = mUserId;
		rescueApply.iType = 1;
		byte[] cmdData = Converter.Struct2Bytes( rescueApply );
		HandleGameNetMessage.SendNetData( cmdData, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_RESCUE_APPLY );
	}

	void OnClickGold()
	{
		CMD_G_SeekRescurApply rescueApply;
		rescueApply.dwUserID = TownMain.GetMasterInfo().dwUserID;
		rescueApply.dwDstUserID = mUserId;
		rescueApply.iType = 2;
		byte[] cmdData = Converter.Struct2Bytes( rescueApply );
		HandleGameNetMessage.SendNetData( cmdData, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_RESCUE_APPLY );
	}
}
