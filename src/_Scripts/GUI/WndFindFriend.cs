/*
 * A small input dialog for adding a player by name to either the friend list or the blacklist.
 * Show loads the prefab under WndSocial/Panel, destroys any earlier instance held in the static
 * wnd, and calls Init with the chosen type. The left button sends the matching request with the
 * typed text and closes the dialog. The other two buttons only close it.
 */
using UnityEngine;

public class WndFindFriend : BaseWnd
{
    public static GameObject wnd = null;
    //_________________
    public UILabel mLabelTitle;
    public UIInput mInput;
    public GameObject mButtonRight;
    public GameObject mButtonLeft;
    public GameObject mButtonExit;

    SocialType mType;
    // Use this for initialization
    void Start()
    {
        GlobalMethod.RegistObjectMessage(mButtonLeft, this.gameObject, "ButtonLeft", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mButtonRight, this.gameObject, "ButtonRight", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mButtonExit, this.gameObject, "ButtonExit", UIButtonMessage.Trigger.OnClick, true);
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    public void Init(SocialType type)
    {
        mType = type;
        if (type == SocialType.BlackList)
            mLabelTitle.text = "添加黑名单";
        else
            mLabelTitle.text = "添加好友";
    }
    void ButtonLeft()
    {
        // The request passes 0 as its first argument along with the typed label text. The dialog
        // is destroyed right after sending, without waiting for a reply.
        if (mType == SocialType.BlackList)
            SocialData.SendAddBackList(0, mInput.label.text);
        else
            SocialData.SendAddFriend(0, mInput.label.text);
        Destroy(gameObject);
    }
    void ButtonRight()
    {
        Destroy(gameObject);
    }
    void ButtonExit()
    {
        Destroy(gameObject);
    }
    
    //___________________________
    public static void Show(SocialType type = SocialType.Friend)
    {
        AssetBundleLoader.AddChild(GameObject.Find("WndSocial/Panel"), "DynamicPrefabs/Social/WndFindFriend", null, (GameObject go) =>
        {
            // Keeps a single dialog: any earlier instance still referenced by wnd is destroyed
            // before the new one is stored.
            if (wnd != null)
            {
                GameObject.Destroy(wnd);
                wnd = null;
            }
            wnd = go;
            wnd.name = "WndFindFriend";
            var wn = wnd.GetComponent<WndFindFriend>();
            if (wn != null)
                wn.Init(type);
        });
    }
    
}
