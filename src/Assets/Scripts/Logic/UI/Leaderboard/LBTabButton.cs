/*
 * Switches between leaderboard tabs and keeps exactly one tab button highlighted. The static
 * m_Active is shared by every button: a click restores the previous active button's background to
 * "bt_lv", highlights itself with "bt_cheng", and tells WndLeaderboard to change tab. The button
 * named "BtLevel" claims the highlight at Start when none is set.
 */
using UnityEngine;

public class LBTabButton : MonoBehaviour
{
    public WndLeaderboard.EActiveLeaderboard m_Tab;
    public WndLeaderboard m_Window = null;

    /// <summary>
    /// Shared by all tab buttons, so only one is highlighted at a time.
    /// </summary>
    private static LBTabButton m_Active = null;

    private void Start()
    {
        if (null == m_Active && "BtLevel" == this.name) {
            m_Active = this;
            UISprite backgroud = this.transform.FindChild("Background").GetComponent<UISprite>();
            backgroud.spriteName = "bt_cheng";
        }
    }

    void OnClick()
    {
        if (null != m_Window) {
            // Clicking the already active tab resets its sprite to "bt_lv" and then immediately
            // back to "bt_cheng", so it stays highlighted.
            if (null == m_Active) {
                m_Active = this;
            }
            else {
                UISprite LastSprite = m_Active.transform.FindChild("Background").GetComponent<UISprite>();
                LastSprite.spriteName = "bt_lv";

                m_Active = this;
            }
            UISprite Sprite = this.transform.FindChild("Background").GetComponent<UISprite>();
            Sprite.spriteName = "bt_cheng";
            m_Window.ChangeTab(m_Tab);
            // Closes any open row menu, since it belongs to the previous tab's rows.
            UIFloatMenu.Close();
        }
    }
}
