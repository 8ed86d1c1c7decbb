/*
 * A test component that, one frame after Start, submits a fixed prepaid-card payment request
 * through the payment library and logs the outcome. Req_Send fills the request fields with sample
 * values and calls the library. On a non-success result code, it logs a hint for each recognised
 * code, followed by the request URL and the raw result. Any exception from the call or from
 * reading the result is caught and logged.
 */
using UnityEngine;
using System.Collections;
using System;
using com.yeepay;

/**
 * 测试代码
 * 
 * **/
public class yeepay_test : MonoBehaviour 
{
    /// <summary>
    /// These request parameters are assigned in Req_Send just before the call, not through the
    /// inspector.
    /// </summary>
    private string p2_Order;              
    private string p3_Amt;
    private string p4_verifyAmt;
    private string p5_Pid;
    private string p6_Pcat;
    private string p7_Pdesc;
    private string p8_Url;
    private string pa8_cardNo;
    private string pa9_cardPwd;
    private string pa_MP;
    private string pa7_cardAmt;
    private string pd_FrpId;
    private string pr_NeedResponse;
    private string pz_userId;
    private string pz1_userRegTime;

    
    void Start() 
    {
        StartCoroutine(Req_Send());
    }

    void Update()
    {
    }

    IEnumerator Req_Send()
    {
        p2_Order = "yeepay_000001";         //商户生成的唯一的订单号，编号包括数字字母等字符组成。
        p3_Amt ="1";                        //支付金额。
        p4_verifyAmt = "1";                 //校验金额。
        p5_Pid = "product";                 //商品名称。
        p6_Pcat = "producttype";            //商品种类
        p7_Pdesc = "prodectdesc";           //商品描述。
        p8_Url = "http://localhost/callback.aspx";             //商户接受支付成功数据的地址。易宝支付处理完请求后，当前页面自动跳转到商户设置的地址
        pa_MP = string.Empty;               //商户扩展信息。该字段可按照с4.4传输方式提供相关信息，没有为空
        pa7_cardAmt = string.Empty;         //充值卡面额，如果是组合支付，则模式：503.33,203.33
        pa8_cardNo = string.Empty;          //充值卡号，如果是组合支付，则模式：111111111,222222222
        pa9_cardPwd = string.Empty;         //充值卡密码，如果是组合支付，则模式：111111111,222222222
        pd_FrpId = "SZX";                   //支付通道编码。商户选择通过何种渠道发起支付，本接口仅支持神州行卡支付，故选择固定"SZX"。
        pr_NeedResponse = "1";              //应答机制。"1": 为需要应答机制;
        pz_userId = "100001";               //易宝支付平台用户号。唯一确定商户的一个用户。”，建议规则："商户系统内的ID" + "商户号"。充值卡支付时此栏必填（风险控制）。
        pz1_userRegTime = "2009-01-01 00:00:00";//用户的商户系统的注册时间。

        // C# forbids yield return inside a try block that has a catch clause, so the single frame
        // delay sits before the try.
        yield return null;
        //开始请求
        try
        {
            // Every argument is a string, so a swapped position would still compile. The order
            // here must match the library method's parameter order.
            com.yeepay.nobankcardbean.SZXResult rs = com.yeepay.cmbn.SZX.AnnulCard(p2_Order, p3_Amt, p4_verifyAmt, p5_Pid,
                     p6_Pcat, p7_Pdesc, p8_Url, pa_MP, pa7_cardAmt, pa8_cardNo, pa9_cardPwd, pd_FrpId, pr_NeedResponse,
                    pz_userId, pz1_userRegTime);

            // Result codes are compared as strings, and "1" is treated as success.
            if (rs.R1_Code == "1")
            {
                UnityEngine.Debug.Log("非银行卡支付请求提交成功");
                UnityEngine.Debug.Log("<br>商户订单号:" + rs.R6_Order);
                UnityEngine.Debug.Log("<br><br>" + rs.ReqResult);
            }
            else
            {
                UnityEngine.Debug.Log("非银行卡支付请求提交失败 " + "[" + rs.R1_Code + "]" + rs.Rq_ReturnMsg);
                // Only the codes listed below get a specific hint. Any other code just gets the
                // generic failure line above.
                if (rs.R1_Code == "11")
                {
                    //请对以下错误提示及处理建议进行排查
                    UnityEngine.Debug.Log("-订单号重复");
                }
                else if (rs.R1_Code == "7")
                {
                    UnityEngine.Debug.Log("-卡密无效");
                }
                else if (rs.R1_Code == "61")
                {
                    UnityEngine.Debug.Log("-账户未开通");
                }
                else if (rs.R1_Code == "66")
                {
                    UnityEngine.Debug.Log("-支付金额有误");
                }
                else if (rs.R1_Code == "95")
                {
                    UnityEngine.Debug.Log("-支付方式未开通");
                }
                else if (rs.R1_Code == "112")
                {
                    UnityEngine.Debug.Log("-业务状态不可用，未开通此类卡业务");
                }
                else if (rs.R1_Code == "8001")
                {
                    UnityEngine.Debug.Log("-卡面额组填写错误");
                }
                else if (rs.R1_Code == "8002")
                {
                    UnityEngine.Debug.Log("-卡号密码为空或者数量不相等（使用组合支付时）");
                }
                //if request error,no data in the result
                UnityEngine.Debug.Log("<br><br>" + rs.ReqUrl);
                UnityEngine.Debug.Log("<br><br>" + rs.ReqResult);
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and not rethrown, so the coroutine simply ends.
            UnityEngine.Debug.Log(ex.ToString());
        }
    }
}
