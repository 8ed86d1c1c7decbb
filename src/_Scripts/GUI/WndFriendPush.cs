/*
 * Lists the suggested friends held in SocialData.mFriendsPush and lets the user send a friend
 * request to all of them at once. Start sends the request for suggestions and wires the all
 * button. UpdateDisplay runs InitDisplay, which loads the row prefab and then rebuilds the list
 * from mFriendsPush. Exiting closes this window and opens the friend list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WndFriendPush : SocialWnd
{
    public GameObject mUserList;
    public GameObject mButtonAll;
    // Use this for initialization
    void Start()
    {
        CMD_G_Friend_Push info = new CMD_G_Friend_Push();
        info.dwUserID = PlayerInfo.m_dwGameID;
        // The request carries only the local player's game ID.
        byte[] data = Converter.Struct2Bytes<CMD_G_Friend_Push>(info);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_PUSH);

        GlobalMethod.RegistObjectMessage(mButtonAll, this.gameObject, "ButtonAll", UIButtonMessage.Trigger.OnClick, true);
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    //----------------
    void PrepareInit()
    {
        // The row prefab is loaded first so initDisplay can instantiate rows from it by path.
        AssetBundleLoader.LoadPrefab("DynamicPrefabs/Social/PushList", (GameObject go) => 
        {
                initDisplay();
        });
    }
    void initDisplay()
    {
        // Rows are rebuilt from scratch, named by friend UID and placed 48 units apart downward
        // from y -16; for example, the third row sits at y -112.
        GlobalMethod.DestroyChildren(mUserList.transform);
        int index = 0;
        Debug.LogError(SocialData.mFriendsPush.Count);
        foreach (KeyValuePair<uint, object> p in SocialData.mFriendsPush)
        {
            var go = AssetBundleLoader.AddChild("DynamicPrefabs/Social/PushList", mUserList);
            go.name = ((CMD_G_FriendData)p.Value).dwF_UID.ToString();
            var ul = go.GetComponent<UserList>();
            ul.Create(SocialType.FriendPush, (CMD_G_FriendData)p.Value);
            go.transform.localPosition = new Vector3(226, -16 - index * 48, 0);
            index++;
        }
    }
    //--------------
    protected override IEnumerator InitDisplay()
    {
        PrepareInit();
        // Yielding 1 makes the coroutine wait one frame before it ends. The list itself appears
        // only when the prefab load callback runs.
        yield return 1;
    }

    public override void UpdateDisplay(object obj = null)
    {
        StartCoroutine(InitDisplay());
    }
    void ButtonAll()
    {
        if (SocialData.mFriendsPush.Count<=0)
        {
            Toast.Show(UILabelEx.Get("当前无好友可以添加"), null, "DynamicPrefabs/UIToast/Toast");
            return;
        }
        // Builds one request entry per suggested friend and sends them all as a single packet. An
        // empty list shows a toast instead and sends nothing.
        CMD_G_Friend_ARG[] info = new CMD_G_Friend_ARG[SocialData.mFriendsPush.Count];
        int index = 0;
        foreach (KeyValuePair<uint, object> p in SocialData.mFriendsPush)
        {
            CMD_G_Friend_ARG ai = new CMD_G_Friend_ARG();
            ai.dwUserID = PlayerInfo.m_dwGameID;
            ai.dwF_UID = ((CMD_G_FriendData)p.Value).dwF_UID;
            ai.cF_NickName = ((CMD_G_FriendData)p.Value).cF_NickName;
            info[index] = ai;
            index++;
        }
        byte[] data = Converter.Structs2Bytes<CMD_G_Friend_ARG>(info);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_REQUEST);
    }

    public override void OnButtonExit(GameObject go)
    {
        SocialWnd.Destroy();
        WndSocial.Create(SocialType.Friend);
    }
}
