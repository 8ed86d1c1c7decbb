/*
 * An item slot for a leaderboard reward that either claims the reward or shows an item tip when
 * clicked. Create builds the slot from an index, item ID and count, then calls the caller's
 * callback. Init then records which ranking and which user the slot belongs to. On click, the
 * local player's own slot sends a reward request and records itself in mObjGetReward. Every other
 * slot shows the item's tooltip.
 */
using System;
using UnityEngine;

public class LeaderboardItemSlot : ItemSlot
{
    /// <summary>
    /// Stays 0 until Init runs, so the claim branch only matches a real user after Init.
    /// </summary>
    private uint mUserId = 0;
    private int mType = 0;
    /// <summary>
    /// Static and shared by all slots: it holds the slot that sent the latest reward request.
    /// </summary>
    public static LeaderboardItemSlot mObjGetReward = null;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected override void OnClick()
    {
        // Only the slot for the local master's own row sends a claim, for the ranking type given
        // to Init.
        if (mUserId == TownMain.GetMasterInfo().dwUserID) {
            LeaderboardItemSlot.mObjGetReward = this;
            CMD_G_TopReward temp_reword = new CMD_G_TopReward();
            temp_reword.dwUserID = mUserId;
            temp_reword.iType = mType;
            byte[] buf = Converter.Struct2Bytes<CMD_G_TopReward>(temp_reword);
            HandleGameNetMessage.SendNetData(buf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_REWARD);
        } else {
            if (bActivate) {
                this.Toggle(true);
            }
            BaseTip.Hide(null);
            Item item = this.Obj;
            if (item != null) {
                // Anchors the tooltip to the "Bg" child when it exists, otherwise to the slot
                // itself.
                Transform frame = this.cachedTransform.Find("Bg");
                if (null == frame) {
                    frame = this.cachedTransform;
                }
                item.ToolTip(Unit.goTemp, frame, true);
            }
            MasterWnd.Wnd.ShowItemTip(item);
        }
    }

    public static void Create(GameObject parent, int index, int id, int count, MSlot.DelegateCreated onCreated = null)
    {
        // The caller's callback runs first. Then, when count is 0 or less, the "Count" child is
        // hidden, which is what LBPlunderItem relies on by passing 0.
        Create<LeaderboardItemSlot>(parent, new CMD_G_ItemData() { iIndex = index, iID = id, iCount = count }, PATH, (MSlot slot) => {
            if (onCreated != null) {
                onCreated(slot);
            }
            Transform amount = slot.transform.FindChild("Count");
            if (amount != null && count <= 0) {
                amount.gameObject.SetActive(false);
            }
        });
    }

    public void Init(int iType, uint userId)
    {
        mUserId = userId;
        mType = iType;
    }
}
