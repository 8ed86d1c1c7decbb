/*
 * Shows the visit panel: a row of friendly and a row of hostile player slots filled from the seek
 * data held in PlayerData.GlobalData, plus remaining visit counts and a refresh cooldown.
 * InitDisplay requests visit targets from the server when every slot is empty and otherwise draws
 * at once through UpdateDisplay. Update checks the refresh cooldown every frame and stores the
 * result in mIsRefresh. OnClickRefresh reads that flag to choose a free refresh or a paid one
 * behind a confirmation box, and both routes send the same request carrying the refresh type.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 探访
/// </summary>
public class Visit : MasterWnd
{
	/// <summary>
	/// 刷新方式；
	/// </summary>
	enum RefreshType
	{
		/// <summary>
		/// 免费刷新；
		/// </summary>
		RefreshType_Free = 1,
		/// <summary>
		/// 付费刷新；
		/// </summary>
		RefreshType_Pay = 2,
	};

	#region componnet

	public UIButton mBtnRefresh;
	//善意探访剩余次数；
	public UILabel mLbKindLeftTimes;
	//敌意探访剩余次数；
	public UILabel mLbSPiteLeftTimes;
	//刷新剩余时间；
	public UILabel mLbRefreshLeftTime;

	#endregion

	#region member
	/// <summary>
	/// True while the refresh cooldown has run out; Update rewrites it each frame and
	/// OnClickRefresh reads it.
	/// </summary>
	bool mIsRefresh = true;
	#endregion

	/// <summary>
	/// Slot path prefixes; the slot index is appended, so index 0 gives ".../FriendVisit0".
	/// </summary>
	static string friendStr = "PnTbChallenge/ChallengePlayers/FriendVisit";
	static string harmStr = "PnTbChallenge/ChallengePlayers/HarmVisit";
	void Start()
	{
		GlobalMethod.RegistObjectMessage(mBtnRefresh.gameObject, gameObject, "OnClickRefresh", UIButtonMessage.Trigger.OnClick);
	}
	void Update()
	{
		CMD_G_CooldownData cooldownData = PlayerData.MyData.GetData<CMD_G_CooldownData>(PlayerData.SDIC.CD, (long)ENUM_CD_ID.CD_SEEK_REFRESH);

		// leftTime is compared against the current time in total seconds, so it acts as an end
		// time; for example 1000 - 940 = 60 means 60 seconds of cooldown remain.
		long cooldownTime = cooldownData.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);

		if (cooldownTime > 0)
		{
			mIsRefresh = false;
			mLbRefreshLeftTime.text = GlobalMethod.GetLeftTime(cooldownData.leftTime);
		}
		else
		{
			mIsRefresh = true;
			mLbRefreshLeftTime.text = string.Empty;
		}
	}
	
	protected override IEnumerator InitDisplay()
	{
		C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
		bool bNeedInit = true;
		// The init request is sent only if no slot in either list has a positive user id.
		for (int iIndex = 0; iIndex < (int)VisitCount.VISIT_MAX; iIndex++)
		{
			if (SeekData.lFriend[iIndex].dwUserID > 0 || SeekData.lRandPlayer[iIndex].dwUserID > 0)
			{
				bNeedInit = false;
				break;
			}
		}

		if (bNeedInit)
		{
			CMD_G_SeekedPlayerGet get;
			get = new CMD_G_SeekedPlayerGet();
			get.dwUserID = TownMain.GetMasterInfo().dwUserID;

			byte[] bData = Converter.Struct2Bytes<CMD_G_SeekedPlayerGet>(get);
			HandleGameNetMessage.SendNetData(bData, (int)CMD_GAME.MAIN_G_SEEK, (int)CMD_GAME.SUB_G_SEEK_PLAYER_GET);
			// Ends the coroutine without drawing anything; the slots stay as they are until
			// UpdateDisplay is called.
			yield break;			//显示完成后退出；
		}

		UpdateDisplay();

		yield return 1;
	}
	
	#region 响应
	/// <summary>
	/// 点击刷新按钮；
	/// </summary>
	void OnClickRefresh()
	{
        // During cooldown the refresh costs diamonds, and the upper value of the configured range
        // is the cost shown.
        if (!mIsRefresh)
        {
            G_ValueRange gValueRange = new G_ValueRange();
            ScriptInfo.GetValueRange((int)E_VALIDCONST.e_seek_refresh_diamond, ref gValueRange);
            // The message box is given ClickRefresh as its callback name on this object, together
            // with the paid type as its argument.
            MessageBox.Show(MessageBox.MB.CONFIRM, UILabelEx.Format("刷新探访信息需要消耗{0}钻石，是否刷新？", gValueRange.fMaxVal), gameObject, "ClickRefresh", (int)RefreshType.RefreshType_Pay);
        }
        else
            ClickRefresh((int)RefreshType.RefreshType_Free);
	}

	/// <summary>
	/// 真正的事件响应；
	/// </summary>
	/// <param name="iType"></param>
	void ClickRefresh(int iType)
	{
		CMD_G_SeekedPlayerGet get;
		get = new CMD_G_SeekedPlayerGet();
		get.dwUserID = TownMain.GetMasterInfo().dwUserID;
		// The type is what separates a free refresh from a paid one; the request the init path
		// sends leaves this field unset.
		get.iType = iType;

		byte[] bData = Converter.Struct2Bytes<CMD_G_SeekedPlayerGet>(get);
		HandleGameNetMessage.SendNetData(bData, (int)CMD_GAME.MAIN_G_SEEK, (int)CMD_GAME.SUB_G_SEEK_PLAYER_GET);
		return;
	}
	#endregion

	/// <summary>
	/// 刷新显示；
	/// </summary>
	public void UpdateDisplay()
	{
		C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
		//刷新友好探访；(释义：善意，Kind，Good 均可认为是善意的忍者。
		for (int i = 0; i < (int)VisitCount.VISIT_MAX; i++)
		{
			GameObject objInfo = transform.FindChild(friendStr + i).gameObject;
			// A user id of zero or below marks an empty slot, which is hidden and skipped.
			if (SeekData.lFriend[i].dwUserID <= 0)
			{
				objInfo.SetActive(false);
				continue;
			}
			else
				objInfo.SetActive(true);
			
			BtSeekItem bt = transform.FindChild(friendStr + i + "/BtFight").GetComponent<BtSeekItem>();
			BtnSeekInfo btnInfo = transform.FindChild(friendStr + i + "/BtInfo").GetComponent<BtnSeekInfo>();
			if (null != btnInfo)
			{
				btnInfo.SetPlayerInfo(SeekData.lFriend[i], i);
			}
            //头像在Playerinfo预制体上，关联显示；
			AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + SeekData.lFriend[i].iOccupation, transform.FindChild(friendStr + i + "/BtInfo/Avatar").GetComponent<UISprite>());

			// Each child component is used only if it exists, so a slot without one is still
			// shown.
			if (null != bt)
			{
				bt.Init(SeekType.SeekType_Friend, SeekData.lFriend[i]);
			}
		}

		//刷新恶意探访；
		for (int i = 0; i < (int)VisitCount.VISIT_MAX; i++)
		{

			GameObject objInfo = transform.FindChild(harmStr + i).gameObject;
			if (SeekData.lRandPlayer[i].dwUserID <= 0)
			{
				objInfo.SetActive(false);
				continue;
			}
			else
				objInfo.SetActive(true);
			
			BtnSeekInfo btnInfo = transform.FindChild(harmStr + i + "/BtInfo").GetComponent<BtnSeekInfo>();
			BtSeekItem bt = transform.FindChild(harmStr + i + "/BtFight").GetComponent<BtSeekItem>();
			if (null != btnInfo)
			{
				btnInfo.SetPlayerInfo(SeekData.lRandPlayer[i], i);
			}
			
			AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + SeekData.lRandPlayer[i].iOccupation, transform.FindChild(harmStr + i + "/BtInfo/Avatar").GetComponent<UISprite>());
			if (null != bt)
			{
				bt.Init(SeekType.SeekType_Spite, SeekData.lRandPlayer[i]);
			}
		}
		// The allowed counts come from the upper values of configured ranges.
		G_ValueRange bTimes1 = new G_ValueRange();
		ScriptInfo.GetValueRange((int)E_VALIDCONST.e_goodwill_count, ref bTimes1);
		G_ValueRange bTimes2 = new G_ValueRange();
		ScriptInfo.GetValueRange((int)E_VALIDCONST.e_malice_count, ref bTimes2);
		mLbKindLeftTimes.text = string.Format("剩余{0}次", bTimes1.fMaxVal - SeekData.iGoodWillTimes);
		// Hostile visits allow extra uses on top of the base count, so a base of 5 with 2 added
		// and 3 used shows 4 remaining.
		mLbSPiteLeftTimes.text = string.Format("剩余{0}次", bTimes2.fMaxVal + SeekData.iAddSpiteTimes - SeekData.iSpiteTimes);
	}
}
