/*
 * A map lock object that registers itself under its region ID in MapLock's shared table. On click
 * it checks that a neighbouring region is already open and that the master's grade is high enough,
 * then offers a gold or diamond purchase. The chosen handler checks the player's resources and
 * asks MapLock to send the unlock request. The lock is removed later, through DestroyLock, when
 * the server confirms.
 */
using UnityEngine;

public class LockItem : MonoBehaviour 
{
    public int m_iLockID;
    private int m_iReType;

    void Start()
    {
        InitMapLock(m_iLockID);
    }

    void InitMapLock(int iLockID)
    {
        // A lock ID of 0 means no lock here, so the object is destroyed without being registered.
        if (iLockID == 0)
        {
            Destroy(gameObject);
            return;
        }
        MapLock.m_LockInfo.Add(iLockID, this);
    }

    void OnClick()
    {
        if (bCanUnlock)
        {
            G_RegionResource regionResource = new G_RegionResource();
            ScriptInfo.GetRegionResource(m_iLockID, ref regionResource);
            CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();
            if (masterInfo.iGrade < regionResource.iMaterL)
            {
                MessageBox.Show(MessageBox.MB.OK, "领主等级达到" + regionResource.iMaterL + "级开启");
            }
            else
            {
                // The negated table amounts are passed as the gold and diamond prices, and
                // ClickGoldOpen and ClickDiamondOpen are named as the handlers for the two
                // choices.
                SelectBox.CreateBuyRegion(-regionResource.iNum1, -regionResource.iNum2, gameObject, "ClickGoldOpen", gameObject, "ClickDiamondOpen");
            }
        }
        else
        {
            MessageBox.Show(MessageBox.MB.OK, "请先解锁邻接区域");
        }
        
    }

    public void DestroyLock()
    {
        Destroy(gameObject);
        // Dropping the table entry is what marks this region as open for its neighbours'
        // bCanUnlock checks.
        MapLock.m_LockInfo.Remove(m_iLockID);
    }

    public int iReType { get { return m_iReType; } }

    public bool bCanUnlock
    {
        get 
        {
            G_RegionList regionList = new G_RegionList();
            ScriptInfo.GetRegionLink(m_iLockID, ref regionList);
            int i = 0;
            // This returns true once any nonzero linked region has no registered lock, meaning it
            // is open. With links {3,0,7} and locks 3 and 7 present, the loop runs to i==3 and
            // returns false. With lock 7 removed, it breaks at i=2 and returns true. A region with
            // zero links also gives false.
            for (i = 0; i < regionList.iNum; i++)
            {
                if (!MapLock.m_LockInfo.ContainsKey(regionList.iRegionList[i]) && regionList.iRegionList[i] != 0)
                {
                    break;
                }
            }
            if (i == regionList.iNum) 
                return false;
            return true;
        }
       
    }

    void ClickGoldOpen()
    {
        G_RegionResource regionResource = new G_RegionResource();
        ScriptInfo.GetRegionResource(m_iLockID, ref regionResource);

        LackRes[] lackRes = new LackRes[1];
        lackRes[0].iType = (int)enLackResType.LackResType_Item;
        lackRes[0].iID = (int)enItemID.Item_Gold;
        lackRes[0].iCount = -regionResource.iNum1;
        if (MasterData.CalcLackResource(ref lackRes, true))
        {
            // The gold item ID is sent as the unlock type, and MapLock matches the reply's iReType
            // against it to decide that gold changed.
            MapLock.SendRegionUnlock(m_iLockID, regionResource.iItemID1);
        }
    }

    void ClickDiamondOpen()
    {
        G_RegionResource regionResource = new G_RegionResource();
        ScriptInfo.GetRegionResource(m_iLockID, ref regionResource);

        LackRes[] lackRes = new LackRes[1];
        lackRes[0].iType = (int)enLackResType.LackResType_Item;
        lackRes[0].iID = (int)enItemID.Item_Diamond;
        lackRes[0].iCount = -regionResource.iNum2;
        if (MasterData.CalcLackResource(ref lackRes, true))
        {
            MapLock.SendRegionUnlock(m_iLockID, regionResource.iItemID2);
        }
    }
}
