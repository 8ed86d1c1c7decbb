/*
 * Drives the clan boss panel in normal or time-boss mode, stored in the static
 * ClanData.m_bTimeBoss flag that other clan windows also read. InitDisplay picks a starting boss
 * index and calls UpdateBossInfo. That method stores bossIndex, sets the summon button through
 * UpdateDisplay, and redraws the sprite, labels, arrows and reward grid. Button handlers branch on
 * the cached summon info's iErrorID. They open the reward or fight window, send a summon message,
 * or show a toast. A one-second TimeBossCD timer rewrites the time-boss entry once its cooldown
 * expires.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClanRelicView : ClanWndBase {
	/// <summary>
	/// Reward slots per grid row, with 68-unit cells. Slot 7 sits at x = 68 * (7 % 5) = 136 and y =
	/// 68 * (-7 / 5) = -68, which is the second row.
	/// </summary>
	private const int COLUMN = 5;

	public UIImageButton btnIntro;
	public UIImageButton btnSummon;
	public GameObject btnPrev;
	public GameObject btnNext;
	public UISprite spBoss;
	public UILabel lbStatus;
	public UILabel lbChallengeTime;
	public UILabel lbNeedClanGrade;
	public UILabel lbSummonCost;
	public UILabel lbBossName;
	public UILabel lbRequestPower;
	public GameObject goReward;
	public GameObject goStatus;
    public GameObject m_btSummonPage;
    public GameObject m_btTimeBossPage;

    private UIDraggablePanel draggablePanel;

	private List<GameObject> listReward = new List<GameObject>();
	/// <summary>
	/// The boss being shown. It is also the grade index used for FightTeamStructs upgrade lookups.
	/// </summary>
	private int bossIndex = 1;

	/// <summary>
	/// Texture bundle names collected while browsing bosses, all unloaded when the window exits.
	/// </summary>
	List<string> liBoss = new List<string>();

    /// <summary>
    /// Backed by the static ClanData flag, so the mode outlives this window and ClanRelicReward
    /// reads the same value.
    /// </summary>
    private bool m_bTimeBoss
    {
        get{ return ClanData.m_bTimeBoss;}
        set { ClanData.m_bTimeBoss = value; }
    }

    /// <summary>
    /// Table type for upgrade lookups: 2 in time-boss mode, 1 otherwise.
    /// </summary>
    private int m_BossType
    {
        get
        {
            if (m_bTimeBoss) return 2;
            return 1;
        }
    }

    /// <summary>
    /// Normal mode reads the ALERT entry and time-boss mode reads the TIMEBOSSHELP entry.
    /// </summary>
    private CMD_G_FightTeamHelpSummonInfo m_SummonInfo
    {
        get 
        {
            if (!m_bTimeBoss)
                return ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.ALERT);
            else
                return ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.TIMEBOSSHELP);
        }
    }

	void Start() {
		// Handlers are bound by method name, so renaming an On... method unbinds its button.
		GlobalMethod.RegistObjectMessage(btnIntro.gameObject, gameObject, "OnButtonIntro", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btnSummon.gameObject, gameObject, "OnButtonSommon", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btnPrev, gameObject, "OnButtonPrev", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btnNext, gameObject, "OnButtonNext", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btSummonPage, gameObject, "OnButtonSummonPage", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btTimeBossPage, gameObject, "OnButtonTimeBossPage", UIButtonMessage.Trigger.OnClick, true);

		lbChallengeTime.text = string.Empty;
		lbNeedClanGrade.text = string.Empty;
		lbSummonCost.text = string.Empty;
		lbBossName.text = string.Empty;
		lbRequestPower.text = string.Empty;
		lbStatus.text = string.Empty;

		draggablePanel = pnClip.GetComponent<UIDraggablePanel>();
        // Calls TimeBossCD at once and then every second.
        InvokeRepeating("TimeBossCD", 0f, 1f);
	}

	void Update() {
	}

    void Ready(object param)
    {
        // Puts the shared flag back to normal mode.
        m_bTimeBoss = false;
    }

	public override void OnButtonExit(GameObject go) {
		// Bundles are unloaded only when a button object is passed in.
		if (go)
			foreach (string bundleName in liBoss)
				AssetBundleLoader.UnloadAssetBundle(bundleName);
		base.OnButtonExit(go);
	}

	void OnButtonIntro() {
        G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(bossIndex, m_BossType);
        MessageBox.Show(MessageBox.MB.OK, Converter.Bytes2String(ftUpgrade.cBossDes));
	}

    void TimeBossCD()
    {
        // While the cooldown is at or below zero, every tick writes error code 27 into the cached
        // TIMEBOSSHELP info and redraws the page.
        if (m_bTimeBoss)
        {
            if (GetTimeBossCoolTime() <= 0)
            {
                CMD_G_FightTeamHelpSummonInfo data = m_SummonInfo;
                data.iErrorID = 27;
                ClanData.MyData[ClanData.SDIC.TIMEBOSSHELP] = data;     //  timeboss
                UpdateBossInfo(bossIndex);
            }
        }
    }

	void OnButtonSommon() {
        CMD_G_FightTeamHelpSummonInfo info = m_SummonInfo;

        // Applies the same rewrite as TimeBossCD, so the branches below already see code 27 when a
        // click lands between timer ticks.
        if (m_bTimeBoss)
        {
            if (GetTimeBossCoolTime() <= 0)
            {
                info.iErrorID = 27;
                ClanData.MyData[ClanData.SDIC.TIMEBOSSHELP] = info;     //  timeboss
            }
        }

		uint userID = PlayerData.MyData.UserID;
		uint clanID = ClanData.MyData.ClanID;

        if (info.iErrorID == 38) { //已经挑战成功
			// Only the beaten boss opens the reward window. While another boss is shown, a toast
			// names the beaten one instead.
			if (info.iBossIndex == bossIndex) {
				MasterWnd.CreateNew("WndClanRelicReward", null, null);
			}
			else {
				G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(info.iBossIndex, m_BossType);
				G_MonsterBaseInfo _boss = GetBossData(ref ftUpgrade);
				Toast.Show(UILabelEx.Format("已经击败了BOSS[00FF00]{0}[-]，快去查看战果吧", UILabelEx.Get(Converter.Bytes2String(_boss.cName))), null, "DynamicPrefabs/UIToast/Toast");
			}
		}
		else if (info.iErrorID == 25) {
			// For the boss being summoned, a player already in the summon opens the fight window
			// with the mode flag. Anyone else sends a help-summon request.
			if (info.iBossIndex == bossIndex) {
				if (ClanRelicFight.IsSummoning(userID))
					MasterWnd.CreateNew("WndClanRelicFight", m_bTimeBoss ? true : false, null);
				else
                    ClanEventSender.Sender.SendClanMessage(new CMD_G_FightTeamHelpSummon() { dwFTID = clanID, dwUserID = userID }, CMD_GAME.SUB_G_FIGHTTEAM_HELP_SUMMON);
			}
			else {
				G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(info.iBossIndex, m_BossType);
				G_MonsterBaseInfo _boss = GetBossData(ref ftUpgrade);
				Toast.Show(UILabelEx.Format("正在召唤BOSS[00FF00]{0}[-]，快去协助挑战吧", UILabelEx.Get(Converter.Bytes2String(_boss.cName))), null, "DynamicPrefabs/UIToast/Toast");
			}
		}
		else {
			CMD_G_FightTeamBase ftBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>();
			// Each failed check throws a ToastException, which the catch shows as a toast. Checks
			// run in order and stop at the first failure: leader, then clan grade, then the daily
			// count in normal mode.
			try {
				if (!ClanData.MyData.IsClanLeader(userID))
					throw new ToastException(UILabelEx.Get("您不是战队队长，不能开启召唤法阵"));
				if (bossIndex > ftBase.iGrade)
					throw new ToastException(UILabelEx.Get("战队等级不足，不能开启召唤法阵"));
				if (!m_bTimeBoss)
				{
					if (ftBase.iSummonCount > 0)
						throw new ToastException(UILabelEx.Get("今天召唤次数已经用尽"));
					G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(bossIndex, m_BossType);
					// The summon is sent only when CalcLackResource returns true for this boss's
					// cost.
					if (GlobalMethod.CalcLackResource(ftUpgrade.iBossExpend))
						ClanEventSender.Sender.SendClanMessage(new CMD_G_FightTeamSummonBoss() { dwUserID = userID, dwFTID = clanID, iBossIndex = bossIndex }, CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_BOSS);
				}
				else
				{
					G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(bossIndex, m_BossType);
					if (GlobalMethod.CalcLackResource(ftUpgrade.iBossExpend))
						ClanEventSender.Sender.SendClanMessage(new CMD_G_FTTimeBossSummon() { dwUserID = userID, iBossID = bossIndex }, CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_SUMMON);
				}
			}
			catch (ToastException ex) {
				ex.Handle();
			}
		}
	}

    private long GetTimeBossCoolTime()
    {
        // Returns leftTime minus the current time in the same seconds scale. For example, leftTime
        // 1000 at time 940 gives 60, and zero or less means the cooldown is over.
        CMD_G_CooldownData data = PlayerData.MyData.GetData<CMD_G_CooldownData>((int)TimeCDType.tt_serverTimeBossChallengeRecover, (long)CMD_G_CooldownData.ETCDExtra.ETCDE_FirstGroupID);
        long cd = data.leftTime - GlobalMethod.CalcTotalSeconds(DateTime.Now);
        return cd;
    }

	void OnButtonPrev() {
		// No range check here, because UpdateBossInfo disables the arrow collider when the
		// neighbouring index opens no boss.
		UpdateBossInfo(bossIndex - 1);
	}

	void OnButtonNext() {
		UpdateBossInfo(bossIndex + 1);
	}

	void UpdateBossInfo(int idx) {
        CMD_G_FightTeamHelpSummonInfo info = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.ALERT);
        if (m_bTimeBoss)
            info = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.TIMEBOSSHELP);

		// bossIndex must be set before UpdateDisplay, which compares info.iBossIndex against it to
		// choose the button state.
		bossIndex = idx;
        this.UpdateDisplay(info);

        G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(bossIndex, m_BossType);
		// If this index opens no boss, everything below is skipped and the previous boss's art,
		// labels and rewards stay on screen.
		if (ftUpgrade.iOpenBoss != 0) {
			G_FightTeamUpgrade prevFTUpgrade = FightTeamStructs.GetFightTeamUpgrade(idx - 1, m_BossType);
			G_FightTeamUpgrade nextFTUpgrade = FightTeamStructs.GetFightTeamUpgrade(idx + 1, m_BossType);
			CMD_G_FightTeamBase ftBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
			if (prevFTUpgrade.iOpenBoss == 0) {
				btnPrev.GetComponentInChildren<UISprite>().spriteName = "bt_jiantou2";
				btnPrev.collider.enabled = false;
			}
			else {
				btnPrev.GetComponentInChildren<UISprite>().spriteName = "bt_iantou1";
				btnPrev.collider.enabled = true;
			}
			if (nextFTUpgrade.iOpenBoss == 0) {
				btnNext.GetComponentInChildren<UISprite>().spriteName = "bt_jiantou2";
				btnNext.collider.enabled = false;
			}
			else {
				btnNext.GetComponentInChildren<UISprite>().spriteName = "bt_iantou1";
				btnNext.collider.enabled = true;
			}

			G_MonsterBaseInfo boss = GetBossData(ref ftUpgrade);
			lbBossName.text = Converter.Bytes2String(boss.cName);
			goStatus.SetActive(false);
			if (info.iBossIndex == bossIndex) {
				if (info.iErrorID == 38) { //已经挑战成功
					goStatus.SetActive(true);
				}
			}

			// Loads the atlas asynchronously. The callback loops the idle frames at 4 fps and
			// tints the boss black when bossIndex is above the clan grade.
			AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/" + boss.iType + "/mo" + boss.iType, spBoss, delegate(UIAtlas atlas, UISprite sp) {
				sp.MakePixelPerfect();
				sp.spriteName = "daiji_1";
				UISpriteAnimationEx ani = sp.GetComponent<UISpriteAnimationEx>();
				if (!ani)
					ani = sp.gameObject.AddComponent<UISpriteAnimationEx>();
				ani.mFPS = 4;
				ani.m_bIsLoop = true;
				ani.namePrefix = "daiji_";
				sp.color = (bossIndex <= ftBase.iGrade ? Color.white : Color.black);
			});

			// Each texture is recorded once, so OnButtonExit unloads each bundle a single time.
			string texName = string.Format("mo{0}.{1}", boss.iType, typeof(Texture).Name);
			if (!liBoss.Contains(texName))
				liBoss.Add(string.Format("mo{0}.{1}", boss.iType, typeof(Texture).Name));

			lbNeedClanGrade.text = UILabelEx.Format("需要战队达到[00FF00]{0}[-]级", ftUpgrade.iTeamGrade);
			lbSummonCost.text = UILabelEx.Format("召唤消耗：{0}", GlobalMethod.CalcCostString(ftUpgrade.iBossExpend));

            CMD_G_CooldownData data = PlayerData.MyData.GetData<CMD_G_CooldownData>((int)TimeCDType.tt_serverTimeBossChallengeRecover, (long)CMD_G_CooldownData.ETCDExtra.ETCDE_FirstGroupID);
            long cd = data.leftTime - GlobalMethod.CalcTotalSeconds(DateTime.Now);
            // In time-boss mode this shows one challenge, or the next summon time while the
            // cooldown runs. Normal mode shows 1 minus the day's summon count, so after one summon
            // it shows 0.
            if (cd < 0 || !m_bTimeBoss)
            {
                lbChallengeTime.text = UILabelEx.Format("今天可挑战次数：{0}", m_bTimeBoss ? 1 : 1 - ftBase.iSummonCount);
            }
            else
            {
                lbChallengeTime.text = UILabelEx.Format("下次召唤时间：{0}", GlobalMethod.TotalSecondsToDateString(data.leftTime));
            }
			
			lbRequestPower.text = UILabelEx.Format("推荐出战战斗力：[FFEEAC]{0}[-]", ftUpgrade.iRecommendFight);

			// ===========================================================
			// ===  reward
			List<G_Resource> liRes = new List<G_Resource>();
			List<G_Resource> liItem = new List<G_Resource>();
			// Splits the boss reward into resources and items. Both share one grid, resources
			// first, with shown counting the slots used.
			GlobalMethod.PickCostReward(ftUpgrade.iBossReward, liRes, liItem);
			int shown = 0;
			for (int i = 0; i < liRes.Count; i++) {
				// Reuses existing slot objects by destroying the old Unit component and adding the
				// slot component for this entry.
				if (listReward.Count > shown) {
					listReward[shown].gameObject.SetActive(true);
					Destroy(listReward[shown].GetComponent<Unit>());
					ResSlot slot = listReward[shown].AddComponent<ResSlot>();
					slot.AddObj(liRes[i].iID, liRes[i].iCount);
					slot.cachedTransform.localPosition = new Vector3(68 * (shown % COLUMN), 68 * (-shown / COLUMN), 0f);
					shown++;
				}
				else {
					ResSlot.Create<ResSlot>(pnClip.gameObject, "DynamicPrefabs/UIUnit/ItemSlot", s => {
						ResSlot slot = s as ResSlot;
						// New slots from the ItemSlot prefab get drag contents so the clip panel
						// can scroll them. They are added to listReward for reuse.
						slot.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = draggablePanel;
						slot.name = "Res" + i;
						listReward.Add(slot.gameObject);
						slot.AddObj(liRes[i].iID, liRes[i].iCount);
						slot.cachedTransform.localPosition = new Vector3(68 * (shown % COLUMN), 68 * (-shown / COLUMN), 0f);
						shown++;
					});
				}
			}
			for (int i = 0; i < liItem.Count; i++) {
				if (listReward.Count > shown) {
					listReward[shown].gameObject.SetActive(true);
					Destroy(listReward[shown].GetComponent<Unit>());
					ItemSlot slot = listReward[shown].AddComponent<ItemSlot>();
					slot.AddObj(new CMD_G_ItemData{ iID = liItem[i].iID, iCount = liItem[i].iCount });
					slot.Obj.lbCnt.text = string.Empty;
					slot.cachedTransform.localPosition = new Vector3(68 * (shown % COLUMN), 68 * (-shown / COLUMN), 0f);
					shown++;
				}
				else {
					ItemSlot.Create<ItemSlot>(pnClip.gameObject, "DynamicPrefabs/UIUnit/ItemSlot", s => {
						ItemSlot slot = s as ItemSlot;
						slot.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = draggablePanel;
						slot.name = "Item" + i;
						listReward.Add(slot.gameObject);
						slot.AddObj(new CMD_G_ItemData{ iID = liItem[i].iID, iCount = liItem[i].iCount });
						// Item slots show no count label.
						slot.Obj.lbCnt.text = string.Empty;
						slot.cachedTransform.localPosition = new Vector3(68 * (shown % COLUMN), 68 * (-shown / COLUMN), 0f);
						shown++;
					});
				}
			}
			// Slots left over from a boss with more rewards are hidden, not destroyed.
			for (int i = shown; i < listReward.Count; i++)
				listReward[i].SetActive(false);
			// Clears any pressed highlight left on a slot.
			if (Unit.goPressed)
				Unit.goPressed.Toggle(false);
		}
	}

	protected override IEnumerator InitDisplay() {
        CMD_G_FightTeamBase ftBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
        CMD_G_FightTeamHelpSummonInfo info;
        if (!m_bTimeBoss)
        {
            info = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.ALERT);
			// The active tab gets the selected sprite.
			m_btSummonPage.GetComponentInChildren<UISprite>().spriteName = GetButtonSpriteName(true);
			m_btTimeBossPage.GetComponentInChildren<UISprite>().spriteName = GetButtonSpriteName(false);
        }
        else
        {
            info = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.TIMEBOSSHELP);
			m_btSummonPage.GetComponentInChildren<UISprite>().spriteName = GetButtonSpriteName(false);
			m_btTimeBossPage.GetComponentInChildren<UISprite>().spriteName = GetButtonSpriteName(true);
        }
		// Waits one frame before the first UpdateBossInfo.
		yield return 1;
        // With no summoned boss, normal mode starts at the clan grade and time-boss mode at the
        // first grade that opens a time boss.
        if (info.iBossIndex == 0)
        {
            if (!m_bTimeBoss)
                UpdateBossInfo(ftBase.iGrade);   // 战队进度
            else
                UpdateBossInfo(GetFTBossGradeNeed((int)EM_BOSS_TYPE.FB_TIME_BOSS));
        }
		else
        {
			UpdateBossInfo(info.iBossIndex);
        }
	}

	public override void UpdateDisplay(object obj) {
		if (obj is CMD_G_FightTeamHelpSummonInfo) {
			CMD_G_FightTeamHelpSummonInfo info = (CMD_G_FightTeamHelpSummonInfo)obj;
			bool isLeader = ClanData.MyData.IsClanLeader(PlayerData.MyData.UserID);
			// The button and status line are reset on every call and then set from the error code.
			btnSummon.gameObject.SetActive(true);
			lbStatus.text = string.Empty;
			// Codes 38 and 25 only change the button for the boss on show. Other bosses get the
			// grey skin.
			if (info.iErrorID == 38) { //已经挑战成功
				if (info.iBossIndex == bossIndex) {
					btnSummon.GetComponentInChildren<UILabel>().text = "查看战果";
					GlobalMethod.SetImageButtonSkin(btnSummon, "bt_huang", "bt_huang", "bt_cheng");
					lbStatus.text = UILabelEx.Get("[FF0000]今日挑战已结束[-]");
				}
				else {
					btnSummon.GetComponentInChildren<UILabel>().text = "召唤魔神";
					GlobalMethod.SetImageButtonSkin(btnSummon, "bt_hui", "bt_hui", "bt_hui");
				}
			}
			else if (info.iErrorID == 25) {
				if (info.iBossIndex == bossIndex) {
					btnSummon.GetComponentInChildren<UILabel>().text = "协助召唤";
					GlobalMethod.SetImageButtonSkin(btnSummon, "bt_lan", "bt_lan", "bt_cheng");
					G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(bossIndex, m_BossType);
					G_MonsterBaseInfo boss = GetBossData(ref ftUpgrade);
					lbStatus.text = UILabelEx.Format("[00FF00]正在进行[FFFF00]{0}[-]魔神挑战[-]", UILabelEx.Get(Converter.Bytes2String(boss.cName)));
				}
				else {
					btnSummon.GetComponentInChildren<UILabel>().text = "召唤魔神";
					GlobalMethod.SetImageButtonSkin(btnSummon, "bt_hui", "bt_hui", "bt_hui");
				}
			}
			else {
				btnSummon.GetComponentInChildren<UILabel>().text = "召唤魔神";
                bool bSummon = true;
                if (m_bTimeBoss)
                {
                    if (GetTimeBossCoolTime() > 0)
                        bSummon = false;
                }
				CMD_G_FightTeamBase ftBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>();
				// The button is green only for the leader, for a boss within the clan grade, and,
				// in time-boss mode, once the cooldown has expired. OnButtonSommon checks leader
				// and grade again itself.
				if (isLeader && bossIndex <= ftBase.iGrade && bSummon) {
					GlobalMethod.SetImageButtonSkin(btnSummon, "bt_lv", "bt_lv", "bt_cheng");
				}
				else {
					GlobalMethod.SetImageButtonSkin(btnSummon, "bt_hui", "bt_hui", "bt_hui");
				}
			}	
		}
	}

	string GetButtonSpriteName(bool bSelect = true)
	{
		return bSelect ? "bt_biaoqian1" : "bt_biaoqian2";
	}

    private void OnButtonSummonPage()
    {
        // Only an actual switch resets the mode and reruns InitDisplay.
        if (m_bTimeBoss)
        {
            m_bTimeBoss = false;
            StartCoroutine(InitDisplay());
        }
    }

    private void OnButtonTimeBossPage()
    {
        CMD_G_FTTimeBossFightInfo userInfo = ClanData.MyData.GetData<CMD_G_FTTimeBossFightInfo>(ClanData.SDIC.TIMEBOSSFIGHT);
        // While a time-boss battle runs, the tab opens the battle window instead of switching
        // modes. For example, with m_TimeBossSystem 100 and iFTBossTime 300, a click at Time.time
        // 250 with HP left opens the battle.
        if (Time.time < ClanData.m_TimeBossSystem + userInfo.iFTBossTime && userInfo.iCurrentHP > 0)
            MasterWnd.CreateNew("WndClanTimeBossBattle", null, null);
        else
        {
            if (!m_bTimeBoss)
            {
                m_bTimeBoss = true;
                StartCoroutine(InitDisplay());
            }
        }
    }

    /// <summary>
    /// Takes the first nonzero monster in the order medium, before 1, before 2, after 1, after 2.
    /// If the group lookup returns 0, a default-constructed G_MonsterBaseInfo is returned.
    /// </summary>
    public static G_MonsterBaseInfo GetBossData(int MonsterGrpID)
    {
        G_MonsterGroup group = new G_MonsterGroup();
        G_MonsterBaseInfo boss = new G_MonsterBaseInfo();
        if (ScriptInfo.GetMonsterGroup(1, MonsterGrpID,ref group)!=0)
        {
            int iBossID = 0;
            if (group.iMediumMoster != 0)
                iBossID = group.iMediumMoster;
            else if (group.iBeforeMoster1 != 0)
                iBossID = group.iBeforeMoster1;
            else if (group.iBeforeMoster2 != 0)
                iBossID = group.iBeforeMoster2;
            else if (group.iAfterMoster1 != 0)
                iBossID = group.iAfterMoster1;
            else if (group.iAfterMoster2 != 0)
                iBossID = group.iAfterMoster2;
            ScriptInfo.GetMonsterBaseInfoData(iBossID, ref boss);
        }
        return boss;
    }
    public static G_MonsterBaseInfo GetBossData(ref G_FightTeamUpgrade ftUpgrade)
    {
        // The upgrade row's iOpenBoss is used as the monster group ID.
        return GetBossData(ftUpgrade.iOpenBoss);
    }

    public static void ClickRelic(int bossType = 1)
    {
        // Without clan data the player only gets a toast.
        if (ClanData.MyData != null)
        {
            CMD_G_FightTeamHelpSummonInfo info = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.ALERT);
            CMD_G_FightTeamBase ftBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
            uint userID = PlayerData.MyData.UserID;
            // With error code 25, a player already summoning goes straight to the fight.
            if (info.iErrorID == 25 && ClanRelicFight.IsSummoning(userID)) {
                ClanRelicFight.Create(false);
            }
            else {
                G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(ftBase.iGrade, bossType);
                // When the current grade opens no boss, grades are scanned upward to toast the
                // first grade that opens one. The scan stops with an error log if a lookup fails.
                if (ftUpgrade.iOpenBoss == 0) {
                    int idx = ftBase.iGrade;
                    while (true) {
                        G_FightTeamUpgrade nextUpgrade = new G_FightTeamUpgrade();
                        if (FightTeamStructs.G_GetFightTeamUpgrade(idx, bossType, ref nextUpgrade) == 0) {
                            Debug.LogError("Find FightTeam boss by FightTeam grade fail!!");
                            break;
                        }
                        if (nextUpgrade.iOpenBoss != 0) {
                            Toast.Show(UILabelEx.Format("需要战队等级达到{0}才可进入幻境", nextUpgrade.iTeamGrade), null, "DynamicPrefabs/UIToast/Toast");
                            break;
                        }
                        idx++;
                    }
                }
                else {
					MasterWnd.CreateNew("WndClanRelicView", false, null);
                }
            }
        }
        else {
            Toast.Show(UILabelEx.Get("需要加入一个战队才能进入造物主遗迹"), null, "DynamicPrefabs/UIToast/Toast");
        }
    }

    public static int GetFTBossGradeNeed(int iBossType = 1)
    {
        // Scans grades 1 to 99 and returns the first one that opens a boss of this type. It
        // returns 0 if none is found or a lookup fails first.
        for (int idx = 1; idx < 100; idx++)  //  战队等级，boss
        {
            G_FightTeamUpgrade nextUpgrade = new G_FightTeamUpgrade();
            if (FightTeamStructs.G_GetFightTeamUpgrade(idx, iBossType, ref nextUpgrade) == 0)
            {
                Debug.LogError("Find FightTeam boss by FightTeam grade fail!!");
                break;
            }
            if (nextUpgrade.iOpenBoss != 0)
            {
                return idx;
            }
        }
        return 0;
    }
}
