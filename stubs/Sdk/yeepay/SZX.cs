// 替身: 易宝支付的非银行卡（神州行卡）支付接口 com.yeepay。
// 不连网：总是回答未支付（R1_Code "-1"）；只有测试自己把 SZX.Paid 设为 true 才回答提交成功（R1_Code "1"）。
using com.yeepay.nobankcardbean;

namespace com.yeepay.nobankcardbean
{
    public class SZXResult
    {
        public string R1_Code;
        public string R6_Order;
        public string Rq_ReturnMsg;
        public string ReqUrl;
        public string ReqResult;
    }
}

namespace com.yeepay.cmbn
{
    public class SZX
    {
        /// <summary>支付结果：只由测试设置，默认未支付</summary>
        public static bool Paid = false;

        public static SZXResult AnnulCard(string p2_Order, string p3_Amt, string p4_verifyAmt, string p5_Pid, string p6_Pcat,
            string p7_Pdesc, string p8_Url, string pa_MP, string pa7_cardAmt, string pa8_cardNo, string pa9_cardPwd,
            string pd_FrpId, string pr_NeedResponse, string pz_userId, string pz1_userRegTime)
        {
            SZXResult rs = new SZXResult();
            rs.R1_Code = Paid ? "1" : "-1";
            rs.R6_Order = p2_Order;
            rs.Rq_ReturnMsg = Paid ? "提交成功" : "未支付";
            rs.ReqUrl = "yeepay-stand-in:AnnulCard?p2_Order=" + p2_Order + "&p3_Amt=" + p3_Amt + "&pd_FrpId=" + pd_FrpId;
            rs.ReqResult = "r0_Cmd=AnnulCard\nr1_Code=" + rs.R1_Code + "\nr6_Order=" + p2_Order;
            return rs;
        }
    }
}
