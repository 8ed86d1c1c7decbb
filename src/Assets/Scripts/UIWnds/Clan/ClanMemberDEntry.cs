/*
 * Shows one clan member as a row and drives a pop-up action menu for it. Init fills the labels
 * from the member record and from the clan base data in the ClientData, marks elites and the
 * captain, and greys the row when the member's flag 1 is off. A click creates, shows or hides the
 * single UIFloatMenu instance, points it at this row and enables items by who the member is.
 * Choosing an item goes to OnSelectionChange, which opens the member info, sends a friend request,
 * or asks for confirmation before a leader transfer or expulsion. Dragging the row, or deselecting
 * it elsewhere, closes the menu.
 */
using UnityEngine;

public class ClanMemberDEntry : ClientEntry<CMD_G_FightTeamMember>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ClanMemberDEntry";

    #region Properties

    public static Vector2 Size = new Vector2(500, 50);
	
	/// <summary>
	/// Static, so one dragged object is shared by every ClanMemberDEntry. The GetDragging override
	/// exposes it to the base class.
	/// </summary>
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

    /// <summary>
    /// Also static and shared by all rows of this class, exposed through GetPressed.
    /// </summary>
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
    public UILabel lbPost;
    public UILabel lbLevel;
	public UILabel lbClass;
    public UILabel lbPower;
    public UILabel lbDanote;
    public UILabel lbStay;
    public UILabel lbStatus;
	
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
            // On deselect the menu is hidden only when the last hit collider lies outside any
            // UIFloatMenu, so a press on the menu itself leaves it open. A null collider also
            // leaves it open.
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
        if (!UIFloatMenu.Instance)
        {
            // The menu does not exist yet, so it is built inside the atlas callback. The transfer
            // and expel items are added only when the clan window reports the viewer as leader.
            AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", null, delegate(UIAtlas atlas, UISprite sp)
            {
                UIFloatMenu.Create(Unit.goTemp, atlas, "win_tangkuang", "bt_lv");
                if ((MasterWnd.Wnd as ClanWndView).IsClanLeader)
                {
                    UIFloatMenu.Instance.Create(lbName.font, 25, new string[] {
                    "查看",
                    "加为好友",
                    "转让首领",
                    "逐出战队"
                });
                }
                else
                {
                    UIFloatMenu.Instance.Create(lbName.font, 25, new string[] {
                    "查看",
                    "加为好友"
                });
                }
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

        // One menu serves all rows, so the callback and target are rebound on every click and the
        // next selection acts on this row.
        UIFloatMenu.Instance.onSelectionChange = OnSelectionChange;
        // target will be Unit.goTemp in Create function, here is the real target
        UIFloatMenu.Instance.target = gameObject;

        CMD_G_FightTeamMember member = getData();
        if ((MasterWnd.Wnd as ClanWndView).IsClanLeader)
        {
            // The transfer and expel items exist only for leaders, and they are disabled on the
            // viewer's own row, so a leader cannot target themselves.
            UIFloatMenu.Instance.EnableItem("转让首领", member.dwUserID != PlayerInfo.m_dwGameID);
            UIFloatMenu.Instance.EnableItem("逐出战队", member.dwUserID != PlayerInfo.m_dwGameID);
        }
        // Adding a friend is disabled on the viewer's own row and for anyone SocialData already
        // lists as a friend.
        UIFloatMenu.Instance.EnableItem("加为好友", (member.dwUserID != PlayerInfo.m_dwGameID && !SocialData.IsFriend(member.dwUserID)));
        // Passes the menu's resulting open state to the base Toggle.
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
            case "转让首领":
                // The self check is repeated here, so choosing this action on one's own row does
                // nothing even if the item was enabled.
                if (member.dwUserID != PlayerInfo.m_dwGameID)
                {
                    // The request names the viewer as sender, the member's clan, and the member as
                    // target. It is not sent here; it goes to the confirm box along with the
                    // MasterMessage object and the "SendTransferClan" method name.
                    CMD_G_FightTeamMember_Transfer trn = new CMD_G_FightTeamMember_Transfer()
                    {
                        dwUserID = PlayerInfo.m_dwGameID,
                        dwFTID = member.dwFTID,
                        dwPlayerID = member.dwUserID
                    };
                    MessageBox.Show(MessageBox.MB.CONFIRM, "转让首领" + "&" + "是否将首领转让给" + member.cNickName + "？", MasterMessage.Instance.gameObject, "SendTransferClan", trn);
                }
                break;
            case "逐出战队":
                if (member.dwUserID != PlayerInfo.m_dwGameID)
                {
                    // Built the same way as the transfer request and passed to the confirm box
                    // with "SendFireClanMember".
                    CMD_G_FightTeamMember_Fire frm = new CMD_G_FightTeamMember_Fire()
                    {
                        dwUserID = PlayerInfo.m_dwGameID,
                        dwFTID = member.dwFTID,
                        dwPlayerID = member.dwUserID
                    };
                    MessageBox.Show(MessageBox.MB.CONFIRM, "逐出战队" + "&" + "是否将" + member.cNickName + "逐出战队？", MasterMessage.Instance.gameObject, "SendFireClanMember", frm);
                }
                break;
        }
    }

    #endregion
	
	#region Custom
	
    public void Init(ClientData client, CMD_G_FightTeamMember data)
    {
        // Registers the row with the base ClientEntry under slot 6, keyed by the member's user id.
        Init(client, 6, data.dwUserID);
		
        // The elite id list and the captain id come from slot 2 of the same ClientData.
        var factionData = client.GetData<CMD_G_FightTeamBase>(2);

        G_ClassStatus job = new G_ClassStatus();
        ScriptInfo.GetClassStatus(data.iOccupation, ref job);

        lbName.text = Converter.RealTrim(ref data.cNickName);
        lbLevel.text = data.iGrade.ToString();
		lbClass.text = Converter.Bytes2String(job.strName);
        lbPower.text = data.iFightingPower.ToString();
        lbDanote.text = GlobalMethod.FormatValue(data.iContributeGross);
        lbStay.text = ClientData.GetStatus(0, data.iStatus) ? "守" : "闲";
        // These are the defaults for non-elites; the loop below overwrites them only when the
        // member's id is found in dwElite. The captain label also needs the id to be in dwElite,
        // so a captain missing from that list shows as an ordinary member.
        lbPost.text = "普通";
        lbStatus.text = "空闲";
        foreach (uint id in factionData.dwElite)
        {
            if (id == data.dwUserID)
            {
                lbStatus.text = "出战";
                if (id == factionData.dwBossUID)
                {
                    lbPost.text = "队长";
                }
                else
                {
                    lbPost.text = "精英";
                }
                break;
            }
        }

        // Flag 1 of iStatus picks the colour: the hex colour when set, grey when clear. Every
        // UILabel under the row gets it, not only the fields above.
        Color col = ClientData.GetStatus(1, data.iStatus) ? NGUIMath.HexToColor(0x692a00ff) : Color.grey;

        UILabel[] labels = GetComponentsInChildren<UILabel>();
        foreach (UILabel lb in labels)
        {
            lb.color = col;
        }
    }
	
	#endregion
}
