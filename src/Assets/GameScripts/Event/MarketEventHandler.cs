/*
 * Handles the server's market messages for the normal shop, the mall, the black market and
 * personal goods. The normal and mall stocks are kept in PlayerData.GlobalData. The black market,
 * mall goods and personal goods are kept in PlayerData.MyData. Stock and refresh handlers update
 * those tables and then redraw the matching window. Master updates change gold, diamonds or
 * stamina through TownMain.SetMasterInfo. Two push messages are accepted but have empty handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class MarketEventParser : EventParser
{
    public override CMD_GAME MainMessage { get { return CMD_GAME.MAIN_G_MARKET_EVENT_CITY; } }

    public override List<CMD_GAME> listSubMessages
    {
        get
        {
            List<CMD_GAME> list = new List<CMD_GAME>();
            list.Add(CMD_GAME.SUB_G_MARKET_PUSH_BLACK);
            list.Add(CMD_GAME.SUB_G_MARKET_PUSH_MALL);
            list.Add(CMD_GAME.SUB_G_MARKET_RESERVE_UPDATE);
            list.Add(CMD_GAME.SUB_G_MARKET_REFRESH);
            list.Add(CMD_GAME.SUB_G_MARKET_REFRESH_BLACK);
            list.Add(CMD_GAME.SUB_G_MARKET_REQUEST_FAIL);
            list.Add(CMD_GAME.SUB_G_MARKET_UPDATE_MASTER);
            list.Add(CMD_GAME.SUB_G_MARKET_DATA_ERROR);
            list.Add(CMD_GAME.SUB_G_SHOPPING_INFO);
            list.Add(CMD_GAME.SUB_G_SHOPPING_MALL_INFO);
            list.Add(CMD_GAME.SUB_G_SHOPPING_BLACKMARKET_INFO);
            list.Add(CMD_GAME.SUB_G_MARKET_PARSONAL);
            list.Add(CMD_GAME.SUB_G_MARKET_BUY_STATMINA_SUC);

            return list;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The body is empty, so this message is received and ignored.
    /// </summary>
    private void SUB_G_MARKET_PUSH_BLACK(CMD_Net_Mes nm)
    {
    }

    private void SUB_G_MARKET_PUSH_MALL(CMD_Net_Mes nm)
    {
    }

    private void SUB_G_MARKET_RESERVE_UPDATE(CMD_Net_Mes nm)
    {
        CMD_G_MarketGoodsInfo info = Converter.Bytes2Struct<CMD_G_MarketGoodsInfo>(nm.byteData);
        // The market type is copied into iIndex so ShopWnd can tell which shop the update belongs
        // to.
        CMD_G_ItemData x0 = new CMD_G_ItemData() { iIndex = info.iMarketType, iID = info.iGoodsID, iCount = info.iNum };

        // The market type picks the table: 1 and 2 key the global normal and mall stocks by goods
        // ID. 3 searches the black market slots. 4, 6 and 5 update the black market, mall goods
        // and personal goods by goods ID. Any other type returns before the log and redraw.
        switch (info.iMarketType)
        {
            case 1:
                PlayerData.GlobalData[(int)DATANAME.MARKET_NORMAL, x0.iID] = x0;
                break;
            case 2:
                PlayerData.GlobalData[(int)DATANAME.MARKET_MALL, x0.iID] = x0;
                break;
            case 3:
                {
                    // Slots 1 to 6 match the six slots filled by SUB_G_MARKET_REFRESH_BLACK. Only
                    // the first slot holding the goods ID is updated. If no slot holds it, nothing
                    // is stored, but the log and redraw still run.
                    for (int iSlot = 1; iSlot <= 6; iSlot++)
                    {
                        CMD_G_ItemData itemData = PlayerData.MyData.GetData<CMD_G_ItemData>((int)DATANAME.BLACK_MARKET, iSlot);
                        if (itemData.iID != x0.iID)
                            continue;
                        itemData.iCount = x0.iCount;
                        PlayerData.MyData[(int)DATANAME.BLACK_MARKET, iSlot] = itemData;
                        break;
                    }
                }
                break;
            case 4:
                {//黑市周免
                    // The weekly-free case keys the black market by goods ID, unlike the slot keys
                    // used in case 3.
                    CMD_G_ItemData itemData = PlayerData.MyData.GetData<CMD_G_ItemData>((int)DATANAME.BLACK_MARKET, x0.iID);
                    itemData.iCount = x0.iCount;
                    PlayerData.MyData[(int)DATANAME.BLACK_MARKET, x0.iID] = itemData;
                }
                break;
            case 6:
                {//商城活动
                    CMD_G_ItemData itemData = PlayerData.MyData.GetData<CMD_G_ItemData>((int)DATANAME.MALL_GOODS, x0.iID);
                    itemData.iCount = x0.iCount;
                    PlayerData.MyData[(int)DATANAME.MALL_GOODS, x0.iID] = itemData;
                }
                break;
            case 5:
                {//商城个性
                    CMD_G_MarketPersonalInfo _mpi = PlayerData.MyData.GetData<CMD_G_MarketPersonalInfo>((int)DATANAME.PERSONAL_GOODS, x0.iID);
                    _mpi.iGoodsCount = x0.iCount;
                    // The record is written back under its own goods ID.
                    PlayerData.MyData[(int)DATANAME.PERSONAL_GOODS, _mpi.iGoodsID] = _mpi;
                }
                break;
            default:
                return;
        }

        UnityEngine.Debug.Log("Shop:" + x0.iIndex + "; ID:" + x0.iID + "; Cnt:" + x0.iCount);
        MasterWnd.UpdateDisplay<ShopWnd>(x0);
    }

    private void SUB_G_MARKET_REFRESH(CMD_Net_Mes nm)
    {
        // Both tables are replaced with empty maps before the Init calls refill them, and both
        // windows then redraw from the rebuilt tables.
        PlayerData.GlobalData[(int)DATANAME.MARKET_NORMAL] = new XMap<long, System.ValueType>();
        PlayerData.GlobalData[(int)DATANAME.MARKET_MALL] = new XMap<long, System.ValueType>();

        MasterData.InitMarketNormalData();
        MasterData.InitMarketMallData();

        MasterWnd.UpdateDisplay<MasterShop>(PlayerData.GlobalData.GetDict((int)DATANAME.MARKET_NORMAL));
        MasterWnd.UpdateDisplay<MasterMall>(PlayerData.GlobalData.GetDict((int)DATANAME.MARKET_MALL));
    }

    private void SUB_G_MARKET_REFRESH_BLACK(CMD_Net_Mes nm)
    {
        CMD_G_MarketRefreshBlack info = Converter.Bytes2Struct<CMD_G_MarketRefreshBlack>(nm.byteData);
        // The same two structs are reused for all six calls. A slot is stored only when its call
        // returns true, so a false result leaves that slot as it was.
        CMD_G_ItemData x0 = new CMD_G_ItemData();
        
        G_MarketBlackGoods x1 = new G_MarketBlackGoods();
       
        if (MasterData.BlackGoodDataToItemData(ref x1, ref x0, info.iGoodsID1)) { PlayerData.MyData[(int)DATANAME.BLACK_MARKET, 1] = x0; }
        if (MasterData.BlackGoodDataToItemData(ref x1, ref x0, info.iGoodsID2)) { PlayerData.MyData[(int)DATANAME.BLACK_MARKET, 2] = x0; }
        if (MasterData.BlackGoodDataToItemData(ref x1, ref x0, info.iGoodsID3)) { PlayerData.MyData[(int)DATANAME.BLACK_MARKET, 3] = x0; }
        if (MasterData.BlackGoodDataToItemData(ref x1, ref x0, info.iGoodsID4)) { PlayerData.MyData[(int)DATANAME.BLACK_MARKET, 4] = x0; }
        if (MasterData.BlackGoodDataToItemData(ref x1, ref x0, info.iGoodsID5)) { PlayerData.MyData[(int)DATANAME.BLACK_MARKET, 5] = x0; }
        if (MasterData.BlackGoodDataToItemData(ref x1, ref x0, info.iGoodsID6)) { PlayerData.MyData[(int)DATANAME.BLACK_MARKET, 6] = x0; }
       
        MasterWnd.UpdateDisplay<BlackShop>(PlayerData.MyData.GetDict((int)DATANAME.BLACK_MARKET));
    }

    /// <summary>
    /// Maps a market fail code to its message: 1 for not enough diamonds, 0 for a full bag.
    /// </summary>
    private readonly XMap<int, string> ErrTxtMarket = new XMap<int, string>()
    {
        {1, "钻石不足"},
        {0, "背包已满！"},

    };

    private void SUB_G_MARKET_REQUEST_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_MarketRequestFail info = Converter.Bytes2Struct<CMD_G_MarketRequestFail>(nm.byteData);
        Toast.Show(ErrTxtMarket[(int)info.enFail]);
    }

    private void SUB_G_MARKET_UPDATE_MASTER(CMD_Net_Mes nm)
    {
        CMD_G_MarketMaster info = Converter.Bytes2Struct<CMD_G_MarketMaster>(nm.byteData);
        //主角信息
        CMD_G_MasterData x0 = PlayerData.MyData.GetData<CMD_G_MasterData>((int)DATANAME.MY_MASTER);
        x0.iGold = info.iGold;
        // Only gold and diamonds change. The rest of the master record is passed back unchanged.
        x0.iDiamond = info.iDiamond;
        TownMain.SetMasterInfo(x0, false);

        MasterWnd.UpdateDisplay<ShopWnd>(null);
    }

    // 买体力成功: 领主的体力, 扫荡窗口重算次数
    private void SUB_G_MARKET_BUY_STATMINA_SUC(CMD_Net_Mes nm)
    {
        CMD_G_MasterStamina info = Converter.Bytes2Struct<CMD_G_MasterStamina>(nm.byteData);
        CMD_G_MasterData x0 = PlayerData.MyData.GetData<CMD_G_MasterData>((int)DATANAME.MY_MASTER);
        x0.iStamina = info.iStamina;
        TownMain.SetMasterInfo(x0, false);
        // This only sets a flag; the sweep window picks it up itself.
        WndTrusteeship.mIsUpdate = true;
    }

    private void SUB_G_SHOPPING_INFO(CMD_Net_Mes nm)
    {
        //解析
        MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SHOPPING_INFO, nm);

        ////通知界面
        MasterWnd.UpdateDisplay<MasterShop>(PlayerData.GlobalData.GetDict((int)DATANAME.MARKET_NORMAL));
    }

    private void SUB_G_SHOPPING_MALL_INFO(CMD_Net_Mes nm)
    {
        //解析
        MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SHOPPING_MALL_INFO, nm);

        ////通知界面
        MasterWnd.UpdateDisplay<MasterMall>(PlayerData.GlobalData.GetDict((int)DATANAME.MARKET_MALL));
    }

    private void SUB_G_SHOPPING_BLACKMARKET_INFO(CMD_Net_Mes nm)
    {
        // The array goes into MALL_GOODS, which is replaced first. Entries with goods ID 0 are
        // skipped, and the others get consecutive keys from 1. For example, goods IDs [5, 0, 7]
        // are stored at keys 1 and 2. No window is redrawn here.
        CMD_G_MarketGoodsInfo[] x0 = Converter.Bytes2Structs<CMD_G_MarketGoodsInfo>(nm.byteData, 0);
        PlayerData.MyData[(int)DATANAME.MALL_GOODS] = new XMap<long, System.ValueType>();

        int iKeyCnt = 1;
        foreach (var x in x0)
        {
            if (x.iGoodsID == 0)
                continue;
            CMD_G_ItemData x1 = new CMD_G_ItemData() { iIndex = x.iMarketType, iID = x.iGoodsID, iCount = x.iNum };
            PlayerData.MyData[(int)DATANAME.MALL_GOODS, iKeyCnt] = x1;
            iKeyCnt++;
        }

        //冒名顶替,在黑市消息回复前不NPC控制不走
        if (BuildingManager.GetTownType() == BuildingManager.TownType.KindVisit)
        {
            // In a KindVisit town only a flag is set, and the NPC is not spawned here. SpiteVisit
            // and OnlyLook towns spawn it at once. Other town types do neither.
            NPCRole.mBornOtherProfiteer = true;
        }
        else if ((BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit) || (BuildingManager.GetTownType() == BuildingManager.TownType.OnlyLook))
        {
            NPCRole.Born("ProfiteerModel");
        }
        
    }

    private void SUB_G_MARKET_PARSONAL(CMD_Net_Mes nm)
    {
        //解析
        MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_MARKET_PARSONAL, nm);

        ////通知界面
        MasterWnd.UpdateDisplay<MasterMall>(PlayerData.MyData.GetDict((int)DATANAME.PERSONAL_GOODS));
    }

    private void SUB_G_MARKET_DATA_ERROR(CMD_Net_Mes nm)
    {
        // The same fixed error text is shown whatever the payload holds.
        Toast.Show(UILabelEx.Get("数据错误"));
    }
}
