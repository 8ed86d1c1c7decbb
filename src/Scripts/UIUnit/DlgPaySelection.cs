/*
 * Payment choice dialog created with an amount and an order number. Ready stores both, shows the
 * amount and wires the buttons by method name. Card pay sends the card number, password, amount
 * and order through the card payment library, stores its result code in LastResult and shows a
 * toast. The web button opens the configured pay page. The static helpers start SDK payments
 * without using the dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// 选择支付方式的对话框(没有 SDK 时充值用): 神州行充值卡支付(易宝)或网页充值;
/// 另有短信支付和专用平台支付的入口. 支付结果由服务器发钻石, 这里只提交支付请求.
/// </summary>
public class DlgPaySelection : MonoBehaviour
{
	public UILabel lbAmount;
	public UIInput inputCardNo;
	public UIInput inputCardPwd;
	public GameObject btnCardPay;
	public GameObject btnWebPay;
	public GameObject btnCancel;

	int m_iRMB;
	string m_strOrderNo;

	/// 最近一次充值卡支付的回答(R1_Code, "1" 为提交成功)
	public static string LastResult = string.Empty;

	struct Param
	{
		public int iRMB;
		public string orderNo;
	}

	public static void Create(GameObject parent, int iRMB, string orderNo)
	{
		Param param;
		param.iRMB = iRMB;
		param.orderNo = orderNo;
		// The struct is boxed as the prefab parameter and unboxed again in Ready.
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIUnit/DlgPaySelection", param);
	}

	void Ready(object param)
	{
		Param p = (Param)param;
		m_iRMB = p.iRMB;
		m_strOrderNo = p.orderNo;
		lbAmount.text = UILabelEx.Format("支付金额：{0}元", m_iRMB);

		// Handlers are looked up by name, so renaming the OnButton methods breaks these buttons.
		GlobalMethod.RegistObjectMessage(btnCardPay, gameObject, "OnButtonCardPay");
		GlobalMethod.RegistObjectMessage(btnWebPay, gameObject, "OnButtonWebPay");
		GlobalMethod.RegistObjectMessage(btnCancel, gameObject, "OnButtonCancel");
	}

	// 神州行充值卡支付
	void OnButtonCardPay()
	{
		// Both fields are required; if either is empty, the dialog stays open.
		if (string.IsNullOrEmpty(inputCardNo.text) || string.IsNullOrEmpty(inputCardPwd.text))
		{
			Toast.Show(UILabelEx.Get("请输入充值卡卡号和密码"), null, "DynamicPrefabs/UIToast/Toast");
			return;
		}

		com.yeepay.nobankcardbean.SZXResult rs = com.yeepay.cmbn.SZX.AnnulCard(m_strOrderNo, m_iRMB.ToString(), m_iRMB.ToString(),
			"diamond", "charge", "diamond", string.Empty, PlayerInfo.m_dwGameID.ToString(), string.Empty,
			inputCardNo.text, inputCardPwd.text, "SZX", "1", PlayerInfo.m_dwGameID.ToString(), string.Empty);
		// The result is read straight from the call's return value, and R1_Code decides which
		// toast follows.
		LastResult = rs.R1_Code;

		if (rs.R1_Code == "1")
			Toast.Show(UILabelEx.Get("支付请求提交成功，请等待钻石到账"), null, "DynamicPrefabs/UIToast/Toast");
		else
			Toast.Show(UILabelEx.Get("支付请求提交失败：") + rs.Rq_ReturnMsg, null, "DynamicPrefabs/UIToast/Toast");

		// The dialog closes after either outcome.
		Destroy(gameObject);
	}

	void OnButtonWebPay()
	{
		// Calls the parameterless overload, which opens the web pay page for this player.
		DoSMSPay();
		Destroy(gameObject);
	}

	void OnButtonCancel()
	{
		Destroy(gameObject);
	}

	/// 短信支付(移动 MM)
	public static void DoSMSPay(int iRMB, string orderNo)
	{
		SdkControl.Call("StartPay", iRMB, orderNo, "sms");
	}

	/// 去网页充值
	public static void DoSMSPay()
	{
		// The pay URL comes from ResData, with the game ID appended as uid.
		Application.OpenURL(ResData.getString("PayUrl", string.Empty) + "?uid=" + PlayerInfo.m_dwGameID);
	}

	/// 专用的平台支付
	public static void DoSDKPay(int iPID, int iRMB, string orderNo)
	{
		SdkControl.Call("StartPay", iRMB, orderNo, "pid=" + iPID);
	}
}
