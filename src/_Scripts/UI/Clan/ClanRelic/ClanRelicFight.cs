/*
 * Shows the summon circle for a clan relic boss, in either a normal summon mode or a time-boss
 * mode, chosen by the shared static flag ClanData.m_bTimeBoss. Ready sets that flag and the boss
 * index before InitDisplay runs. InitDisplay builds the boss sprite, the reward grid and six
 * member slots, then calls UpdateDisplay with the matching summon ID array. UpdateDisplay fills
 * the member slots and totals the team power. The leader-only buttons send invite, fight or leave
 * messages, and the opcode for each depends on the same flag.
 */
using System.Collections;
using System.Collections.Generic; //for List
using UnityEngine; //for GameObject
using Cmd;
using Logic;
using WhiteCat;
using Data; //for Converter

public class ClanRelicFight : ClanWndBase {

	private const int COLUMN = 4;
	/// <summary>
	/// Minimum number of occupied member slots before OnButtonFight sends a fight message. It is
	/// also shown in the tip text.
	/// </summary>
	private const int MIN_INVOLED = 3;
	public const float InviteInterval = 10.0f;
	/// <summary>
	/// Static, so the invite cooldown carries over when this window is closed and opened again. A
	/// value of -InviteInterval marks the idle state, and any other value is the Time.time when the
	/// last invite was sent.
	/// </summary>
	public static float InviteLasted = -InviteInterval;

	public GameObject goMember;

	public UIImageButton btnHide;
	public UIImageButton btnInvite;
	public UIImageButton btnFight;
	public UIImageButton btnDetail;
	public Number numPower;

	public UISprite spBoss;

	public UILabel lbTip;
	public UILabel lbBossName;
	public UILabel lbRequestPower;

	/// <summary>
	/// One member slot is created per entry, so at most six players can be shown. Extra IDs in
	/// UpdateDisplay only log an error.
	/// </summary>
	readonly List<Vector3> listV3 = new List<Vector3>() {
		new Vector3(0f, 165f, 0f),
		new Vector3(105f, 120f, 0f),
		new Vector3(105f, 0f, 0f),
		new Vector3(0f, -45f, 0f),
		new Vector3(-105f, 0f, 0f),
		new Vector3(-105f, 120f, 0f),
	};

	List<ClanRelicSlot> listSlot = new List<ClanRelicSlot>();

	List<GameObject> listReward = new List<GameObject>();

	int bossIndex = 0;

	UIDraggablePanel draggablePanel;

	/// <summary>
	/// Wraps the static ClanData flag, so setting it here also changes which data IsSummoning and
	/// the button handlers use.
	/// </summary>
	bool bTimeBoss {
		get {
			return ClanData.m_bTimeBoss;
		}
		set {
			ClanData.m_bTimeBoss = value;
		}
	}
	
	/// <summary>
	/// Picks the summon info record for the current mode: the SUMMON key when the flag is false and
	/// the TIMEBOSS key when it is true.
	/// </summary>
	CMD_G_FightTeamHelpSummonInfo m_SummonInfo {
		get {
			if (!bTimeBoss) {
				return ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>((int)CMD_GAME.RES_DATA_FIGHTTEAM_SUMMON);
			}
			else {
				return ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>((int)CMD_GAME.RES_DATA_FIGHTTEAM_TIMEBOSS);
			}
		}
	}

	// Use this for initialization
	void Awake () {

	}

	void Start () {

		GlobalMethod.RegistObjectMessage(btnInvite.gameObject, gameObject, "OnButtonInvite");
		GlobalMethod.RegistObjectMessage (btnFight.gameObject, gameObject, "OnButtonFight");
		GlobalMethod.RegistObjectMessage (btnDetail.gameObject, gameObject, "OnButtonDetail");
		GlobalMethod.RegistObjectMessage (btnHide.gameObject, gameObject, "OnButtonHide");
		lbTip.text = string.Empty;
		lbBossName.text = string.Empty;
		lbRequestPower.text = string.Empty;
		draggablePanel = pnClip.GetComponent<UIDraggablePanel>();
	}

	/// <summary>
	/// The parameter must be a bool, or the cast throws. The flag is set first because m_SummonInfo
	/// reads it to choose the record. bossIndex stays 0 unless this runs before InitDisplay.
	/// </summary>
	void Ready(object param) {
		bTimeBoss = (bool)param;
		bossIndex = m_SummonInfo.iBossIndex;
	}

	// Update is called once per frame
	void Update () {
		// The first test holds only while InviteLasted is positive. For example, if an invite is
		// sent at 100s, the button stays grey and counts down until Time.time passes 110. Then it
		// is reskinned, relabelled and set back to the idle sentinel.
		if (InviteLasted > -InviteLasted && InviteLasted + InviteInterval < Time.time) {
			GlobalMethod.SetImageButtonSkin(btnInvite, "bt_lan", "bt_lan", "bt_cheng");
			btnInvite.GetComponentInChildren<UILabel>().text = "队员邀请";
			InviteLasted = -InviteInterval;
		}
		else if (InviteLasted > 0.0f) {
			GlobalMethod.SetImageButtonSkin(btnInvite, "bt_hui", "bt_hui", "bt_hui");
			// Shows the remaining seconds, rounded by the "0" format. At Time.time 103.4 after a
			// send at 100, the label shows 7.
			btnInvite.GetComponentInChildren<UILabel>().text = "邀请(" + (InviteLasted + InviteInterval - Time.time).ToString("0")+ ")";
		}
	}

	void OnButtonHide() {
		// Sends no leave message itself, unlike the confirmation path in OnButtonExit.
		OnClose();
	}

	void OnButtonInvite() {
		try {
			// Refuses while the cooldown from Update is still running. Only the exact sentinel
			// value counts as idle.
			if (InviteLasted != -InviteInterval) {
				throw new ToastException("请稍后再进行此操作");
			}

			CMD_G_FightTeamInvit gInvit = new CMD_G_FightTeamInvit() {
				dwFTID = ClanData.MyData.ClanID, 
				dwUserID = PlayerData.MyData.UserID
			};
			if (!ClanData.MyData.IsClanLeader(gInvit.dwUserID)) {
				throw new ToastException(UILabelEx.Get("您不是战队队长"));
			}

			if (!ClanData.m_bTimeBoss) {
				ClanEventSender.Sender.SendClanMessage<CMD_G_FightTeamInvit>(gInvit, CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_INVIT);
			}
			else {
				ClanEventSender.Sender.SendClanMessage<CMD_G_FTTimeBossInvite>(new CMD_G_FTTimeBossInvite {
					dwUserID = PlayerInfo.m_dwGameID, 
				}, CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_INVITE);
			}
			// The cooldown starts only after a message is sent. A ToastException thrown above
			// skips this line.
			InviteLasted = Time.time;
		}
		catch(ToastException e) {
			e.Handle();
		}
	}

	void OnButtonFight() {
		try {
			CMD_G_FightTeamFighting gFighting = new CMD_G_FightTeamFighting() {
				dwFTID = ClanData.MyData.ClanID, 
				dwUserID = PlayerData.MyData.UserID
			};
			if (!ClanData.MyData.IsClanLeader(gFighting.dwUserID)) {
				throw new ToastException(UILabelEx.Get("您不是战队队长"));
			}

			// A slot counts as occupied when its Obj is set. UpdateDisplay sets Obj through AddObj
			// and clears it through RemoveObj.
			int cntMember = 0;
			foreach (ClanRelicSlot slot in listSlot) {
				if (slot.Obj) {
					cntMember++;
				}
			}
			if (cntMember < MIN_INVOLED) {
				throw new ToastException("参与人数少于{0}人，无法进行挑战！".Format(MIN_INVOLED));
			}
			
			if (!ClanData.m_bTimeBoss) {
				ClanEventSender.Sender.SendClanMessage<CMD_G_FightTeamFighting>(gFighting, CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_FIGHTING);
			}
			else {
				ClanEventSender.Sender.SendClanMessage<CMD_G_FTTimeBossBegin>(new CMD_G_FTTimeBossBegin {
					dwUserID = PlayerInfo.m_dwGameID, 
				}, CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_BEGIN);
			}
			MasterWnd.lastWindow = base.gameObject.name;
		}
		catch (ToastException e) {
			e.Handle();
		}
		
	}

	void OnButtonDetail() {
		// Level 1 upgrade data for the current boss. The description bytes are converted to a
		// string for the message box.
		G_FightTeamUpgrade gUpgrade = FightTeamStructs.GetFightTeamUpgrade(bossIndex, 1);
		MessageBox.Show(MessageBox.MB.OK, Converter.Bytes2String(gUpgrade.cBossDes));
	}

	/// <summary>
	/// Callback for the confirmation box in OnButtonExit, with go passed through. It sends the
	/// mode's leave message, then closes through the base class and so skips the confirmation.
	/// </summary>
	void OnLeaveSummon(GameObject go) {
		CMD_G_FightTeamHelpSummonLeave gLeave = new CMD_G_FightTeamHelpSummonLeave() {
			dwFTID = ClanData.MyData.ClanID, 
			dwUserID = PlayerData.MyData.UserID
		};
		if (!ClanData.m_bTimeBoss) {
			ClanEventSender.Sender.SendClanMessage<CMD_G_FightTeamHelpSummonLeave>(gLeave, CMD_GAME.SUB_G_FIGHTTEAM_HELP_SUMMON_LEAVE);
		}
		else {
			ClanEventSender.Sender.SendClanMessage<CMD_G_FTTimeBossLeave>(new CMD_G_FTTimeBossLeave {
				dwUserID = PlayerData.MyData.UserID
			}, CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_LEAVE);
		}
		base.OnButtonExit(go);
	}

	/// <summary>
	/// Asset bundle names loaded for boss textures. OnButtonExit unloads every one.
	/// </summary>
	List<string> liBoss = new List<string>();

	public override void OnButtonExit (GameObject go)
	{
		// A non-null go means a user exit, which needs confirmation and a leave message. A null go
		// closes directly with no message.
		if (go) {
			if (ClanData.MyData.IsClanLeader(PlayerData.MyData.UserID)) {
				MessageBox.Show(MessageBox.MB.YN, UILabelEx.Get("提示&关闭界面会关闭召唤法阵，是否确定？"), gameObject, "OnLeaveSummon", go);
			}
			else {
				MessageBox.Show(MessageBox.MB.YN, UILabelEx.Get("提示&关闭界面会离开召唤法阵，是否确定？"), gameObject, "OnLeaveSummon", go);
			}
		}
		else {
			base.OnButtonExit (go);
		}

		// Runs in both branches, before any answer to the box.
		foreach(string bundleName in liBoss) {
			AssetBundleLoader.UnloadAssetBundle(bundleName, false);
		}
	}
	
	protected override IEnumerator InitDisplay() {

		List<G_Resource> listResource = new List<G_Resource>();
		List<G_Resource> listItem = new List<G_Resource>();
		
		// Reads the same level 1 upgrade record as OnButtonDetail. It gives the boss's monster
		// info and its reward list.
		G_FightTeamUpgrade gUpgrade = FightTeamStructs.GetFightTeamUpgrade(bossIndex, 1);
		G_MonsterBaseInfo gMonster = ClanRelicView.GetBossData(ref gUpgrade);

		yield return 1;
		// Buttons are greyed for non-leaders. The handlers still check leadership on click.
		if (!ClanData.MyData.IsClanLeader(PlayerData.MyData.UserID)) {
			GlobalMethod.SetImageButtonSkin(btnInvite, "bt_hui", "bt_hui", "bt_hui");
			GlobalMethod.SetImageButtonSkin(btnFight, "bt_hui", "bt_hui", "bt_hui");
		}

		lbBossName.text = Converter.Bytes2String(gMonster.cName);

		// For example, an iType of 12 gives "DynamicPrefabs/BattleUnit/Monsters/12/mo12".
		string bossPath = "DynamicPrefabs/BattleUnit/Monsters/" + gMonster.iType + "/mo" + gMonster.iType;
		// Once the atlas loads, the sprite plays the frames named with the "daiji_" prefix,
		// looping at 4 FPS. The animation component is added only if it is missing.
		AssetBundleLoader.LoadAtlas(bossPath, spBoss, (UIAtlas atlas, UISprite sp)=>{
			sp.MakePixelPerfect();
			sp.spriteName = "daiji_1";
			UISpriteAnimationEx ea = sp.GetComponent<UISpriteAnimationEx>();
			if (!ea)
				ea = sp.gameObject.AddComponent<UISpriteAnimationEx>();
			ea.mFPS = 4;
			ea.m_bIsLoop = true;
			ea.namePrefix = "daiji_";
		});

		string textureName = string.Format ("mo{0}.{1}", gMonster.iType, typeof(Texture).Name);

		// The Contains check keeps the same bundle name from being added twice when InitDisplay
		// runs again.
		if (!liBoss.Contains(textureName)) {
			liBoss.Add(string.Format ("mo{0}.{1}", gMonster.iType, typeof(Texture).Name));
		}

		// Splits the boss reward into resources and items. Resources fill the grid first and items
		// follow.
		GlobalMethod.PickCostReward(gUpgrade.iBossReward, listResource, listItem);
		
		int cntReward = 0;
		int idxRes = 0;
		int idxItem = 0;
		for (; idxRes < listResource.Count; idxRes++) {
			// Reuses reward objects from an earlier display when enough exist. Otherwise a new
			// slot is created and added to listReward in its callback.
			if (listReward.Count > cntReward) {
				listReward[cntReward].gameObject.SetActive(true);
				// Removes the reused object's Unit component before the new ResSlot is added, so
				// an object that held an item can hold a resource.
				Destroy(listReward[cntReward].GetComponent<Unit>());
				ResSlot resSlot = listReward[cntReward].AddComponent<ResSlot>();
				resSlot.AddObj(listResource[idxRes].iID, listResource[idxRes].iCount);
				// Four columns, 68 units apart. For cntReward 5: x = (5 % 4) * 68 = 68, and y =
				// (-5 / 4) * 68 = -68, because integer division truncates toward zero.
				resSlot.cachedTransform.localPosition = new Vector3((cntReward % COLUMN) * 68f, (-cntReward / COLUMN) * 68f, 0.0f);
				cntReward++;
			}
			else {
				Slot<CRes, G_Resource>.Create<ResSlot>(pnClip.gameObject, "DynamicPrefabs/UIUnit/ItemSlot", (MSlot s)=>{
					s.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = draggablePanel;
					listReward.Add(s.gameObject);
					ResSlot resSlot = s as ResSlot;
					resSlot.AddObj(listResource[idxRes].iID, listResource[idxRes].iCount);
					resSlot.cachedTransform.localPosition = new Vector3((cntReward % COLUMN) * 68f, (-cntReward / COLUMN) * 68f, 0.0f);
					cntReward++;
				});
			}
		}
		for (; idxItem < listItem.Count; idxItem++) {
			if (listReward.Count > cntReward) {
				listReward[cntReward].gameObject.SetActive(true);
				Destroy(listReward[cntReward].GetComponent<Unit>());
				ItemSlot itemSlot = listReward[cntReward].AddComponent<ItemSlot>();
				itemSlot.AddObj(new CMD_G_ItemData{iID  = listItem[idxItem].iID, iCount = listItem[idxItem].iCount}, null);
				// Clears the count label that AddObj sets.
				itemSlot.Obj.lbCnt.text = string.Empty;
				itemSlot.cachedTransform.localPosition = new Vector3((cntReward % COLUMN) * 68f, (-cntReward / COLUMN) * 68f, 0.0f);
				cntReward++;
			}
			else {
				Slot<Item, CMD_G_ItemData>.Create<ItemSlot>(pnClip.gameObject, "DynamicPrefabs/UIUnit/ItemSlot", (MSlot s)=>{
					s.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = draggablePanel;
					listReward.Add(s.gameObject);
					ItemSlot itemSlot = s as ItemSlot;
					itemSlot.AddObj(new CMD_G_ItemData{iID  = listItem[idxItem].iID, iCount = listItem[idxItem].iCount}, null);
					itemSlot.Obj.lbCnt.text = string.Empty;
					itemSlot.cachedTransform.localPosition = new Vector3((cntReward % COLUMN) * 68f, (-cntReward / COLUMN) * 68f, 0.0f);
					cntReward++;
				});
			}
		}
		
		// Hides reused reward objects beyond this boss's reward count.
		for(int i = cntReward; i < listReward.Count; i++) {
			listReward[i].SetActive(false);
		}
		
		// Creates one empty member slot per entry in listV3. Each callback places the slot and
		// adds it to listSlot, which UpdateDisplay indexes by position.
		foreach(Vector3 v3 in listV3) {
			ClanRelicSlot.Create(goMember, 0u, (MSlot s)=>{
				s.cachedTransform.localPosition = v3;
				listSlot.Add(s as ClanRelicSlot);
			});
		}

		if (!bTimeBoss) {
			UpdateDisplay(ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>((int)CMD_GAME.RES_DATA_FIGHTTEAM_SUMMON).dwHelpSummonID);
		}
		else {
			UpdateDisplay(ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>((int)CMD_GAME.RES_DATA_FIGHTTEAM_TIMEBOSS).dwHelpSummonID);
		}
	}

	public override void UpdateDisplay (object obj)
	{
		// The array holds one player ID per circle position, and 0 means empty. For any other
		// argument type, nothing happens.
		if (obj is uint[]) {
			int val = 0;
			int idx = 0;

			CMD_G_FightTeamBase gBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>();
			uint[] allPlayer = (uint[])obj;
			for (int i = 0; i < allPlayer.Length; i++) {
				if (listSlot.Count > i) {
					if (allPlayer[i] != 0) {
						CLI_ClanMember gClanMember = new CLI_ClanMember() {
							ClanID = ClanData.MyData.ClanID, 
							UserID = allPlayer[i]
						};
	
	
						listSlot[i].AddObj(gClanMember);
	
						// Only players listed in dwElite add their fighting power to the total.
						foreach(uint uE in gBase.dwElite) {
							if (uE == gClanMember.UserID) {
								CMD_G_FightTeamMember gMember = ClanData.MyData.GetData<CMD_G_FightTeamMember>((int)CMD_GAME.RES_DATA_MARK_ITEM_FIGHTTEAM_MEMBER, gClanMember.UserID);
								val += gMember.iFightingPower;
								break;
							}
						}
						
						// idx counts occupied positions. It sets the summon attribute level and
						// the number shown in the tip.
						idx++;
					}
					else {
						listSlot[i].RemoveObj();
					}
				}
				else {
					Debug.LogError("Too Many member in Relic!!");
				}
			}
			
			G_SummonAttr gSummonAttr = new G_SummonAttr();
			// Looks up the attribute bonus for idx participants. The bonus is turned into battle
			// stats, and their fighting power is added to the members' total shown in numPower.
			FightTeamStructs.G_GetSummonAttr(idx, 1, ref gSummonAttr);
			lbTip.text = UILabelEx.Format("参加人数：[FFEEAC]{0}[-]\\n{1}\\n[FF0000]最低召唤人数：{2}[-]", idx, GlobalMethod.CalcAttrReward(gSummonAttr.iAttrID), MIN_INVOLED);

			XMap<int,float> dictBattleStatus = MasterData.ResetFightingPower();
			MasterData.CalcAttrRewardBattleStatus(dictBattleStatus, gSummonAttr.iAttrID);
			val += MasterData.CalcFightingPower(dictBattleStatus);
			numPower.SetValue(val.ToString());
		}
	}

	public static void Create(bool bTime = false) {
		// Passes the flag to MasterWnd.Create with the window name.
		MasterWnd.Create("WndClanRelicFight", bTime);
	}

	/// <summary>
	/// Searches the summon ID list of the current mode, chosen by the static flag, for playerID.
	/// </summary>
	public static bool IsSummoning (uint playerID) {
		CMD_G_FightTeamHelpSummonInfo m_SummonInfo = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>((int)CMD_GAME.RES_DATA_FIGHTTEAM_SUMMON);
		if (ClanData.m_bTimeBoss) {
			m_SummonInfo = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>((int)CMD_GAME.RES_DATA_FIGHTTEAM_TIMEBOSS);
		}
		foreach (uint pId in m_SummonInfo.dwHelpSummonID) {
			if (pId == playerID) {
				return true;
			}
		}
		return false;
	}
}
