/*
 * Fills one row of a win-streak leaderboard and handles its pop-up menu. SetData writes the rank
 * badge, streak, rank title, level, name and power into optional UI fields, and keeps the user ID
 * for later actions. Clicking the row opens or toggles a shared UIFloatMenu whose choices send a
 * view-profile request, a friend request or a challenge. The static Challenge checks the cooldown
 * and the diamond balance before sending the challenge message.
 */
using UnityEngine;
using System;
using PVP;
using Engine;

public class LBChainItem : MonoBehaviour
{
    private uint m_iUserId;

    public UISprite	m_SpBadge;              // 奖杯
	public ArtDigits m_adRank;				// 奖杯上的阿拉伯数字
	public UILabel m_lbChain;				// 连胜
	public UILabel m_lbClass;				// 军衔	
	public UILabel m_lbLevel;				// 等级	
	public UILabel m_lbNickName;			// 昵称
	public UILabel m_lbPower;				// 战力	
	public GameObject m_btCheck;			// 查看按钮
	
	public void SetData( uint iUserId, int iRank, int iChain, int iClass, int iLevel, string szNickName, int iPower )
	{
		// The incoming rank is zero-based; after the increment, rank 0 displays as 1.
		iRank ++;
		
        this.m_iUserId = iUserId;

        if (null != m_adRank)
        {
            m_adRank.SetValueEffect(iRank, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);

            if (null != m_SpBadge)
            {
                // Ranks 1 to 3 show the sprites "win_1" to "win_3" and lower ranks hide the badge;
                // the badge is only touched when m_adRank is set.
                switch (iRank)
                {
                    case 1:
                    case 2:
                    case 3:
                        {
                            m_SpBadge.gameObject.SetActive(true);
                            m_SpBadge.spriteName = "win_" + iRank.ToString();
                        }
                        break;
                    default:
                        {
                            m_SpBadge.gameObject.SetActive(false);
                        }
                        break;
                }
            }
        }

        if (null != m_lbChain)
        {
            // Each label is wrapped in colour tags, [rrggbb] to start and [-] to end.
            m_lbChain.text = "[ffeeac]" + iChain.ToString() + "[-]";
        }

		if (null != m_lbClass)
		{
            G_ClassStatus gCs = new G_ClassStatus();
            // The rank title comes from the script table entry for iClass, trimmed by
            // Converter.RealTrim.
            ScriptInfo.GetClassStatus(iClass, ref gCs);
            m_lbClass.text = "[692a00]" + Converter.RealTrim(ref gCs.strName) + "[-]";
		}

        if (null != m_lbLevel)
        {
            m_lbLevel.text = "[692a00]" + iLevel.ToString() + "[-]";
        }

        if (null != m_lbNickName)
        {
            m_lbNickName.text = "[692a00]" + szNickName + "[-]";
        }

        if (null != m_lbPower)
        {
            m_lbPower.text = "[692a00]" + iPower.ToString() + "[-]";
        }

        if (null != m_btCheck)
        {
            CMD_G_MasterData MasterInfo = TownMain.GetMasterInfo();
            // The view button is hidden below grade 14; this method never shows it again.
            if (MasterInfo.iGrade < 14)
            {
                m_btCheck.SetActive(false);
            }
        }
	}

    // 查看选手资料
    void CheckPlayeInfo()
    {
        CMD_G_ViewUser netMsg = new CMD_G_ViewUser()
        {
            dwUserID = TownMain.GetMasterInfo().dwUserID,
            dwDstUserID = m_iUserId
        };

        byte[] data = Converter.Struct2Bytes<CMD_G_ViewUser>(netMsg);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_VIEW_USER);

        UIFloatMenu.Close();//关闭菜单
    }

    // 挑战
    void Challenge()
    {
        CMD_G_MasterData stMasterInfo = TownMain.GetMasterInfo();
        if(m_iUserId == stMasterInfo.dwUserID)
        {
            Toast.Show(UILabelEx.Get("对不起，您不能够挑战自己。"));
            return;
        }

        Challenge(m_iUserId);
    }

    // 挑战
    public static void Challenge(uint userId, int diamond = 0)
    {
        UIFloatMenu.Close();

        CMD_G_CooldownData cdData = PlayerData.MyData.GetData<CMD_G_CooldownData>(14, 5);

        long curTime = GlobalMethod.CalcTotalSeconds(DateTime.Now);
        // The current total seconds are subtracted from cdData.leftTime; a positive difference
        // means the cooldown is still running, and the toast shows the remaining time.
        long leftTime = cdData.leftTime - curTime;

        if (leftTime > 0)//CD还没结束就返回
        {
            Toast.Show(UILabelEx.Get(GSTR.dictTopChallengErrorTxt[ENUM_TopChallenge.TOPCHALLENGE_TIME]) + GlobalMethod.GetLeftTime(cdData.leftTime));
            return;
        }

        CMD_G_MasterData masterData = TownMain.GetMasterInfo();
        // diamond is added to the balance as a signed change: with 5 diamonds, diamond -10 gives
        // -5 and stops here, while the default 0 passes unless the balance is already negative.
        if(diamond + masterData.iDiamond < 0)
        {
            MessageBox.ShosLackDiamond("钻石不足");
            return;
        }

        // The sender ID comes from PlayerData.MyData, the target from userId.
        CMD_G_TOPCHALLENGE netMsg = new CMD_G_TOPCHALLENGE()
        {
            dwUserID = PlayerData.MyData.GetData<CMD_G_MasterData>().dwUserID,
            dwDstUserID = userId,
            iDiamond = diamond
        };
        HandleGameNetMessage.SendNetData(Engine.Serialize.StructTool.BytesFromStruct(netMsg), CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_CHALLENGE);//发挑战
    }

	void OnClick ()
	{
        // The menu is created only once, after its atlas loads, with "挑战" offered only at grade 14
        // or above; once it exists, clicking the row it already targets while open hides it, and
        // any other click shows it.
        if (!UIFloatMenu.Instance)
        {
            AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", null, delegate(UIAtlas atlas, UISprite sp)
            {
                UIFloatMenu.Create(Unit.goTemp, atlas, "win_tangkuang", "bt_lv");
                if(TownMain.GetMasterInfo().iGrade >= 14)
                {
                    UIFloatMenu.Instance.Create(m_lbNickName.font, 25, "查看", "加为好友", "挑战");  
                }
                else
                {
                    UIFloatMenu.Instance.Create(m_lbNickName.font, 25, "查看", "加为好友");  
                }
			});
        }
        else
        {
            if (UIFloatMenu.Instance.IsOpen && UIFloatMenu.Instance.target == gameObject)
            {
                UIFloatMenu.Instance.Hide();
            }
            else
            {
                UIFloatMenu.Instance.Show();
            }  
        }
        // Handler and target are rebound on every click, so the one menu acts for whichever row
        // was clicked last; add-friend is disabled for oneself and existing friends, challenge for
        // oneself.
        UIFloatMenu.Instance.onSelectionChange = OnSelectionChange;
        UIFloatMenu.Instance.target = gameObject;

        UIFloatMenu.Instance.EnableItem("加为好友", m_iUserId != PlayerInfo.m_dwGameID && !SocialData.IsFriend(m_iUserId));
        UIFloatMenu.Instance.EnableItem("挑战", m_iUserId != PlayerInfo.m_dwGameID);
	}

    void OnSelectionChange(string item)
    {
        // Items are matched by their label text, so these strings must equal those given to
        // UIFloatMenu.Instance.Create.
        switch (item)
        {
            case "查看":
                {
                    CheckPlayeInfo();
                }
                break;
            case "加为好友":
                {
                    SocialData.SendAddFriend(m_iUserId, m_lbNickName.text);
                }
                break;
            case "挑战":
                {
                    this.Challenge();
                }
                break;
        }
    }

    void OnClickGetReward()
    {
    }
}
