/*
 * Lets the player place armies into the five formation slots of slotArray and shows the team's
 * head count and fighting power. InitDisplay builds one ArmySlot per army in data store 8,
 * skipping the army whose ID equals the master's occupation. It then either requests store 9
 * through MasterMessage or, if that store is already present, calls UpdateDisplay. UpdateDisplay
 * puts each stored army into its slot, marks its list entry InArray, runs any pending
 * auto-embattle move and ends in getEmbattleArmies, which refreshes the labels. The static
 * mIsWallArmy switches every read and write from store 9 to store 35, and exiting sends the
 * arrangement only when it differs from the stored one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MasterArray : MasterWnd
{
	/// <summary>
	/// Used only as the denominator of the head-count label in normal mode; MaxWallNum plays that
	/// role in wall mode.
	/// </summary>
	public const int MaxEmbattle = 3;
	public const int MaxWallNum = 4;

	public UIPanel pnClip;
	public ArraySlot[] slotArray;

	public UILabel lbInfo;

	public UILabel lbPowerType;
	public UILabel lbPowerValue;

	public InfoTipArray pnDetail;
	public UIImageButton btnDetail;

	public GameObject goArray;

	/// <summary>
	/// Filled by the creation callbacks in InitDisplay; getEmbattleArmies counts the entries whose
	/// InArray is set.
	/// </summary>
	List<ArmySlot> listArmy = new List<ArmySlot>();

	// 是否是设定守卫部队
	public static bool mIsWallArmy = false;

	/// <summary>
	/// Army ID to move into slot 0 on the next UpdateDisplay; it is reset to 0 after the move, and
	/// while it is 0 UpdateDisplay resumes the guide arrow directly.
	/// </summary>
	public static int autoEmbattle = 0;

	void Awake()
	{
		// The arrow stays paused until UpdateDisplay resumes it or, with an auto-embattle pending,
		// until OnAutoEmbattle runs after the tween.
		GuideArrow.Pause();
	}

	// Use this for initialization
	new void Start ()
	{
		lbInfo.text = string.Empty;
		lbPowerType.text = string.Empty;
		lbPowerValue.text = string.Empty;

		UIEventListener listener = UIEventListener.Get(btnDetail.gameObject);
		listener.onSelect = OnDetailSelect;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnDetailSelect(GameObject go, bool bSelected)
	{
		pnDetail.gameObject.SetActive(bSelected);
	}

	/// <summary>
	/// Completion callback of the auto-embattle tween: it resumes the guide and removes the
	/// finished tweener component.
	/// </summary>
	void OnAutoEmbattle(UITweener tw)
	{
		GuideArrow.Continue();
		Destroy(tw);
	}

	protected override IEnumerator InitDisplay()
	{
		// Wait for default hero to be initiated.
		yield return 1;
		
		XMap<long, ValueType> dict = (PlayerData.MyData).GetDict(8);
		int numSlot = 0;
		foreach (CMD_G_ArmyInfo army in dict.Values)
		{
			// The master's own army gets no list entry; getEmbattleArmies adds it through its
			// fixed starting count instead.
			if (army.iArmyID == TownMain.GetMasterInfo().iOccupation)
			{
				continue;
			}
			// numSlot is shared by every callback, so each created slot sits 100 units below the
			// previous one in callback order, for example the third at y = -200, and its name is
			// set to the army ID so UpdateDisplay can find it later.
			Slot<Army, CMD_G_ArmyInfo>.Create<ArmySlot>(pnClip.gameObject, army, "DynamicPrefabs/UIUnit/ArmySlot",
				delegate(MSlot s)
				{
					ArmySlot slot = s as ArmySlot;

					slot.name = army.iArmyID.ToString();
					slot.transform.localPosition = new Vector3(slot.transform.localPosition.x,
						-numSlot * 100f, slot.transform.localPosition.z);
					numSlot++;
					listArmy.Add(slot);
				});
		}

		// 等待武将数据接收完毕并生成模型后，再设定驻守武将
		if (!PlayerData.MyData.hasData(9))
		{
			// When store 9 is absent it is requested, and UpdateDisplay is not called from here.
			MasterMessage.Send("SendRequestArray", null);
		}
		else
		{
			UpdateDisplay();
		}
	}

	public override void OnButtonExit(GameObject go)
	{
		SendArrayInfo();
		base.OnButtonExit(go);
	}

	/// <summary>
	/// Builds the five army IDs from slotArray[0..4], leaving 0 for an empty slot, and compares
	/// each with key i+1 of store 35 or 9; for example, an empty slot 2 against a stored value of
	/// 1005 under key 3 counts as a change, and the array is sent only if at least one entry
	/// differs.
	/// </summary>
	void SendArrayInfo()
	{
		int[] arArmyID = new int[5];
		bool bEmbedChanged = false;
		for (int i = 0; i < 5; i++)
		{
			Army army = slotArray[i].GetComponentInChildren<Army>();
			if (army != null)
			{
				arArmyID[i] = army.Data.iArmyID;
			}

			if (mIsWallArmy)
			{
				if (PlayerData.MyData.GetData<int>(35, i + 1) != arArmyID[i])
				{
					bEmbedChanged = true;
				}
			}
			else
			{
				if (PlayerData.MyData.GetData<int>(9, i + 1) != arArmyID[i])
				{
					bEmbedChanged = true;
				}
			}
		}

		if (bEmbedChanged == true)
		{
			MasterMessage.Send("SendArrayInfo", arArmyID);
		}
	}

	/// <summary>
	/// Swaps the stored formation for one built from the current slots (keys 1..n, 0 for empty),
	/// lets CalcAllArrayFightingPower read it from PlayerData, then puts the original back; the
	/// restore must follow the call or the unsaved layout would stay in the player's data.
	/// </summary>
	int CalcArrayFightingPower()
	{
		XMap<long, ValueType> mapBattleArmy = mIsWallArmy
                ? PlayerData.MyData.GetDict(35) : PlayerData.MyData.GetDict(9);
		XMap<long, ValueType> mapFakeBattleArmy = new XMap<long, ValueType>();
		for(int i = 0; i < slotArray.Length; ++i)
		{
			if(slotArray[i].Obj)
			{
				mapFakeBattleArmy.Add(i+1, slotArray[i].Obj.Data.iArmyID);
			}
			else
			{
				mapFakeBattleArmy.Add(i+1, 0);
			}
		}

		if(mIsWallArmy)
		{
			PlayerData.MyData[35] = mapFakeBattleArmy;
			int iPlayerPower = MasterData.CalcAllArrayFightingPower();
			PlayerData.MyData[35] = mapBattleArmy;

			return iPlayerPower;
		}

		// 使用戰鬥戰力檢查的機制改為是與整隊放入，提示整隊戰力使用。
		PlayerData.MyData[9] = mapFakeBattleArmy;
		int iFakeGlobalPower = MasterData.CalcAllArrayFightingPower();
		PlayerData.MyData[9] = mapBattleArmy;

		return iFakeGlobalPower;
	}

	/// <summary>
	/// With no army given, it falls back to the army under the pressed ArmySlot; with an army it
	/// shows two lines, team power then that army's final power, otherwise team power alone.
	/// </summary>
	void UpdateFightingPower(Army army = null)
	{
		if(!army && ArmySlot.goPressed is ArmySlot)
		{
			army = (ArmySlot.goPressed as ArmySlot).GetComponentInChildren<Army>();
		}

		if(army)
		{
			G_Army armyInfo = army.Base;
			lbPowerType.text = UILabelEx.Format("出阵队伍战斗力：\\n{0}战斗力：", Converter.Bytes2String(armyInfo.cArmyName));

			CMD_G_ArmyInfo data = army.Data;
			lbPowerValue.text = string.Format("{0}\n{1}", CalcArrayFightingPower(),
                                              MasterData.CalcArmyFinalFightingPower(ref data));
		}
		else
		{
			lbPowerType.text = UILabelEx.Get("出阵队伍战斗力：");
			lbPowerValue.text = CalcArrayFightingPower().ToString();
		}
	}

	public override void UpdateDisplay(object obj = null)
	{
		if(autoEmbattle == 0)
		{
			GuideArrow.Continue();
		}

		XMap<long, ValueType> dictArray = mIsWallArmy ? PlayerData.MyData.GetDict(35) : PlayerData.MyData.GetDict(9);
		XMap<long, ValueType> dictArmy = PlayerData.MyData.GetDict(8);
		foreach (KeyValuePair<long, ValueType> kvp in dictArray)
		{
			int armyID = (int)kvp.Value;
			int idx = (int)kvp.Key;
			// Skips empty positions (ID 0) and IDs missing from store 8; keys are 1-based, so key
			// 1 fills slotArray[0].
			if (armyID != 0 && dictArmy.ContainsKey(armyID))
			{
				slotArray[idx-1].AddObj((CMD_G_ArmyInfo)dictArmy[armyID]);
				// The occupation army was never given a list slot in InitDisplay, so there is no
				// child named after it to look up.
				if (armyID != (TownMain.GetMasterInfo()).iOccupation)
				{
					pnClip.transform.FindChild(armyID.ToString()).GetComponent<ArmySlot>().InArray = true;
				}
				ShowItemTip(slotArray[idx-1]);
			}
		}

		if(autoEmbattle != 0)
		{
			// The list slot is found by its name, the army ID, and its army tweens into slot 0
			// over one second before OnAutoEmbattle fires.
			ArmySlot slotArmy = pnClip.transform.Find(autoEmbattle.ToString()).GetComponent<ArmySlot>();
			slotArray[0].TweenDuration = 1f;
			slotArray[0].MoveObj(slotArmy.Obj, slotArmy.Obj.Data, slotArmy.Obj.Data,
			                     OnAutoEmbattle);
			slotArmy.InArray = true;
			autoEmbattle = 0;
		}

		getEmbattleArmies();
	}

	public override void ShowItemTip(object obj)
	{
		UpdateFightingPower(obj as Army);
	}

	/// <summary>
	/// In normal mode the count starts at 1 for the master; for example, two list slots in the
	/// formation give "3/3" against MaxEmbattle.
	/// </summary>
	public int getEmbattleArmies()
	{
		int iEmbattleArmies = mIsWallArmy ? 0 : 1;  // 代表自身武将数量。
		foreach(ArmySlot slot in listArmy)
		{
			if (slot.InArray == true)
			{
				iEmbattleArmies++;
			}
		}

		if (mIsWallArmy)
		{
			lbInfo.text = UILabelEx.Get("出战人数：") + "[0E7300]" + iEmbattleArmies + "/" + MaxWallNum + "[-]";
		}
		else
		{
			lbInfo.text = UILabelEx.Get("出战人数：") + "[0E7300]" + iEmbattleArmies + "/" + MaxEmbattle + "[-]";
		}

		// 隊伍變更，整隊戰力也改變
		UpdateFightingPower();

		return iEmbattleArmies;
	}
}
