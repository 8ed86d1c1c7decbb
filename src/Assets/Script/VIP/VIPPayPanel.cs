/*
 * Popup that shows the price of one VIP grade and, on confirm, checks the player's diamond balance
 * before sending the purchase request. Create packs the grade and the normal flag into a Param.
 * Init unpacks it, and InitPanel fills the labels and stores both values in fields that ClickBuy
 * reads again. Prices in the VIP table are stored as negative diamond amounts, so adding one to
 * the balance gives the balance left after buying.
 */
using Wnd;
using UnityEngine;
public class VIPPayPanel : PopupWnd
{
	public GameObject m_btBuy;
	public GameObject m_btClose;
	public UISprite	m_spIcon;
	public UILabel	m_lbName;
	public UILabel m_lbNomalCost;
	public UILabel	m_lbActivityCost;
	public UILabel m_lbTimeTip;

	int m_iVipGrade;
	/// <summary>
	/// True for a plain purchase or renewal; false turns on the upgrade pricing, which subtracts
	/// the current grade's price.
	/// </summary>
	bool m_bNomal = true;
	public static int VIP4 = 4;

	void Start ()
	{
		GlobalMethod.RegistObjectMessage(m_btBuy,base.gameObject,"ClickBuy");
		GlobalMethod.RegistObjectMessage(m_btClose,base.gameObject,"OnClose");
	}

	void Update ()
	{

	}

	void InitPanel(int iVipGrade,bool bNomal)
	{
		m_iVipGrade = iVipGrade;
		m_bNomal = bNomal;
		G_VipType vipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(iVipGrade,ref vipType);

		// Grade 4 gets its cost from G_VIP4Cost, which takes the table price and the remaining VIP
		// time and writes the cost into iCost.
		if (m_iVipGrade == VIP4)
		{
			long lLeftTime = VIPData.GetLeftTime();
			int iCost = 0;
			ScriptInfo.G_VIP4Cost(vipType.iDiamod,ref iCost,ref lLeftTime);

			if (VIPData.GetGrade() == VIP4)
				m_lbNomalCost.text = UILabelEx.Format("原价：[00ffff]{0}[-]钻石",Mathf.Abs(vipType.iDiamod));
			else
			{
				// iCost is negative when a payment is due; zero or a positive value is shown as a
				// price of 0.
				if (-iCost <= 0)
					m_lbNomalCost.text = UILabelEx.Get("原价：[00ffff]0[-]钻石");
				else
					m_lbNomalCost.text = UILabelEx.Format("原价：[00ffff]{0}[-]钻石",-iCost);
			}
			m_lbName.text = UILabelEx.Get(Converter.RealTrim(vipType.cName));
			m_spIcon.spriteName = Converter.RealTrim(vipType.cPicName);
		}
		else
		{
			m_lbNomalCost.text = UILabelEx.Format("原价：[00ffff]{0}[-]钻石",GlobalMethod.FormatValue(-vipType.iDiamod));
			m_lbName.text = UILabelEx.Get(Converter.RealTrim(vipType.cName));
			m_spIcon.spriteName = Converter.RealTrim(vipType.cPicName);

			// Upgrade pricing applies only when this is not a normal purchase and the player
			// already holds a lower grade.
			if (m_bNomal==false
				&& VIPData.IsVIP() 
				&& VIPData.GetGrade() < m_iVipGrade)
			{
				G_VipType curVipType = VIPData.GetVipType();

				m_lbActivityCost.gameObject.SetActive(true);
				// Shows the difference of the two negative table prices. For example, a current
				// price of -300 and a target of -800 give 500, followed by the breakdown 800-300.
				m_lbActivityCost.text = "现价：[00ffff]"
					+GlobalMethod.FormatValue(curVipType.iDiamod-vipType.iDiamod)+"[-]钻石（"
					+ (-vipType.iDiamod) + "-"
					+ (-curVipType.iDiamod) +"）";

				m_lbTimeTip.gameObject.SetActive(true);
				// The time difference is divided by 30 as an integer, so a gain of 70 shows as 2.
				m_lbTimeTip.text = "VIP持续时间增加[00ffff]"+
					((vipType.iTime - curVipType.iTime)/30)+"[-]个月";
			}
			else
			{
				// When the activity price and time lines are not activated, the name and original
				// price labels move down 30 units instead.
				Vector3 v = m_lbName.transform.localPosition;
				v.y -= 30;
				m_lbName.transform.localPosition = v;

				v = m_lbNomalCost.transform.localPosition;
				v.y -= 30;
				m_lbNomalCost.transform.localPosition = v;
			}
		}

		// A 9999 by 9999 collider on the panel catches touches across the whole view.
		BoxCollider bc = this.gameObject.AddComponent<BoxCollider>();
		bc.size = new Vector3(9999,9999,0);
	}

	public static void Create(int iVipGrade,bool bNomal)
	{
		Param param;
		param.bNomal = bNomal;
		param.iVipGrade = iVipGrade;

		PopupWnd.Create("DynamicPrefabs/VIP/VIPPayPanel",param);
	}

	protected override void Init(object param)
	{
		base.Init (param);
		Param p = (Param)param;
		InitPanel(p.iVipGrade,p.bNomal);
	}

	struct Param
	{
		public int iVipGrade;
		public bool bNomal;
	}

	void ClickBuy()
	{
		G_VipType vipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(m_iVipGrade,ref vipType);
		CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();

		// Each branch repeats the price InitPanel showed. For example, a balance of 400 with an
		// upgrade cost of -500 gives -100, so the lack-of-diamond message is shown and no request
		// is sent.
		if (m_iVipGrade == VIP4)
		{
			long lLeftTime = VIPData.GetLeftTime();
			int iCost = 0;
			ScriptInfo.G_VIP4Cost(vipType.iDiamod,ref iCost,ref lLeftTime);

			if (masterInfo.iDiamond + iCost >= 0)
				VIPNetMsg.SendVIPRequest(m_iVipGrade,0,m_bNomal);
			else
			{
				MessageBox.ShosLackDiamond("钻石不足");
			}
		}
		else if (m_bNomal)
		{
			if (masterInfo.iDiamond + vipType.iDiamod >= 0)
				VIPNetMsg.SendVIPRequest(m_iVipGrade,0,m_bNomal);
			else
			{
				MessageBox.ShosLackDiamond("钻石不足");
			}
		}
		else if (VIPData.IsVIP() && VIPData.GetGrade() < m_iVipGrade)
		{
			G_VipType curVipType = VIPData.GetVipType();
			int iCost = vipType.iDiamod - curVipType.iDiamod;
			if (iCost + masterInfo.iDiamond >= 0)
				VIPNetMsg.SendVIPRequest(m_iVipGrade,0,m_bNomal);
			else
			{
				MessageBox.ShosLackDiamond("钻石不足");
			}
		}
		else
		{
			if (vipType.iDiamod + masterInfo.iDiamond >= 0)
				VIPNetMsg.SendVIPRequest(m_iVipGrade,0,m_bNomal);
			else
			{
				MessageBox.ShosLackDiamond("钻石不足");
			}
		}

		// The panel closes whether or not the request was sent.
		OnClose();
	}
}
