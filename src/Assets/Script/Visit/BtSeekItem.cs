/*
 * Button for visiting another player, as either a goodwill visit (friend type) or a spite visit.
 * Init stores the target user and visit type and hides the object when the user's status is 1.
 * OnClick checks the used visit count against a limit from the value table, then sends a seek
 * message. The clicked object is stored in a static field so that SeSeekedState can later
 * deactivate it.
 */
using UnityEngine;

public class BtSeekItem : MonoBehaviour {
	
	private uint muiSeekUserId;
	private SeekType mSeekType;
	public static GameObject mObjCurItem = null;
	private bool bVisit = false;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init(SeekType type, UserInfo info)
	{
		muiSeekUserId = info.dwUserID;
		mSeekType = type;
		// Status values other than 0 or 1 leave bVisit unchanged.
		if (info.iStatus == 0)
		{
			bVisit = false;
		}
		else if (info.iStatus == 1)
		{
			bVisit = true;
		}

		if (bVisit)
		{
			// GetComponent returns a component on this same object, so this deactivates the item
			// itself.
			gameObject.GetComponent<UIImageButton>().gameObject.SetActive(false);
		}
		else
		{
			gameObject.GetComponent<UIImageButton>().gameObject.SetActive(true);
		}
	}
	
	void OnClick()
	{
		C_SeekData seekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
		mObjCurItem = gameObject;
		byte[] data = Converter.Struct2Bytes<CMD_G_Seek>(new CMD_G_Seek(){
			dwUserID = TownMain.GetMasterInfo().dwUserID,
			dwFID = muiSeekUserId}
		                                                 );
		if (mSeekType == SeekType.SeekType_Friend)
		{
			G_ValueRange vr = new G_ValueRange();
			ScriptInfo.GetValueRange((int)E_VALIDCONST.e_goodwill_count,ref vr);
			// For example, a maximum of 5 with 5 goodwill visits used gives 0, so the toast is
			// shown and nothing is sent.
			if (vr.fMaxVal - seekData.iGoodWillTimes <= 0)
			{
				Toast.Show("善意探访次数不足！",null,"DynamicPrefabs/UIToast/Toast");
				return;
			}
			HandleGameNetMessage.SendNetData(data,CMD_GAME.MAIN_G_SEEK,CMD_GAME.SUB_G_SEEK_GOODWILL);
		}
		else if (mSeekType == SeekType.SeekType_Spite)
		{
			G_ValueRange vr = new G_ValueRange();
			ScriptInfo.GetValueRange((int)E_VALIDCONST.e_malice_count,ref vr);
			// Extra spite times raise the limit. For example, a maximum of 3 with 1 added and 4
			// used gives 0 and blocks the visit.
			if ((vr.fMaxVal + seekData.iAddSpiteTimes - seekData.iSpiteTimes  ) <= 0)
			{
				Toast.Show("恶意探访次数不足！",null,"DynamicPrefabs/UIToast/Toast");
				return;
			}
			HandleGameNetMessage.SendNetData(data,CMD_GAME.MAIN_G_SEEK,CMD_GAME.SUB_G_SEEK_SPITE);
		}
	}
	
	public static void SeSeekedState()
	{
		if (mObjCurItem != null)
		{
			mObjCurItem.SetActive(false);
			mObjCurItem = null;
		}
	}
}
