/*
 * A charge window that lists purchasable tiers and routes a purchase to a payment path. Start
 * loads the entry prefab asynchronously, and its callback builds the list from the charge table.
 * Tiers at or above the configured pay limit are skipped, as are tiers whose product id does not
 * fit the build. CallPayEntry chooses between the platform SDK, SMS pay, a dedicated SDK pay, or a
 * selection dialog parented to this window's extra panel.
 */
using UnityEngine;
using System.IO;
using System;


public class ChargeWnd : MasterWnd
{
    public UIPanel pnClip;
    public UILabel lbDiamond;

    UIPanel pnDlg;

	// Use this for initialization
	void Start () 
    {
        Init();
        PrepareList();
        //添加一个Panel
        pnDlg = NGUITools.AddChild<UIPanel>(gameObject);
        // This extra child panel, moved -10 on z, is where CallPayEntry parents the payment
        // selection dialog.
        pnDlg.cachedTransform.localPosition = new Vector3(0, 0, -10);

    }

	// Update is called once per frame
	void Update () {
	
	}

    void PrepareList()
    {
        // The list is built only in the load callback, so AddChild can instantiate the prefab once
        // it is available.
        AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIUnit/ChargeEntry",
            delegate(GameObject go) {
                InitList(); });
    }

    void InitList()
    {
        //加载充值档次
        int[] ids = new int[100];
        int iCount = ScriptInfo.GetChargeList(ref ids);
        Debug.Log("GetChargeList: " + iCount);
        int j = 0;
        //充值限额
        String payMax = ResData.getString("PayMax","0");
        int i = 0;
        // TryParse leaves i at 0 when the setting does not parse, and 0 disables the limit. With
        // PayMax "500", tiers of 500 or more are hidden.
        int.TryParse(payMax, out i);
        try
        {
            Debug.Log("支付限额：" + i);
        }catch(Exception e)
        { }
        for (int k = 0; k < iCount; k++)
        {            
            G_ChargeData outdata = new G_ChargeData();
            ScriptInfo.G_GetChargeData(ids[k], ref outdata);
            if (i != 0 && outdata.iRMB >= i)
            {
                //超额充值不需要显示
                continue;
            }
            //判断是否有货币ID
            if (VersionDefine.sdkName == "zh_iap")
            {
                //为空则跳过
                if (String.IsNullOrEmpty(outdata.cProductID)) continue;
            }
            else
            {
                //非空则跳过
                if (!String.IsNullOrEmpty(outdata.cProductID)) continue;
            }

            // Only tiers that pass both filters reach this point. zh_iap builds list only tiers
            // with a product id, and other builds list only tiers without one.
            GameObject obj = AssetBundleLoader.AddChild("DynamicPrefabs/UIUnit/ChargeEntry", pnClip.gameObject);
            ChargeEntry entry = obj.GetComponent<ChargeEntry>();
            entry.Init(outdata);
            // Rows are spaced 80 units apart by j, which counts only the shown rows, so skipped
            // tiers leave no gaps. The third shown row lands at y -160.
            entry.transform.localPosition = new Vector3(0, -j * 80, 0);
            j++;
        }
        lbDiamond.text = TownMain.MasterInfo.iDiamond.ToString();
    }

    public override void UpdateDisplay(System.Object obj)
    {
        //更新钻石显示
        lbDiamond.text = TownMain.MasterInfo.iDiamond.ToString();
    }
 
    /// <summary>
    /// 支付开关
    /// </summary>
    /// <param name="iPID">商店ID</param>
    /// <param name="orderNo">生成的订单号</param>
    static public void CallPayEntry(int iPID, string orderNo, string exData = "")
    {
        G_ChargeData chargeInfo = new G_ChargeData();
        // A return of 1 means the tier id was found in the charge table.
        if (1 == ScriptInfo.G_GetChargeData(iPID, ref chargeInfo))
        {
            // Without a valid platform SDK, the path depends on the build: MM uses SMS pay;
            // Unicom, ZH_iapppay, or any non-empty PaySdk setting uses SDK pay; everything else
            // gets the selection dialog.
            if (!SdkControl.IsValid())
            {
                if (VersionDefine.m_SDKApp == ENUM_SDKAPP.MM)
                {
                    //仅适用于mm的短信支付
                    DlgPaySelection.DoSMSPay(chargeInfo.iRMB, orderNo);
                }
                else if (VersionDefine.m_SDKApp == ENUM_SDKAPP.Unicom
                    || VersionDefine.m_SDKApp == ENUM_SDKAPP.ZH_iapppay
                    || ResData.getString("PaySdk", String.Empty) != String.Empty)
                {
                    //专用平替支付
                    DlgPaySelection.DoSDKPay(iPID, chargeInfo.iRMB, orderNo);
                }
                else
                {
                    // This depends on the current Wnd being a ChargeWnd whose Start has already
                    // run, because pnDlg is created there.
                    DlgPaySelection.Create((Wnd as ChargeWnd).pnDlg.gameObject, chargeInfo.iRMB, orderNo);
                }
            }
            else
            {
                SdkControl.Pay(iPID, orderNo, exData);
            }
        }
        else
        {
            Debug.LogError("充值配置文件错误!");
            MessageBox.Show(MessageBox.MB.ERR, "配置文件错误!");
        }
    }

    static public void SendOrderInfo(string orderInfo)
    {
    }

    static public void Create()
    {
        CreateNew("WndCharge");
    }
}
