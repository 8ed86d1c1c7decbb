/*
 * A clickable chest in the clan reward grid. OnClick checks, in order, that the chest is unopened
 * and that the user has not already taken a chest of the same kind. Indexes below NORMAL_CHEST are
 * normal and the rest are VIP, which also needs VIP status. It then sends a time boss reward
 * request, or a summon reward request carrying the user's place in the help-summon list. Each
 * failed check throws a ToastException, which the catch block handles. Setting dwPlayer records
 * the opener and shows their nickname.
 */
using UnityEngine;

public class RelicRewardEntry : Unit
{
    public enum TYPE
    {
        Normal,
        VIP
    }

    public TYPE type;

    public const float Width = 115;
    const int NORMAL_CHEST = 6;
    const int VIP_CHEST = 6;

    public UILabel lbName;
    public int index;
    /// <summary>
    /// A nonzero value is the user ID of whoever opened this chest.
    /// </summary>
    private uint uplayer;



    // Use this for initialization
    void Start()
    {
        // A chest with no opener shows no name.
        if (uplayer==0)
        {
            this.lbName.text = string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {

        try
        {
            if (this.dwPlayer!=0)
            {
                throw new ToastException(UILabelEx.Get("这个宝箱已经被打开了！"));
            }

            uint uid = PlayerData.MyData.UserID;
            int iHelpID = -1;

			int		iNormalChest = 0;	// 普通宝箱
			int		iVIPChest = 0;		// VIP宝箱

            // ClanData's time boss flag chooses which reward dictionary is scanned.
            XMap<long, System.ValueType> xMapSummon = ClanData.MyData.GetDict(ClanData.SDIC.REWARDITEMS);
            if (m_bTimeBoss)
            {
                xMapSummon = ClanData.MyData.GetDict(ClanData.SDIC.TIMEBOSSITEM);
            }

			// Records the chest index this user already took; an index of 0 equals the starting
			// value, so it reads as not taken.
			foreach (FightTeamSummonItem summon in xMapSummon.Values)
			{
				if (summon.dwUserID == uid)
				{
					if (summon.iChestIndex < RelicRewardEntry.NORMAL_CHEST)
					{
						iNormalChest = summon.iChestIndex;
					}
					else
					{
						iVIPChest = summon.iChestIndex;
					}
				}
			}

			// With NORMAL_CHEST at 6, index 2 is a normal chest and index 7 is a VIP chest.
			if (index < RelicRewardEntry.NORMAL_CHEST)
			{
				if (iNormalChest != 0)
				{
					throw new ToastException(UILabelEx.Get("您已经领取了一个普通宝箱"));
				}
			}
			else
			{
				if (!VIPData.IsVIP())
				{
					throw new ToastException(UILabelEx.Get("您不是VIP，不能领取VIP宝箱"));
				}

				if (iVIPChest != 0)
				{
					throw new ToastException(UILabelEx.Get("您已经领取了一个VIP宝箱"));
				}
			}

            if (!m_bTimeBoss)
            {
                CMD_G_FightTeamHelpSummonInfo summonInfo = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.ALERT);


                // The user's position in dwHelpSummonID is sent as iUserIndex; it stays -1 when
                // the user is not listed.
                for (int i = 0; i < summonInfo.dwHelpSummonID.Length; ++i)
                {
                    if (uid == summonInfo.dwHelpSummonID[i])
                    {
                        iHelpID = i;
                        break;
                    }
                }

                if (iHelpID == -1)
                {
                    throw new ToastException(UILabelEx.Get("您没有参加本次挑战，不能打开宝箱"));
                }

                CMD_G_FightTeamSummonReward pkgReq = new CMD_G_FightTeamSummonReward()
                {
                    dwFTID = ClanData.MyData.ClanID,
                    dwUserID = uid,
                    iChestIndex = this.index,
                    iUserIndex = iHelpID
                };
                ClanEventSender.Sender.SendClanMessage<CMD_G_FightTeamSummonReward>(pkgReq, CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_REWARD);
            }
            else
            {
                CMD_G_FTTimeBossReward pkgReq = new CMD_G_FTTimeBossReward()
                {
                    dwUserID = uid,
                    iIndex = this.index
                };
                ClanEventSender.Sender.SendClanMessage<CMD_G_FTTimeBossReward>(pkgReq, CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_REWARD);
            }
        }
        catch (ToastException e)
        {
            e.Handle();
        }
    }

    /// <summary>
    /// Changes only the background sprite: the _2 variant when toggled and _1 when not, with a
    /// separate pair for each chest type.
    /// </summary>
    public override void Toggle(bool bToggle)
    {
        UISprite sp = this.cachedTransform.Find("Bg").GetComponent<UISprite>();

        switch (this.type)
        {
            case TYPE.Normal:
                sp.spriteName = bToggle ? "win_baoxiang1_2" : "win_baoxiang1_1";
                break;
            case TYPE.VIP:
                sp.spriteName = bToggle ? "win_baoxiang2_2" : "win_baoxiang2_1";
                break;
        }
    }

    public uint dwPlayer
    {
        get
        {
            return this.uplayer;
        }
        // Setting the value also looks up that member and writes their nickname into lbName.
        set
        {
            this.uplayer = value;
            CMD_G_FightTeamMember summonUser = ClanData.MyData.GetData<CMD_G_FightTeamMember>(6, this.uplayer);
            this.lbName.text = summonUser.cNickName;
        }
    }
    bool m_bTimeBoss { get { return ClanData.m_bTimeBoss; } }
}
