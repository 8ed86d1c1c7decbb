/*
 * Shows one pet head in a selectable list and reports clicks. The static mPetHeadSlot holds the
 * selected slot across all instances, so selecting a slot greys the previous one and calls this
 * slot's callback with its head ID.
 */
using UnityEngine;

public class PetHeadSlot : MonoBehaviour{

    public UISprite spHead = null;
    public GameObject goMark = null;
 

    int headID = 0;
    static PetHeadSlot mPetHeadSlot = null;
    public delegate void CallBack(int id);
    CallBack callBack = null;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    // set head icon
    public void SetHead(int id,bool bSelect,bool bUse ,CallBack cb)
    {
        headID = id;
        callBack = cb;
        G_PetAddition info = new G_PetAddition();
        ScriptInfo.GetPetAddition(headID, ref info);

        // The atlas loads asynchronously; the sprite check skips the update if the sprite is gone
        // by then, and the selection color is applied only after loading.
        AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + info.iTID, spHead, delegate(UIAtlas atlas, UISprite sp) {
            if (sp)
            {
                sp.atlas = atlas;
                sp.MakePixelPerfect();
                SetColor(bSelect);
            }
        });

        goMark.SetActive(bUse);

        if (bSelect)
            mPetHeadSlot = this;
    }

    // set color of husk
    public void SetColor(bool bSelect)
    {
        spHead.color = bSelect ? new Color(1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f);
    }

    /// <summary>
    /// Clicking the slot that is already selected does nothing and does not call the callback.
    /// </summary>
    void OnClick()
    {
        // release old
        if (mPetHeadSlot != null && mPetHeadSlot == this)
            return;

        if (mPetHeadSlot != null)
            mPetHeadSlot.SetColor(false);
        // set color
        SetColor(true);
        // set new 
        mPetHeadSlot = this;
        // call back
        if (callBack != null)
            callBack(headID);
    }

}
