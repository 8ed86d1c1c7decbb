/*
 * One row of the charge list: Init shows diamonds, price and an optional gift item, and the buy
 * button sends a charge request for the row's iPID once the SDK reports the game state. For one
 * SDK name the button first checks the SMS pay totals stored in PlayerPrefs against daily and
 * monthly limits.
 */
using UnityEngine;

public class ChargeEntry : Obj<G_ChargeData>
{
    public const float width = 700f;
    public const float height = 80f;

    /// <summary>
    /// PlayerPrefs keys; the two amount keys are read in OnBtnBuy, each defaulting to 0.
    /// </summary>
    public const string KEY_PAY_M = "MM-PAY-MONTH";
    public const string KEY_PAY_M_AMNT = "MM-PAY-MONTH-AMOUNT";
    public const string KEY_PAY_D = "MM-PAY-DAY";
    public const string KEY_PAY_D_AMNT = "MM-PAY-DAY-AMOUNT";

    public const int MM_DAY_LIMIT = 200;
    public const int MM_MONTH_LIMIT = 2000;

    public UIImageButton btnBuy;

    public UILabel lbDiamond;
    public UILabel lbRMB;

    public UISprite spItemIcon;
    public UILabel lbItemNum;

    void Start()
    {
   
    }

    void Update()
    {
   
    }

    void OnBtnBuy()
    {
        Debug.LogError("----------------1111111SdkControl.SDKStat = " + SdkControl.SDKStat);
        if (SdkControl.SDKStat == SdkControl.Status.Game)
        {
            Debug.LogError("----------------22222222");
            if (VersionDefine.sdkName == "MM")
            {
                //调用MM充值模块
                int mmMonthFee = PlayerPrefs.GetInt(KEY_PAY_M_AMNT, 0);
                int mmDayFee = PlayerPrefs.GetInt(KEY_PAY_D_AMNT, 0);
                // Reaching either limit, e.g. 200 for the day, opens a message box instead: its
                // first callback starts DlgPaySelection SMS pay and its second still sends the
                // charge request. The return keeps the request from also being sent below.
                if (mmDayFee >= MM_DAY_LIMIT || mmMonthFee >= MM_MONTH_LIMIT)
                {
                    MessageBox.Show(MessageBox.MB.CONFIRM, UILabelEx.Get("温馨提示&因您本日/月短信充值金额可能已超出上限，如需继续充值请点击去网页充值。&去网页充值&取消"), delegate{
                            DlgPaySelection.DoSMSPay();
                        }, delegate{
                            Debug.LogError("----------------33333333");
                            MasterMessage.Send("SendChargeRequest", Data.iPID);
                        });
                    return;
                }
            }
            Debug.LogError("----------------444444444");
            MasterMessage.Send("SendChargeRequest", Data.iPID);
        }
    }

    public override void Init(G_ChargeData data)
    {
        base.Init(data);

        lbDiamond.text = data.iDiamond + " + " + data.iExtern;
        int rmbRate;
        // An unparsable charge.rate falls back to 1. Example: iRMB 6 with a rate of 10 shows 60
        // followed by the unit.
        if (!int.TryParse(ResData.getString("charge.rate", "1"), out rmbRate))
        {
            rmbRate = 1;
        }
        string unit = ResData.getString("charge.unit", " " + UILabelEx.Get("元"));
        lbRMB.text = (data.iRMB * rmbRate).ToString() + unit;

        if (data.iGoodNum > 0)
        {
            // 赠送 XX
            G_ItemBase gItemBase = new G_ItemBase();
            ScriptInfo.GetItemBase(data.iGoodId, ref gItemBase);
            spItemIcon.spriteName = ChatInput.BytesToString(gItemBase.szIcon);
            spItemIcon.MakePixelPerfect();

            lbItemNum.text = "X" + data.iGoodNum;
        }
        else
        {
            // Without a gift, the gift icon and count are hidden.
            spItemIcon.gameObject.SetActive(false);
            lbItemNum.gameObject.SetActive(false);
        }
    }
}
