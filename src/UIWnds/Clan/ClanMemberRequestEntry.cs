/*
 * Shows one pending join request with agree and disagree buttons and a pop-up menu that can only
 * view the applicant. Start routes each button's click to OnButtonAgree or OnButtonDisagree. Each
 * handler sends an employ or a disagree message through MasterMessage, naming the viewer, the
 * viewer's clan and the applicant. Init fills name, level, class, rank and power, looking up the
 * class and rank names through ScriptInfo. Clicking the row creates, shows or hides the shared
 * UIFloatMenu.
 */
using UnityEngine;

public class ClanMemberRequestEntry : ClientEntry<CMD_G_FightTeamMember>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ClanMemberRequestEntry";

    #region Properties
	
	/// <summary>
	/// These static fields are shared across all request rows; the overrides expose them to the
	/// base ClientEntry.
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
    public UILabel lbRank;
    public UILabel lbPower;
    public UIImageButton btnAgree;
    public UIImageButton btnDisagree;
	
	#endregion
	
    #region Mono

    void Start()
    {
        // Both registrations target this row's game object, so the clicks arrive as messages named
        // after the handler methods.
        GlobalMethod.RegistObjectMessage(btnAgree.gameObject, gameObject, "OnButtonAgree", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnDisagree.gameObject, gameObject, "OnButtonDisagree", UIButtonMessage.Trigger.OnClick, true);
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

        // One menu serves every row, so the callback and target are rebound on each click.
        UIFloatMenu.Instance.onSelectionChange = OnSelectionChange;
        // target will be Unit.goTemp in Create function, here is the real target
        UIFloatMenu.Instance.target = gameObject;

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
        }
    }
	
	void OnButtonAgree()
	{
		// Both handlers read the row's data when clicked and take the clan id from
		// ClanData.MyData, which must be non-null here.
		var data = getData();
		
		CMD_G_FightTeam_Employ temp = new CMD_G_FightTeam_Employ()
		{
			dwUserID = PlayerInfo.m_dwGameID,
			dwFTID = ClanData.MyData.ClanID,
			dwPlayerID = data.dwUserID
		};
	    // Sent by method name through MasterMessage; the row itself does not change here.
	    MasterMessage.Send("SendClanEmploy", temp);
	}
	
	void OnButtonDisagree()
	{
		var data = getData();
		
		CMD_G_FightTeam_Disagree temp = new CMD_G_FightTeam_Disagree()
		{
			dwUserID = PlayerInfo.m_dwGameID,
			dwFTID = ClanData.MyData.ClanID,
			dwPlayerID = data.dwUserID
		};
	    MasterMessage.Send("SendClanDisagree", temp);
	}
	
	#endregion
	
	#region Custom

    public void Init(ClientData client, CMD_G_FightTeamMember data)
    {
        // Registered under slot 9, keyed by the applicant's user id.
        Init(client, 9, data.dwUserID);

        // Class and rank names come as byte data from ScriptInfo tables and are decoded by
        // Converter.Bytes2String. Nothing here changes label colours.
        G_ClassStatus job = new G_ClassStatus();
        G_RankStatus rank = new G_RankStatus();
        ScriptInfo.GetClassStatus(data.iOccupation, ref job);
        ScriptInfo.GetRankStatus(data.iRank, ref rank);

        lbName.text = data.cNickName;
        lbLevel.text = data.iGrade.ToString();
        lbClass.text = Converter.Bytes2String(job.strName);
        lbRank.text = Converter.Bytes2String(rank.strName);
        lbPower.text = data.iFightingPower.ToString();
    }
	
	#endregion
}
