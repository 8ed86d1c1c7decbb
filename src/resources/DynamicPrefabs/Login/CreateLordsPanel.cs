/*
 * Character-creation window. The player picks one of three profession buttons and a name, then
 * creates the character through ValidateServer. Profession numbers 1 to 3 match button indexes 0
 * to 2 and look up the static tables of name sprites, icon base names and introductions. Creation
 * is sent at once when the server is connected. Otherwise m_bClickCreate marks a pending request,
 * and a reconnect starts unless the state is NSNone. Once sent, the name and profession are kept
 * in the static RoleName and RoleOccupation.
 */
using System;
using UnityEngine;

public class CreateLordsPanel : MasterWnd
{
    const string WIN_PATH = "Login/CreateLordsPanel";
    const int MAX_NAME_SIZE = 10;
    public UILabel m_labelLordsIntro;
    public UIInput m_inputLordsName;

    /// <summary>
    /// 0 means no profession has been chosen yet; otherwise it is 1 to 3, one more than the button
    /// index.
    /// </summary>
    int m_eLordProfession = 0;

    public UISprite m_spLordsName;
    public GameObject m_btRandName;
    public GameObject m_btCreateLords;
    public GameObject m_btBack;

    public GameObject[] m_btLords = new GameObject[3];
    UISprite[] m_spLordsIcon = new UISprite[3];

    GameObject[] m_obLight = new GameObject[3];

    GameObject m_objSelectProfession;

    public static XMap<int, string> m_strLordName = new XMap<int, string>()
    {
        {(int)LordsProfession.Warrior, "txt_zhanshi"},
        {(int)LordsProfession.FirePriest, "txt_fashi"},
        {(int)LordsProfession.Hunter, "txt_lieshou"},
        {(int)LordsProfession.Archer, "txt_sheshou"},
    };
	/// <summary>
	/// Icon base names: adding 1 gives the selected sprite and adding 2 the unselected one.
	/// </summary>
	public static XMap<int, string> m_strLordIcon = new XMap<int, string>()
    {
        {(int)LordsProfession.Warrior, "win_zhanshi"},
        {(int)LordsProfession.FirePriest, "win_fashi"},
        {(int)LordsProfession.Hunter, "win_qiangnu"},
        {(int)LordsProfession.Archer, string.Empty},
    };
    public static XMap<int, string> m_strLordIntroduction = new XMap<int, string>()
    {
        {(int)LordsProfession.Warrior, "部落最勇猛的战士，对单体目标拥有无与伦比的杀伤力，并拥有强大的控场能力，自身生存能力出众."},
        {(int)LordsProfession.FirePriest, "精通元素与光明系的法师，在拥有毁灭性的群体杀伤力的同时，也拥有强大的辅助能力."},
        {(int)LordsProfession.Hunter, "诞生于部落森林的勇士，拥有最强的单体杀伤力，同时能够无视目标护甲，给目标造成巨大的伤害."},
        {(int)LordsProfession.Archer, "妖娆鬼魅的女刺客,擅长克敌与无形之中,冷血与无情的代表,出手迅如闪电,往往在不经意间给人以致命的一击,战场上永不可忽视的角色,高暴击,高输出职业."},
    };

    public static string RoleName = "主角";
    public static int RoleOccupation = 1;

    /// <summary>
    /// Static flag for a creation request that is waiting on the connection; Start and ResetData
    /// clear it.
    /// </summary>
    public static bool m_bClickCreate = false;
    private GameObject m_selectedLord;
    private string m_errorString;

	void  Start()
	{
		GlobalMethod.RegistObjectMessage(m_btRandName, this.gameObject, "ClickRandName", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btCreateLords, this.gameObject, "ClickCreateLords", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btBack, this.gameObject, "ClickBack", UIButtonMessage.Trigger.OnClick, true);
		for (int i = 0; i < m_btLords.Length; ++i)
		{
			GlobalMethod.RegistObjectMessage(m_btLords[i], this.gameObject, "ClickLords", UIButtonMessage.Trigger.OnClick, true);
			m_spLordsIcon[i] = m_btLords[i].transform.FindChild("Background").GetComponent<UISprite>();
			// Adding an int to a string appends its digits, so button i shows the base name for
			// profession i + 1 followed by 2.
			m_spLordsIcon[i].spriteName = m_strLordIcon[i + 1] + 2;
			m_obLight[i] = m_btLords[i].transform.FindChild("Light/spLight").gameObject;
			m_obLight[i].SetActive(false);

			
		}
		
		InitWindow();
		m_bClickCreate = false;

		if (ValidateServer.GetNetState() != NetState.NSConnected && ValidateServer.GetNetState() != NetState.NSNone)
			ValidateServer.Connect(ValidateServer.m_strIP, ValidateServer.m_iPort, ValidateServer.m_iSid);
	}
	
	/// <summary>
	/// Awake runs before Start, so when the default profession is Barbarians, buttons 0 and 1 swap
	/// places before any selection. Their profession numbers do not change.
	/// </summary>
	void Awake()
	{
		switch (VersionDefine.m_defaultPro)
		{
			case LordsProfession.Barbarians:
				{
					Vector3 temp = m_btLords[1].transform.localPosition;
					m_btLords[1].transform.localPosition = m_btLords[0].transform.localPosition;
					m_btLords[0].transform.localPosition = temp;
				}
				break;
			default:
				break;
		}
	}
	
	void InitWindow()
    {
        m_inputLordsName.text = SubName(ToolString.RandChineseName());
        // The int overload of Random.Range excludes the upper bound, so the first profession is 1
        // or 2, never 3.
        LordsProfession eProfession = (LordsProfession)UnityEngine.Random.Range(1,3);
        SelectOneProfession((int)eProfession);
        // m_selectedLord is still null during the call above, so this first selection skips
        // resetting a previous icon.
        m_selectedLord = m_btLords[(int)eProfession - 1];
    }
	
	void ClickBack()
    {
        ServerListPanel.m_bBack = true;
        ServerListPanel.Create();
    }
	
	void ClickCreateLords()
	{
        if (CheckLordsName(m_inputLordsName.text))
        {
            NetState eNetState = ValidateServer.GetNetState();
            if (eNetState == NetState.NSConnected)
                SendLordInfo();
            else if (eNetState == NetState.NSNone)
                m_bClickCreate = true;
            else
            {
                m_bClickCreate = true;
            ValidateServer.Connect(ValidateServer.m_strIP, ValidateServer.m_iPort, ValidateServer.m_iSid);
            }
		}
		
	}

    public void SendLordInfo()
    {
        ValidateServer.SendCreateLordInfo(PlayerInfo.m_validate.iUserID, m_inputLordsName.text, m_eLordProfession);
        RoleName = m_inputLordsName.text;
        RoleOccupation = m_eLordProfession;

    }

	void ClickRandName()
	{
		string strLordsName = ToolString.RandChineseName();
        m_inputLordsName.text = SubName(strLordsName);
	}

    /// <summary>
    /// Keeps at most the first five characters, so a seven-character name becomes its first five.
    /// </summary>
    string SubName(string strName)
    {
        int iMaxNameLength = 5;
        if ((strName.Length) > iMaxNameLength)
            strName = strName.Substring(0, iMaxNameLength);
        return strName;
    }
	 
	/// <summary>
	/// 检测玩家角色的名字
	/// </summary>
	/// <param name="strLordsName">玩家选择的名字</param>
	/// <returns></returns>
	public bool CheckLordsName(string strLordsName)
	{
		//检查名字是否合法
		if (!ToolString.IsOnlyChineseLettersAndNums(strLordsName))
		{
			Toast.Show("角色名创建不合法，请换个名字", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		
		//检测敏感字符
		if (!ToolString.CheckName(ToolString.strSensitiveCharacter, ref strLordsName))
		{
            Toast.Show("角色名包含敏感字符，请换个名字", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}

		if (!ToolString.IsVisibleText(strLordsName))
		{
			Toast.Show("角色名包含不可见字符，请换个名字", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		// CalcStringCount must be from 1 to MAX_NAME_SIZE (10), inclusive.
		if (ToolString.CalcStringCount(strLordsName) < 1)
		{
            Toast.Show("角色名长度不能小于2个汉字或4个字母", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		if (ToolString.CalcStringCount(strLordsName) > MAX_NAME_SIZE)
		{
			Toast.Show("角色名长度不能大于5个汉字或10个字母", null, "DynamicPrefabs/UIToast/Toast");
			return false;
		}
		return true;
	}
	
	public static void Create()
    {
        Create(WIN_PATH);
    }

    /// <summary>
    /// Any other button shows a toast and keeps the current profession, but still becomes
    /// m_selectedLord.
    /// </summary>
    void ClickLords(GameObject param)
    {
        if (param == m_btLords[0])
            SelectOneProfession(1);
        else if (param == m_btLords[1])
		    SelectOneProfession(2);
		else if (param == m_btLords[2])
			SelectOneProfession(3);
        else
            Toast.Show("敬请期待~~~", null, "DynamicPrefabs/UIToast/Toast");

        m_selectedLord = param;
    }

    /// <summary>
    /// Choosing the current profession again does nothing. Otherwise the previous button's icon
    /// goes back to its 2 variant and its light is hidden. Then the new button shows its 1 variant
    /// and its light, and the intro text and name sprite follow the new profession. For example,
    /// switching from 1 to 3 resets index 0 and lights index 2.
    /// </summary>
    void SelectOneProfession(int eProfession)
    {
        if (eProfession == m_eLordProfession)
        {
            return;
        }

        if (m_selectedLord != null && m_eLordProfession != 0)
        {
            int index = m_eLordProfession - 1;
            m_spLordsIcon[index].spriteName = (string)m_strLordIcon[(int)m_eLordProfession] + 2;
            m_obLight[index].SetActive(false);
        }

        m_eLordProfession = eProfession;
		
        int Index = eProfession - 1;
		m_spLordsIcon[Index].spriteName = (string)m_strLordIcon[eProfession] + 1;
		m_obLight[Index].SetActive(true);
        m_labelLordsIntro.text =  m_strLordIntroduction[m_eLordProfession];
		m_spLordsName.spriteName =  m_strLordName[m_eLordProfession];
    }
    /// <summary>
    /// Resets login scene data.
    /// </summary>
    public static void ResetData()
    {
        RoleName = "主角";
        RoleOccupation = 1;
        m_bClickCreate = false;
    }
}
