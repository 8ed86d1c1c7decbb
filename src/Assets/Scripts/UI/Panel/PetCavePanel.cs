/*
 * Shows the pet cave building's production list and starts a production when an item is clicked.
 * Create loads the panel prefab and calls UpdataData. UpdataData fills the list from script
 * tables, wires each item's click to ClickProduct, and sets the name label and icon. ClickProduct
 * checks VIP access and costs before sending the request and closing the panel.
 */
using UnityEngine;

public class PetCavePanel : MasterWnd {

    public UILabel m_lbNameGrade = null;
    public UISprite m_spBuildingIcon = null;
    public GameObject m_objProductList = null;
    BuildingDataInfo m_buildingData = null;

    void Start()
    {
        Init();
    }

    void UpdataData()
    {

        // Building 10 is read here and later supplies the building ID for SendProductMsg, so
        // UpdataData must run before any click is handled.
        m_buildingData = BuildingManager.GetBuildingData(10);
        G_PetInfoList list = new G_PetInfoList();

        ScriptInfo.GetPetCaveList(ref list);
        for (int i = 0;i < list.iCount;i++ )
        {
            ProductItemNew.CreatePetCave(list.iList[i], m_buildingData, m_objProductList, delegate(GameObject go)
            {
                GlobalMethod.RegistObjectMessage(go, gameObject, "ClickProduct", UIButtonMessage.Trigger.OnClick);
            });
        }
        // NGUI color markup wraps the localized name and level, e.g. a level 3 building gives its
        // name followed by LV3, enclosed in [0e7300] and [-].
        string strTxt = "[0e7300]";
        strTxt += UILabelEx.Get(m_buildingData.strBuildingName);
        strTxt += "LV" +m_buildingData.iBuildingGrade ;
        strTxt += "[-]";
        m_lbNameGrade.text =strTxt;

        m_buildingData.GetBuildingAtlas( delegate (object atlas) {
            m_spBuildingIcon.atlas = (UIAtlas)atlas;
        }, -1);

        GlobalMethod.AdjustIconSize(m_spBuildingIcon, 120, 120);
    }

    
    void ClickProduct(GameObject param)
    {
        ProductItemNew item = param.GetComponent<ProductItemNew>();
        if (!VIPMain.CheckCaveProductOpenOr(item.iProductID))
            return;

        CMD_G_MasterData information = TownMain.GetMasterInfo();

        G_PetCave info = new G_PetCave();
        // A failed cost lookup is only logged and the click goes on.
        if (ScriptInfo.GetPetCave(item.iProductID, information.iGrade, ref info) == 0)
        {
            Debug.LogError("error id = " + item.iProductID);
        }

        // Adds the diamond cost field to the current diamonds and treats a negative sum as the
        // shortfall, e.g. 50 diamonds and a field of -80 give -30, so 30 missing diamonds are
        // reported.
        int money = information.iDiamond + info.iCostDiamond;

        if (money < 0)
        {
            MessageBox.ShosLackDiamond(-money);
            return;
        }

        // Each entry pairs resource ID 1, 2, 3 or 5 with the negated gold, diamond, worker or
        // power cost; production is sent and the panel closed only when CalcLackResource returns
        // true.
        LackRes[] stReslist = new LackRes[4];

        stReslist[0].iType = 0;
        stReslist[0].iID = 1;
        stReslist[0].iCount = -info.iCostGold;
        
        stReslist[1].iType = 0;
        stReslist[1].iID = 2;
        stReslist[1].iCount = -info.iCostDiamond;
        
        stReslist[2].iType = 0;
        stReslist[2].iID = 3;
        stReslist[2].iCount = -info.iCostWorker;

        stReslist[3].iType = 0;
        stReslist[3].iID = 5;
        stReslist[3].iCount = -info.iCostPower;

        if (MasterData.CalcLackResource(ref stReslist))
        {
            BuildingManager.SendProductMsg(m_buildingData.iBuildingID, item.iProductID);
            OnButtonExit();
        }
    }

    public static void Create()
    {
        Create("BuildingPanel/PetCavePanel", null, delegate(GameObject go)
        {
            PetCavePanel wnd = go.GetComponent<PetCavePanel>();
            wnd.UpdataData();
        });
    }
}
