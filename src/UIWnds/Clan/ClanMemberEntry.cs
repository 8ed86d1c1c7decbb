/*
 * Shows one clan member row with an income percentage and online status, and offers a pop-up menu
 * to view the member, add them as a friend or give them attempts. Init fills the labels from the
 * member record and clan base data, and picks the value range for the percentage by whether the
 * member is captain or elite. OnClick first works out whether giving is allowed, then creates,
 * shows or hides the single UIFloatMenu and binds it to this row. OnSelectionChange turns the
 * chosen item into a call on WndMasterInfo, SocialData or DragonIsland.
 */
using UnityEngine;

public class ClanMemberEntry : ClientEntry<CMD_G_FightTeamMember>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ClanMemberEntry";

    #region Properties

    public static Vector2 Size = new Vector2(500, 50);
	
	static GameObject mDragging;
	public static GameObject goDragging
	{
		get { return mDragging; }
		protected set { mDragging = value; }
	}
	
	public override GameObject GetDragging
	{
		get { return goDragging; }
		protected set { goDragging = value; }
	}

    static Unit mPressed;
    public static Unit goPressed
    {
        get { return mPressed; }
        protected set { mPressed = value; }
    }

    public override Unit GetPressed
    {
        get { return goPressed; }
        protected set { goPressed = value; }
    }

    #endregion
	
	#region UI

    public UILabel lbName;
    public UILabel lbStatus;
    public UILabel lbLevel;
    public UILabel lbPower;
    public UILabel lbDanote;
    public UILabel lbStay;
    public UILabel lbIncome;
	
	#endregion
	
    #region Mono

    void Start()
    {
        
    }

    void Update()
    {
    
    }

    void OnDrag(Vector2 delta)
    {
        if (UIFloatMenu.Instance && UIFloatMenu.Instance.IsOpen)
        {
            UIFloatMenu.Instance.Hide();
        }
    }

    protected override void OnSelect(bool selected)
    {
        if (!selected)
        {
            Collider col = UICamera.lastHit.collider;
            if (col && !NGUITools.FindInParents<UIFloatMenu>(col.gameObject) &&
                UIFloatMenu.Instance && UIFloatMenu.Instance.IsOpen)
            {
                UIFloatMenu.Instance.Hide();
            }
        }
    }

    void OnClick()
    {
        // Giving needs both the viewer's grade and the member's grade to reach iMasterGrade of
        // building 109. For example, with iMasterGrade 30, a viewer at 35 and a member at 28, the
        // second test fails and the item is disabled.
        var data = getData();
        G_Building clanBuildData = new G_Building();
        ScriptInfo.GetBuildingData(109, ref clanBuildData);
        CMD_G_MasterData selfMaster = TownMain.GetMasterInfo();
        bool canGive = !(selfMaster.iGrade < clanBuildData.iMasterGrade || data.iGrade < clanBuildData.iMasterGrade);
        if (!UIFloatMenu.Instance)
        {
            AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", null, delegate(UIAtlas atlas, UISprite sp)
            {
                UIFloatMenu.Create(Unit.goTemp, atlas, "win_tangkuang", "bt_lv");
                UIFloatMenu.Instance.Create(lbName.font, 25, new string[]
                {
                    "查看",
                    "加为好友",
                    "赠送次数"
                });
            });
        }
        else if (UIFloatMenu.Instance.IsOpen && UIFloatMenu.Instance.target == gameObject)
        {
            UIFloatMenu.Instance.Hide();
        }
        else
        {
            UIFloatMenu.Instance.Show();
        }
        // One menu serves all rows, so the callback and target are rebound to this row on each
        // click.
        UIFloatMenu.Instance.onSelectionChange = OnSelectionChange;

        // target will be Unit.goTemp in Create function, here is the real target
        UIFloatMenu.Instance.target = gameObject;

        // Disabled on the viewer's own row and for existing friends.
        UIFloatMenu.Instance.EnableItem("加为好友", (data.dwUserID != PlayerInfo.m_dwGameID && !SocialData.IsFriend(data.dwUserID)));
        UIFloatMenu.Instance.EnableItem("赠送次数", canGive);
        Toggle(UIFloatMenu.Instance.IsOpen);
    }

    void OnSelectionChange(string item)
    {
        CMD_G_FightTeamMember member = getData();

        Debug.Log("Selected: " + item + " on " + member.cNickName);
        switch (item)
        {
            case "查看":
                WndMasterInfo.SendMessage(member.dwUserID);
                break;
            case "加为好友":
                SocialData.SendAddFriend(member.dwUserID, member.cNickName);
                break;
            case "赠送次数":
                // Passes the member's grade along with the id. This item was enabled only if
                // canGive held when the menu was clicked open.
                DragonIsland.GiveFightMemberTimes(member.dwUserID, member.iGrade);
                break;
        }
    }

    #endregion
	
	#region Custom

    public void Init(ClientData client, CMD_G_FightTeamMember data)
    {
        Init(client, 6, data.dwUserID);

        // Supplies dwBossUID and the dwElite list used for the income factor.
        var factionData = client.GetData<CMD_G_FightTeamBase>(2);

        lbName.text = UILabelEx.Get(Converter.RealTrim(ref data.cNickName));
        lbStay.text = UILabelEx.Get(ClientData.GetStatus(0, data.iStatus) ? "守" : "闲");
        lbLevel.text = data.iGrade.ToString();
        lbPower.text = data.iFightingPower.ToString();
        lbDanote.text = GlobalMethod.FormatValue(data.iContributeGross);
        // The base factor is 1, shown as 100%. The captain gets range 3006's fMaxVal added without
        // any dwElite check; anyone else gets range 3005's fMaxVal only if listed in dwElite.
        float factor = 1;
        if (factionData.dwBossUID == data.dwUserID)
        {
            G_ValueRange valueData = new G_ValueRange();
            ScriptInfo.GetValueRange(3006, ref valueData);
            factor += valueData.fMaxVal;
        }
        else
        {
            G_ValueRange valueData = new G_ValueRange();
            ScriptInfo.GetValueRange(3005, ref valueData);
            foreach (uint id in factionData.dwElite)
            {
                if (id == data.dwUserID)
                {
                    factor += valueData.fMaxVal;
                    break;
                }
            }
        }
        // For example, an elite with fMaxVal 0.2 gets factor 1.2 and shows "120%", while a plain
        // member shows "100%". Format "0" rounds to a whole percent.
        lbIncome.text = (factor * 100).ToString("0") + "%";
        // Members with flag 1 set show a fixed online text; the others show the time since
        // iLastExitTime.
        if (ClientData.GetStatus(1, data.iStatus))
        {
            lbStatus.text = UILabelEx.Get("在线");
        }
        else
        {
            lbStatus.text = GlobalMethod.TimeFromNow(data.iLastExitTime);
        }

        // The same flag 1 picks the colour for every child UILabel.
        Color col = ClientData.GetStatus(1, data.iStatus) ? NGUIMath.HexToColor(0x692a00ff) : Color.grey;

        UILabel[] labels = GetComponentsInChildren<UILabel>();
        foreach (UILabel lb in labels)
        {
            lb.color = col;
        }
    }
	
	#endregion
}
