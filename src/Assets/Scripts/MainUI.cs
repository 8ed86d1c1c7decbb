/*
 * Wires the town buttons to open windows through MasterWnd.Create, some by method name through
 * GlobalMethod.RegistObjectMessage and some through UIEventListener. Feature gating uses OpenGrade
 * to look up the open level by type and compares it with the master's grade. UpdateLayout,
 * reachable from static code through Singleton, gates only the clan button, while GetFunc answers
 * for the FUNC values.
 */
using UnityEngine;

/// <summary>
/// 城镇主界面：功能按钮按领主等级开启（功能开启表 G_FunctionOpen）
/// </summary>
public class MainUI : MonoBehaviour
{
    /// <summary>
    /// 功能，值为功能开启表的开启类型
    /// </summary>
    public enum FUNC
    {
        Design = 1,     //铁匠铺：图纸、材料
        SignIn = 4,     //每日签到
        ElmPower = 5,   //元素之力
    }

    /// <summary>
    /// Clan open type, kept apart from FUNC and read only by UpdateLayout.
    /// </summary>
    const int FUNC_TYPE_CLAN = 10;  //战队

    public static MainUI Singleton;

    public UIButton btnClan;
    public UIButton btnPet;
    public UIButton btnLeaderboard;
    // 领主: 详情(再去强化、元素之力), 背包, 天赋, 称号, 布阵, 签到, 镶嵌, 增益; 宠物的增益
    public UIButton btnMaster, btnItem, btnTalent, btnTitle, btnArray, btnDaily, btnEmbed, btnBuff, btnPetBuff;
    public UIButton btnDragonIsland;
    public UIButton btnDragonBall;
    public UIButton btnHelp;
    public PromptList promptList;

    void Awake()
    {
        // Set in Awake so static code such as UpdateLayout can reach this object.
        Singleton = this;
    }

    void Start()
    {
        // Handlers are bound by method-name strings, so renaming OnButtonClan and the others
        // breaks these bindings without a compile error.
        GlobalMethod.RegistObjectMessage(btnClan.gameObject, gameObject, "OnButtonClan", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnPet.gameObject, gameObject, "OnButtonPet", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnLeaderboard.gameObject, gameObject, "OnButtonLeaderboard", UIButtonMessage.Trigger.OnClick, true);
        OpenOnClick(btnMaster, "MasterDetail");
        OpenOnClick(btnItem, "WndItem");
        OpenOnClick(btnTalent, "MasterTalent");
        OpenOnClick(btnTitle, "MasterTitle");
        OpenOnClick(btnArray, "MasterArray");
        OpenOnClick(btnDaily, "WndDaily");
        OpenOnClick(btnEmbed, "MasterEmbed");
        OpenOnClick(btnBuff, "BuffList");
        OpenOnClick(btnPetBuff, "PetBuffList");
        GlobalMethod.RegistObjectMessage(btnDragonIsland.gameObject, gameObject, "OnButtonDragonIsland", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnDragonBall.gameObject, gameObject, "OnButtonDragonBall", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnHelp.gameObject, gameObject, "OnButtonHelp", UIButtonMessage.Trigger.OnClick, true);
        GuidePrompt.PromptPanel = promptList.gameObject;
        // Applies the gating once at start; later level changes need another call to UpdateLayout.
        UpdateLayout(null);
    }

    static void OpenOnClick(UIButton btn, string wnd)
    {
        // Assigning onClick replaces any handler already on the button; each lambda keeps its own
        // window path.
        UIEventListener.Get(btn.gameObject).onClick = go => MasterWnd.Create(wnd);
    }

    /// 战队按钮: 有战队时打开战队信息, 否则打开战队列表
    void OnButtonClan()
    {
        MasterWnd.Create(ClanData.MyData != null ? "WndClanInfo" : "WndClanList");
    }

    /// 宠物按钮: 宠物窗口
    void OnButtonPet()
    {
        MasterWnd.Create("Pet/WndPet");
    }

    /// 排行榜按钮
    void OnButtonLeaderboard()
    {
        MasterWnd.Create("WndLeaderboard");
    }

    /// 龙岛按钮
    void OnButtonDragonIsland()
    {
        MasterWnd.Create("DragonIsland/DragonIslandWnd");
    }

    /// 龙珠按钮
    void OnButtonDragonBall()
    {
        MasterWnd.Create("DragonBall/WndDragonBall");
    }

    /// 帮助按钮
    void OnButtonHelp()
    {
        MasterWnd.Create("NewHelpWnd/NewHelp");
    }

    void OnDestroy()
    {
        if (Singleton == this)
            Singleton = null;
    }

    /// 功能开启的领主等级(功能开启表里没有的功能一开始就开启: 0)
    public static int OpenGrade(int iType)
    {
        G_FunctionOpen fo = new G_FunctionOpen();
        // A type missing from the table needs level 0, so it is open from the start. With a table
        // level of 15, grade 14 is closed and grade 15 is open.
        return ScriptInfo.GetFunctionOpenByType(iType, ref fo) == 0 ? 0 : fo.iOpenGrade;
    }

    static bool IsOpen(int iType)
    {
        return TownMain.GetMasterInfo().iGrade >= OpenGrade(iType);
    }

    public static bool GetFunc(FUNC func)
    {
        return IsOpen((int)func);
    }

    /// <summary>
    /// 数据变化后刷新主界面的按钮
    /// </summary>
    public static void UpdateLayout(object param)
    {
        // Does nothing while no MainUI exists, before Awake or after OnDestroy.
        if (Singleton == null)
            return;
        Singleton.btnClan.gameObject.SetActive(IsOpen(FUNC_TYPE_CLAN));
    }
}
