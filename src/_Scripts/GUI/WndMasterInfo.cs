/*
 * Hosts another player's info window with three tabs (basic, flag and pet) chosen by checkboxes.
 * SendMessage asks the server for a player's data. Create and Show open the window only when none
 * is open, store it in the static mGo, and fill every tab through Init. A later Show call refills
 * the open window. mIsMove records the flag passed to SendMessage and is cleared on exit.
 */
using System;
using UnityEngine;

public class WndMasterInfo : SocialWnd
{
    private const float zOff = -20;
    public ViewPlayerBaseInfo ViewBase;
    public ViewPlayerFlagInfo ViewFlag;
    public ViewPlayerPetInfo ViewPet;
    public UICheckbox[] ckSwitch;
    public static bool mIsMove = false;
    public static GameObject mGo = null;
    // Use this for initialization
    void Start()
    {
        if(Unit.goTemp == null)
        {
            Unit.CreateSubPanel(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnActivate(bool bActive)
    {
        if (bActive)
        {
            foreach (var item in ckSwitch)
            {
                // The first checked box decides which view shows: ckBase, ckFlag or ckPet. A box
                // with any other name hides all three views, and with no box checked nothing
                // changes.
                if (item.isChecked)
                {
                    this.ViewBase.gameObject.SetActive(item.name == "ckBase");
                    this.ViewFlag.gameObject.SetActive(item.name == "ckFlag");
                    this.ViewPet.gameObject.SetActive(item.name == "ckPet");
                    break;
                }
            }
        }
    }
    public void Init(PVPUserInfo userInfo)
    {
        // All three views are switched on before their Init calls, and OnActivate then hides all
        // but the checked tab; for example, with ckFlag checked only ViewFlag stays visible.
        this.ViewBase.gameObject.SetActive(true);
        this.ViewFlag.gameObject.SetActive(true);
        this.ViewPet.gameObject.SetActive(true);
        this.ViewBase.Init(ref userInfo);
        this.ViewFlag.Init(ref userInfo);
        this.ViewPet.Init(userInfo);
        this.OnActivate(true);
    }
    public static void Create(PVPUserInfo userInfo = new PVPUserInfo(), GameObject parent = null, AssetBundleLoader.DelegateAdded onAdded = null)
    {
        // Does nothing while a window is open. With no parent given, it uses the first one that
        // exists of MasterWnd2, MasterWnd and WndBase, and creates no window if none of them
        // exists.
        if (null == mGo)
        {
            if (null == parent)
            {
                if (null != MasterWnd2.InstanceEx)
                {
                    parent = MasterWnd2.InstanceEx.gameObject;
                }
                else if (null != MasterWnd.Wnd)
                {
                    parent = MasterWnd.Wnd.gameObject;
                }
                else if (null != WndBase.wnd)
                {
                    parent = WndBase.wnd.gameObject;
                }
                else
                {
                    return;
                }
            }
            
            SocialWnd.CreateFixed("Social/WndMasterInfo", parent, userInfo
                , delegate(GameObject go)
                {
                    mGo = go;
                    // Placed at z -20 relative to its parent.
                    go.transform.localPosition = new Vector3(0, 0, zOff);
                    mGo.GetComponent<WndMasterInfo>().Init(userInfo);

                    if (onAdded != null)
                    {
                        onAdded(go);
                    }
                });
        }
    }
    public static void Show(float offset_x = 0, PVPUserInfo data = new PVPUserInfo())
    {
        if (mGo == null)
        {
            SocialWnd.Create("Social/WndMasterInfo", true, offset_x, (GameObject go) =>
            {
                mGo = go;
                mGo.transform.localPosition = new Vector3(0,0, zOff);
                var tweenPos = mGo.GetComponent<TweenPosition>();
                mGo.GetComponent<WndMasterInfo>().Init(data);
                if (tweenPos)
                {
                    // The tween starts from the window's current position, and its end point moves
                    // 3 units further along z; for example, a prefab target z of 0 becomes -3.
                    tweenPos.from = mGo.transform.localPosition;
                    tweenPos.to += new Vector3(0, 0, -3); //加3个单位的位移动画
                }
            });
        }
        else
        {
            mGo.GetComponent<WndMasterInfo>().Init(data);
        }
    }
    //拉去某位玩家的相关信息
    public static void SendMessage(uint userID, bool flag = false)
    {
        CMD_G_ANOTHER_ARG command = new CMD_G_ANOTHER_ARG();
        // Sends the local player's ID and the requested player's ID. mIsMove is set right after
        // sending.
        command.dwUserID = PlayerInfo.m_dwGameID;
        command.dwAnotherID = userID;
        byte[] data = Converter.Struct2Bytes<CMD_G_ANOTHER_ARG>(command);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_MASTER_ANOTHER_INFO);
        mIsMove = flag;
    }
    public override void OnButtonExit(GameObject go)
    {
        // mIsMove is reset before the base close runs, and any open tip is hidden afterwards.
        mIsMove = false;
        base.OnButtonExit(go);
        BaseTip.Hide();
    }
}
