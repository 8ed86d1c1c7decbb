/*
 * One day in the sign-in calendar. Start wires the button and scales the icon by Day.
 * OnButtonSignIn asks for the reward only when Day matches the login record's current day and the
 * reward is still unclaimed; otherwise it shows a toast. Setting Stat switches the mark, icon and
 * button sprites among the four states.
 */
using UnityEngine;

public class SignInEntry : Unit
{
    public enum STAT
    {
        Invalid,
        Valid,
        Received,
        Expired,
    }

    public UISprite spIcon;
    public UIImageButton btnSignIn;
    public GameObject goMark;
    public int Day;

    STAT mStat;
    void Start()
    {
		GlobalMethod.RegistObjectMessage(this.btnSignIn.gameObject, this.gameObject, "OnButtonSignIn", UIButtonMessage.Trigger.OnClick, true);
        // The icon grows with Day by a factor of 0.5 + Day/10, so day 1 gives 0.6 and day 5 gives
        // 1.0.
        spIcon.cachedTransform.localScale = new Vector3(
            spIcon.cachedTransform.localScale.x * (0.5f + Day/2.0f/5.0f),
            spIcon.cachedTransform.localScale.y * (0.5f + Day/2.0f/5.0f), 1);
    }

	void Update()
    {
    }

	void OnButtonSignIn()
	{
		CMD_G_DailyLogin log = PlayerData.MyData.GetData<CMD_G_DailyLogin>(10);
		// Only today's entry can claim; other days show a toast.
		if (log.iCurrent == Day)
		{
			// A bReward of 0 means unclaimed, and the request is sent through MasterMessage with
			// argument 0.
			if (log.bReward == 0)
				MasterMessage.Send("SendRequestSignInReward", 0);
			else
				Toast.Show(UILabelEx.Get("今日的奖励已领取"), null, "DynamicPrefabs/UIToast/Toast");
		}
		else
		{
			Toast.Show(UILabelEx.Get("只能领取今天的奖励"), null, "DynamicPrefabs/UIToast/Toast");
		}
	}
	public STAT Stat
    {
        get { return mStat; }
        set
        {
            mStat = value;
            switch (mStat)
            {
                case STAT.Invalid:
                    goMark.SetActive(false);
                    spIcon.gameObject.SetActive(true);
                    spIcon.spriteName = "icon_baoxiang3";
                	btnSignIn.normalSprite = "bt_hui";
					btnSignIn.hoverSprite = "bt_hui";
					btnSignIn.pressedSprite = "bt_hui";
                    break;
                case STAT.Valid:
					goMark.SetActive(false);
					spIcon.gameObject.SetActive(true);
					spIcon.spriteName = "icon_baoxiang1";
                	btnSignIn.normalSprite = "bt_lv";
					btnSignIn.hoverSprite = "bt_lv";
					btnSignIn.pressedSprite = "bt_cheng";
                    break;
                // Received and Expired both hide the button and show the mark; they differ only in
                // the mark text.
                case STAT.Received:
					goMark.SetActive(true);
					goMark.GetComponentInChildren<UILabel>().text = UILabelEx.Get("已领取");
					spIcon.spriteName = "icon_baoxiang2";
                    btnSignIn.gameObject.SetActive(false);
                    break;
                case STAT.Expired:
					goMark.SetActive(true);
					goMark.GetComponentInChildren<UILabel>().text = UILabelEx.Get("已签到");
					spIcon.spriteName = "icon_baoxiang2";
                    btnSignIn.gameObject.SetActive(false);
                    break;
            }
        	// Runs after each state so the button shows its new normal sprite at once, even while
        	// it is hidden.
        	btnSignIn.target.spriteName = btnSignIn.normalSprite;
        }
    }
}
