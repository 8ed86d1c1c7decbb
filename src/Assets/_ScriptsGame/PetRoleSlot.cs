/*
 * Holds the pet id and owner id for one pet sprite, set once its atlas loads, and turns a click on
 * that sprite into a kidnap request. Clicks only act when the town type is SpiteVisit.
 */
using UnityEngine;

public class PetRoleSlot : MonoBehaviour {
	private int mPetId;
	private uint mOwerId;
	public static GameObject mObjCurPet;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(int PetId)
	{
		mPetId = PetId;
	}

	public void SetOwerId(uint OwerId)
	{
		mOwerId = OwerId;
	}

	public uint GetOwerId()
	{
		return mOwerId;
	}

	public int GetPetId()
	{
		return mPetId;
	}
	
	//敌方pet点击
	public void OnClick()
	{
		if(BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit)
		{
			// Static field shared by every slot, so it holds whichever pet sprite was clicked
			// last.
			mObjCurPet = this.gameObject;

			CMD_G_EnterTown_Others_Suc otherData = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[ (int)PlayerData.GlobalDataType.EnterOtherSuc ];
			CMD_G_SeekKidnapApply kidnapApply = new CMD_G_SeekKidnapApply();
			kidnapApply.dwUserID = TownMain.GetMasterInfo().dwUserID;
			kidnapApply.dwDstUserID = otherData.dwUserID;
			// The request is type 3 with this slot's pet id, and the target user comes from the
			// data of the town currently entered.
			kidnapApply.iType = 3;
			kidnapApply.iPetChange = mPetId;
			byte[] cmdData = Converter.Struct2Bytes( kidnapApply );
			HandleGameNetMessage.SendNetData( cmdData, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_KIDNAP_APPLY );
			VisitNetMsg.SetBattleHeadInfo( otherData.cUserName, otherData.iLevel, otherData.iOccupation, false);
		}
	}
}
