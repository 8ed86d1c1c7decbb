/*
 * Announcement popup created with a flag that says whether the daily sign-in window should follow
 * it. Init casts its parameter to bool, shows the first announcement from global data table 103
 * and adds a collider to the list's parent. On destroy it checks three things: the sign-in
 * function is on, the daily-login record's bReward is 0, and the flag was set. If all hold, it
 * opens WndDaily and returns without calling base.OnDestroy.
 */
using UnityEngine;

public class GameAnnouncementPanel : PopupWnd
{
    public UIButton btnClose;
    public UITextListEx m_lbAnnouncement;
    bool m_bOpenDaily = false;
    public bool OpenDaily
    {
        get { return m_bOpenDaily; }
    }
    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnClose.gameObject, this.gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);
        InitCollider(this.gameObject, "OnClose", true);
        Unit.CreateSubPanel(this.gameObject);
    }
    void Update () 
	{
	    
	}
    protected override void Init(object param)
    {
        InitPanel((bool)param);
        base.Init(param);
    }

    protected override void OnDestroy()
    {
        if (MainUI.GetFunc(MainUI.FUNC.SignIn) && PlayerData.MyData != null)
        {
            if(PlayerData.MyData.GetData<CMD_G_DailyLogin>(10).bReward == 0 && m_bOpenDaily)
            {
                MasterWnd.Create("WndDaily");
                return;
            }
        }
        base.OnDestroy();
    }
    public static new void Create(bool bOpenDaily)
    {
        PopupWnd.Create("DynamicPrefabs/Login/GameAnnouncementPanel", bOpenDaily, false);
    }
    
    void InitPanel(bool bOpenDaily)
    {
        UpdateDisplay();
        m_bOpenDaily = bOpenDaily;
        BoxCollider boxCollider = NGUITools.AddWidgetCollider(m_lbAnnouncement.transform.parent.gameObject);
        // Adding -z to the centre sets its z to zero; for example, a centre of (4,2,-3) becomes
        // (4,2,0).
        boxCollider.center += new Vector3(0, 0, -boxCollider.center.z);
    }
    public void UpdateDisplay()
    {
        XMap<long, System.ValueType> dict = PlayerData.GlobalData.GetDict(103);
        foreach(CMD_G_Announcement v in dict.Values)
        {
            m_lbAnnouncement.Add(v.cContent);
            break;
        }
    }
    public new static void Destroy()
    {
        if (PopupWnd.Instance != null)
            GameObject.Destroy(PopupWnd.Instance.gameObject);
    }
}
