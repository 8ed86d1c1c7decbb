/*
 * Exposes the clan this window shows, falling back to the player's own clan data on first access,
 * and sets the approval button's badge from the count of pending entries.
 */
using UnityEngine;

public class ClanWndView : ClanWndBase
{
    ClanData mClan;
    public ClanData CurrentClan
    {
        get
        {
            if (mClan == null)
            {
                mClan = ClanData.MyData;
            }
            return mClan;
        }
    }

    public bool IsClanLeader
    {
        get
        {
            return CurrentClan.IsClanLeader(PlayerInfo.m_dwGameID);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    protected void CalcStatus()
    {
        ButtonWnd applyTip = cachedTransform.Find("ClanViewFrame/Button3").GetComponent<ButtonWnd>();

        XMap<long, System.ValueType> data = CurrentClan.GetDict((int)ClanData.Category.LocationForApprove);
        int count = data != null ? data.Count : 0;

        // With a missing or empty approval list the badge gets a single space, so it looks blank
        // instead of showing zero; three pending entries show "3".
        applyTip.Tip = count == 0 ? " " : count.ToString();
    }

}
