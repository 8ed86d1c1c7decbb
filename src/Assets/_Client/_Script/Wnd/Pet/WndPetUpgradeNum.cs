/*
 * Popup for choosing how many of an item to feed a pet. Show creates it with the item data, Init
 * stores that data before the base setup, and InitDisplay fills in the name and the count. The
 * add, subtract and max buttons change num, and every change goes through ShowNum, which clamps
 * the value. OK sends the item ID and num to PetMessage.SendUpgrade and then closes the popup.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 宠物进食的数量: 在 1 到拥有的数量之间选, 确定后发送进食升级(PetMessage.SendUpgrade).
/// </summary>
public class WndPetUpgradeNum : PopupWnd
{
	public UILabel lbName;
	public UILabel lbNum;
	public GameObject btAdd;
	public GameObject btSub;
	public GameObject btMax;
	public GameObject btOK;
	public GameObject btExit;

	private CMD_G_ItemData item;
	private int num = 1;

	private void Start()
	{
		GlobalMethod.RegistObjectMessage(this.btAdd, base.gameObject, "ButtonAdd", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(this.btSub, base.gameObject, "ButtonSub", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(this.btMax, base.gameObject, "ButtonMax", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(this.btOK, base.gameObject, "ButtonOK", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(this.btExit, base.gameObject, "ButtonExit", UIButtonMessage.Trigger.OnClick, true);
	}

	protected override void Init(object param)
	{
		this.item = (CMD_G_ItemData)param;
		base.Init(param);
	}

	protected override IEnumerator InitDisplay()
	{
		G_ItemBase itemBase = new G_ItemBase();
		if (ScriptInfo.GetItemBase(this.item.iID, ref itemBase))
		{
			this.lbName.text = ChatInput.BytesToString(itemBase.szName);
		}
		this.ShowNum();
		yield break;
	}

	private void ShowNum()
	{
		// Keeps num between 1 and iCount, with an upper bound of at least 1. Holding 5, pressing
		// add at 5 stays at 5. With iCount 0, num stays at 1 and the label shows "1/0".
		this.num = Mathf.Clamp(this.num, 1, Mathf.Max(1, this.item.iCount));
		this.lbNum.text = this.num + "/" + this.item.iCount;
	}

	private void ButtonAdd()
	{
		this.num++;
		this.ShowNum();
	}

	private void ButtonSub()
	{
		this.num--;
		this.ShowNum();
	}

	private void ButtonMax()
	{
		this.num = this.item.iCount;
		this.ShowNum();
	}

	private void ButtonOK()
	{
		PetMessage.SendUpgrade(this.item.iID, this.num);
		base.OnClose();
	}

	private void ButtonExit()
	{
		base.OnClose();
	}

	public static void Show(CMD_G_ItemData itemData)
	{
		PopupWnd.Create("Pet/WndPetUpgradeNum", itemData, false, null);
	}
}
