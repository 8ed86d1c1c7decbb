/*
 * Shows the daily sign-in row and the VIP daily gift. Start first marks every SignInEntry Invalid;
 * InitDisplay reads the sign-in record from data store 10, puts the VIP gift item into ChestSlot
 * and sets each entry's state from the current day. UpdateDisplay marks one day received when
 * given an int, and binds the VIP button to claim or buy when given null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MasterDaily : MasterWnd
{
	public SignInEntry[] SignIns;
	public UILabel lbVip;
	public UIButton btnVip;
	public ItemSlot ChestSlot;
	public GameObject goVipChestRes;
	public GameObject goVipChestItem;

	void Start()
	{
		CheckDailyFunc();

		foreach (SignInEntry entry in SignIns)
		{
			entry.Stat = SignInEntry.STAT.Invalid;
		}
		UpdateDisplay();
	}

	void Update()
	{
	}

	public override void OnButtonExit(GameObject go)
	{
		// The popup queue is advanced only for a real button press, not when the method is called
		// with null.
		if (go) PopupWnd.Dequeue();
		base.OnButtonExit(go);
	}

	void OnGetVipReward()
	{
		// A nonzero gift ID means today's gift is still unclaimed, so a request is sent; zero only
		// shows a toast.
		if (VIPData.GetGiftID() != 0)
		{
			VIPNetMsg.SendVIPGiftRequest();
		}
		else
		{
			Toast.Show(UILabelEx.Get("今天的VIP奖励已领取"), null, "DynamicPrefabs/UIToast/Toast");
		}
	}

	void OnBuyVip()
	{
		CreateNew("VIP/VIPBuyPanel");
	}
	
	protected override IEnumerator InitDisplay()
	{
		// Wait for default hero to be initiated.
		yield return 1;
		
		CMD_G_DailyLogin stSignIn = PlayerData.MyData.GetData<CMD_G_DailyLogin>(10);
		
		Debug.Log("Sign In: " + stSignIn.iCurrent + "/" + stSignIn.iFinish + "; Reward: " + stSignIn.bReward);
		InitReward();
		InitSigned(stSignIn.iCurrent);
	}

	/// <summary>
	/// Day n is 1-based; for n = 3 and iFinish = 7, entries 0 and 1 become Expired, entry 2
	/// Received or Valid by bReward, and entries 3 to 6 Invalid. n must be at least 1 and SignIns
	/// must hold iFinish entries.
	/// </summary>
	void InitSigned(int n)
	{
		CMD_G_DailyLogin stSignIn = PlayerData.MyData.GetData<CMD_G_DailyLogin>(10);
		// 以下初始化可簽到的標籤
		for (int i = 0; i < n - 1; i++)
		{
			SignIns[i].Stat = SignInEntry.STAT.Expired;
		}
		if (stSignIn.bReward == 1)
		{
			SignIns[n-1].Stat = SignInEntry.STAT.Received;
		}
		else
		{
			SignIns[n-1].Stat = SignInEntry.STAT.Valid;
		}

		for (int i = n; i < stSignIn.iFinish; i++)
		{
			SignIns[i].Stat = SignInEntry.STAT.Invalid;
		}
	}

	private void InitReward()
	{
		G_VipType stVip = VIPData.GetVipType();
		// A grade of 0 loads the grade-1 VIP info so the chest still shows a gift item.
		if (stVip.iGrade == 0)
		{
			ScriptInfo.GetVipTypeInfo(1, ref stVip);
		}
		ChestSlot.AddObj(new CMD_G_ItemData
                       	{
                       		iID = stVip.iGiftID,
                       		iCount = 1,
                       	});
	}
	
	public override void UpdateDisplay(object obj = null)
	{
		// 簽到之後的配置變動更新邏輯，由客戶端單方面令他過期
		if (obj is int)
		{
			int n = (int)obj;
			SignIns[n - 1].Stat = SignInEntry.STAT.Received;
		}
		else if (obj == null)
		{
			if (VIPData.IsVIP())
			{
				lbVip.text = UILabelEx.Get("VIP玩家每日可领取额外奖励");
				if (VIPData.GetGiftID() == 0)
				{
					btnVip.GetComponentInChildren<UILabel>().text = UILabelEx.Get("已领取");
				}
				else
				{
					btnVip.GetComponentInChildren<UILabel>().text = UILabelEx.Get("领取奖励");
				}
				// Clicking the button now calls OnGetVipReward on this object.
				GlobalMethod.RegistObjectMessage(btnVip.gameObject, gameObject,
				                                 "OnGetVipReward", UIButtonMessage.Trigger.OnClick, true);
			}
			else
			{
				btnVip.GetComponentInChildren<UILabel>().text = UILabelEx.Get("马上开通");
				GlobalMethod.RegistObjectMessage(btnVip.gameObject, gameObject,
				                                 "OnBuyVip", UIButtonMessage.Trigger.OnClick, true);
			}
		}
	}

	public override void ShowItemTip(object obj)
	{
	}
}
