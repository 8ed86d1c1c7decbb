/*
 * Shows the clan's upgrade requirements one grade at a time, with prev and next buttons to browse
 * grades and an upgrade button. `currGrade` is the grade being previewed, and it starts one above
 * the clan's grade because `Start` calls `OnButtonNext`. `InitDisplay` rebuilds everything from
 * the upgrade table for `currGrade`: button states, the unlock text, two boss rows and one row per
 * cost. `liNeed` holds the row transforms; its first two entries are the boss rows, and cost rows
 * are cloned from the boss row when needed and reused after that. `CheckFightTeamBoss` is a static
 * check used outside the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClanDlgFightTeamUpgrade : BaseDlg
{
	const int COLUMN = 1;
	/// <summary>
	/// Resource ids whose owned amount comes from the team base (`iResource` and `iItemCount`)
	/// rather than from the player.
	/// </summary>
	const int TeamResFood = 44;
	const int TeamResPlayMoney = 45;
	public GameObject goNeed;
	public UIButton btnClose;
	public UIImageButton btnUpgrade;
	public UIImageButton btnPrev;
	public UIImageButton btnNext;
	public UIPanel pnClip;
	public UILabel lbUnlock;
	public UILabel lbBoss;
    public UILabel lbTimeBoss;
	public UILabel lbFTName;
	public UILabel lbFTLevel;

	List<Transform> liNeed = new List<Transform>();
	/// <summary>
	/// Grade being previewed; it changes only through the prev and next buttons and the clamp in
	/// `InitDisplay`.
	/// </summary>
	int currGrade;
	CMD_G_FightTeamBase ftBase;
	// Use this for initialization
	void Start()
	{
		GlobalMethod.RegistObjectMessage(btnClose.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnUpgrade.gameObject, gameObject, "OnButtonUpGrade", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnPrev.gameObject, gameObject, "OnButtonPrev", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnNext.gameObject, gameObject, "OnButtonNext", UIButtonMessage.Trigger.OnClick);
		// Slots 0 and 1 of `liNeed` are the two boss rows; cost rows start at slot 2.
		liNeed.Add(lbBoss.cachedTransform.parent);
        liNeed.Add(lbTimeBoss.cachedTransform.parent);

		ftBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>();
		lbFTName.text = GlobalMethod.GetFirstChar(ftBase.cFightTeamName);
		lbFTLevel.text = "LV " + ftBase.iGrade;

		lbUnlock.text = string.Empty;

		currGrade = ftBase.iGrade;
		OnButtonNext();
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// Checks run in order, and the first one that fails throws a `ToastException`, which the catch
	/// below handles. The checks are: the player is the leader, the previewed grade is exactly the
	/// clan grade plus one, a table row exists for it, and `CalcLackResource` passes for its item
	/// group. Only then is the request sent and the dialog closed.
	/// </summary>
	void OnButtonUpGrade()
	{
		try
		{
			if (ClanData.MyData.IsClanLeader(PlayerData.MyData.UserID) == false)
				throw new ToastException(UILabelEx.Get("您不是战队队长"));
			if (ftBase.iGrade + 1 != currGrade)
				throw new ToastException(UILabelEx.Format("战队等级不能从{0}提升到{1}", ftBase.iGrade, currGrade));
			G_FightTeamUpgrade gfu = new G_FightTeamUpgrade();
			if (FightTeamStructs.G_GetFightTeamUpgrade(currGrade, 1, ref gfu) == 0)
				throw new ToastException(UILabelEx.Get("战队已达到等级上限"));
			if (GlobalMethod.CalcLackResource(gfu.iItemGroupID))
			{
				CMD_G_FightTeam_UpGrade upgradeData = new CMD_G_FightTeam_UpGrade() { dwUserID = (uint)PlayerData.MyData.UserID, dwFTID = (uint)ClanData.MyData.ClanID };
				ClanEventSender.Sender.SendClanUpGrade(upgradeData);
				OnClose();
			}
		}
		catch (ToastException e)
		{
			e.Handle();
		}
	}

	void OnButtonPrev()
	{
		--currGrade;
		InitDisplay();
	}

	void OnButtonNext()
	{
		++currGrade;
		InitDisplay();
	}
	
	/// <summary>
	/// If `currGrade` has no table row, it steps back by one, so pressing next past the top grade
	/// leaves the preview on the top grade.
	/// </summary>
	void InitDisplay()
	{
		G_FightTeamUpgrade gfu = new G_FightTeamUpgrade();
		if (FightTeamStructs.G_GetFightTeamUpgrade(currGrade, 1, ref gfu) == 0)
			--currGrade;

		if (FightTeamStructs.G_GetFightTeamUpgrade(currGrade + 1, 1, ref gfu) == 0)
		{
			GlobalMethod.SetImageButtonSkin(btnNext, "bt_hui", "bt_hui", "bt_hui");
			GlobalMethod.SetColliderEnable(btnNext.gameObject, false);
		}
		else
		{
			GlobalMethod.SetImageButtonSkin(btnNext, "bt_huang", "bt_huang", "bt_cheng");
			GlobalMethod.SetImageButtonEnable(btnNext, true);
		}
		if (currGrade == 1)
		{
			GlobalMethod.SetImageButtonSkin(btnPrev, "bt_hui", "bt_hui", "bt_hui");
			GlobalMethod.SetColliderEnable(btnPrev.gameObject, false);
		}
		else
		{
			GlobalMethod.SetImageButtonSkin(btnPrev, "bt_huang", "bt_huang", "bt_cheng");
			GlobalMethod.SetImageButtonEnable(btnPrev, true);
		}

		gfu = FightTeamStructs.GetFightTeamUpgrade(currGrade, 1);
		// The upgrade button appears only when the previewed row is the clan's next grade. Its
		// skin turns grey when resources are short, and again at the end for non-leaders.
		btnUpgrade.gameObject.SetActive(ftBase.iGrade + 1 == gfu.iTeamGrade);
		if (GlobalMethod.CalcLackResource(gfu.iItemGroupID, false) == false)
		{
			GlobalMethod.SetImageButtonSkin(btnUpgrade, "bt_hui", "bt_hui", "bt_hui");
		}
		else
		{
			GlobalMethod.SetImageButtonSkin(btnUpgrade, "bt_lv", "bt_lv", "bt_cheng");
		}
		// Row for the grade below the preview. Both boss rows count as defeated once
		// `iBossMaxIndex` reaches that grade.
		G_FightTeamUpgrade gfuLast = FightTeamStructs.GetFightTeamUpgrade(gfu.iTeamGrade - 1, 1);
        if (ftBase.iGrade < currGrade)
            lbUnlock.text = UILabelEx.Format("[FFFF00]升至{0}级可解锁：\\n[-]", gfu.iTeamGrade);
        else
            lbUnlock.text = UILabelEx.Format("[FFFF00]等级{0}已解锁：\\n[-]", gfu.iTeamGrade);
		// The unlock description list is indexed from 0, so grade 1 reads entry 0.
		lbUnlock.text += UILabelEx.Get(GSTR.listFightTeamSciDes[gfu.iTeamGrade - 1]);
		pnClip.GetComponent<UIDraggablePanel>().ResetPosition();

		G_MonsterBaseInfo boss = ClanRelicView.GetBossData(gfu.iKillBoss);
		if (boss.iID != 0)
		{
			lbBoss.cachedTransform.parent.gameObject.SetActive(true);
			lbBoss.text = string.Format("{0}\n{1}", UILabelEx.Get(Converter.Bytes2String(boss.cName)), UILabelEx.Get(ftBase.iBossMaxIndex < gfuLast.iTeamGrade ? "[FF0000]未击败[-]" : "[00FF00]已击败[-]"));
		}
		else
		{
			lbBoss.cachedTransform.parent.gameObject.SetActive(false);
		}

        G_FightTeamUpgrade timeUpgrade = FightTeamStructs.GetFightTeamUpgrade(currGrade, (int)E_FightBossData.time);
        boss = ClanRelicView.GetBossData(timeUpgrade.iKillBoss);
		if (boss.iID != 0)
		{
            lbTimeBoss.cachedTransform.parent.gameObject.SetActive(true);
            lbTimeBoss.text = string.Format("{0}\n{1}", UILabelEx.Get(Converter.Bytes2String(boss.cName)), UILabelEx.Get(ftBase.iBossMaxIndex < gfuLast.iTeamGrade ? "[FF0000]未击败[-]" : "[00FF00]已击败[-]"));
		}
		else
		{
            lbTimeBoss.cachedTransform.parent.gameObject.SetActive(false);
		}

        
		List<G_Resource> liCost = new List<G_Resource>();
		List<G_Resource> liReward = new List<G_Resource>();
		GlobalMethod.PickCostReward(gfu.iItemGroupID, liCost, liReward);
		for (int i = 0; i < liCost.Count; ++i)
		{
			G_Resource res = liCost[i];
			Transform currGo;
			// Reuses an existing cost row if there is one; otherwise it clones the boss row's
			// parent under `goNeed` and keeps it in `liNeed` for later redraws.
			if (i + 2 < liNeed.Count)
				currGo = liNeed[i + 2];
			else
			{
				currGo = NGUITools.AddChild(goNeed, lbBoss.cachedTransform.parent.gameObject).transform;
				liNeed.Add(currGo);
			}
			int hasCount = 0;
			if (res.iID == TeamResFood)
				hasCount = ftBase.iResource;
			else if (res.iID == TeamResPlayMoney)
				hasCount = ftBase.iItemCount;
			currGo.gameObject.SetActive(true);
			UISprite icon = currGo.Find("Icon").GetComponent<UISprite>();
			AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", icon,
				(atlas, s) =>
				{
					s.spriteName = CRes.dictIconName[res.iID];
				});
			// Costs are stored as negative counts, so owned plus cost being at least 0 means
			// enough. For example, 500 owned with a cost of -300 gives 200, shown green; the label
			// shows the cost negated, as 300.
			bool bEnough = (hasCount + res.iCount) >= 0;
			currGo.GetComponentInChildren<UILabel>().text = UILabelEx.Format("{0}{1}\\n{2}现有{3}[-]",
				UILabelEx.Get(GWord.dictResType[res.iID]), GlobalMethod.FormatValue(-res.iCount),
				bEnough ? "[00FF00]" : "[FF0000]", GlobalMethod.FormatValue(hasCount));
		}
        // `incre` counts the hidden boss rows. Hidden rows are skipped, and the remaining rows are
        // placed 100 apart with `i_i` counting only the visible ones.
        int incre = 0;
        if (!lbBoss.cachedTransform.parent.gameObject.activeSelf)
            ++incre;
        if(!lbTimeBoss.cachedTransform.parent.gameObject.activeSelf)
            ++incre;
        int i_i = incre;
		for (int i = 0; i < liCost.Count + 2; ++i)
		{
            Transform curr = liNeed[i];
            if (i == 0 && !lbBoss.cachedTransform.parent.gameObject.activeSelf)
                continue;
            if (i == 1 && !lbTimeBoss.cachedTransform.parent.gameObject.activeSelf)
                continue;
            // Worked example with two costs: both bosses shown gives a start of (1-3+0)*100/2 =
            // -100, so x = -100, 0, 100, 200. With one boss hidden, the start is -50 and the
            // visible rows land at -50, 50, 150.
            curr.localPosition = new Vector3((1 - (liCost.Count + COLUMN) + incre) * 100 / 2 + (i_i - incre) * 100, 0, 0);
            i_i++;
		}
		// Hides cost rows left over from a grade that had more costs.
		for (int i = liCost.Count + 2; i < liNeed.Count; ++i)
			liNeed[i].gameObject.SetActive(false);
		if (ClanData.MyData.IsClanLeader(PlayerData.MyData.UserID) == false)
		{
			GlobalMethod.SetImageButtonSkin(btnUpgrade, "bt_hui", "bt_hui", "bt_hui");
		}
	}

    /// <summary>
    /// Returns false only when the next grade has a table row, that row names a boss, and
    /// `iBossMaxIndex` is below the current grade. In that case it shows a toast naming the boss if
    /// `bToast` is set. At the top grade, with no next row, it returns true.
    /// </summary>
    public static bool CheckFightTeamBoss(bool bToast = false, int iBossType = 1)
    {
        CMD_G_FightTeamBase ftBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>((int)E_FightTeamData.PD_TEAM_BASE);
        int nextGrade = ftBase.iGrade + 1;
        G_FightTeamUpgrade gfUpgrade = new G_FightTeamUpgrade();
        if (FightTeamStructs.G_GetFightTeamUpgrade(nextGrade, iBossType, ref gfUpgrade) == 0)
            return true;
        if (gfUpgrade.iKillBoss != 0 && ftBase.iBossMaxIndex < ftBase.iGrade)
        {
            G_MonsterBaseInfo boss = ClanRelicView.GetBossData(gfUpgrade.iKillBoss);
            if (bToast)
                Toast.Show(UILabelEx.Format("需要击杀BOSS[00FF00]{0}[-]", UILabelEx.Get(Converter.Bytes2String(boss.cName))),null);
            return false;
        }
        else
            return true;
    }

    static public void Create(GameObject parent)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/FightTeamUpgrade");
    }
}
