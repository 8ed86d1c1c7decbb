/*
 * Lets the player pick a quantity and then either buy from a shop slot or sell from an item slot,
 * sending the request through MasterMessage. Show loads the prefab, reuses one static instance and
 * calls the Init that matches the slot; Init sets the price, the mode and the starting amount.
 * Every quantity change, whether from the buttons, the text input or Max, goes through the nAmount
 * setter. That setter checks the limits and refreshes the price and input labels. OnButtonBuy
 * turns the accepted amount into a buy or sell message and then closes the dialog.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class BuyDialog : BaseDlg
{
	/// <summary>
	/// Shared instance that Show reuses while it is non-null; OnButtonCancel clears it when this
	/// dialog closes.
	/// </summary>
	private static BuyDialog mInstance;

    public UILabel lbBtnCap;
    public Item item;
    public UILabel lbName;
    public UILabel lbPrice;
    public UISprite spMoney;
    public UIButton btnMax;
    public UIButton btnPlus;
    public UIButton btnMinus;
    public UIImageButton btnBuy;
    public UIInput inputAmount;

	/// <summary>
	/// True only after Init(ItemSlot). It makes the nAmount setter skip the bag-capacity check,
	/// since selling frees space rather than using it.
	/// </summary>
	private bool bSell;
    private int mAmount;
    private int nPrice;
    /// <summary>
    /// Set by OnSubmit and consumed by the next Update, which re-runs the setter to rewrite the
    /// input label.
    /// </summary>
    private bool bResetAmount;
    private Slot<Item, CMD_G_ItemData> slot;
    private readonly string strPrice = UILabelEx.Get("价格：") + "     ";

    /// <summary>
    /// Last amount the setter accepted; this is what the buy request sends.
    /// </summary>
    public int Num
    {
        get { return nAmount; }
    }

    public int ItemID
    {
        get { return item.Data.iID; }
    }

    public int ItemCnt
    {
        get { return item.Data.iCount; }
    }

    /// <summary>
    /// Values of zero or below are ignored, so Minus at 1 does nothing. A positive value must pass
    /// three checks in order: the mall per-purchase cap, the stock (-1 means unlimited), then bag
    /// room (skipped when selling). Only a value that passes all of them is stored and shown, for
    /// example price 30 × 4 gives 120. Stock failures are silent. Bag failures show an error toast,
    /// and if even 1 does not fit the dialog destroys itself.
    /// </summary>
    private int nAmount
    {
        get { return mAmount; }
        set
        {
            if (value > 0)
            {
				// Stays unlimited unless the slot is a mall shop slot with a goods entry for this
				// item.
				int iMax = int.MaxValue;
				ShopSlot shopSlot = slot as ShopSlot;
				if (shopSlot) {
					G_MarketMallGoods Goods = new G_MarketMallGoods();
					if(shopSlot.Type == ShopWnd.ShopType.Mall && ScriptInfo.GetMarketMallGood(ItemID, ref Goods)) {    
						iMax = Goods.iOnceNum;
					}
				}
				
				if(iMax >= value) {
	                if (ItemCnt == -1 || ItemCnt >= value)
	                {
	                    if (bSell || CalcBagLoadItems() >= value)
	                    {
	                        mAmount = value;
	                        lbPrice.text = strPrice + nPrice * mAmount;
	                        inputAmount.label.text = mAmount.ToString();
	                    }
	                    else
	                    {
							Toast.Error(GSTR.dictErrorInfo, 4);
	                        if (value == 1) { Destroy(gameObject); }
	                    }
	                }
				}
				else 
				{
					Toast.Show("每次购买数量上限: " + iMax, null, "DynamicPrefabs/UIToast/Toast");
				}
            }
        }
    }

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnMax.gameObject, gameObject, "OnButtonMax", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnPlus.gameObject, gameObject, "OnButtonPlus", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnMinus.gameObject, gameObject, "OnButtonMinus", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnBuy.gameObject, gameObject, "OnButtonBuy", UIButtonMessage.Trigger.OnClick, true);
    }

    /// <summary>
    /// Assigning nAmount to itself runs the setter again with the stored value, so text the setter
    /// rejected or could not parse is replaced by the last accepted amount.
    /// </summary>
    void Update()
    {
        if (bResetAmount) 
        {
            nAmount = nAmount;
            bResetAmount = false;
        }
    }

    /// <summary>
    /// Bag slots jump to the full stack count. For shop slots the amount starts at the free bag
    /// room and is capped in turn by the mall per-purchase limit, by what the player can afford and
    /// by the stock. For example, 257 room, 1000 gold at price 300 and stock 2 gives 3 and then 2.
    /// A result of 0 is dropped by the setter, leaving the old amount.
    /// </summary>
    void OnButtonMax()
    {
        if (slot is BagSlot)
        {
            nAmount = ItemCnt;
        }
        else if((slot is ShopSlot))
        {
            ShopSlot shopSlot = slot as ShopSlot;
            if (shopSlot)
            {
                int amount = CalcBagLoadItems();
                if(MasterWnd.Wnd is MasterMall) {
                    G_MarketMallGoods Goods = new G_MarketMallGoods();
                    if(shopSlot.Type == ShopWnd.ShopType.Mall && ScriptInfo.GetMarketMallGood(ItemID, ref Goods)) {    
                        if (amount > Goods.iOnceNum)
                        {
                            amount = Goods.iOnceNum;
                        }
                    }
                }

                int max = 0;
                CMD_G_MasterData data = TownMain.GetMasterInfo();
                // Only the first non-zero price is used: gold, then diamond, then the item cost,
                // and the quotient is truncated.
                if (shopSlot.priceGold != 0)
                {
                    max = data.iGold / shopSlot.priceGold;
                }
                else if (shopSlot.priceDiamond != 0)
                {
                    max = data.iDiamond / shopSlot.priceDiamond;
                }
                else if (shopSlot.priceItemID != 0)
                {
                    max = MasterItem.GetItemCount(shopSlot.priceItemID) / shopSlot.priceItemNum;
                }

                if (amount > max)
                {
                    amount = max;
                }

                // A stock of zero or below skips the stock cap.
                if (shopSlot.Obj.Data.iCount > 0)
                {
                    if (amount > shopSlot.Obj.Data.iCount)
                    {
                        amount = shopSlot.Obj.Data.iCount;
                    }
                }

                nAmount = amount;
            }
        }
    }

    void OnButtonPlus()
    {
        nAmount += 1;
    }

    void OnButtonMinus()
    {
        nAmount -= 1;
    }

    /// <summary>
    /// If int.Parse throws, the finally block still sets the flag, so the next Update restores the
    /// label.
    /// </summary>
    void OnSubmit(string text)
    {
        try
        {
            nAmount = int.Parse(text);
        }
        finally
        {
            bResetAmount = true;
        }
    }

	/// <summary>
	/// Payload for the SendBuyGoods message: the slot's BuyID, the accepted amount and the shop
	/// type as an int.
	/// </summary>
	public struct ST_BuyInfo
	{
		public int iID;
		public int iCount;
        public int iMarketType;
	}

    void OnButtonBuy()
    {
		if (slot is ShopSlot) {
			ShopSlot shopSlot = slot as ShopSlot;
	        // Three cost entries: gold, diamond and the item price, each unit price multiplied by
	        // the amount. The buy message is sent only when CalcLackResource returns true.
	        LackRes[] res = new LackRes[3];
	        res[0].iType = 0;
	        res[0].iID = 1;
	        res[0].iCount = shopSlot.priceGold * nAmount;
	        res[1].iType = 0;
	        res[1].iID = 2;
	        res[1].iCount = shopSlot.priceDiamond * nAmount;
	
	        res[2].iType = 3;
	        res[2].iID = shopSlot.priceItemID;
	        res[2].iCount = shopSlot.priceItemNum * nAmount;

	        if (MasterData.CalcLackResource(ref res, true))
	        {
				ST_BuyInfo buyInfo = new ST_BuyInfo();
				buyInfo.iID = shopSlot.BuyID;
				buyInfo.iCount = Num;
                buyInfo.iMarketType = (int)shopSlot.Type;


	            MasterMessage.Send("SendBuyGoods", buyInfo);
	            OnButtonCancel();
	        }
		} else {
		    Item item = slot.Obj;
		    CMD_G_ItemData data = item.Data;
		    data.iCount = nAmount;
		    
		    G_ItemBase gBase = item.Base;
		    // For this item type a warning is built. A line is added if a matching equip record
		    // exists with a level above zero, and another if any gem value is non-zero. Comparing
		    // against the starting text tells whether any line was added.
		    if (gBase.iTID == 4)
		    {
		        string strWarning = "提醒！&您要出售的这件装备";
		        CMD_G_EquipData equip = PlayerData.MyData.GetData<CMD_G_EquipData>(7, data.key);
		        if (equip.key != 0)
		        {
		            if (equip.iLevel > 0)
		            {
		                strWarning += "\n强化等级为" + equip.iLevel;
		            }
		            for(int i=0;i<equip.Gem.Length;i++)
		            {
		                if (equip.Gem[i] != 0)
		                {
		                    strWarning += "\n镶嵌有符文";
		                    break;
		                }
		            }
		        }
		        if (strWarning != "提醒！&您要出售的这件装备")
		        {
		            strWarning += "\n[FF0000]确认要出售吗？[-]";
		            // The confirm box carries the data and the SendSellItem handler, so the sale
		            // is sent only if the player confirms. The dialog closes either way.
		            MessageBox.Show(MessageBox.MB.CONFIRM, strWarning, MasterMessage.Instance.gameObject, "SendSellItem", data, null, null, null);
		
		            OnButtonCancel();
		            return;
		        }
		    }

		    MasterMessage.Send("SendSellItem", data);
		    OnButtonCancel();
		}
    }

    /// <summary>
    /// Clears the shared instance only if it still points here, then closes.
    /// </summary>
    void OnButtonCancel()
    {
		if (mInstance == this) {
			mInstance = null;
		}

        OnClose();
    }

    private void Init(ItemSlot slot)
    {
		// bSell must be set before nAmount is assigned, or the bag-room check would run for a
		// sale.
		bSell = true;
        this.slot = slot;
        item.Init(slot.Obj.Data);
        item.lbCnt.text = string.Empty;
        nPrice = item.SellPrice;
        // Selling starts at the whole stack, so nPrice has to be set first for the price label.
        nAmount = item.Data.iCount;

		G_ItemBase gBase;
		gBase = item.Base;

		CMD_G_EquipData equip = Item.GetEquipData(slot.Obj.Data.key);
		Item.InitName(lbName, ref gBase, equip.iLevel);

        GlobalMethod.ScaleSprite(spMoney, 0, 25);
        inputAmount.label.text = nAmount.ToString();
        lbBtnCap.text = "出 售";
    }

    private void Init(ShopSlot good)
    {
        slot = good;
        item.Init(slot.Obj.Data);
        item.GetComponentInChildren<UILabel>().text = string.Empty;
        // The unit price is parsed from the shop slot's price label, so that label must hold a
        // plain integer.
        nPrice = int.Parse(good.lbPrice.text);
        // Starting at 1 still runs the bag check; with no room the dialog destroys itself here.
        nAmount = 1;

		G_ItemBase gBase;
		gBase = item.Base;
		Item.InitName(lbName, ref gBase, 0);

		spMoney.atlas = good.icoMoney.atlas;
		spMoney.spriteName = good.icoMoney.spriteName;
       
        GlobalMethod.ScaleSprite(spMoney, 0, 25);
        inputAmount.label.text = nAmount.ToString();
        lbBtnCap.text = "购 买";
    }

    /// <summary>
    /// Room for this item: the empty slots times the stack size, plus the space left in each
    /// existing stack. For example, stack 99, 2 empty slots and one stack of 40 gives 198 + 59 =
    /// 257.
    /// </summary>
    private int CalcBagLoadItems()
    {
        G_ItemBase gBase = item.Base;

        List<CMD_G_ItemData> Items = new List<CMD_G_ItemData>();
        MasterItem.SearchItemData(gBase.iID, Items);

        int cnt = MasterItem.CalcEmptySlot(100);
        int iMax = gBase.iStackNum * cnt;

        foreach (CMD_G_ItemData data in Items)
        {
            GlobalMethod.Debug(new object[] { data.iID, data.iIndex, data.iCount });
            iMax += gBase.iStackNum - data.iCount;
        }

        return iMax;
    }

    /// <summary>
    /// Any slot that is not a ShopSlot is cast to ItemSlot and opened in sell mode.
    /// </summary>
    public static void Show(Slot<Item, CMD_G_ItemData> slot)
    {
        BaseTip.Hide(null);
        AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIDialog/BuyDialog",
            go =>
            {
                if (mInstance == null)
                {
                    mInstance = NGUITools.AddChild(Unit.goTemp, go).GetComponent<BuyDialog>();
                }

                if (slot is ShopSlot)
                {
                    ShopSlot shopSlot = slot as ShopSlot;
                    mInstance.Init(shopSlot);
                }
                else
                {
                    ItemSlot itemSlot = slot as ItemSlot;
                    mInstance.Init(itemSlot);
                }

                mInstance.OnOpen();
            });
    }
}
