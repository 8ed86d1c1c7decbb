/*
 * Building panel that lists what a building can produce and sends the chosen production request.
 * Type 5 lists entries from the pet cave list, and every other type lists the building's product
 * types. A click has to pass a VIP check and the item's bCanProduct flag before the request is
 * sent and the panel closes.
 */
using UnityEngine;

public class ProductOnlyPanel : BaseBuildingPanel
{
    protected override void ExtraDataInit()
    {
        if (m_Bulding.iBuildingType == 5)
        {
            G_PetInfoList gPetCaveInfoList = new G_PetInfoList();
            ScriptInfo.GetPetCaveList(ref gPetCaveInfoList);
            for (int i = 0; i < gPetCaveInfoList.iCount ; ++i)
            {
                ProductItemNew.CreatePetCave(gPetCaveInfoList.iList[i], m_Bulding, gameObject,
                    (GameObject go) =>
                    {
                        go.name = i.ToString();
                    });
            }
            
          
        }
        else
        {
            G_BuildTypeProductType type = m_Bulding.InfoAllProductType;

            for (int i = 0; i < type.iNum; ++i)
            {
                ProductItemNew.CreateNomal(type.iProductList[i], m_Bulding, gameObject,
                    (GameObject go) =>
                    {
                    });
            }
        }
       
    }

	// Use this for initialization
	void Start () 
    {
        Init();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void ClickProduct(GameObject param)
    {
        ProductItemNew ProductBtn = param.GetComponent<ProductItemNew>();

        //VIP限制判断
        if (!VIPMain.CheckProductOpenOr(ProductBtn.iProductID))
        {
            // A product locked by VIP level stops here, and nothing is sent.
            return;
        }

        if (ProductBtn.bCanProduct)
        {
            BuildingManager.SendProductMsg(m_Bulding.iBuildingID, ProductBtn.iProductID);
            // The panel closes only after a request is sent; an item that cannot produce leaves it
            // open.
            OnButtonExit(null);
        }
    }
}
