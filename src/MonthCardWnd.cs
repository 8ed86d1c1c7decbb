/*
 * Shows a month card panel with the daily reward, total days, days left and diamonds ready to
 * collect, plus buttons to claim, buy or renew. Values come from script value ranges and from
 * activity 4101's network data, whose iActiveQuanity is shown as the days left and decides both
 * whether claiming is allowed and whether buying reads as a purchase or a renewal. Clicks are
 * wired by message name in Start, and each action ends in a command sent over the game network.
 */
using UnityEngine;
using System.Collections;

public class MonthCardWnd : MasterWnd
{
    public GameObject mEveryDayObj;
    public GameObject mGetDiamondObj;
    public GameObject mLeftDayObj;
    public GameObject mTotalDayObj;
    public GameObject mGetGiftBtn;
    public GameObject mGetGiftBtnOnly;
    public GameObject mBuyBtn;

    void Start()
    {
        // Each click sends the named message to this window's GameObject, which is how the private
        // Click methods below get called.
        GlobalMethod.RegistObjectMessage(mGetGiftBtn, gameObject, "ClickGetGift", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mBuyBtn, gameObject, "ClickBuy", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mGetGiftBtnOnly, gameObject, "ClickGetGiftOnly", UIButtonMessage.Trigger.OnClick, true);

        mGetGiftBtnOnly.SetActive(false);
    }

    /// <summary>
    /// Redraws the counters every frame, so they follow changes in the activity's network data.
    /// </summary>
    void Update()
    {
        UpDateDisPlay();
    }

    protected override IEnumerator InitDisplay()
    {
        //总共天数
        G_ValueRange timaData = new G_ValueRange();
        ScriptInfo.GetValueRange(4400, ref timaData);
        G_ValueRange rewardData = new G_ValueRange();
        ScriptInfo.GetValueRange(4401, ref rewardData);

        mEveryDayObj.GetComponent<Number>().SetValue(rewardData.fMaxVal.ToString());
        // Both totals are the upper bounds of their ranges, e.g. the daily reward field shows
        // fMaxVal of range 4401.
        mTotalDayObj.GetComponent<Number>().SetValue(timaData.fMaxVal.ToString());

        var activityData1 = ActivitiesData.GetByID(4102);
        // Without activity 4102, the buy and regular claim buttons are hidden and only the
        // standalone claim button is shown.
        if (activityData1 == null)
        {
            mBuyBtn.gameObject.SetActive(false);
            mGetGiftBtn.gameObject.SetActive(false);
            mGetGiftBtnOnly.gameObject.SetActive(true);
        }

        var activityData = ActivitiesData.GetByID(4101);
        var data = activityData.GetNetData();

        //总奖励阶段
        if (data.iActiveStatus == 2 || data.iActiveQuanity <= 0)
        {
            mGetDiamondObj.GetComponent<Number>().SetValue("0");
        }
        else
        {
            mGetDiamondObj.GetComponent<Number>().SetValue(rewardData.fMaxVal.ToString());

        }
        UpDateDisPlay();
        yield return null;
    }

    void ClickGetGift()
    {
        var activityData = ActivitiesData.GetByID(4101);
        var data = activityData.GetNetData();
        // Claiming needs at least one remaining day; otherwise a toast is shown and nothing is
        // sent.
        if (data.iActiveQuanity <= 0)
        {
            Toast.Show(UILabelEx.Get("你没有奖励可领取，别太贪心！"), null, "DynamicPrefabs/UIToast/Toast");
            return;
        }

        CMD_G_MonthCardReward cmd = new CMD_G_MonthCardReward();
        cmd.dwUserID = TownMain.GetMasterInfo().dwUserID;

        byte[] bytes = Converter.Struct2Bytes(cmd);
        HandleGameNetMessage.SendNetData(bytes, CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_REWARD);
    }

    void ClickBuy()
    {
        //花费
        G_ValueRange valuerange = new G_ValueRange();
        // The upper bound of range 4402, cast to int, is the price shown in the confirmation box.
        ScriptInfo.GetValueRange(4402, ref valuerange);

        var activityData = ActivitiesData.GetByID(4101);
        var data = activityData.GetNetData();
        // The MessageBox sends SureBuy to this GameObject when the player confirms either prompt.
        if (data.iActiveQuanity <= 0)
        {
            MessageBox.Show(MessageBox.MB.F_CONFIRM, UILabelEx.Format("购买月卡&是否花费{0}购买月卡？", GlobalMethod.CalcCostStringColor((int)valuerange.fMaxVal, "[2dcf22]")), gameObject, "SureBuy");
        }
        else
        {
            MessageBox.Show(MessageBox.MB.F_CONFIRM, UILabelEx.Format("续费月卡&是否花费{0}续费月卡？", GlobalMethod.CalcCostStringColor((int)valuerange.fMaxVal, "[2dcf22]")), gameObject, "SureBuy");

        }

    }

    void SureBuy()
    {
        // Purchase and renewal both send this renew command, with only the user ID set.
        CMD_G_MonthCardRenew cmd = new CMD_G_MonthCardRenew();
        cmd.dwUserID = TownMain.GetMasterInfo().dwUserID;

        byte[] bytes = Converter.Struct2Bytes(cmd);
        HandleGameNetMessage.SendNetData(bytes, CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_RENEW);
    }

    void ClickGetGiftOnly()
    {
        // Unlike ClickGetGift, this sends the reward request without checking the remaining days.
        CMD_G_MonthCardReward cmd = new CMD_G_MonthCardReward();
        cmd.dwUserID = TownMain.GetMasterInfo().dwUserID;

        byte[] bytes = Converter.Struct2Bytes(cmd);
        HandleGameNetMessage.SendNetData(bytes, CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_REWARD);
    }

    public void UpDateDisPlay()
    {
        var activityData = ActivitiesData.GetByID(4101);
        var data = activityData.GetNetData();

        G_ValueRange rewardData = new G_ValueRange();
        ScriptInfo.GetValueRange(4401, ref rewardData);

        //总奖励阶段
        if (data.iActiveStatus == 2 || data.iActiveQuanity <= 0)
        {
            mGetDiamondObj.GetComponent<Number>().SetValue("0");
        }
        else
        {
            mGetDiamondObj.GetComponent<Number>().SetValue(rewardData.fMaxVal.ToString());

        }

        // Negative counts display as 0, e.g. iActiveQuanity -1 shows "0".
        if (data.iActiveQuanity > 0)
            mLeftDayObj.GetComponent<Number>().SetValue(data.iActiveQuanity.ToString());
        else
            mLeftDayObj.GetComponent<Number>().SetValue("0");
    }
}
