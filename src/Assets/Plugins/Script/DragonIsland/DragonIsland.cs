/*
 * Runs a dice board event window. A server-confirmed throw starts a per-frame state machine in
 * Update: the die drops, circles, fades, its number pops up and falls, and then the player token
 * walks slot by slot, with slot indices wrapping modulo 20. Most methods read the shared
 * C_DragonIslandData record from PlayerData.GlobalData afresh, so refreshers like ProgressInit and
 * UpdateLeftTimes always show the latest stored values. SetDiceState chooses what the main button
 * does (roll, claim chest, task or fight) and swaps its sprite. A static flag records that the
 * window is open so ReCreate can reopen it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class DragonIsland : MasterWnd
{
	/// <summary>
	/// Board slots. The token is placed by each slot's position minus slot 0's position.
	/// InitDisplay fills them in point-list order, so the array needs at least as many entries as
	/// returned point ids.
	/// </summary>
	public GameObject[] mSlotList;

	/// <summary>
	/// Main action button, hidden while a throw animates and shown again when the token stops;
	/// mSpRollDice is its sprite, swapped by SetDiceState and ClickDiceBoxAni.
	/// </summary>
	public GameObject mRollDice;
	public UISprite mSpRollDice;

	/// <summary>
	/// mSPDiceAni is the falling, circling die; mSpDicePoint is the rolled-number sprite that
	/// grows, holds and then falls.
	/// </summary>
	public UISprite mSPDiceAni;
	public UISprite mSpDicePoint;
	
	public GameObject mFastFinishBtn;
	public GameObject mGiveUpBtn;

	public UILabel mEventLabel;

	/// <summary>
	/// Progress bar pieces; ProgressInit scales the center piece horizontally to a fraction of
	/// mProgressBg's width.
	/// </summary>
	public UISlicedSprite mProgressFgLeft;
	public UISlicedSprite mProgressFgCenter;
	public GameObject mProgressBg;

	/// <summary>
	/// These two arrays run parallel to the team-score condition list. ProgressInit and Update
	/// index them by condition position, so each must hold at least miConditionNum entries.
	/// </summary>
	public UISprite[] mRewardBoxList;
	public UISprite[] mSpTeamBoxEffect;
	public UILabel mLbTeamScore;

	public UILabel mLbReward;

	public GameObject mObjPerson;
	public UISprite mSpPersonFace;

	public UILabel mLbGiveInfo;

	/// <summary>
	/// Start-point chest, visible while iStartChest is nonzero; its effect sprite pulses and spins
	/// in Update.
	/// </summary>
	public GameObject mObjOrigionBox;
	public UISprite mSpOrigionEffect;

	public UIButton mBtnGuide;

	public UILabel mLbLeftTimes;


	/// <summary>
	/// Mode set by SetDiceState, which decides what ClickRollDice sends.
	/// </summary>
	private RollEventType mEventType;

	/// <summary>
	/// Current step of the throw animation; DiceAniStep_None means idle.
	/// </summary>
	private DiceAniStep mDiceAniStep;
	/// <summary>
	/// Throw result: iNum is the step count, iBeginPoint the starting slot, iPoint the landed
	/// point, and iBeginChest marks a start chest.
	/// </summary>
	private CMD_G_Throw_Suc mDiceSuccInfo;

	/// <summary>
	/// Die drop start and current position; mRotationAngle is the circling angle in radians,
	/// counted down from 0 to -30.
	/// </summary>
	private Vector3 mDiceAniOrigionPos;
	private Vector3 mDiceAniCurPos;
	private float mRotationAngle;

	/// <summary>
	/// Number sprite home and current position; its rotation is in degrees and grows while it
	/// falls.
	/// </summary>
	private Vector3 mDicePointOrigionPos;
	private Vector3 mDicePointCurPos;
	private float mDicePointRotationAngle;

	/// <summary>
	/// Time the number sprite has held full size; reset to 0 after it falls off screen.
	/// </summary>
	private float mTotalTime;

	/// <summary>
	/// Endpoints of the current one-slot leg, relative to slot 0; mCurPointIndex counts the legs
	/// finished in this throw.
	/// </summary>
	private Vector3 mPersonSrcPos;
	private Vector3 mPersonDestPos;
	private int mCurPointIndex;

	/// <summary>
	/// While mbDiceBoxAni is true, Update calls ClickDiceBoxAni every frame; mfBoxAniTime is the
	/// elapsed flash time.
	/// </summary>
	private bool mbDiceBoxAni;
	private float mfBoxAniTime;

	/// <summary>
	/// Condition count from the last ProgressInit; it bounds the glow rotation loop in Update.
	/// </summary>
	private int miConditionNum;
	
	/// <summary>
	/// Pulse factor for the start-chest effect, stepped by mfScaleMul each frame and multiplied
	/// into the effect's original scale.
	/// </summary>
	private float mfCurScale;
	private Vector3 mVecOrigionEffectScale;
	private float mfScaleMul;

	/// <summary>
	/// Ensures the reward toast after a move appears once per throw; DiceSuccessInfo clears it.
	/// </summary>
	private bool mbTips;

    /// <summary>
    /// Static, so it outlives the window. InitDisplay sets it; OnButtonExit and the task guide
    /// clear it; ReCreate reads it.
    /// </summary>
    private static bool mbInDragonIsland = false;

	/// <summary>
	/// Handlers are registered by method name, so renaming ClickFastFinish, ClickGiveUp or
	/// ClickDragonIslandTaskGuide breaks the clicks.
	/// </summary>
	void Start()
	{
		GlobalMethod.RegistObjectMessage(mFastFinishBtn, base.gameObject, "ClickFastFinish", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(mGiveUpBtn, base.gameObject, "ClickGiveUp", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(mBtnGuide.gameObject, base.gameObject, "ClickDragonIslandTaskGuide", UIButtonMessage.Trigger.OnClick, true);

		//Hide objects ahead.
		mProgressFgLeft.gameObject.SetActive(false);
		mProgressFgCenter.gameObject.SetActive(false);

		mDiceAniStep = DiceAniStep.DiceAniStep_None;
		mSPDiceAni.gameObject.SetActive(false);
		// Drop start above the board; the drop ends once y reaches 20.
		mDiceAniOrigionPos = new Vector3(0f, 340f, -10f);

		mDicePointOrigionPos = new Vector3(-66f, 83f, -11f);
		mSpDicePoint.gameObject.SetActive(false);

		mObjOrigionBox.SetActive(false);

		mfCurScale = 1.0f;
		// Captures the effect's base scale so the pulse in Update multiplies a fixed value rather
		// than compounding.
		mVecOrigionEffectScale = mSpOrigionEffect.gameObject.transform.localScale;
		mfScaleMul = 0.1f;
	}

	/// <summary>
	/// Step order is Drop, Rotate, Alpha, NumAni, PersonMove, then None. The chest flash, glow
	/// rotation and start-chest pulse run every frame regardless of step.
	/// </summary>
	void Update()
	{
		switch(mDiceAniStep)
		{
		case DiceAniStep.DiceAniStep_Drop:
		{
			float fG = 20000f;
			// Each frame's fall is g·dt², not an accumulated velocity. At 60 fps dt≈0.0167, so the
			// die falls about 5.6 units per frame and covers 340→20 in roughly 58 frames.
			float fYOffSet = fG * Time.deltaTime * Time.deltaTime;
			mDiceAniCurPos.y -= fYOffSet;
			mSPDiceAni.gameObject.transform.localPosition = mDiceAniCurPos;
			if(mDiceAniCurPos.y <= 20f)
				mDiceAniStep = DiceAniStep.DiceAniStep_Rotate;
			break;
		}
		case DiceAniStep.DiceAniStep_Rotate:
		{
			float fR = 25f;
			// Mathf.Sin takes radians, so this circles at radius 25 around (23, 10) by 0.9 rad per
			// frame. Reaching -30 takes 34 frames, about 4.8 turns.
			mRotationAngle -= 0.9f;
			mSPDiceAni.gameObject.transform.localPosition = new Vector3(
				fR * Mathf.Sin(mRotationAngle) + 23f, 
				fR * Mathf.Cos (mRotationAngle) + 10f, 
				-10f);
			if(mRotationAngle <= -30f)
				mDiceAniStep = DiceAniStep.DiceAniStep_Alpha;
			break;
		}
		case DiceAniStep.DiceAniStep_Alpha:
		{
			Color clAlpha = new Color(0f, 0f, 0f, 0.06f);
			// Alpha falls 0.06 per frame, reaching zero after 17 frames.
			mSPDiceAni.color -= clAlpha;
			if(mSPDiceAni.color.a <= 0f)
			{
				// With the die gone, the event text and reward label are refreshed from the stored
				// record before the number appears.
				C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
				SetEventDesc(cData.iEventID);
				UpdateRewardList();
                mDiceAniStep = DiceAniStep.DiceAniStep_NumAni;
			}
			break;
		}
		case DiceAniStep.DiceAniStep_NumAni:
		{
			// The atlas is requested every frame of this step, and all per-frame work runs in the
			// callback. For iNum 3 it loads DicePoint3.
			AssetBundleLoader.LoadAtlas(string.Format("Atlas/UI/DicePoint{0}", mDiceSuccInfo.iNum), mSpDicePoint, (UIAtlas atlas, UISprite sp) => {
				mSpDicePoint.gameObject.SetActive(true);
				// The scale starts at (8,10) and grows (33,42) per frame, so after three frames it
				// is (107,136) and passes the threshold. It then holds until 1.2 s have passed.
				if(mSpDicePoint.gameObject.transform.localScale.x >= 104
					|| mSpDicePoint.gameObject.transform.localScale.y >= 130)
				{
					mTotalTime += Time.deltaTime;
					if(mTotalTime > 1.2f)
					{
						// Called on every frame of the fall, so the team-score bar keeps
						// refreshing while the number drops.
						ProgressInit();
						float fG = 30000f;
						float fYOffSet = fG * Time.deltaTime * Time.deltaTime;
						mDicePointRotationAngle += 1.2f;
						mDicePointCurPos.y -= fYOffSet;
						mSpDicePoint.gameObject.transform.localPosition = mDicePointCurPos;
						mSpDicePoint.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, mDicePointRotationAngle);
						// Once off screen, every die and number transform, color and timer goes
						// back to its start value, so the next throw replays from scratch; then
						// the token starts moving.
						if(mSpDicePoint.gameObject.transform.localPosition.y <= -600f)
						{
							mRotationAngle = 0;
							mDicePointRotationAngle = 0;

							mDiceAniCurPos = mDiceAniOrigionPos;
							mSPDiceAni.gameObject.transform.localPosition = mDiceAniOrigionPos;
							mSPDiceAni.alpha = 1f;
							
							mSpDicePoint.gameObject.transform.localScale = new Vector3(8f, 10f, 1f);
							mSpDicePoint.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
							mDicePointCurPos = mDicePointOrigionPos;
							mSpDicePoint.gameObject.transform.localPosition = mDicePointOrigionPos;
							
							mSPDiceAni.gameObject.SetActive(false);
							mSpDicePoint.gameObject.SetActive(false);
							mTotalTime = 0f;
							mDiceAniStep = DiceAniStep.DiceAniStep_PersonMove;
						}
					}
				}
				else
				{
					mSpDicePoint.gameObject.transform.localScale += new Vector3(33f, 42f, 0f);
				}
			});
			break;
		}
		case DiceAniStep.DiceAniStep_PersonMove:
		{
			// Leg k runs from slot begin+k-1 to slot begin+k, wrapped modulo 20. For iBeginPoint
			// 18 and iNum 3 the legs target slots 18, 19 and 0.
			int index_1 = (mDiceSuccInfo.iBeginPoint + mCurPointIndex - 1) % 20;
			int index_2 = (mDiceSuccInfo.iBeginPoint + mCurPointIndex) % 20;
			// Positions are made relative to slot 0 to match how InitDisplay places the token.
			mPersonSrcPos = mSlotList[index_1].transform.localPosition - mSlotList[0].transform.localPosition;
			mPersonDestPos = mSlotList[index_2].transform.localPosition - mSlotList[0].transform.localPosition;
			// A false result means the token reached the leg's end on both axes, so the next leg
			// begins.
			if(!PersonMove(mPersonSrcPos, mPersonDestPos))
			{
				mCurPointIndex++;
				if(mCurPointIndex >= mDiceSuccInfo.iNum)
				{
					mRollDice.SetActive(true);
					mDiceAniStep = DiceAniStep.DiceAniStep_None;
					// Advanced by the steps walked, without wrapping.
					mDiceSuccInfo.iBeginPoint = mDiceSuccInfo.iBeginPoint + mCurPointIndex;
					mCurPointIndex = 0;

					C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
					// If the event status is Over, the button mode is left as it was; otherwise a
					// pending event sets the mode from the landed point's event type, and no event
					// returns to rolling.
					if(cData.iEventStatus != (int)EventStatus.EventStatus_Over)
					{
                        if (cData.iEventID != 0)
                        {
							G_Point pointInfo = new G_Point();
							ScriptInfo.G_GetPoint(mDiceSuccInfo.iPoint, ref pointInfo);
                            SetDiceState(pointInfo.iEventType);
                        }
						else
						{
							SetDiceState((int)RollEventType.EventType_Dice);
						}
					}

					// The server flagged a start chest on this throw, so the chest appears right
					// after the move.
					if(!mObjOrigionBox.activeInHierarchy && mDiceSuccInfo.iBeginChest != 0)
					{
						mObjOrigionBox.SetActive(true);
					}

					if(!mbTips && cData.iEventID != 0)
					{
						// The toast text is looked up by cData.iType, so that type must be a key
						// of GSTR.dictRollTipsTxt.
						Toast.Show(string.Format("获得：{0}",GSTR.dictRollTipsTxt[(RollEventType)cData.iType]),null,"DynamicPrefabs/UIToast/Toast");
						mbTips = true;
					}
				}
				else
				{
					// When a leg starts from slot 0, chest visibility is refreshed from the stored
					// record.
					if(index_1 == 0)
						UpdateOrigionBox();
				}
			}
			break;
		}
		}

		if(mbDiceBoxAni)
			ClickDiceBoxAni();

		for(int i = 0; i < miConditionNum; i++)
		{
			// Glow effects turn at 40 degrees per second, only for the first miConditionNum boxes.
			mSpTeamBoxEffect[i].gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, Time.time * 40f % 360f);
		}

		if(mObjOrigionBox.activeInHierarchy)
		{
			// The factor steps 0.1 per frame and bounces near 1.5 and 0.5: 5 frames from 1.0 up,
			// then 10 down, a 20-frame cycle.
			if(mfCurScale >= 1.5f)
				mfScaleMul = -0.1f;
			if(mfCurScale <= 0.5f)
				mfScaleMul = 0.1f;
			mfCurScale += mfScaleMul;
			mSpOrigionEffect.gameObject.transform.localRotation = Quaternion.Euler(0, 0, Time.time * 300f % 360f);
			mSpOrigionEffect.gameObject.transform.localScale = new Vector3(mVecOrigionEffectScale.x * mfCurScale, mVecOrigionEffectScale.y * mfCurScale, 0);
		}
		else
		{
			// Resetting while hidden makes the next appearance start from the base scale.
			mfCurScale = 1.0f;
		}
	}

	/// <summary>
	/// Opening coroutine. An Over status shows the chest-claim button; Rewarded or None shows the
	/// roll button; any other status uses the stored event type.
	/// </summary>
	protected override IEnumerator InitDisplay()
	{
        mbInDragonIsland = true;
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
        if (cData.iEventStatus == (int)EventStatus.EventStatus_Over)
			SetDiceState((int)RollEventType.EventType_Reward);
        else if (cData.iEventStatus == (int)EventStatus.EventStatus_Rewarded || cData.iEventStatus == (int)EventStatus.EventStatus_None)
            SetDiceState((int)RollEventType.EventType_Dice);
        else
            SetDiceState(cData.iType);
		ProgressInit();

		SetEventDesc(cData.iEventID);
		UpdateRewardList();
		UpdateGiveInfo();
		UpdateOrigionBox();

		UpdateLeftTimes();
		
		// Up to 128 point ids. Slot i gets point i's picture, and the token is placed on the slot
		// whose id matches the current point.
		int[] PointIdList = new int[128];
		int idNum = DragonIslandSpace.GetPointIdList(ref PointIdList);
		for(int i = 0; i < idNum; i++)
		{
			G_Point pointInfo = new G_Point();
			ScriptInfo.G_GetPoint(PointIdList[i], ref pointInfo);
			mSlotList[i].transform.FindChild("SlotSprite").GetComponent<UISprite>().spriteName = ChatInput.BytesToString(pointInfo.cPicture);

			if(PointIdList[i] == cData.iPointID)
			{
				mObjPerson.SetActive(true);
				mObjPerson.transform.localPosition = mSlotList[i].transform.localPosition - mSlotList[0].transform.localPosition;
				mPersonSrcPos = mObjPerson.transform.localPosition;
			}

			// A slot whose id equals DragIslandSlot_None keeps its picture but gets no type icon.
			if(PointIdList[i] == (int)DragIslandSlotState.DragIslandSlot_None)
				continue;

			// Only reward, task and fight types change the icon sprite; MakePixelPerfect runs for
			// every slot that is not None.
			switch((DragIslandSlotType)pointInfo.iEventType)
			{
			case DragIslandSlotType.DragIslandSlot_Reward:
				mSlotList[i].transform.FindChild("PointType").GetComponent<UISprite>().spriteName = "win_jiangli";
				break;
			case DragIslandSlotType.DragIslandSlot_Task:
				mSlotList[i].transform.FindChild("PointType").GetComponent<UISprite>().spriteName = "win_renwu";
				break;
			case DragIslandSlotType.DragIslandSlot_Fight:
				mSlotList[i].transform.FindChild("PointType").GetComponent<UISprite>().spriteName = "win_ zhandou";
				break;
			}
			mSlotList[i].transform.FindChild("PointType").GetComponent<UISprite>().MakePixelPerfect();
		}

		// Loads the token's face portrait by the player's occupation.
		AssetBundleLoader.LoadAtlas(string.Format("DynamicPrefabs/BattleUnitAvatar/tx_{0}", TownMain.MasterInfo.iOccupation), mSpPersonFace, 
		                            (UIAtlas atlas, UISprite sp) => {});

		yield return null;
	}

	/////////////////////////////////////////////////////////////
	//Event
	public void ClickRollDice()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		switch(mEventType)
		{
		case RollEventType.EventType_Dice:
		{
			float fTimes = VIPData.GetPrivilegeInfoByType(E_VIP_Define.VIP_PRIVILEGE_DRAGONISLAND_TIMES);
			G_ValueRange gVR = new G_ValueRange();
			ScriptInfo.GetValueRange((int)ValueTabelType.DRAGON_ISLAND_INIT_TIMES, ref gVR);
			// Allowed throws are the VIP bonus plus gifted throws plus the table's maximum initial
			// count plus reward throws. With 2+1+5+0 = 8, a player with iTimes 8 is refused.
			if(cData.iTimes >= fTimes + cData.iGiveTimes + gVR.fMaxVal + cData.iRewardTimes)
			{
				Toast.Show("投掷次数不足！",null,"DynamicPrefabs/UIToast/Toast");
			}
			else if(cData.iStartChest != 0)
			{
				Toast.Show("请先领取起始点宝箱！",null,"DynamicPrefabs/UIToast/Toast");
			}
			else
			{
				// Only the request is sent here; the animation starts when DiceSuccessInfo
				// receives a result.
				CMD_G_ThrowDice gInfo;
				gInfo.dwUserID = TownMain.GetMasterInfo().dwUserID;
				byte[] sendData = Converter.Struct2Bytes(gInfo);
				HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_THROW_DICE);
			}
			break;
		}
		case RollEventType.EventType_Reward:
		{
			// Claims the pending event's chest, whose id comes from the event table; iLimit is 0
			// for event chests.
			G_PointEvent gInfo = new G_PointEvent();
			ScriptInfo.G_GetPointEvent(cData.iEventID, ref gInfo);
			CMD_GetChest gBox;
			gBox.dwUserID = TownMain.GetMasterInfo().dwUserID;
			gBox.iType = (int)BoxType.BoxType_Event;
			gBox.iChestID = gInfo.iChestId;
			gBox.iLimit = 0;
			byte[] sendData = Converter.Struct2Bytes(gBox);
			HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GET_CHEST);
			break;
		}
		case RollEventType.EventType_Task:
		{
			Toast.Show("请先完成任务！",null,"DynamicPrefabs/UIToast/Toast");
			break;
		}
		case RollEventType.EventType_Fight:
		{
			// The fight request carries only the user and the pending event id.
			CMD_G_FightEvent gFight;
			gFight.dwUserID = TownMain.GetMasterInfo().dwUserID;
			gFight.iEventID = cData.iEventID;
			byte[] sendData = Converter.Struct2Bytes(gFight);
			HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_FIGHT_EVENT);
			break;
		}
		}
	}

	/// <summary>
	/// Hiding the button here stops a second throw during the animation. The sprite animation
	/// component is added only once, after its atlas loads, so later throws skip the load.
	/// </summary>
	public void DiceSuccessInfo(CMD_G_Throw_Suc diceInfo)
	{
		mbTips = false;
		mRollDice.SetActive(false);
		mSPDiceAni.gameObject.SetActive(true);
		mDiceSuccInfo = diceInfo;
		
		//spDiceAni animation
		mDiceAniStep = DiceAniStep.DiceAniStep_Drop;
		mDiceAniCurPos = mDiceAniOrigionPos;
		mDicePointCurPos = mDicePointOrigionPos;
		if(mSPDiceAni.gameObject.GetComponent<UISpriteAnimationEx>() == null)
		{
			AssetBundleLoader.LoadAtlas("Atlas/UI/DiceAniAtlas", mSPDiceAni, (UIAtlas atlas, UISprite sp) => {
					sp.spriteName = "1";
					sp.MakePixelPerfect();
					UISpriteAnimationEx box = sp.gameObject.AddComponent<UISpriteAnimationEx>();
					box.mFPS = 15;
					box.m_bIsLoop = true;
				});
		}
	}

	/// <summary>
	/// Claims the start chest: iStartChest is passed as the chest id, and TeamBoxIndex_One picks
	/// the condition used for iLimit.
	/// </summary>
	public void ClickOriginPoint()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		SendGetBoxMessage(BoxType.BoxType_Origin, cData.iStartChest, TeamBoxIndex.TeamBoxIndex_One);
	}

	/// <summary>
	/// A pending reward can be claimed directly, so it is refused here. Otherwise a confirm dialog
	/// shows the absolute diamond cost, and accepting calls ButtonDiamondSpeed by name.
	/// </summary>
	void ClickFastFinish()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		if(cData.iType == (int)RollEventType.EventType_Reward)
		{
			Toast.Show("没有可完成事件，可直接领取奖励宝箱！",null,"DynamicPrefabs/UIToast/Toast");
			return;
		}
		
		G_PointEvent gInfo = new G_PointEvent();
		ScriptInfo.G_GetPointEvent(cData.iEventID, ref gInfo);
		if(cData.iEventID != 0)
		{
			MessageBox.Show(MessageBox.MB.F_CONFIRM, UILabelEx.Format("立即完成&是否花费{0}钻石，立刻完成事件？",
				Mathf.Abs(gInfo.iDiamond)),this.gameObject, "ButtonDiamondSpeed");
		}
		else
		{
			Toast.Show("当前没有事件可完成！",null,"DynamicPrefabs/UIToast/Toast");
		}	
	}

	/// <summary>
	/// The request carries only the user id.
	/// </summary>
	void ButtonDiamondSpeed()
	{
		CMD_G_CompleteImmediately gInfo;
		gInfo.dwUserID = TownMain.GetMasterInfo().dwUserID;
		byte[] sendData = Converter.Struct2Bytes(gInfo);
		HandleGameNetMessage.SendNetData(sendData,CMD_GAME.MAIN_G_ISLAND,CMD_GAME.SUB_G_COMPLETE_IMMEDIATELY);
	}

	/// <summary>
	/// Accepting the dialog calls ButtonGiveUp by name.
	/// </summary>
	void ClickGiveUp()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		if(cData.iEventID != 0)
		{
			MessageBox.Show(MessageBox.MB.F_CONFIRM, "放弃事件&放弃事件不会获得任何奖励，是否放弃？",this.gameObject, "ButtonGiveUp");
		}
		else
		{
			Toast.Show("当前没有事件可放弃！",null,"DynamicPrefabs/UIToast/Toast");
		}
	}

	void ButtonGiveUp()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		// The event is cleared locally before the request is sent, without waiting for a reply,
		// and the record is then stored back.
		cData.iEventID = 0;
		cData.iType = 0;
		CMD_G_GiveUpEvent gInfo;
		gInfo.dwUserID = TownMain.GetMasterInfo().dwUserID;
		byte[] sendData = Converter.Struct2Bytes(gInfo);
		HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GIVEUP_EVENT);
		PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = cData;
	}

	/// <summary>
	/// The label shows the score against the first unmet condition in list order, or against the
	/// maximum once that is reached. With conditions 100/200/300/400, score 250 and 100 already
	/// claimed, boxes 0 and 1 light up, only box 1 glows, the label reads 250/300, and the bar is
	/// 250/400 = 0.625 of full width.
	/// </summary>
	public void ProgressInit()
	{
		int[] conditionList = new int[32];
		miConditionNum = DragonIslandSpace.GetBoxConditionList(BoxType.BoxType_TeamScore, ref conditionList);
		int iMaxCondition = 0;
		bool bLabelSetted = false;
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		for(int i = 0; i < miConditionNum; i++)
		{
			if(conditionList[i] > iMaxCondition)
			{
				iMaxCondition = conditionList[i];
			}
			if(cData.iScore < conditionList[i])
			{
				if(!bLabelSetted)
				{
					mLbTeamScore.text = UILabelEx.Get("战队积分：") + (cData.iScore) + "/" + conditionList[i];
					bLabelSetted = true;
				}
				continue;
			}
			else
			{
				mRewardBoxList[i].spriteName = "win_teambxon";
				mSpTeamBoxEffect[i].gameObject.SetActive(true);
				// iTeamChest holds claimed conditions; a claimed box stays lit but loses its glow.
				foreach(int chestCondition in cData.iTeamChest)
				{
					if(conditionList[i] == chestCondition)
					{
						mSpTeamBoxEffect[i].gameObject.SetActive(false);
						break;
					}
				}
			}
		}

		if(cData.iScore >= iMaxCondition)
		{
			mLbTeamScore.text = UILabelEx.Get("战队积分：") + (cData.iScore) + "/" + iMaxCondition;
		}


		if(cData.iScore > 0)
		{
			mProgressFgLeft.gameObject.SetActive(true);
			mProgressFgCenter.gameObject.SetActive(true);
			float fMaginX = mProgressBg.transform.localScale.x;
			// With no conditions iMaxCondition stays 0; the float division then gives infinity,
			// which the clamp turns into a full bar.
			float fProgressRaio = (float)cData.iScore / iMaxCondition;
			if(fProgressRaio > 1.0f)
				fProgressRaio = 1.0f;
			mProgressFgCenter.transform.localScale = new Vector3(fMaginX * fProgressRaio, 16, -3);
		}
		else
		{
			mProgressFgLeft.gameObject.SetActive(false);
			mProgressFgCenter.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// An id of 0 or less clears the label. For an accepted task event it appends red progress,
	/// iTaskTimes over the time of the related task's first subtask, only when GetTaskInfo returns
	/// nonzero.
	/// </summary>
	public void SetEventDesc(int eventId)
	{
		if(eventId <= 0)
		{
			mEventLabel.text = string.Empty;
			return;
		}
		G_PointEvent eventInfo = new G_PointEvent();
		ScriptInfo.G_GetPointEvent(eventId, ref eventInfo);
		mEventLabel.text = UILabelEx.Get(ChatInput.BytesToString(eventInfo.cEventDesc));

		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		if(cData.iEventStatus == (int)EventStatus.EventStatus_Accepted)
		{
			G_TaskRelation gInfo = new G_TaskRelation();
			if(0 != ScriptInfo.GetTaskInfo(eventInfo.iRelationID, ref gInfo))
			{
				G_TaskSubTask gSubInfo = new G_TaskSubTask();
				ScriptInfo.GetSubTaskInfo(gInfo.iSubTaskID1, ref gSubInfo);
				mEventLabel.text += " " + "[" + "ff0000" + "](" +  cData.iTaskTimes + "/" + gSubInfo.iTime + ")";
			}
		}
	}

	/// <summary>
	/// Stores the mode and swaps the button sprite. Task mode shows the same die sprite as Dice
	/// mode; an unmatched value changes the mode but not the sprite.
	/// </summary>
	public void SetDiceState(int state)
	{
		mEventType = (RollEventType)state;
		switch(mEventType)
		{
		case RollEventType.EventType_Dice:
		{
			AssetBundleLoader.LoadAtlas("Atlas/UI/DiceAniAtlas", mSpRollDice, (UIAtlas atlas, UISprite sp) => {
					sp.spriteName = "1";
					sp.MakePixelPerfect();
				});
			break;
		}
		case RollEventType.EventType_Reward:
		{
			AssetBundleLoader.LoadAtlas("Atlas/UI/DragonIslandAtlas", mSpRollDice,
			                            (UIAtlas atlas, UISprite sp) => {
					sp.spriteName = "win_userbxoff";
					sp.MakePixelPerfect();
				});
			break;
		}
		case RollEventType.EventType_Task:
		{
			AssetBundleLoader.LoadAtlas("Atlas/UI/DiceAniAtlas", mSpRollDice,
			                            (UIAtlas atlas, UISprite sp) => {
					sp.spriteName = "1";
					sp.MakePixelPerfect();
				});
			break;
		}
		case RollEventType.EventType_Fight:
		{
			AssetBundleLoader.LoadAtlas("Atlas/UI/UIEvent", mSpRollDice,
			                            (UIAtlas atlas, UISprite sp) => {
				sp.spriteName = "bt_zhandou";
				sp.MakePixelPerfect();
			});
			break;
		}
		}	
	}

	public void ClickGradeOneBox()
	{
		// Each of the four handlers resolves the chest at its position in the team-score list; the
		// TeamBoxIndex's integer value selects the condition checked in SendGetBoxMessage.
		int index = GetIndexBoxId(BoxType.BoxType_TeamScore, 0);
		SendGetBoxMessage(BoxType.BoxType_TeamScore, index, TeamBoxIndex.TeamBoxIndex_One);
	}
	public void ClickGradeTwoBox()
	{
		int index = GetIndexBoxId(BoxType.BoxType_TeamScore, 1);
		SendGetBoxMessage(BoxType.BoxType_TeamScore, index, TeamBoxIndex.TeamBoxIndex_Two);
	}
	public void ClickGradeThreeBox()
	{
		int index = GetIndexBoxId(BoxType.BoxType_TeamScore, 2);
		SendGetBoxMessage(BoxType.BoxType_TeamScore, index, TeamBoxIndex.TeamBoxIndex_Three);
	}
	public void ClickGradeFourBox()
	{
		int index = GetIndexBoxId(BoxType.BoxType_TeamScore, 3);
		SendGetBoxMessage(BoxType.BoxType_TeamScore, index, TeamBoxIndex.TeamBoxIndex_Four);
	}

	/// <summary>
	/// Returns the chest id from the chest table for the condition at position iLimit of the list
	/// for boxType.
	/// </summary>
	private int GetIndexBoxId(BoxType boxType, int iLimit)
	{
		int[] conditionList = new int[32];
		DragonIslandSpace.GetBoxConditionList(boxType, ref conditionList);
		
		G_PointChest chestInfo = new G_PointChest();
		ScriptInfo.G_GetPointChest((int)boxType, conditionList[iLimit], ref chestInfo);
		return chestInfo.iChestID;
	}

	/// <summary>
	/// Start chests need a positive iStartChest. Team chests need the score to reach the condition
	/// and the condition to be missing from iTeamChest. Other types are sent unchecked, and iLimit
	/// carries the condition value.
	/// </summary>
	void SendGetBoxMessage(BoxType boxType, int boxId, TeamBoxIndex index)
	{
		int[] conditionList = new int[32];
		DragonIslandSpace.GetBoxConditionList(boxType, ref conditionList);

		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		if(boxType == BoxType.BoxType_Origin)
		{
			if(cData.iStartChest <= 0)
			{
				return;
			}
		}
		else if(boxType == BoxType.BoxType_TeamScore)
		{
			if(cData.iScore < conditionList[(int)index])
			{
				Toast.Show("战队积分不够！",null,"DynamicPrefabs/UIToast/Toast");
				return;
			}
			else
			{
				foreach(int chestCondition in cData.iTeamChest)
				{
					if(conditionList[(int)index] == chestCondition)
					{
						Toast.Show("该宝箱已领取！",null,"DynamicPrefabs/UIToast/Toast");
						return;
					}
				}
			}
		}

		CMD_GetChest gInfo;
		gInfo.dwUserID = TownMain.GetMasterInfo().dwUserID;
		gInfo.iType = (int)boxType;
		gInfo.iChestID = boxId;
		gInfo.iLimit = conditionList[(int)index];
		byte[] sendData = Converter.Struct2Bytes(gInfo);
		HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GET_CHEST);
	}

	/// <summary>
	/// Static so other screens can gift a throw to a teammate; gifting to oneself is refused
	/// locally.
	/// </summary>
	public static void GiveFightMemberTimes(uint dwUserID, int iGrade)
	{
		CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();
		if(masterInfo.dwUserID == dwUserID)
		{
			Toast.Show("不能给自己赠送次数！",null,"DynamicPrefabs/UIToast/Toast");
		}
		else
		{
			CMD_GiveThrowTimes gInfo;
			gInfo.dwUserID = TownMain.GetMasterInfo().dwUserID;
			gInfo.dwFUserID = dwUserID;
			byte[] sendData = Converter.Struct2Bytes(gInfo);
			HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GIVE_THROW_TIMES);
		}
	}
	
	/// <summary>
	/// The reward label shows the description of the item whose id equals the event's chest id; no
	/// event clears it.
	/// </summary>
	public void UpdateRewardList()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		if(cData.iEventID <= 0)
		{
			mLbReward.text = string.Empty;
			return;
		}
		G_PointEvent gPointEvent = new G_PointEvent();
		ScriptInfo.G_GetPointEvent(cData.iEventID, ref gPointEvent);
		
		G_ItemBase gInfo = new G_ItemBase();
		ScriptInfo.GetItemBase(gPointEvent.iChestId, ref gInfo);
		mLbReward.text = ChatInput.BytesToString(gInfo.szDesc);
	}

	public void UpdateLeftTimes()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];

		float fTimes = VIPData.GetPrivilegeInfoByType(E_VIP_Define.VIP_PRIVILEGE_DRAGONISLAND_TIMES);
		G_ValueRange gVR = new G_ValueRange();
		ScriptInfo.GetValueRange((int)ValueTabelType.DRAGON_ISLAND_INIT_TIMES, ref gVR);
		// Uses the same limit as ClickRollDice, truncated to int and floored at zero: 2+1+5+0-3
		// gives 5.
		int iLeft = (int)(fTimes + cData.iGiveTimes + gVR.fMaxVal + cData.iRewardTimes - cData.iTimes);
		if(iLeft < 0)
			iLeft = 0;

		mLbLeftTimes.text = string.Format("剩余投掷次数{0}次\n\n", iLeft);
	}

	/// <summary>
	/// Rebuilt from scratch from the first five gift entries; empty names are skipped.
	/// </summary>
	public void UpdateGiveInfo()
	{
		mLbGiveInfo.text = string.Empty;
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		for(int i = 0; i < 5; i++)
		{
			if(string.IsNullOrEmpty(cData.iPresentUserName[i].cUserName))
				continue;
			mLbGiveInfo.text += UILabelEx.Format("您的队友[0E6900]{0}[-]赠送了您一颗骰子。\n",
				cData.iPresentUserName[i].cUserName);
		}
	}

	public void UpdateOrigionBox()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		if(cData.iStartChest != 0)
			mObjOrigionBox.SetActive(true);
		else
			mObjOrigionBox.SetActive(false);

	}

	/// <summary>
	/// Shows the opened chest sprite for 0.8 s of frame time, then stops the flash and restores the
	/// button through SetDiceState from the stored type.
	/// </summary>
	public void ClickDiceBoxAni()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		mfBoxAniTime += Time.deltaTime;
		if(mfBoxAniTime <= 0.8f)
		{
			mSpRollDice.spriteName = "win_userbxon";
		}
		else
		{
			mfBoxAniTime = 0;
			mbDiceBoxAni = false;
			SetDiceState(cData.iType);
		}
	}

	/// <summary>
	/// Starts or stops the chest flash that Update drives.
	/// </summary>
	public void StartBoxAni(bool bAni)
	{
		mbDiceBoxAni = bAni;
	}

	/// <summary>
	/// Moves the token 7 units per call along the leg's direction, a fixed per-frame step. Each
	/// axis stops once the token reaches or passes the destination, without snapping back. When
	/// both axes are done it returns false and does not move. A leg 70 units to the right takes ten
	/// moving calls, and the eleventh returns false.
	/// </summary>
	private bool PersonMove(Vector3 srcPos, Vector3 destPos)
	{
		Vector3 vDelta = destPos - srcPos;
		float fDis = Mathf.Sqrt(vDelta.x * vDelta.x + vDelta.y * vDelta.y + vDelta.z * vDelta.z);
		Vector3 vNormal = new Vector3(vDelta.x / fDis, vDelta.y / fDis, vDelta.z / fDis);			
		
		bool bX = false;
		if(vDelta.x >= 0)
		{
			if(mObjPerson.transform.localPosition.x >= destPos.x)
			{
				vNormal.x = 0;
				bX = true;
			}
		}
		else
		{		
			if(mObjPerson.transform.localPosition.x <= destPos.x)
			{
				vNormal.x = 0;
				bX = true;
			}
		}
		
		bool bY = false;
		if(vDelta.y >= 0)
		{
			if(mObjPerson.transform.localPosition.y >= destPos.y)
			{
				vNormal.y = 0;
				bY = true;
			}
		}
		else
		{		
			if(mObjPerson.transform.localPosition.y <= destPos.y)
			{
				vNormal.y = 0;
				bY = true;
			}			
		}
		float fMoveSpeed = 7f;
		if(bX && bY)
		{
			return false;
		}
		
		mObjPerson.transform.localPosition += (fMoveSpeed * vNormal);
		return true;
	}

	/// <summary>
	/// For a task event this closes the window, sends the player toward the first nonzero task of
	/// the related list and clears the flag so ReCreate will not reopen it.
	/// </summary>
	public void ClickDragonIslandTaskGuide()
	{
		C_DragonIslandData cData = (C_DragonIslandData)PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		if(cData.iType == (int)RollEventType.EventType_Task)
		{
			G_PointEvent point = new G_PointEvent();
			ScriptInfo.G_GetPointEvent(cData.iEventID, ref point);

			G_TaskList taskTrace = new G_TaskList();
			ScriptInfo.GetSubTask((int)point.iRelationID, ref taskTrace);
			for(int i = 0; i < taskTrace.iTaskNum; i++)
			{
				if(taskTrace.iTaskList[i] != 0)
				{
					Destroy(base.gameObject);
					SubTaskItem.FindDestination(taskTrace.iTaskList[i]);
                    mbInDragonIsland = false;
					break;
				}
			}
		}
		else
		{
			Toast.Show("当前没有可追踪任务！",null,"DynamicPrefabs/UIToast/Toast");
		}
	}

    /// <summary>
    /// Reopens the window only if it was open and not left through exit or the task guide.
    /// </summary>
    public static void ReCreate()
    {
        if (mbInDragonIsland)
        {
            MasterWnd.CreateNew("DragonIsland/DragonIslandWnd", null, null);
        }
    }

    /// <summary>
    /// Clears the flag before destroying, so ReCreate no longer reopens the window.
    /// </summary>
    public override void OnButtonExit(GameObject go)
    {
        mbInDragonIsland = false;
        Destroy(gameObject);
    }
}
