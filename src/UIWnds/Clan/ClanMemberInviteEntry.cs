/*
 * Shows one candidate player in an invite list, with a button that sends a clan invitation and a
 * pop-up menu that can only view the player. Start wires the button's click to OnButtonInvite,
 * which builds an invitation for the viewer's own clan and passes it to ClanEventSender. Init
 * fills the labels from the player record. When flag 2 of the status is set it turns the button
 * into a grey, unclickable "invited" state, and it greys the labels when the status is zero.
 * Clicking the row creates, shows or hides the shared UIFloatMenu.
 */
using UnityEngine;

public class ClanMemberInviteEntry : ClientEntry<CMD_G_PlayerData>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ClanMemberInviteEntry";

    #region Properties

    public static Vector2 Size = new Vector2(400, 50);
	
    /// <summary>
    /// Static, shared by every invite row and exposed to the base through GetPressed.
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
    public UILabel lbLevel;
    public UILabel lbClass;
    public UILabel lbPower;
    public UIImageButton btnCtrl;
    public UISlicedSprite spBack;
	
	#endregion
	
    #region Mono

    void Start()
    {
        // The button's click arrives as an "OnButtonInvite" message on this row's game object, so
        // the button needs no handler script of its own.
        GlobalMethod.RegistObjectMessage(btnCtrl.gameObject, gameObject, "OnButtonInvite", UIButtonMessage.Trigger.OnClick, true);
    }

    void Update()
    {
    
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
        if (!UIFloatMenu.Instance)
        {
            AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", null, delegate(UIAtlas atlas, UISprite sp)
            {
                UIFloatMenu.Create(Unit.goTemp, atlas, "win_tangkuang", "bt_lv");
                UIFloatMenu.Instance.Create(lbName.font, 25, new string[] {
                    "查看",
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

        // Rebound on every click because one menu serves all rows.
        UIFloatMenu.Instance.onSelectionChange = OnSelectionChange;
        // target will be Unit.goTemp in Create function, here is the real target
        UIFloatMenu.Instance.target = gameObject;

        Toggle(UIFloatMenu.Instance.IsOpen);
    }

    void OnSelectionChange(string item)
    {
        CMD_G_PlayerData member = getData();

        Debug.Log("Selected: " + item + " on " + member.cF_NickName);
        switch (item)
        {
            case "查看":
                // Player records carry dwPlayerID, not the dwUserID used by member records.
                WndMasterInfo.SendMessage(member.dwPlayerID);
                break;
        }
    }
	
	void OnButtonInvite()
	{
		var data = getData();
		
		// The viewer is the sender, the clan is the viewer's own from ClanData.MyData, and the
		// target id and nickname come from this row.
		CMD_G_FightTeamMember_ARG temp = new CMD_G_FightTeamMember_ARG()
		{
			dwUserID = PlayerInfo.m_dwGameID,
			dwFTID = ClanData.MyData.ClanID,
			dwPlayerID = data.dwPlayerID,
            cNickName = data.cF_NickName
		};
	    ClanEventSender.Sender.SendInvitation(temp);
	}
	
	#endregion
	
	#region Custom
	
    public void Init(ClientData client, int id, CMD_G_PlayerData data)
    {
        // Registered under the slot id the caller passes in, keyed by dwPlayerID.
        base.Init(client, id, data.dwPlayerID);

        G_ClassStatus job = new G_ClassStatus();
        ScriptInfo.GetClassStatus(data.iF_Occupation, ref job);

        lbName.text = data.cF_NickName;
        lbLevel.text = data.iF_Grade.ToString();
        lbClass.text = Converter.Bytes2String(job.strName);
        lbPower.text = data.iF_FightingPower.ToString();
		// Flag 2 of iF_Status marks a player who was already invited: the collider is turned off
		// so the button cannot be clicked again, and the skin and caption change. Otherwise the
		// collider, skin and caption are set back explicitly, so the button's state depends only
		// on this record.
		if (ClientData.GetStatus(2, data.iF_Status))
		{
			btnCtrl.GetComponent<BoxCollider>().enabled = false;
			GlobalMethod.SetImageButtonSkin(btnCtrl, "bt_hui", "bt_hui", "bt_hui");
			btnCtrl.GetComponentInChildren<UILabel>().text = "已邀";
		}
		else
		{
			btnCtrl.GetComponent<BoxCollider>().enabled = true;
			GlobalMethod.SetImageButtonSkin(btnCtrl, "bt_lv", "bt_lv", "bt_cheng");
			btnCtrl.GetComponentInChildren<UILabel>().text = "邀";
		}
		
        // Unlike the member rows, greying here depends on the whole status being zero, and only
        // these four labels are recoloured.
        if (data.iF_Status == 0)
        {
            lbName.color = Color.grey;
            lbLevel.color = Color.grey;
            lbClass.color = Color.grey;
            lbPower.color = Color.grey;
        }
        else
        {
            lbName.color = NGUIMath.HexToColor(0x692a00ff);
            lbLevel.color = NGUIMath.HexToColor(0x692a00ff);
            lbClass.color = NGUIMath.HexToColor(0x692a00ff);
            lbPower.color = NGUIMath.HexToColor(0x692a00ff);
        }
    }
	
	#endregion
}
