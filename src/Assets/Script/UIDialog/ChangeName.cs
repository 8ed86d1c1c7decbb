/*
 * Dialog for using a rename item, either for the player's name or for the clan name, chosen by the
 * type passed to Show. The static m_ChangeType is set by Show and read by Init, OnOk and
 * UpdateInfo. OnOk validates the input, stores it in m_ChangeName and sends a use-item packet,
 * then destroys the dialog. UpdateInfo later writes the stored name into the local master or clan
 * data and shows a success toast, so it relies on OnOk having run first.
 */
using System;
using UnityEngine;

public class ChangeName : BaseDlg
{
    /// <summary>
    /// Limit for CalcStringCount of a clan name.
    /// </summary>
    private const int MaxClanNameLen = 18;
    
    public Item ObItem;
    public UILabel lbName;
    public UILabel lbTip;
    public UIInput InChangeName;
    public UIImageButton IBtOk;	
    public UIImageButton IBtCancel;
	
	/// <summary>
	/// Bounds for CalcStringCount of a player name; the toasts pair 4 and 10 with two and five
	/// Chinese characters.
	/// </summary>
	private const int MIN_NAME_SIZE = 4;
	private const int MAX_NAME_SIZE = 10;
	
	private const string Path = "DynamicPrefabs/UIDialog/ChangeName";
	private static ChangeName mInstance;
	
	/// <summary>
	/// Change type kept static so UpdateInfo, which has no instance, can still tell which name was
	/// changed.
	/// </summary>
	static int m_ChangeType;
	static string m_ChangeName;
    
    void Start()
    {
        GlobalMethod.RegistObjectMessage(IBtOk.gameObject, this.gameObject, "OnOk", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(IBtCancel.gameObject, this.gameObject, "OnCancel", UIButtonMessage.Trigger.OnClick, true);

        
    }
    
    
    void Update()
    {
    }
    //初始化UI
    private void Init(BagSlot slot)
    {
        ObItem.Init(slot.Obj.Data);
        ObItem.lbCnt.text = string.Empty;
        G_ItemBase gBase = ObItem.Base; 
        Item.InitName(lbName, ref gBase, 0);

        // Any type other than 17 or 18 leaves the tip label unchanged.
        if (m_ChangeType == 17)
        {
            lbTip.text = UILabelEx.Get("请输入修改后的用户名");
        }
        else if (m_ChangeType == 18)
        {
            lbTip.text = UILabelEx.Get("请输入修改后的战队名");
        }

    }
    
    //初始化打开界面
	public static void Show(BagSlot slot, int type)
	{
        // A null slot opens nothing and leaves m_ChangeType unchanged.
        if (slot)
        {
            m_ChangeType = type;
            AssetBundleLoader.LoadPrefab(Path, go =>
            {
                if (mInstance == null)
                {
                    mInstance = NGUITools.AddChild(Unit.goTemp, go).GetComponent<ChangeName>();
                }
                mInstance.Init(slot);
                mInstance.OnOpen();
            });
        }
	}
	
	
	/// <summary>
	/// The player-name branch updates both the master info and this player's own clan member
	/// record, so both views show the new name. The clan branch updates the team name in the clan
	/// info.
	/// </summary>
	public static void UpdateInfo()
	{
        if (m_ChangeType == 17)
        {//修改姓名
            CMD_G_MasterData MasterData = TownMain.GetMasterInfo();
            MasterData.cNickName = m_ChangeName;
            TownMain.SetMasterInfo(MasterData, true);

            CMD_G_FightTeamMember mMember = ClanData.MyData.GetData<CMD_G_FightTeamMember>(6, PlayerInfo.m_dwGameID);
            mMember.cNickName = m_ChangeName;
            ClanData.MyData[6, PlayerInfo.m_dwGameID] = mMember;

            Toast.Show(UILabelEx.Get("修改角色名字成功"), null, "DynamicPrefabs/UIToast/Toast");
        }//修改战队
        else if (m_ChangeType == MaxClanNameLen)
        {
            CMD_G_FightTeamBase baseInfo = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
            baseInfo.cFightTeamName = m_ChangeName;
            ClanData.MyData[ClanData.SDIC.INFO] = baseInfo;

            Toast.Show(UILabelEx.Get("修改战队名字成功"), null, "DynamicPrefabs/UIToast/Toast");
        }
    }
	//确认修改
	public void OnOk()
    {
        // A type other than 17 or 18 skips validation and is sent as-is.
        bool Result = true;

        if (m_ChangeType == 17)
        {
            if (!CheckLordsName(InChangeName.text))
            {
                Result = false;
            }
        }
        else if (m_ChangeType == 18)
        {
            ENUM_CHANGECLANNAMEERROR eRet = CheckClanName(InChangeName.text);
            if (eRet != ENUM_CHANGECLANNAMEERROR.NOERROR)
            {
                Result = false;
                Toast.Show(GSTR.dictClanNameTipsTxt[eRet], null, "DynamicPrefabs/UIToast/Toast");
            }
        }
        //通过改名操作
        if (Result)
        {
            m_ChangeName = InChangeName.text;
            CMD_G_UseItem mItem = new CMD_G_UseItem();
            mItem.dwUserID = PlayerInfo.m_dwGameID;
            mItem.iIndex = ObItem.Data.iIndex;
            mItem.iCount = ObItem.Data.iCount;
            mItem.sName = InChangeName.text;
            // The packet carries the slot index and the full stack count of the item together with
            // the new name.
            byte[] sendData = Converter.Struct2Bytes(mItem);
            HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_USE_ITEM);
            Destroy(this.gameObject);
        }
    }
	
	//姓名检查
	public bool CheckLordsName(string strLordsName)
	{
        CMD_G_MasterData Master = TownMain.GetMasterInfo();
        
		if(!ToolString.IsOnlyChineseLettersAndNums(strLordsName))
		{	
			Toast.Show("角色名创建不合法，请换个名字", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		
		if(!ToolString.CheckName(ToolString.strSensitiveCharacter,ref strLordsName))
		{
			Toast.Show("角色名包含敏感字符，请换个名字", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		
		if(!ToolString.IsVisibleText(strLordsName))
		{
			Toast.Show("角色名包含不可见字符，请换个名字", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		
		if(ToolString.CalcStringCount(strLordsName) < MIN_NAME_SIZE)
		{
			Toast.Show("角色名长度不能小于2个汉字或4个字母", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		
		if(ToolString.CalcStringCount(strLordsName) > MAX_NAME_SIZE)
		{
			Toast.Show("角色名长度不能大于5个汉字或10个字母", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		
		if(this.InChangeName.text == Master.cNickName)
		{
			Toast.Show("修改名字和自己名称一致", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		return true;
	}

    public ENUM_CHANGECLANNAMEERROR CheckClanName(string strClanName)
    {
        ENUM_CHANGECLANNAMEERROR eRet = ENUM_CHANGECLANNAMEERROR.NOERROR;
        // When there is no clan data a default struct is used, so the checks below never read
        // through null.
        CMD_G_FightTeamBase mClanBase = ClanData.MyData != null ? ClanData.MyData.GetData<CMD_G_FightTeamBase>() : default(CMD_G_FightTeamBase);
		
        // Returns the first failure in this order: not in a clan, not the leader, empty, too long,
        // same as the current name. NOERROR means the name passed.
        if (ClanData.MyData == null)
            eRet = ENUM_CHANGECLANNAMEERROR.CLAN_NOTJION;
        else if (mClanBase.dwBossUID != PlayerInfo.m_dwGameID)
            eRet = ENUM_CHANGECLANNAMEERROR.CLAN_NOTHEADER;
        else if (string.IsNullOrEmpty(strClanName))
            eRet = ENUM_CHANGECLANNAMEERROR.CLAN_EMPTY;
        else if (ToolString.CalcStringCount(strClanName) > MaxClanNameLen)
            eRet = ENUM_CHANGECLANNAMEERROR.CLAN_TOOLONG;
        else if (mClanBase.cFightTeamName == InChangeName.text)
            eRet = ENUM_CHANGECLANNAMEERROR.CLAN_SAME;

        return eRet;
    }

    //取消按钮
    public void OnCancel()
    {
        Destroy(this.gameObject);
    }
}
