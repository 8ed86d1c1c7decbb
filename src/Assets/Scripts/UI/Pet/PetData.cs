/*
 * Holds the player's pet state and the item queries used by the pet windows. myData lazily creates
 * one PetData in PlayerData.GlobalData slot 31 and returns it from there, so message handlers and
 * windows share the same instance. The static helpers scan the player's item dictionary and keep
 * the items that the script tables classify as upgrade items, skill items or items of a given
 * type, keyed by item index.
 */
using UnityEngine;

public class PetData
{ 
    public static PetData myData
    {
	    get 
        {
	        // If the slot is null, a new empty PetData is made and stored on this access;
	        // otherwise the stored one is returned.
	        if (PlayerData.GlobalData[ 31 ] == null)
	            PlayerData.GlobalData[ 31 ] = new PetData();
	        return (PetData)PlayerData.GlobalData[ 31 ];
	    }
    }

    public const int PASSIVE_SKILL_BAR_START = 2;

    // pet 
    public PetInfo petInfo = new PetInfo();
    /// <summary>
    /// Owned change entries keyed by change ID, filled by the pet message handlers.
    /// </summary>
    public XMap<int , CMD_G_PetChangeId> changeInfo = new XMap<int , CMD_G_PetChangeId>();
    public int selectSkillBarID = 0;
    public int m_SelectEqupmentSlotID = 0;
    public bool bFirstGet = false;

    /// <summary>
    /// Items with an index below 100 are skipped; the others are kept when a devour entry exists
    /// for this pet, grade and item ID, and the result is keyed by item index.
    /// </summary>
    public static XMap<int, CMD_G_ItemData> GetUpgradeItems(int grade , int petID = 1041)
    {
        XMap<int, CMD_G_ItemData> itemlist = new XMap<int, CMD_G_ItemData>();
        XMap<long, System.ValueType> item = PlayerData.MyData.GetDict((int)MASTER_DATA.ITEM);
        
        foreach (var obj in item)
        {
            CMD_G_ItemData data = (CMD_G_ItemData)obj.Value;
            if (data.iIndex < 100)
            {

            }
            else
            {
                G_PetDevour info = new G_PetDevour();
                if (ScriptInfo.GetPetDevour(petID, grade, data.iID, ref info) > 0)
                {

                    itemlist.Add(data.iIndex, data);
                }
            }
        }
        return itemlist;
    }

    // 是否是 升级进食的东西
    public static bool IsUpgradeItem(int itemID)
    {
        G_PetDevour info = new G_PetDevour();
        // Checks against pet 1041 at grade 1 only, whatever the current pet or grade is.
        if (ScriptInfo.GetPetDevour(1041, 1, itemID, ref info) > 0)
        {
            return true;
        }
        return false;
    }

    // skill item list
    public static XMap<int, CMD_G_ItemData> GetSkillItems()
    {
        XMap<int, CMD_G_ItemData> itemlist = new XMap<int, CMD_G_ItemData>();
        // Unlike GetUpgradeItems and GetItemByType, this scan applies no index-below-100 filter.
        XMap<long, System.ValueType> item = PlayerData.MyData.GetDict((int)MASTER_DATA.ITEM);

        foreach (var obj in item)
        {
            CMD_G_ItemData data = (CMD_G_ItemData)obj.Value;
            if (IsSkillItem(data.iID))
            {
                itemlist.Add(data.iIndex, data);
            }
        }
        return itemlist;
    }

    // special type items
    public static XMap<int, CMD_G_ItemData> GetItemByType(int type)
    {
        // Same index filter as GetUpgradeItems, but items are kept when their base type ID equals
        // type.
        XMap<int, CMD_G_ItemData> itemlist = new XMap<int, CMD_G_ItemData>();
        XMap<long, System.ValueType> item = PlayerData.MyData.GetDict((int)MASTER_DATA.ITEM);

        foreach (var obj in item)
        {
            CMD_G_ItemData data = (CMD_G_ItemData)obj.Value;
            if (data.iIndex < 100)
            {

            }
            else
            {
                G_ItemBase info = new G_ItemBase();
                ScriptInfo.GetItemBase(data.iID, ref info);
                if (info.iTID == type)
                {

                    itemlist.Add(data.iIndex, data);
                }
            }
        }
        return itemlist;
    }

    // skill item condition
    public static bool IsSkillItem(int itemID)
    {
        // query it from other module 
        G_ItemBase info = new G_ItemBase();
        ScriptInfo.GetItemBase(itemID, ref info);
        // Skill items are those whose base type ID is 15; IsPetEquipment uses 19 in the same way.
        if (info.iTID == 15)
        {
            return true;
        }
        return false;
    }
    // equipment
    public static bool IsPetEquipment(int itemID)
    {
        // query it from other module 
        G_ItemBase info = new G_ItemBase();
        ScriptInfo.GetItemBase(itemID, ref info);
        if (info.iTID == 19)
        {
            return true;
        }
        return false;
    }

    // pet exist
    public bool IsPetExist(int changeID)
    {
        if (changeInfo.ContainsValue(changeID))
        {
            return true; 
        }
        return false;
    }
}
