/*
 * Two-choice popup. Each Create variant formats its title, content and button texts and calls
 * Open, which packs them with the two SendMessage targets into an Info passed as the popup
 * parameter. Init shows the texts and wires both buttons. Each button closes the popup, then sends
 * its own function with its own parameter.
 */
using UnityEngine;

/// <summary>
/// 二选一的弹出框: 标题、内容、两个按钮(文字或价格); 点 A 向 targetA 发送 funcA, 点 B 向 targetB 发送 funcB.
/// </summary>
public class SelectBox : PopupWnd
{
	public const string PATH = "DynamicPrefabs/UIDialog/SelectBox";

	public UILabel lbTitle;
	public UILabel lbContent;
	public GameObject btnA;
	public GameObject btnB;
	public UILabel lbA;
	public UILabel lbB;

	class Info
	{
		public string title, content, textA, textB;
		public GameObject targetA, targetB;
		public string funcA, funcB;
		public object paramA, paramB;	// 发送 funcA/funcB 时带的参数(强攻的花费类型)
	}

	Info mInfo;


	/// <summary>
	/// The parameters are optional, so only CreateSpotFocus sends a value with the chosen function;
	/// the others send null.
	/// </summary>
	static void Open(string title, string content, string textA, string textB,
	                 GameObject targetA, string funcA, GameObject targetB, string funcB,
	                 object paramA = null, object paramB = null)
	{
		Info info = new Info();
		info.title = title;
		info.content = content;
		info.textA = textA;
		info.textB = textB;
		info.targetA = targetA;
		info.funcA = funcA;
		info.targetB = targetB;
		info.funcB = funcB;
		info.paramA = paramA;
		info.paramB = paramB;
		Debug.Log("SelectBox: " + title + " | " + content);
		PopupWnd.Create(PATH, info, true);
	}

	/// <summary>
	/// 事件问答: 人物说的话和两个回答
	/// </summary>
	public static void CreateEventQ(string strName, string strDialog, string strChoice1, string strChoice2,
	                                GameObject targetA, string funcA, GameObject targetB, string funcB)
	{
		Open(strName, strDialog, strChoice1, strChoice2, targetA, funcA, targetB, funcB);
	}

	/// <summary>
	/// 买下区域: 用金币或钻石
	/// </summary>
	public static void CreateBuyRegion(int iGold, int iDiamond,
	                                   GameObject targetA, string funcA, GameObject targetB, string funcB)
	{
		// Button A shows the gold price and button B the diamond price, so funcA must handle gold
		// and funcB diamonds.
		Open(UILabelEx.Get("解锁区域"), UILabelEx.Get("选择解锁方式"),
		     UILabelEx.Format("{0}金币", iGold), UILabelEx.Format("{0}钻石", iDiamond),
		     targetA, funcA, targetB, funcB);
	}

	/// <summary>
	/// 强攻资源点: 两种花费
	/// </summary>
	public static void CreateSpotFocus(string strContent, string strTitle, string strCostA, string strCostB,
	                                   GameObject targetA, string funcA, GameObject targetB, string funcB,
	                                   int iTypeA, int iTypeB)
	{
		// The content comes before the title in this method's parameters, but they go to Open in
		// title-first order. The cost types travel as boxed ints to funcA and funcB.
		Open(strTitle, strContent, strCostA, strCostB, targetA, funcA, targetB, funcB, iTypeA, iTypeB);
	}

	protected override void Init(object param)
	{
		mInfo = param as Info;
		if (mInfo != null)
		{
			lbTitle.text = mInfo.title;
			lbContent.text = mInfo.content;
			lbA.text = mInfo.textA;
			lbB.text = mInfo.textB;
			GlobalMethod.RegistObjectMessage(btnA, gameObject, "OnButtonA", UIButtonMessage.Trigger.OnClick, true);
			GlobalMethod.RegistObjectMessage(btnB, gameObject, "OnButtonB", UIButtonMessage.Trigger.OnClick, true);
		}
		// The collider and base init run even when the parameter is not an Info; the buttons are
		// then left unwired.
		InitCollider(gameObject, string.Empty, true);
		base.Init(param);
	}

	void OnButtonA()
	{
		// The info is taken before OnClose, so the message is still sent after the popup closes. A
		// missing target or empty function name sends nothing.
		Info info = mInfo;
		OnClose();
		if (info != null && info.targetA != null && !string.IsNullOrEmpty(info.funcA))
			info.targetA.SendMessage(info.funcA, info.paramA, SendMessageOptions.DontRequireReceiver);
	}

	void OnButtonB()
	{
		Info info = mInfo;
		OnClose();
		if (info != null && info.targetB != null && !string.IsNullOrEmpty(info.funcB))
			info.targetB.SendMessage(info.funcB, info.paramB, SendMessageOptions.DontRequireReceiver);
	}
}
