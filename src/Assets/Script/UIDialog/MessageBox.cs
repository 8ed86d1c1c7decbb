/*
 * Modal message box built from one text split on '&' into title, content, OK text and cancel text.
 * Show packs this with either SendMessage targets or callbacks into an Info passed as the popup
 * parameter. Init shows it and hides the cancel button for OK and ERR boxes. Either button closes
 * the box first, then runs its callback and its SendMessage. Closing by exit counts as cancel.
 */
using UnityEngine;

/// <summary>
/// 消息框(弹出窗口): 文本为 "标题&内容&确定按钮文字&取消按钮文字"(后几段可省).
/// 确定时向 target 发送 func(param), 取消时向 target2 发送 func2(param2); 或调用回调.
/// </summary>
public class MessageBox : PopupWnd
{
	public enum MB
	{
		OK,			// 只有确定
		YN,			// 是/否
		CONFIRM,	// 确定/取消
		F_CONFIRM,	// 确定/取消(强调)
		ERR,		// 错误
	}

	public delegate void Callback();

	public const string PATH = "DynamicPrefabs/UIDialog/MessageBox";

	public UILabel lbTitle;
	public UILabel lbContent;
	public GameObject btnOK;
	public GameObject btnCancel;
	public UILabel lbOK;
	public UILabel lbCancel;

	class Info
	{
		public MB type;
		public string title, content, ok, cancel;
		public GameObject target, target2;
		public string func, func2;
		public object param, param2;
		public Callback onOK, onCancel;
	}

	Info mInfo;

	/// <summary>
	/// Empty until Init has received an Info.
	/// </summary>
	public string Title { get { return mInfo != null ? mInfo.title : string.Empty; } }

	public static void Show(MB type, string text, GameObject target = null, string func = null, object param = null,
		GameObject target2 = null, string func2 = null, object param2 = null)
	{
		Info info = Parse(type, text);
		info.target = target;
		info.func = func;
		info.param = param;
		info.target2 = target2;
		info.func2 = func2;
		info.param2 = param2;
		Open(info);
	}

	public static void Show(MB type, string text, Callback onOK, Callback onCancel = null)
	{
		Info info = Parse(type, text);
		info.onOK = onOK;
		info.onCancel = onCancel;
		Open(info);
	}

	/// 钻石不足
	public static void ShosLackDiamond(string text)
	{
		Show(MB.OK, UILabelEx.Get("钻石不足") + "&" + text);
	}

	public static void ShosLackDiamond(int lack)
	{
		ShosLackDiamond(UILabelEx.Format("需要[FF0000] {0} [-]钻石", lack));
	}

	/// 资源/条件不足的提示面板(GuideLack): 列出缺少的各项
	public static void ShowLackPanel(ref LackRes[] reses)
	{
		// The lack panel is loaded into the message box layer with the array passed as its
		// parameter.
		AssetBundleLoader.AddChild(GetLayer(LAYER_MESSAGEBOX), "DynamicPrefabs/UIDialog/GuideLack", reses);
	}

	static Info Parse(MB type, string text)
	{
		Info info = new Info();
		info.type = type;
		// A null text is treated as empty, so one empty part gives a default title with empty
		// content.
		string[] parts = (text ?? string.Empty).Split('&');
		if (parts.Length == 1)
		{
			// With one part, the text is the content and the title defaults to "错误" for ERR and to
			// "提示" otherwise. For example, "hello" gives title "提示" and content "hello".
			info.title = type == MB.ERR ? UILabelEx.Get("错误") : UILabelEx.Get("提示");
			info.content = parts[0];
		}
		else
		{
			// With two or more parts the first is the title; for "A&B" the title is A, the content
			// B, and the buttons take their defaults. Parts beyond the fourth are ignored.
			info.title = parts[0];
			info.content = parts[1];
		}
		bool yn = type == MB.YN;
		// YN boxes default to "是"/"否" and all others to "确定"/"取消"; "A&B&好" sets only the OK text.
		info.ok = parts.Length > 2 ? parts[2] : UILabelEx.Get(yn ? "是" : "确定");
		info.cancel = parts.Length > 3 ? parts[3] : UILabelEx.Get(yn ? "否" : "取消");
		return info;
	}

	static void Open(Info info)
	{
		Debug.Log("MessageBox: " + info.title + " | " + info.content);
		PopupWnd.Create(PATH, info, true);
	}

	protected override void Init(object param)
	{
		mInfo = param as Info;
		if (mInfo != null)
		{
			lbTitle.text = mInfo.title;
			lbContent.text = mInfo.content;
			lbOK.text = mInfo.ok;
			lbCancel.text = mInfo.cancel;
			// Only OK and ERR boxes lack a cancel button; YN, CONFIRM and F_CONFIRM show it.
			bool bCancel = mInfo.type != MB.OK && mInfo.type != MB.ERR;
			btnCancel.SetActive(bCancel);
			GlobalMethod.RegistObjectMessage(btnOK, gameObject, "OnButtonOK", UIButtonMessage.Trigger.OnClick, true);
			GlobalMethod.RegistObjectMessage(btnCancel, gameObject, "OnButtonCancel", UIButtonMessage.Trigger.OnClick, true);
		}
		InitCollider(gameObject, string.Empty, true);
		base.Init(param);
	}

	void OnButtonOK()
	{
		// mInfo is copied before OnClose, so the callback and message still run after closing.
		// Both the callback and the SendMessage run when both are set.
		Info info = mInfo;
		OnClose();
		if (info == null)
			return;
		if (info.onOK != null)
			info.onOK();
		Send(info.target, info.func, info.param);
	}

	void OnButtonCancel()
	{
		Info info = mInfo;
		OnClose();
		if (info == null)
			return;
		if (info.onCancel != null)
			info.onCancel();
		Send(info.target2, info.func2, info.param2);
	}

	/// <summary>
	/// Any exit, such as the close button or an outside click, goes through cancel, so cancel
	/// handlers always run.
	/// </summary>
	public override void OnButtonExit(GameObject go = null)
	{
		OnButtonCancel();
	}

	static void Send(GameObject target, string func, object param)
	{
		// Nothing is sent without a target and a method name; DontRequireReceiver avoids an error
		// when the target has no such method.
		if (target != null && !string.IsNullOrEmpty(func))
			target.SendMessage(func, param, SendMessageOptions.DontRequireReceiver);
	}
}
