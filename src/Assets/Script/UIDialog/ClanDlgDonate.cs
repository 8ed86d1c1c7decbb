/*
 * Builds the clan donation dialog with three offers side by side: a variable amount of food, one
 * unit of a table-defined item, and a fixed diamond amount. `Start` reads the donation tables to
 * fill each column, then hides the diamond column. The food amount lives in `mAmount` and is only
 * written through the `AmountiFood` setter. That setter clamps the value and refreshes the input
 * box and the food contribution label, so minus, plus, max and typed input all share that path.
 * The donate buttons check local resources and then send the request through `ClanEventSender`.
 */
using System.Text;
using UnityEngine;


public class ClanDlgDonate : BaseDlg
{
    /// <summary>
    /// Step used by the minus and plus buttons, and also the lowest amount the `AmountiFood` setter
    /// allows.
    /// </summary>
    const int FoodPerAdd = 1000;
	public UIImageButton btnDonateFood;
	public UIImageButton btnDonateCard;
    public UIImageButton btnDonateDiamond;
    public UIButton btnMinus;
    public UIButton btnPlus;
    public UIButton btnMax;
    public UILabel lbcurrentFood;
    public UILabel lbcurrentItemNum;
    public UILabel lbcurrentDiamond;
    public UILabel lbDailyDiamondNum;
    public UILabel lbDonateItemNum;
    public UILabel lbDonateDiamond;
    public UILabel lbContribution1;
    public UILabel lbContribution2;
    public UILabel lbContribution3;
    public UISprite sp1;
    public UISprite sp2;
    public UISprite sp3;
	public UIInput inputAmount;
	public UIButton btnExit;
	public ResSlot slotFood;
	public ResSlot slotDiamond;
	public ItemSlot slotItem;
	/// <summary>
	/// Scans donation table rows from index 1 upward until the lookup returns 0. It returns the
	/// `iDonateType` of the first row whose `iDonateID` is 3, or 0 if the scan ends without a
	/// match.
	/// </summary>
	static public int ClanDonateItemID
	{
		get
		{
			int itemid = 0;
			int i = 1;
			for (;; i++)
			{
				G_FightTeamDonate data = new G_FightTeamDonate();
				if (FightTeamStructs.G_GetFightTeamDonate(i, ref data) == 0)
					break;
				if (data.iDonateID == 3)
				{
					itemid = data.iDonateType;
					break;
				}
			}
			return itemid;
		}
	}

	private int donateItem;
	public static int DailyDiamondNum = 0;
	const int AmountiItemNum = 1;
	/// <summary>
	/// Overwritten in `Start` from value range 1400, so the 10 here only holds until then.
	/// </summary>
	int AmountiDiamond = 10;
	public int AmountiFood
	{
		get { return mAmount;}

		// Clamps to at least `FoodPerAdd`, then to at most the player's food. The upper clamp runs
		// second, so it wins when food is below 1000: with 500 food, any value ends as 500. With
		// 5000 food, 300 becomes 1000 and 9000 becomes 5000.
		private set
		{
			CMD_G_MasterData mInfo = TownMain.GetMasterInfo();
			int amount = value;
			if (amount < FoodPerAdd)
				amount = FoodPerAdd;
			if (amount > mInfo.iFood)
				amount = mInfo.iFood;
			mAmount = amount;
			inputAmount.text = mAmount.ToString();
			G_FightTeamDonate data = new G_FightTeamDonate();
			FightTeamStructs.G_GetFightTeamDonateEx((int)E_FightTeamEventType.donateResouce, (int)E_TeamResouce.food, ref data);
            // The contribution shown is the clamped amount times the food donation rate, truncated
            // by the int cast.
            lbContribution1.text = "[692A00]"+UILabelEx.Get("获得的贡献值:") + "[-][0E7300]" + (int)(mAmount * data.fDonateDeg)+"[-]";
            
		}
	}

	int mAmount = 0;
	void Start()
	{
		donateItem = ClanDonateItemID;
        G_ValueRange gvr = new G_ValueRange();
        ScriptInfo.GetValueRange(1400, ref gvr);
        // The range's minimum is stored as a negative number, so negating it gives the positive
        // diamond cost.
        AmountiDiamond = (int)(-gvr.fMinVal);
		// Set before `InitDonateFrame`, so the food contribution computed there uses the clamped
		// starting amount.
		AmountiFood = 20000;
		GlobalMethod.RegistObjectMessage(btnDonateFood.gameObject, gameObject, "OnButtonDonateFood", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnDonateCard.gameObject, gameObject, "OnButtonDonateItem", UIButtonMessage.Trigger.OnClick);
        GlobalMethod.RegistObjectMessage(btnDonateDiamond.gameObject, gameObject, "OnButtonDonateDiamond", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnMinus.gameObject, gameObject, "OnButtonMinus", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnPlus.gameObject, gameObject, "OnButtonPlus", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnMax.gameObject, gameObject, "OnButtonMax", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnExit.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick);
        lbDonateDiamond.text = "[0E7300]" + AmountiDiamond + "[-]"+"[692A00]" + UILabelEx.Get("钻石") + "[-]";
		G_FightTeamDonate data = new G_FightTeamDonate();
		FightTeamStructs.G_GetFightTeamDonateEx((int)E_FightTeamEventType.donateResouce, (int)E_TeamResouce.diamond, ref data);
        // The daily diamond limit is the table limit plus the VIP contribution privilege value.
        // This label is cleared again at the end of `Start`.
        lbDailyDiamondNum.text = UILabelEx.Format("[692A00]每天可捐献{0}次[-]", data.iDailyLimit + (int)VIPData.GetPrivilegeByType(E_VIP_Define.VIP_PRIVILEGE_CONTRIBUTE).fPriProperty);

		// The food and diamond frames only fill the owned-count label. Their contribution labels
		// come from the setter, or stay empty.
		InitDonateFrame(sp1, lbcurrentFood, lbContribution1, (int)E_FightTeamEventType.donateResouce, (int)E_TeamResouce.food);
		InitDonateFrame(sp2, lbcurrentItemNum, lbContribution2, (int)E_FightTeamEventType.donateItem, donateItem);
        InitDonateFrame(sp3, lbcurrentDiamond, lbContribution3, (int)E_FightTeamEventType.donateResouce, (int)E_TeamResouce.diamond);
		slotFood.AddObj((int)E_TeamResouce.food);
		// Blanks the slot's count text so only the icon shows.
		slotFood.GetComponentInChildren<UILabel>().text = string.Empty;
		slotDiamond.AddObj((int)E_TeamResouce.diamond);
		slotDiamond.GetComponentInChildren<UILabel>().text = string.Empty;
		CMD_G_ItemData dataItem = new CMD_G_ItemData();
		dataItem.iID = donateItem;
		dataItem.iCount = AmountiItemNum;
		slotItem.AddObj(dataItem);
		slotItem.Obj.lbCnt.text = string.Empty;

		// Disables the diamond column: hides its button, greys its slot and clears the labels
		// written above. The diamond click handler is still registered.
		btnDonateDiamond.gameObject.SetActive(false);
        GlobalMethod.SetGameObjectColor(slotDiamond.gameObject, Color.grey);
        lbDonateDiamond.text = string.Empty;
        lbDailyDiamondNum.text = string.Empty;
        lbContribution3.text = string.Empty;
	}

	void Update()
	{
	
	}

	/// <summary>
	/// Fills one column from the donation row matching (`type`, `id`). Resource columns take their
	/// name from `GWord.dictResType` and their owned count from master data. The item column takes
	/// its name from the item base and its count from `MasterItem`, and only that branch writes the
	/// per-donation cost and contribution labels.
	/// </summary>
	void InitDonateFrame(UISprite sprite, UILabel labelcount, UILabel labelconbu, int type, int id)
	{
		G_FightTeamDonate data = new G_FightTeamDonate();
		FightTeamStructs.G_GetFightTeamDonateEx(type, id, ref data);
		string text = string.Empty;
		int hasCount = 0;
		float contribution = 0.0f;
		if (type == (int)E_FightTeamEventType.donateResouce)
		{
			GWord.dictResType.TryGetValue(id, out text);
			CMD_G_MasterData mData = PlayerData.MyData.GetData<CMD_G_MasterData>((int)E_PlayerData.PD_MASTER);
			hasCount = TownMain.GetDataByType(ref mData, id);
			if (id == (int)E_TeamResouce.food)
				contribution = AmountiFood * data.fDonateDeg;
			else
                contribution = AmountiDiamond * data.fDonateDeg;
		}
		else if (type == (int)E_FightTeamEventType.donateItem)
		{
			text = Converter.Bytes2String(Item.GetBase(id).szName);
			hasCount = MasterItem.GetItemCount(id);
            contribution = AmountiItemNum * data.fDonateDeg;
            lbDonateItemNum.text = UILabelEx.Format("每次捐献消耗\\n[0E7300]{0}[-]{1}", AmountiItemNum, UILabelEx.Get(text));
            labelconbu.text = UILabelEx.Format("战队获得[0E7300]{0}[-]数量：[0E7300]{1}[-]\\n获得的贡献值：[0E7300]{2}[-]", UILabelEx.Get(text), AmountiItemNum, contribution);
		}
        // Every column gets its owned-count label, whichever branch ran.
        labelcount.text = string.Format(UILabelEx.Get("拥有数量：")+"[-][0E7300]{0}[-]", hasCount);
	}

	void OnButtonDonateFood()
	{
        // The `!= 0` check refuses a donation when the player has no food. That case can reach
        // here because the setter lets the amount fall to 0.
        if (TownMain.MasterInfo.iFood >= AmountiFood && TownMain.MasterInfo.iFood != 0)
        {
            CMD_G_FightTeam_Donate donate = new CMD_G_FightTeam_Donate();
            donate.dwUserID = (uint)PlayerInfo.m_dwGameID;
            donate.dwFTID = (uint)ClanData.MyData.ClanID;
            donate.iFood = AmountiFood;
            ClanEventSender.Sender.SendClanDonateFood(donate);
        }
        else
        {
            StringBuilder str = new StringBuilder(UILabelEx.Get("捐献失败"));
            str.Append("，").Append("食物不足，无法捐献");
            Toast.Show(str.ToString(),null);
        }
	}

	void OnButtonDonateItem()
	{
		LackRes res = new LackRes() { iType = (int)E_GoodsType.good_item, iID = donateItem, iCount = AmountiItemNum };
		LackRes[] liLackRes = new LackRes[] { res };
		// The confirmation opens only when `CalcLackResource` returns true for one unit of the
		// donation item. Confirming calls `OnDonateItem`, which sends the request.
		if (MasterData.CalcLackResource(ref liLackRes, true))
		{
            MessageBox.Show(MessageBox.MB.CONFIRM,
                UILabelEx.Format("捐献道具&此次捐献需要消耗1个{0}，是否确认捐献？", UILabelEx.Get(Converter.Bytes2String(Item.GetBase(donateItem).szName))),
                gameObject, "OnDonateItem");
		}
	}
    void OnButtonDonateDiamond()
    {
        StringBuilder str = new StringBuilder(UILabelEx.Get("捐献失败"));

        // Looks up the lowest VIP grade that has the contribution privilege; players below it get
        // a toast and nothing is sent.
        int grade = VIPData.GetVipGradeByPrivilegeType(E_VIP_Define.VIP_PRIVILEGE_CONTRIBUTE);
        if (grade > VIPData.GetGrade())
        {
            Toast.Show(string.Format("需要VIP{0}才可以进行钻石捐献，请提升您的VIP等级", grade), null);
        }
        else if (TownMain.MasterInfo.iDiamond >= AmountiDiamond)
        {
            CMD_G_FightTeam_Donate donate = new CMD_G_FightTeam_Donate();
            donate.dwUserID = (uint)PlayerInfo.m_dwGameID;
            donate.dwFTID = (uint)ClanData.MyData.ClanID;
            donate.iDiamod = AmountiDiamond;
            ClanEventSender.Sender.SendClanDonateDiamond(donate);
        }
        else 
        {
            str.Append("，").Append("钻石不足，无法捐献");
            Toast.Show(str.ToString(), null);
        }
    }

	void OnDonateItem()
	{
		CMD_G_FightTeam_Donate donate = new CMD_G_FightTeam_Donate();
		donate.dwUserID = (uint)PlayerData.MyData.UserID;
		donate.dwFTID = (uint)ClanData.MyData.ClanID;
		donate.iItemID = donateItem;
		donate.iItemNum = AmountiItemNum;
		ClanEventSender.Sender.SendClanDonateItem(donate);
	}

	/// <summary>
	/// Goes through the setter's clamp: from 1000, subtracting gives 0, which is raised back to
	/// 1000.
	/// </summary>
	void OnButtonMinus()
	{
		AmountiFood -= FoodPerAdd;
	}

	void OnButtonPlus()
	{
		AmountiFood += FoodPerAdd;
	}

	/// <summary>
	/// Requests all the player's food. If that is under 1000, the setter still ends at the full
	/// food total, because the upper clamp runs last.
	/// </summary>
	void OnButtonMax()
	{
		CMD_G_MasterData mInfo = TownMain.GetMasterInfo();
		AmountiFood = mInfo.iFood;
	}

	/// <summary>
	/// Text that does not parse as an int is ignored. Parsed values are clamped by the setter,
	/// which also rewrites the input box with the clamped number.
	/// </summary>
	void OnSubmit( string text )
	{
		int result;
		if (int.TryParse(text, out result))
		{
			AmountiFood = result;
		}
	}

	static public void Show(GameObject parent)
	{
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/ClanDlgDonate");
	}

    /// <summary>
    /// Refreshes only the three owned-count labels from current master data. Amounts and
    /// contribution labels are left as they are.
    /// </summary>
    public override void UpdateDisplay()
    {
        lbcurrentFood.text = "[692A00]" + UILabelEx.Get("拥有数量：") + "[-][0E7300]" + TownMain.MasterInfo.iFood.ToString() + "[-]";
        lbcurrentItemNum.text = "[692A00]" + UILabelEx.Get("拥有数量：") + "[-][0E7300]" + MasterItem.GetItemCount(donateItem).ToString()+"[-]";
        lbcurrentDiamond.text = "[692A00]" + UILabelEx.Get("拥有数量：") + "[-][0E7300]" + TownMain.MasterInfo.iDiamond.ToString() + "[-]";
    }
}
