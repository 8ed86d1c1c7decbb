/*
 * Static helpers over the signed-in player's cached data (reached through mPlayer, which wraps
 * PlayerData.MyData). They answer item, equipment and skill queries, seed shop entries into
 * PlayerData.GlobalData, and add up battle attributes into a float table keyed by attribute ID.
 * The attribute path always has three steps: ResetFightingPower creates a zeroed table, one or
 * more Calc*BattleStatus methods add bonuses from class, rank, talents, equipment, pets, marrows
 * and other sources, and CalcFightingPower or CalcFlagFightingPower reduces the table to one
 * integer through ScriptMethod. Each Calc*FightingPower wrapper runs these three steps.
 * InitClientPlayer must run before anything else, because most members read mPlayer without
 * checking it. CalcLackResource compares a list of requirements with the same player state and
 * reports any shortfall in a message panel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// 客户端数据加载处理接口
public class MasterData : MonoBehaviour
{
    /// <summary>
    /// Game phase kept in the static mStatus field and read and written through Status. Nothing
    /// else in this class branches on it.
    /// </summary>
    public enum MasterStatus
    {
        STAT_TOWN,
        STAT_BATTLE,
        STAT_TURNTABLE
    }

    /// <summary>
    /// Length of the scratch buffer passed to the ScriptInfo market list calls. The loops use the
    /// count those calls return as their bound, so the buffer has to be at least that long.
    /// </summary>
    private const int MAX_SHOP_GOODS = 1000;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Turns true once InitClientPlayer has assigned mPlayer. Almost every query and calculation
    /// below dereferences mPlayer with no null check, so callers that may run earlier should test
    /// this first.
    /// </summary>
    public static bool IsReady
    {
        get
        {
            return mPlayer != null;
        }
    }

    /// <summary>
    /// Holds no storage of its own. Reads and writes go straight to PlayerData.MyData, so assigning
    /// it replaces the player data that all other code sees.
    /// </summary>
    protected static PlayerData mPlayer
    {
        get { return PlayerData.MyData; }
        set { PlayerData.MyData = value; }
    }

    /// <summary>
    /// Starts in the town phase until something assigns Status.
    /// </summary>
    private static MasterStatus mStatus = MasterStatus.STAT_TOWN;

    public static MasterStatus Status
    {
        get { return mStatus; }
        // Logs on every assignment, including one that sets the value it already has.
        set { mStatus = value; Debug.Log("MASTER STAT: " + mStatus); }
    }

    // 装备技能
    public static int[] getEquipedSkill()
    {
        // Each skill record carries Used, which is 0 when the skill is not equipped and otherwise
        // a 1-based slot number.
        XMap<long, ValueType> dictSkill = mPlayer.GetDict((int)MASTER_DATA.SKILL);
        // Three fixed slots. A slot that no skill claims stays 0, so callers see 0 for an empty
        // slot.
        int[] retSkillIDs = new int[3];

        foreach (CMD_G_SkillData sSkill in dictSkill.Values)
        {
            if (sSkill.Used > 0)
            {
                // Used is shifted to a zero-based index, so Used 2 lands in retSkillIDs[1]. A Used
                // above 3 would fall outside the array and throw IndexOutOfRangeException. If two
                // skills share a slot, the one enumerated last wins.
                retSkillIDs[sSkill.Used - 1] = sSkill.iID;
            }
        }

        return retSkillIDs;
    }

    /// <summary>
    /// Resets the client for the user being logged in: clears every cached player and clan store,
    /// rebuilds the shared global stores, then creates the user's own PlayerData.
    /// </summary>
    public static void InitClientPlayer( uint dwUserID )
    {
        PlayerData.CleanAll();
        ClanData.CleanAll();

        // The global stores are created with ID 0 and false. InitMarketNormalData and
        // InitMarketMallData write their shop entries into this PlayerData.GlobalData, so those
        // methods need this call to have run.
        PlayerData.GlobalData = new PlayerData( 0, false );
        ClanData.GlobalData = new ClanData( 0, false );

        // Goes through the mPlayer setter into PlayerData.MyData. After this line IsReady returns
        // true.
        mPlayer = new PlayerData( dwUserID );
    }

    /// <summary>
    /// Copies the normal-shop goods from the script tables into PlayerData.GlobalData as item
    /// records. It first asks ScriptInfo for the list of goods IDs, then loads each good by ID.
    /// </summary>
    public static void InitMarketNormalData()
    {
        int[] tmpList = new int[MAX_SHOP_GOODS];

        int tmpCount = ScriptInfo.GetMarketNormalList(ref tmpList);
        for (int i = 0; i < tmpCount; i++)
        {
            G_MarketNormalGoods good = new G_MarketNormalGoods();
            ScriptInfo.GetMarketNormalGood(tmpList[i], ref good);

            // An entry is created only when none exists under that goods ID. Running this again
            // therefore leaves any count already stored for a good untouched.
            if (PlayerData.GlobalData[(int)MASTER_DATA.MARKET_NORMAL, good.iGoodsID] == null)
            {
                CMD_G_ItemData itData = new CMD_G_ItemData();
                itData.iIndex = (int)EItemOwner.EIO_MARKET_NORMAL;
                itData.iID = good.iGoodsID;
                // The stored count starts at the good's daily quantity iDayNum.
                itData.iCount = good.iDayNum;
                PlayerData.GlobalData[(int)MASTER_DATA.MARKET_NORMAL, itData.iID] = itData;
            }
        }
    }
    
    /// <summary>
    /// Same flow as InitMarketNormalData, but for the mall goods list. It uses the MARKET_MALL
    /// store and the EIO_MARKET_MALL owner tag.
    /// </summary>
    public static void InitMarketMallData()
    {
        int[] tmpList = new int[MAX_SHOP_GOODS];

        int tmpCount = ScriptInfo.GetMarketMallList(ref tmpList);
        for (int i = 0; i < tmpCount; i++)
        {
            G_MarketMallGoods good = new G_MarketMallGoods();
            ScriptInfo.GetMarketMallGood(tmpList[i], ref good);

            // Existing mall entries are kept, so calling this again does not reset their counts.
            if (PlayerData.GlobalData[(int)MASTER_DATA.MARKET_MALL, good.iGoodsID] == null)
            {
                CMD_G_ItemData itData = new CMD_G_ItemData();
                itData.iIndex = (int)EItemOwner.EIO_MARKET_MALL;
                itData.iID = good.iGoodsID;
                itData.iCount = good.iDayNum;
                PlayerData.GlobalData[(int)MASTER_DATA.MARKET_MALL, good.iGoodsID] = itData;
            }
        }
    }

    /// <summary>
    /// Loads one black-market good into good and, on success, builds the matching item record in
    /// itData. If the lookup fails it returns false and leaves itData unchanged. Unlike the normal
    /// and mall shops, the count here is the per-purchase amount iOnceNum, not a daily quantity.
    /// </summary>
    public static bool BlackGoodDataToItemData(ref G_MarketBlackGoods good, ref CMD_G_ItemData itData, int iGoodsID = 0)
    {
        if (ScriptInfo.GetMarketBlackGood(iGoodsID, ref good))
        {
            itData.iIndex = (int)EItemOwner.EIO_MARKET_BLACK;
            itData.iID = good.iGoodsID;
            itData.iCount = good.iOnceNum;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first item record whose iID equals id, in the item dictionary's enumeration
    /// order. If nothing matches it returns a default-constructed record.
    /// </summary>
    public static CMD_G_ItemData ReadItemOfID(int id, bool bBagOnly = true)
    {
        CMD_G_ItemData data = new CMD_G_ItemData();
        XMap<long, ValueType> dictItem = mPlayer.GetDict((int)MASTER_DATA.ITEM);
        foreach (CMD_G_ItemData iData in dictItem.Values)
        {
            // With bBagOnly, only records whose iIndex is above 100 are considered. For example,
            // iIndex 100 is skipped and 101 is checked. Passing false searches every record.
            if (bBagOnly && (iData.iIndex <= 100)) continue;

            if (iData.iID == id) { data = iData; break; }
        }
        return data;
    }

    /// <summary>
    /// Same search and iIndex filter as ReadItemOfID, but it matches on the item type iTID from the
    /// item base table. Items that ScriptInfo cannot find in that table are passed over.
    /// </summary>
    public static CMD_G_ItemData ReadItemOfType(int type, bool bBagOnly = true)
    {
        CMD_G_ItemData data = new CMD_G_ItemData();
        XMap<long, ValueType> dictItem = mPlayer.GetDict((int)MASTER_DATA.ITEM);
        foreach (CMD_G_ItemData iData in dictItem.Values)
        {
            if (bBagOnly && (iData.iIndex <= 100)) continue;

            G_ItemBase iBase = new G_ItemBase();
            if (ScriptInfo.GetItemBase(iData.iID, ref iBase) && iBase.iTID == type)
            {
                data = iData; break;
            }
        }
        return data;
    }

    /// <summary>
    /// Returns the first punch-type item that either has no equipment record or has fewer than 6
    /// slots opened. Otherwise it returns a default record. No iIndex filter is applied here.
    /// </summary>
    public static CMD_G_ItemData ReadPunchItem()
    {
        CMD_G_ItemData data = new CMD_G_ItemData();
        XMap<long, ValueType> dictItem = mPlayer.GetDict((int)MASTER_DATA.ITEM);
        foreach (CMD_G_ItemData iData in dictItem.Values)
        {
            G_ItemBase iBase = new G_ItemBase();
            if (ScriptInfo.GetItemBase(iData.iID, ref iBase) && iBase.iTID == ItemDefine.ITEM_TYPE_PUNCH)
            {
                ValueType equipData = mPlayer[(int)MASTER_DATA.EQUIP_DATA, iData.key];
                if (null != equipData)
                {
                    // An item with 6 or more opened slots is skipped, and the search moves on to
                    // the next punch-type item.
                    if (((CMD_G_EquipData)equipData).nSlot >= 6) continue;
                }
                data = iData; break;
            }
        }
        return data;
    }

    /// <summary>
    /// Returns the first punch-type item that has at least one empty gem position among its opened
    /// slots. For example, with nSlot 3 and Gem starting {5, 0, ...}, it returns at i = 1.
    /// Otherwise it returns a default record.
    /// </summary>
    public static CMD_G_ItemData ReadEmbedItem()
    {
        CMD_G_ItemData data = new CMD_G_ItemData();
        XMap<long, ValueType> dictItem = mPlayer.GetDict((int)MASTER_DATA.ITEM);
        foreach (CMD_G_ItemData iData in dictItem.Values)
        { 
            G_ItemBase iBase = new G_ItemBase();
            if (ScriptInfo.GetItemBase(iData.iID, ref iBase) && iBase.iTID == ItemDefine.ITEM_TYPE_PUNCH)
            {
                CMD_G_EquipData eData = mPlayer.GetData<CMD_G_EquipData>((int)MASTER_DATA.EQUIP_DATA, iData.key);
                // With no opened slots there is nothing to fill, so the item is passed over.
                if (eData.nSlot > 0)
                {
                    for (int i = 0; i < eData.nSlot; ++i)
                    {
                        if (eData.Gem[i] == 0)
                        {
                            return iData;
                        }
                    }
                }
            }
        }
        return data;
    }

    // 检查玩家是否存在某属性类型的物品
    public static int HasItemOfType(int type, int quality = 1)
    {
        XMap<long, ValueType> dictItem = mPlayer.GetDict((int)MASTER_DATA.ITEM);

        foreach (CMD_G_ItemData iData in dictItem.Values)
        {
            G_ItemBase ibData = new G_ItemBase();
            if (ScriptInfo.GetItemBase(iData.iID, ref ibData)
                && ibData.iTID == type
                && ibData.iQuality >= quality)
            {
                return iData.iIndex;
            }
        }
        return (int)EItemOwner.EIO_NONE;
    }

    // 检查玩家是否存在某属性类型的物品
    public static int HasItemOfTypeInBag(int type, int quality = 1)
    {
        XMap<long, ValueType> dictItem = mPlayer.GetDict((int)MASTER_DATA.ITEM);

        foreach (CMD_G_ItemData iData in dictItem.Values)
        {
            G_ItemBase ibData = new G_ItemBase();
            if (iData.iIndex > 100
                && ScriptInfo.GetItemBase(iData.iID, ref ibData)
                && ibData.iTID == type
                && ibData.iQuality >= quality)
            {
                return iData.iIndex;
            }
        }
        return (int)EItemOwner.EIO_NONE;
    }

    /// <summary>
    /// With bHas true, it looks for equipment records with iLevel above 0. With false, it looks for
    /// records at level 0. It returns the iID of the item that shares the first such record's key,
    /// or 0 if no record qualifies. An equipment record with no matching item is passed over, and
    /// the search moves to the next one. The nested scan costs items × equipment records.
    /// </summary>
    public static int HasSmithingEquipment(bool bHas)
    {
        XMap<long, ValueType> dictItem = mPlayer.GetDict((int)MASTER_DATA.ITEM);
        XMap<long, ValueType> dictEquip = mPlayer.GetDict((int)MASTER_DATA.EQUIP_DATA);

        foreach (CMD_G_EquipData eData in dictEquip.Values)
        {
            bool bMath = bHas ? eData.iLevel > 0 : eData.iLevel == 0;
            if (!bMath) continue;

            foreach (CMD_G_ItemData iData in dictItem.Values)
            {
                if (iData.key == eData.key)
                {
                    return iData.iID;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Parameterless form: reports only whether any equipment record has iLevel above 0.
    /// </summary>
    public static bool HasSmithingEquipment()
    {
        XMap<long, ValueType> dictEquip = mPlayer.GetDict((int)MASTER_DATA.EQUIP_DATA);
        foreach(CMD_G_EquipData eData in dictEquip.Values)
        {
            if (eData.iLevel > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only the first two Forge entries of each record are read. A non-zero iAID in either one
    /// counts as a forge attribute.
    /// </summary>
    public static bool HasForgeEquipment()
    {
        XMap<long, ValueType> dictEquip = mPlayer.GetDict((int)MASTER_DATA.EQUIP_DATA);
        foreach (CMD_G_EquipData eData in dictEquip.Values)
        {
            for (int i = 0; i < 2; ++i)
            {
                if (eData.Forge[i].iAID != 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True as soon as any equipment record has at least one opened slot.
    /// </summary>
    public static bool HasPunchEquipment()
    {
        XMap<long, ValueType> dictEquip = mPlayer.GetDict((int)MASTER_DATA.EQUIP_DATA);
        foreach (CMD_G_EquipData eData in dictEquip.Values)
        {
            if (eData.nSlot > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads all six Gem positions, including positions beyond nSlot. Any positive gem ID counts.
    /// </summary>
    public static bool HasEmbedEquipment()
    {
        XMap<long, ValueType> dictEquip = mPlayer.GetDict((int)MASTER_DATA.EQUIP_DATA);
        foreach (CMD_G_EquipData eData in dictEquip.Values)
        {
            for (int i = 0; i < 6; ++i)
            {
                if (eData.Gem[i] > 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    //
    // Battle Power Calc
    //
    private static void UpdateAttrValue(XMap<int, float> dictAttrValue, int iAID, float Value)
    {
        if (dictAttrValue.ContainsKey(iAID))
        {
            dictAttrValue[iAID] += Value;
        }
        else
        {
            Debug.LogError("Unkonw Attr ID: " + iAID);
        }
    }

    /// <summary>
    /// Builds a resource table with explicit zero entries for a fixed set of resource IDs,
    /// including the three clan-related ERES_TYPE values. Nothing is read from the player here.
    /// </summary>
    public static XMap<int, int> ResetPlayerRes()
    {
        XMap<int, int> dictAttrValue = new XMap<int, int>();

        dictAttrValue[0] = 0;
        dictAttrValue[1] = 0;
        dictAttrValue[2] = 0;
        dictAttrValue[4] = 0;
        dictAttrValue[6] = 0;
        dictAttrValue[10] = 0;
        dictAttrValue[11] = 0;
        dictAttrValue[5] = 0;
        dictAttrValue[(int)ERES_TYPE.CONTRIBUTION] = 0;
        dictAttrValue[(int)ERES_TYPE.CLAN_RESOURCE] = 0;
        dictAttrValue[(int)ERES_TYPE.CLAN_ITEM] = 0;

        return dictAttrValue;
    }

    /// <summary>
    /// The keys set here are the full set of attributes the calculators can use. Methods that test
    /// ContainsKey skip, with a warning, any ID not listed. A new attribute therefore needs its key
    /// added here before it can be counted. Key 47 is listed by its number, and
    /// CalcEquipmentBattleStatus treats a gem attribute with that ID differently from the others.
    /// </summary>
    public static XMap<int, float> ResetFightingPower()
    {
        XMap<int, float> dictAttrValue = new XMap<int, float>();

        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_LEVEL] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_RECOVER] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MP_RECOVER] = 0;
        dictAttrValue[47] = 0;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPEED] = 0;
        
        return dictAttrValue;
    }

    // dump debug attr
    public static void DebugAttrValue(XMap<int, float> dictAttrValue)
    {
        StringBuilder strDebugMsgs = new StringBuilder();
        foreach (KeyValuePair<int, float> iAttrInfo in dictAttrValue)
        {
            if (iAttrInfo.Key == (int)EBATTLE_PROPERTY.EBP_LEVEL) continue;
            strDebugMsgs.AppendFormat("{0}={1}\n", GWord.dictAttrType[iAttrInfo.Key], iAttrInfo.Value);
        }
        strDebugMsgs.AppendFormat("Power={0}", CalcFightingPower(dictAttrValue));
        Debug.Log(strDebugMsgs.ToString());
    }

    /// <summary>
    /// The eight base stats are truncated toward zero before they are added, so 12.7 adds 12 and
    /// -3.9 adds -3. Every other ID is added as a float, which keeps rate values such as hit or
    /// crit intact.
    /// </summary>
    public static void AddBattleAttrs(XMap<int, float> dictAttrValue, int iAID, float fVal)
    {
        switch (iAID)
        {
            case (int)EBATTLE_PROPERTY.EBP_HP:
            case (int)EBATTLE_PROPERTY.EBP_MANA:
            case (int)EBATTLE_PROPERTY.EBP_ATTACK:
            case (int)EBATTLE_PROPERTY.EBP_DEFENCE:
            case (int)EBATTLE_PROPERTY.EBP_POWER:
            case (int)EBATTLE_PROPERTY.EBP_AGILE:
            case (int)EBATTLE_PROPERTY.EBP_INTELLECT:
            case (int)EBATTLE_PROPERTY.EBP_SPRITE:
                dictAttrValue[iAID] += (int)fVal;
                break;
            default:
                dictAttrValue[iAID] += fVal;
                break;
        }
    }

    /// <summary>
    /// Reduces the table to one integer. The eight base stats are rounded through
    /// GlobalMethod.RoundToInt. Mana and MP recovery are rounded separately and then summed, so
    /// 100.4 and 5.6 give 100 + 6 = 106. Rate values are passed unrounded. EBP_LEVEL,
    /// EBP_HP_RECOVER, EBP_SPEED and key 47 are not passed, so they do not affect the result. Every
    /// key read here exists in a table from ResetFightingPower.
    /// </summary>
    public static int CalcFightingPower(XMap<int, float> dictAttrValue)
    {
        return ScriptMethod.G_GetFightingPower(
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA]) +
                GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MP_RECOVER]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE]),
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING],
            0f
            );
    }

    /// <summary>
    /// Takes the same arguments as CalcFightingPower, minus the trailing 0f, and feeds them to the
    /// flag power formula. The marrow methods below use it.
    /// </summary>
    public static int CalcFlagFightingPower(XMap<int, float> dictAttrValue)
    {
        return ScriptMethod.G_GetFightingFlagPower(
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA]) +
                GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MP_RECOVER]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT]),
            GlobalMethod.RoundToInt(dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE]),
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST],
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING]);
    }

    //
    // Battle Power Calc
    //
    public static void CalcClassBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        CMD_G_MasterData mData = mPlayer.GetData<CMD_G_MasterData>((int)MASTER_DATA.MASTER);
        // class Status
        G_ClassStatus sClassStatus = new G_ClassStatus();
        if (ScriptInfo.GetClassStatus(mData.iOccupation, ref sClassStatus))
        {
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += sClassStatus.iHealth;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += sClassStatus.iMana;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += sClassStatus.iAttack;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += sClassStatus.iDefence;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += sClassStatus.iStrength;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += sClassStatus.iAgility;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += sClassStatus.iIntellect;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += sClassStatus.iSpirit;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += sClassStatus.fHitRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += sClassStatus.fDodgeRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += sClassStatus.fCritRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += sClassStatus.fResilient;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += sClassStatus.fDmgIncPercent;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += sClassStatus.fDmgDecPercent;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += sClassStatus.fHealthPercent;
        }

        // grade status
        G_GradeStatus sGradeStatus = new G_GradeStatus();
        if (ScriptInfo.GetGradeStatus(mData.iOccupation, mData.iGrade, ref sGradeStatus))
        {
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += sGradeStatus.iHealth;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += sGradeStatus.iMana;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += sGradeStatus.iAttack;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += sGradeStatus.iDefence;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += sGradeStatus.iStrength;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += sGradeStatus.iAgility;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += sGradeStatus.iIntellect;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += sGradeStatus.iSpirit;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += sGradeStatus.fHitRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += sGradeStatus.fDodgeRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += sGradeStatus.fCritRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += sGradeStatus.fResilient;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += sGradeStatus.fDmgIncPercent;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += sGradeStatus.fDmgDecPercent;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += sGradeStatus.fHealthPercent;
        }
    }

    /// <summary>
    /// Adds the stat block for the player's current rank, or nothing if the rank has no table
    /// entry.
    /// </summary>
    public static void CalcRankBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        CMD_G_MasterData mData = mPlayer.GetData<CMD_G_MasterData>((int)MASTER_DATA.MASTER);

        // rank Status
        G_RankStatus rRankStatus = new G_RankStatus();
        if (ScriptInfo.GetRankStatus(mData.iRank, ref rRankStatus))
        {
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += rRankStatus.iHealth;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += rRankStatus.iMana;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += rRankStatus.iAttack;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += rRankStatus.iDefence;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += rRankStatus.iStrength;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += rRankStatus.iAgility;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += rRankStatus.iIntellect;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += rRankStatus.iSpirit;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += rRankStatus.fHitRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += rRankStatus.fDodgeRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += rRankStatus.fCritRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += rRankStatus.fResilient;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += rRankStatus.fDmgIncPercent;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += rRankStatus.fDmgDecPercent;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += rRankStatus.fHealthPercent;
        }
    }

    /// <summary>
    /// Applies talent bonuses in two passes. The first pass adds every status row of each learned
    /// talent whose iTargetID appears in targets. It also records the group ID of every row,
    /// whether or not the row matched. The second pass adds group bonuses for those groups. For
    /// example, CalcRoleBattleStatus passes (occupation, 0), so rows aimed at that occupation or at
    /// target 0 both count. With no targets, nothing is added.
    /// </summary>
    public static void CalcTalentBattleStatus(XMap<int, float> dictAttrValue, params int[] targets)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        XMap<long, ValueType> dictTalentData = mPlayer.GetDict((int)MASTER_DATA.TALENT);

        List<int> fullGroupIDs = new List<int>();
        foreach (CMD_G_TalentData tData in dictTalentData.Values)
        {
            List<G_TalentStatus> talentStatus = new List<G_TalentStatus>();
            if (ScriptInfo.GetTalentStatus(tData.iID, talentStatus) > 0)
            {
                foreach (G_TalentStatus status in talentStatus)
                {
                    bool bSel = false;
                    foreach (int target in targets)
                    {
                        if (target == status.iTargetID)
                        {
                            bSel = true;
                            break;
                        }
                    }
                    // Unlike the class and rank tables, talent rows also carry HP and MP recovery,
                    // which are added here.
                    if( bSel ){
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += status.iHealth;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += status.iMana;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += status.iAttack;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += status.iDefence;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += status.iStrength;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += status.iAgility;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += status.iIntellect;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += status.iSpirit;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += status.fHitRate;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += status.fDodgeRate;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += status.fCritRate;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += status.fResilient;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += status.fDmgIncPercent;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += status.fDmgDecPercent;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += status.fHealthPercent;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_RECOVER] += status.iHPRecover;
                        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MP_RECOVER] += status.iMPRecover;
                    }

                    // List.Contains keeps each group ID once, so a group's bonus is applied at
                    // most once even when several learned talents belong to it.
                    if (!fullGroupIDs.Contains(status.iGroupID))
                    {
                        fullGroupIDs.Add(status.iGroupID);
                    }
                }
            }
        }

        // calc is group
        foreach (int groupID in fullGroupIDs)
        {
            List<G_TalentGroup> talentGroups = new List<G_TalentGroup>();
            if (ScriptInfo.GetTalentGroup(groupID, talentGroups) > 0)
            {
                // The whole group is unlocked by the iPrevID of its first row only. If that ID is
                // among the learned talents' keys, every row of the group is checked against
                // targets.
                if (dictTalentData.ContainsKey(talentGroups[0].iPrevID))
                {
                    foreach (G_TalentGroup tGroup in talentGroups)
                    {
                        bool bSel = false;
                        foreach (int target in targets)
                        {
                            if (target == tGroup.iTargetID)
                            {
                                bSel = true;
                                break;
                            }
                        }
                        if( bSel ){
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += tGroup.iHealth;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += tGroup.iMana;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += tGroup.iAttack;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += tGroup.iDefence;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += tGroup.iStrength;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += tGroup.iAgility;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += tGroup.iIntellect;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += tGroup.iSpirit;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += tGroup.fHitRate;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += tGroup.fDodgeRate;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += tGroup.fCritRate;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += tGroup.fResilient;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += tGroup.fDmgIncPercent;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += tGroup.fDmgDecPercent;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += tGroup.fHealthPercent;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_RECOVER] += tGroup.iHPRecover;
                            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MP_RECOVER] += tGroup.iMPRecover;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each active buff of the player, looks up its item-buff definition and adds each listed
    /// attribute. Any attribute ID missing from the table is logged as a warning and skipped.
    /// </summary>
    public static void CalcBuffBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        XMap<long, ValueType> dictBuffData = PlayerData.MyData.GetDict((int)MASTER_DATA.BUFF);

        foreach (CMD_G_BuffData iData in dictBuffData.Values)
        {
            G_ItemBuff itBuff = new G_ItemBuff();
            if (ScriptInfo.GetItemBuff(iData.iID, ref itBuff))
            {
                foreach (tagAttr tAttr in itBuff.Attr)
                {
                    if (dictAttrValue.ContainsKey(tAttr.iAID))
                    {
                        dictAttrValue[tAttr.iAID] += tAttr.fValue;
                    }
                    else
                    {
                        Debug.LogWarning("Fight Attr " + tAttr.iAID + " NOT calc");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds enchant bonuses, then the bonuses from the point-reset rewards. When the player has no
    /// enchant store, it returns before either part.
    /// </summary>
    public static void CalcEnchantBattleStatus( XMap<int, float> dictAttrValue )
    {
        if( null == dictAttrValue ){
            dictAttrValue = ResetFightingPower();
        }
        
        XMap<long, ValueType> dictEnchantData = mPlayer.GetDict((int)MASTER_DATA.EnchantData);
        if (dictEnchantData == null) return;
            
        foreach (CMD_G_EnchantData sData in dictEnchantData.Values)
        {
            // 添加属性
            G_EnchantData eData = new G_EnchantData();
            if (EnchantStructs.GetEnchantData(sData.iBID, sData.iIDX, ref eData))
            {
                G_EnchantUpgrade uData = new G_EnchantUpgrade();
                // The upgrade row read is one above the stored grade, so an enchant at grade 0
                // uses row 1 of its rule.
                EnchantStructs.GetEnchantUpgrade(eData.iRuleID, sData.iGrade + 1, ref uData);
                dictAttrValue[eData.iAID] += uData.fAttrValue;
            }
        }

        // 洗点系统添加属性
        XMap<long, ValueType> dictEnchantReward = mPlayer.GetDict((int)MASTER_DATA.ElmResetReward);
        // The values in this store are boxed ints, and each one is a reward ID.
        foreach (int iID in dictEnchantReward.Values)
        {
            G_EnchantReward eReward = new G_EnchantReward();
            EnchantStructs.GetEnchantReward( iID, ref eReward );
            // Only rewards of type 1 add attributes. Each one names an attribute reward with four
            // type and amount pairs, and all four are added without a key check.
            if (eReward.iRewardType == 1)
            {
                G_AttributesReward aReward = new G_AttributesReward();
                ScriptInfo.G_GetAttributesReward(eReward.iRewardID, ref aReward);

                dictAttrValue[aReward.iResType1] += aReward.fResNum1;
                dictAttrValue[aReward.iResType2] += aReward.fResNum2;
                dictAttrValue[aReward.iResType3] += aReward.fResNum3;
                dictAttrValue[aReward.iResType4] += aReward.fResNum4;
            }
        }
    }
    /// <summary>
    /// Adds the personal reward of every tower checkpoint up to the player's highest one,
    /// iMyMaxCPID. For each area it walks from iStartCPID to the lower of iEndCPID and that
    /// maximum. For example, an area spanning 11–20 with a maximum of 15 adds checkpoints 11 to 15.
    /// </summary>
    public static void CalcElmTowerBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }
        int iCPID = TowerAreaData.iMyMaxCPID;

        G_TowerAreaList areaList = new G_TowerAreaList(0);
        ScriptInfo.G_GetTowerAreaList(ref areaList);
        G_TowerArea area = new G_TowerArea();
        G_TowerCheckPoint cp = new G_TowerCheckPoint();
        G_AttributesReward attr = new G_AttributesReward();

        
        for (int i = 0; i < areaList.iCount; i++)
        {
            // If an area ID in the list has no entry, it logs and returns. Bonuses already added
            // from earlier areas stay in the table.
            if (ScriptInfo.G_GetTowerArea(areaList.iList[i], ref area) == 0)
            {
                Debug.LogError("error id = " + areaList.iList[i]);
                return;
            }
            for (int j = area.iStartCPID; j <= area.iEndCPID && j <= iCPID; j++)
            {
                // A checkpoint counts only when both the checkpoint lookup and its reward lookup
                // return 1.
                if (ScriptInfo.G_GetTowerCheckPoint(j, ref cp) == 1 && ScriptInfo.G_GetAttributesReward(cp.iPersonRewardID, ref attr) == 1)
                {
                    dictAttrValue[attr.iResType1] += attr.fResNum1;  
                    dictAttrValue[attr.iResType2] += attr.fResNum2;
                    dictAttrValue[attr.iResType3] += attr.fResNum3;
                    dictAttrValue[attr.iResType4] += attr.fResNum4;
                }
            }

        }
    }

    /// <summary>
    /// Looks up the player's VIP role privilege and adds its stat block when ScriptInfo returns
    /// non-zero. The source field names differ from the other blocks (fDamage, fDamageReduce,
    /// fLifeCF), but they map to the same attributes.
    /// </summary>
    public static void CalcVipBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }
       
        G_VipPrivilege sPrivilege = VIPData.GetPrivilegeByType(E_VIP_Define.VIP_PRIVILEGE_ROLE);
        G_VipRoleAdd sRoleAdd = new G_VipRoleAdd();
        if (ScriptInfo.GetVipRoleAdd(sPrivilege.iPriID, ref sRoleAdd) != 0)
        {
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += sRoleAdd.iHealth;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += sRoleAdd.iMana;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += sRoleAdd.iAttack;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += sRoleAdd.iDefence;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += sRoleAdd.iStrength;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += sRoleAdd.iAgility;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += sRoleAdd.iIntellect;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += sRoleAdd.iSpirit;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += sRoleAdd.fHitRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += sRoleAdd.fDodgeRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += sRoleAdd.fCritRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += sRoleAdd.fResilient;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += sRoleAdd.fDamage;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += sRoleAdd.fDamageReduce;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += sRoleAdd.fLifeCF;
        }
       
    }


    /// <summary>
    /// Applies the stat block of the first title marked bIsUse. If no title is in use, the lookup
    /// is made with 0, and whether anything is added depends on what that call returns.
    /// </summary>
    public static void CalcTitleBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }
        int  iTitleID = 0;
        XMap<long, ValueType> dictTitle = PlayerData.MyData.GetDict((int)MASTER_DATA.TITLE);
        foreach (KeyValuePair<long, ValueType> iData in dictTitle)
        {
            G_TitleData iMyData = (G_TitleData)iData.Value;
            if (iMyData.bIsUse)
            {
                iTitleID = iMyData.iTitleID;
                break;
            }
        }

        G_MasterTitle sRoleAdd = new G_MasterTitle();
        if (ScriptInfo.GetTitleRoleAdd(iTitleID, ref sRoleAdd) != 0)
        {
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += sRoleAdd.iHealth;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += sRoleAdd.iMana;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += sRoleAdd.iAttack;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += sRoleAdd.iDefence;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += sRoleAdd.iStrength;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += sRoleAdd.iAgility;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += sRoleAdd.iIntellect;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += sRoleAdd.iSpirit;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += sRoleAdd.fHitRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += sRoleAdd.fDodgeRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += sRoleAdd.fCritRate;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += sRoleAdd.fResilient;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += sRoleAdd.fDmgIncPercent;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += sRoleAdd.fDmgDecPercent;
            dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += sRoleAdd.fHealthPercent;
        }

    }


    /// <summary>
    /// Adds the pet's contribution. iType is the occupation when called for the master, or the army
    /// ID divided by 10 when called for an army. It returns early when there is no pet, or when the
    /// pet's base info or growth-change entry is missing.
    /// </summary>
    public static void CalcPetBattleStatus(XMap<int, float> dictAttrValue,int iType)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }
        // image
        G_MonsterBaseInfo petInfo = new G_MonsterBaseInfo();

        if (PetData.myData.petInfo.iPetID == 0) return;
        // Combines pet ID and grade into one lookup ID, with the pet ID scaled by 0x10000. Pet 3
        // at grade 2 gives 3 × 65536 + 2 = 196610.
        int iImageID = PetData.myData.petInfo.iPetID * 0x10000 + PetData.myData.petInfo.iGrade;

        if (ScriptInfo.GetMonsterBaseInfoData(iImageID, ref petInfo) <= 0) return;

        // change Atter
        G_PetAddition sPetChg = new G_PetAddition();
        if (ScriptInfo.GetPetAddition(PetData.myData.petInfo.iChangeID, ref sPetChg) <= 0) return;
        // Scratch table for the per-stat increases from pet skills. Those increases are merged
        // into dictAttrValue only after the base values below.
        XMap<int, float> petAttrValue = ResetFightingPower();

        int iBuffNum = 5;
        if (VIPData.GetPetSkill())
            iBuffNum = 6;
        // Reads skill slots 1 to 4, or 1 to 5 when VIPData.GetPetSkill is true. Slot 0 is never
        // read, and a slot holding 0 is skipped.
        for (int i = 1; i < iBuffNum; i++)
        {
            int iBuff = PetData.myData.petInfo.iSkillID[i];
            if (iBuff == 0) continue;

            G_SkillMain buffData = new G_SkillMain();
            // Only a negative return skips the skill, so a return of 0 still goes on to read the
            // skill's affects.
            if (ScriptInfo.GetSkillMain(iBuff, ref buffData) < 0) continue;
            int[] iBuffEffs = new int[4] { buffData.iAffectID1, buffData.iAffectID2, buffData.iAffectID3, buffData.iAffectID4 };

            for (int j = 0; j < iBuffEffs.Length; ++j)
            {
                G_SkillAffect buffAffect = new G_SkillAffect();

                if (iBuffEffs[j] == 0)
                    continue;

                if (ScriptInfo.GetSkillAffectData(iBuffEffs[j], ref buffAffect) < 0) continue;

                // && binds tighter than ||. Effect types 99 and 21 always apply, type 11 applies
                // only when iType is below 99, and any type equal to iType applies. So type 11
                // counts for iType 5 but not for iType 99.
                if (buffAffect.iEffectType == 11 && iType < 99 || buffAffect.iEffectType == 99 || buffAffect.iEffectType == 21 || iType == buffAffect.iEffectType)
                {
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += (int)buffAffect.iStrengthIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += (int)buffAffect.iDexterityIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += (int)buffAffect.iIntelligenceIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += (int)buffAffect.iSpiritIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += (float)buffAffect.fAimIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += (float)buffAffect.fDodgeIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += (float)buffAffect.fCriticalHitIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += (float)buffAffect.fConstitutionIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += (float)buffAffect.fDamageIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += (float)buffAffect.fAbsorbDamageIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += (int)buffAffect.iMpIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += (int)buffAffect.iAttackIncrease;
                    petAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += (int)buffAffect.iDefenceIncrease;

                    // Each matching affect's extra attribute goes straight into the caller's table
                    // through AddBattleAttrs. The per-stat increases above stay in the scratch
                    // table.
                    AddBattleAttrs(dictAttrValue, buffAffect.iAddType, buffAffect.fAddValue);
                }
            }
        }

        // Base values are scaled by the growth coefficients, so base HP 1000 with fHPCoefficient
        // 0.2 adds 1200. Attack and defence also add the summed skill increases on top.
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += petInfo.iBaseHP * (1f + sPetChg.fHPCoefficient);
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += (int)petAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += petInfo.iBaseAttack * (1f + sPetChg.fAckCoefficient) + petAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += petInfo.iBaseDefense * (1f + sPetChg.fDefCoefficient) + petAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE];

        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += (int)petAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += (int)petAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += (int)petAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += (int)petAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE];

        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += petAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += petAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += petAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += petAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += petAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += petAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST];
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += petAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING];

        // The keys are walked on a copy because assigning into a dictionary while enumerating its
        // keys throws InvalidOperationException. The eight base stats are truncated across the
        // whole table, including values added before this call, so 1234.8 becomes 1234.
        XMap<int, float> dictAttrValueCopy = new XMap<int, float>(dictAttrValue);
        foreach (int key in dictAttrValueCopy.Keys)
        {
            switch (key)
            {
                case (int)EBATTLE_PROPERTY.EBP_HP:
                case (int)EBATTLE_PROPERTY.EBP_MANA:
                case (int)EBATTLE_PROPERTY.EBP_ATTACK:
                case (int)EBATTLE_PROPERTY.EBP_DEFENCE:
                case (int)EBATTLE_PROPERTY.EBP_POWER:
                case (int)EBATTLE_PROPERTY.EBP_AGILE:
                case (int)EBATTLE_PROPERTY.EBP_INTELLECT:
                case (int)EBATTLE_PROPERTY.EBP_SPRITE:
                    dictAttrValue[key] = (int)dictAttrValueCopy[key];
                    break;
            }
        }
    }

    /// <summary>
    /// Scales one attribute per built wall by (1 + fAddValue). Attack 500 with 0.1 becomes 550. The
    /// scaling is multiplicative, so its effect depends on everything added before it, which is why
    /// CalcArmyFinalBattleStatus calls it last.
    /// </summary>
    public static void CalcWallSkillBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        C_SeekData iMyData = (C_SeekData)PlayerData.GlobalData[(int)MASTER_DATA.C_SEEK_DATA];

        // Two wall entries are read, and an entry whose iID is not positive is ignored.
        for (int i = 0; i < 2; ++i)
        {
            if (iMyData.aWallInfo[i].iID > 0)
            {
                G_SeekWallAddition info = new G_SeekWallAddition();
                if (ScriptInfo.G_GetSeekWallAddition(iMyData.aWallInfo[i].iID, iMyData.aWallInfo[i].iGrade, ref info) != 0)
                {
                    dictAttrValue[info.iAddType] = dictAttrValue[info.iAddType] * (1 + info.fAddValue);
                }
            }
        }
    }


    /// <summary>
    /// Adds every entry in PlayerData.sExtraAttri whose iType equals iType, including movement
    /// speed. Entries of other types are left out.
    /// </summary>
    public static void CalcExtraAttribute(XMap<int, float> dictAttrValue,int iType)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }
        foreach (MasterFightAdd iMasterFight in PlayerData.sExtraAttri)
        {
            if (iType == iMasterFight.iType)
            {
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += iMasterFight.mcs.iMaxHP;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += iMasterFight.mcs.iMaxMP;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += iMasterFight.mcs.iAttack;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += iMasterFight.mcs.iDefence;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += iMasterFight.mcs.iStrength;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += iMasterFight.mcs.iAgility;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += iMasterFight.mcs.iIntellect;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += iMasterFight.mcs.iSpirit;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += iMasterFight.mcs.fHitRate;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += iMasterFight.mcs.fDodgeRate;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += iMasterFight.mcs.fCritRate;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += iMasterFight.mcs.fResilient;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += iMasterFight.mcs.fDmgIncPercent;
                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += iMasterFight.mcs.fDmgDecPercent;

                dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPEED] += iMasterFight.mcs.fSpeed;
            }
        }
    }


    /// <summary>
    /// Adds the attributes of each active pet buff, skipping attribute IDs that are not positive.
    /// The result of the buff lookup is not checked, and the keys are added without a ContainsKey
    /// test.
    /// </summary>
    public static void  ClacPetBuffStatus(XMap<int,float> dictAttrValue)
    {
        XMap<long, ValueType> dictBuff = PlayerData.MyData.GetDict((int)MASTER_DATA.PET_BUFF);
        if (dictBuff != null && dictBuff.Count > 0)
        {
            foreach (CMD_G_BuffData buff in dictBuff.Values)
            {
                G_ItemBuff qBuff = new G_ItemBuff();
                ScriptInfo.GetItemBuff(buff.iID, ref qBuff);

                foreach (tagAttr tAttr in qBuff.Attr)
                {
                    if (tAttr.iAID <= 0) continue;
                    dictAttrValue[(int)tAttr.iAID] += tAttr.fValue;
                }
            }
        }
    }

    /// <summary>
    /// Runs only when the player belongs to a clan. For each clan science of the army addition type
    /// whose target object appears in targets, it adds a total that grows with grade. That total is
    /// fAttrVal × (1 + 2 + … + grade), so grade 3 at 0.5 adds 0.5 × 6 = 3, and grade 0 adds
    /// nothing.
    /// </summary>
    public static void CalcClanScienceBattleStatus(XMap<int, float> dictAttrValue, params int[] targets)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }
        
        // Science
        if (ClanData.MyData != null)
        {
            XMap<long, ValueType> dictClanScience = mPlayer.GetDict((int)MASTER_DATA.CLAN_STATUS);
            foreach (NumberScience sScience in dictClanScience.Values)
            {
                G_FightTeamBless bData = new G_FightTeamBless();
                FightTeamStructs.G_GetFightTeamBless(sScience.iScienceID, ref bData);

                if (bData.iAdditionType == (int)EFIGHTTEAM_BLESS_TYPE.EFBT_ARMY)
                {
                    bool bs = false;
                    for (int i = 0; i < targets.Length; ++i)
                    {
                        if (targets[i] == bData.iAdditionObj)
                        {
                            bs = true; break;
                        }
                    }
                    if (bs)
                    {
                        int iGrade = sScience.iScienceGrade;
                        float fTotalValue = 0f;
                        for (int i = 0; i < iGrade; ++i)
                        {
                            fTotalValue += bData.fAttrVal*(i+1);
                        }
                        dictAttrValue[bData.iAttrID] += fTotalValue; 
                    }
                }
            }
        }
    }
    // calc method

    public static void CalcEquipmentBattleStatus(XMap<int, float> dictAttrValue, int id, ref CMD_G_EquipData eqData)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        G_Equipment eqInfo = new G_Equipment();
        if (!ScriptInfo.GetEquipment(id, ref eqInfo)) return;
        for (int i = 0; i < eqInfo.Status.Length; i++)
        {
            if (dictAttrValue.ContainsKey(eqInfo.Status[i].iSID))
            {
                dictAttrValue[(int)eqInfo.Status[i].iSID] += eqInfo.Status[i].fValue + eqInfo.Status[i].fIncValue * eqData.iLevel;
            }
            else
            {
                Debug.LogWarning("Fight Attr " + eqInfo.Status[i].iSID + " NOT calc");
            }
        }

        // Only the first nSlot gem positions are read. A position whose gem lookup fails adds
        // nothing.
        for (int i = 0; i < eqData.nSlot; i++)
        {
            G_ItemGem iGemItem = new G_ItemGem();
            if (ScriptInfo.GetItemGem(eqData.Gem[i], ref iGemItem))
            {
                foreach (tagAttr tAttr in iGemItem.Attr)
                {
                    if (dictAttrValue.ContainsKey(tAttr.iAID))
                    {
                        // A gem attribute with ID 47 adds no flat value. Instead it adds every
                        // base status of the equipment again, scaled by the gem's value, so a base
                        // of 30 with 0.1 adds 3.
                        if(tAttr.iAID == 47)
                        {
                            for (int j = 0; j < eqInfo.Status.Length; ++j)
                            {
                                if (dictAttrValue.ContainsKey(eqInfo.Status[j].iSID))
                                {
                                    dictAttrValue[(int)eqInfo.Status[j].iSID] += (eqInfo.Status[j].fValue + eqInfo.Status[j].fIncValue * eqData.iLevel)*tAttr.fValue;
                                }
                                else
                                {
                                    Debug.LogWarning("Fight Attr " + eqInfo.Status[j].iSID + " NOT calc");
                                }
                            }
                        }
                        else
                            dictAttrValue[tAttr.iAID] += tAttr.fValue;
                    }
                    else
                    {
                        Debug.LogWarning("Fight Attr " + tAttr.iAID + " NOT calc");
                    }
                }
            }
        }

        // Every Forge entry is added flat. An entry whose attribute ID is not in the table is
        // logged and skipped.
        for (int i = 0; i < eqData.Forge.Length; i++)
        {
            if (dictAttrValue.ContainsKey(eqData.Forge[i].iAID))
            {
                dictAttrValue[(int)eqData.Forge[i].iAID] += eqData.Forge[i].fValue;
            }
            else
            {
                Debug.LogWarning("Fight Attr " + eqData.Forge[i].iAID + " NOT calc");
            }
        }

        XMap<int, float> dictAttrValueCopy = new XMap<int, float>( dictAttrValue );
        foreach (int key in dictAttrValueCopy.Keys)
        {
            switch (key)
            {
                case (int)EBATTLE_PROPERTY.EBP_HP:
                case (int)EBATTLE_PROPERTY.EBP_MANA:
                case (int)EBATTLE_PROPERTY.EBP_ATTACK:
                case (int)EBATTLE_PROPERTY.EBP_DEFENCE:
                case (int)EBATTLE_PROPERTY.EBP_POWER:
                case (int)EBATTLE_PROPERTY.EBP_AGILE:
                case (int)EBATTLE_PROPERTY.EBP_INTELLECT:
                case (int)EBATTLE_PROPERTY.EBP_SPRITE:
                    dictAttrValue[key] = (int)dictAttrValueCopy[key];
                    break;
            }
        }
    }

    /// <summary>
    /// Builds the character's own stats in this order: class and grade, rank, talents aimed at the
    /// occupation or target 0, enchants, tower rewards, then VIP. Every step only adds, so the
    /// order does not change the sums.
    /// </summary>
    public static void CalcRoleBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        CMD_G_MasterData mData = PlayerData.MyData.GetData<CMD_G_MasterData>();

        CalcClassBattleStatus(dictAttrValue);
        CalcRankBattleStatus(dictAttrValue);
        CalcTalentBattleStatus(dictAttrValue, mData.iOccupation, 0);
        CalcEnchantBattleStatus(dictAttrValue);
        CalcElmTowerBattleStatus(dictAttrValue);

        CalcVipBattleStatus(dictAttrValue);
    }

    /// <summary>
    /// Power of the character's own stats, without equipment, pets or other sources.
    /// </summary>
    public static int CalcRoleFightingPower()
    {
        XMap<int, float> dictAttrValue = ResetFightingPower();
        CalcRoleBattleStatus(dictAttrValue);

        return CalcFightingPower(dictAttrValue);
    }

    /// <summary>
    /// Adds every item whose iIndex is below 100. Index 100 itself is neither included here nor
    /// treated as a bag item by the methods above.
    /// </summary>
    public static void CalcAllEquipmentBattleStatus(XMap<int, float> dictAttrValue)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        CMD_G_EquipData eData;
        XMap<long, ValueType> dictItemData = PlayerData.MyData.GetDict((int)MASTER_DATA.ITEM);
        XMap<long, ValueType> dictEquipData = PlayerData.MyData.GetDict((int)MASTER_DATA.EQUIP_DATA);

        foreach(CMD_G_ItemData iData in dictItemData.Values)
        {
            if (iData.iIndex < 100)
            {
                ValueType rData;
                // An item with no equipment record gets a blank one with 6 gem and 2 forge
                // positions. Its nSlot and level are 0, so its gems are not read and the level
                // adds nothing to its base statuses.
                if (!dictEquipData.TryGetValue(iData.key, out rData))
                {
                    eData = new CMD_G_EquipData();
                    eData.Gem = new int[6];
                    eData.Forge = new CMD_G_Forge[2];
                }
                else
                {
                    eData = (CMD_G_EquipData)rData;
                }
                CalcEquipmentBattleStatus(dictAttrValue, iData.iID, ref eData);
            }
        }
    }

    /// <summary>
    /// Power of a single piece of equipment, with id and eqData supplied by the caller.
    /// </summary>
    public static int CalcEquipmentFightingPower(int id, ref CMD_G_EquipData eqData)
    {
        XMap<int, float> dictAttrValue = ResetFightingPower();
        CalcEquipmentBattleStatus(dictAttrValue, id, ref eqData);

        return CalcFightingPower(dictAttrValue);
    }

    /// <summary>
    /// Power of all equipment counted by CalcAllEquipmentBattleStatus.
    /// </summary>
    public static int CalcAllEquipmentFightingPower()
    {
        XMap<int, float> dictAttrValue = ResetFightingPower();
        CalcAllEquipmentBattleStatus(dictAttrValue);

        return CalcFightingPower(dictAttrValue);
    }

    /// <summary>
    /// For each hidden value of a marrow, the base value is fMin + (fMax − fMin) × hidden, so min
    /// 10, max 20 and hidden 0.3 give 13. That value is scaled by level through G_CalcElmAttr, then
    /// multiplied by (1 + fSlotFator). The loop length comes from elmAttr.attrs, and the same index
    /// is used for marrow.elmAttr.
    /// </summary>
    public static void CalcElmMarrowBattleStatus(XMap<int, float> dictAttrValue, ref G_ElmMarrow marrow, ref CMD_G_ElmAttr elmAttr, ref G_BattleFlag flag)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }
        for (int i = 0; i < elmAttr.attrs.Length; i++)
        {
            if (dictAttrValue.ContainsKey(marrow.elmAttr[i].iAID))
            {
                // 攻击精华的基础值 最小值 + (最大值 -最小值 ) * 攻击精华的隐藏值
                float fElmVal = marrow.elmAttr[i].fMin + (marrow.elmAttr[i].fMax - marrow.elmAttr[i].fMin) * elmAttr.attrs[i];
                // The value goes through AddBattleAttrs, so base stats gain only the truncated
                // whole part of each marrow's value.
                AddBattleAttrs(dictAttrValue, marrow.elmAttr[i].iAID, ElmPowerStructs.G_CalcElmAttr(elmAttr.iLevel, fElmVal) * (1+flag.fSlotFator));
            }
            else
            {
                Debug.LogWarning("Fight Attr " + marrow.elmAttr[i].iAID + " NOT calc");
            }
        }
    }

    public static int CalcElmMarrowFightingPower(ref G_ElmMarrow marrow, ref CMD_G_ElmAttr elmAttr, ref G_BattleFlag flag)
    {
        XMap<int, float> dictAttrValue = ResetFightingPower();
        CalcElmMarrowBattleStatus(dictAttrValue, ref marrow, ref elmAttr, ref flag);

        // Marrows with a negative iBaseExp get an extra amount from G_CalcExFighting, added to the
        // flag power. Any other iBaseExp adds 0.
        int iExFighting = marrow.iBaseExp < 0 ? (int)ElmPowerStructs.G_CalcExFighting(marrow.iBaseExp, elmAttr.iLevel) : 0;
        return CalcFlagFightingPower(dictAttrValue) + iExFighting;
    }

    /// <summary>
    /// Adds every marrow whose slot index maps to flag type iType, and returns the summed extra
    /// fighting value, not a power. With includeFlag false, a default G_BattleFlag is used, so each
    /// value is multiplied by 1 plus that default's fSlotFator instead of the flag-level factor.
    /// </summary>
    public static int CalcAllElmMarrowBattleStatus(XMap<int, float> dictAttrValue, int iType, bool includeFlag = true )
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }
        
        CMD_G_BattleFlag mBattleFlag = mPlayer.GetData<CMD_G_BattleFlag>((int)MASTER_DATA.BATTLE_FLAG, iType);
        G_BattleFlag gBattleFlag = includeFlag ? ElmPowerStructs.GetBattleFlag(mBattleFlag.iLevel) : new G_BattleFlag();
        int iExFighting = 0;

        XMap<long, ValueType> mItemData = mPlayer.GetDict((int)MASTER_DATA.ELM_MARROW);
        foreach (CMD_G_ItemData mData in mItemData.Values)
        {
            if (ElmWndPower.GetFlagTypeByIndex(mData.iIndex) == iType)
            {
                G_ElmMarrow marrow = ElmPowerStructs.GetElmMarrow(mData.iID);
                CMD_G_ElmAttr mElmAttr = mPlayer.GetData<CMD_G_ElmAttr>((int)MASTER_DATA.ELM_ATTR, mData.key);

                // Marrows whose attribute record has key 0 are skipped.
                if (mElmAttr.key != 0)
                {
                    CalcElmMarrowBattleStatus(dictAttrValue, ref marrow, ref mElmAttr, ref gBattleFlag);
                    iExFighting += marrow.iBaseExp < 0 ? (int)ElmPowerStructs.G_CalcExFighting(marrow.iBaseExp, mElmAttr.iLevel) : 0;
                }
            }
        }
        
        return iExFighting;
    }

    /// <summary>
    /// Total marrow power for one flag type, including the battle flag factor.
    /// </summary>
    public static int CalcAllElmMarrowFightingPower(int type)
    {
        XMap<int, float> dictAttrValue = ResetFightingPower();
        int iExFighting = CalcAllElmMarrowBattleStatus(dictAttrValue, type, true);
        return CalcFlagFightingPower(dictAttrValue) + iExFighting;
    }
    
    // calc method
    public static void CalcOhterBattleStatus(XMap<int, float> dictAttrValue)
    {
        CMD_G_MasterData mData = PlayerData.MyData.GetData<CMD_G_MasterData>();

        CalcBuffBattleStatus(dictAttrValue);

        XMap<long, ValueType> dictOccu = MasterArray.mIsWallArmy ? PlayerData.MyData.GetDict((int)MASTER_DATA.WALL_ARMY_OCCUPATION):
                                                    PlayerData.MyData.GetDict((int)MASTER_DATA.ARMY_OCCUPATION);
       
        int iRand = 0;
        foreach(KeyValuePair<long, ValueType> iData in dictOccu)
        {
            if((int)iData.Value == mData.iOccupation )
            {
                if (iData.Key < 3)
                {
                    iRand = 11;
                }
                else if (iData.Key > 3)
                {
                    iRand = 13;
                }
                else
                {
                    iRand = 12;
                }
                break;
            }
        }

        CalcTalentBattleStatus(dictAttrValue, iRand);
        // 各种工会科技对玩家附加
        CalcClanScienceBattleStatus(dictAttrValue, 0, mData.iOccupation);

        //称号的战斗力显示
        CalcTitleBattleStatus(dictAttrValue);

    }

    /// <summary>
    /// Power of the sources added by CalcOhterBattleStatus alone.
    /// </summary>
    public static int CalcOtherFightingPower()
    {
        XMap<int, float> dictAttrValue = ResetFightingPower();
        CalcOhterBattleStatus(dictAttrValue);

        return CalcFightingPower(dictAttrValue);
    }

    //
    // fight calc
    //
    public static void CalcMasterBattleStatus(XMap<int, float> dictAttrValue)
    {
        CalcRoleBattleStatus(dictAttrValue);
        CalcAllEquipmentBattleStatus(dictAttrValue);
        CalcOhterBattleStatus(dictAttrValue);
        CalcPetBattleStatus(dictAttrValue,TownMain.GetMasterInfo().iOccupation);
        CalcExtraAttribute(dictAttrValue, TownMain.GetMasterInfo().iOccupation);
        ClacPetBuffStatus(dictAttrValue);
    }

    /// <summary>
    /// Master power is the base formula over the full table plus the marrow flag power for the
    /// player's occupation, battle flag factor included.
    /// </summary>
    public static int CalcMasterFightingPower()
    {
        CMD_G_MasterData mData = PlayerData.MyData.GetData<CMD_G_MasterData>();
        XMap<int, float> dictAttrValue = ResetFightingPower();
        CalcMasterBattleStatus(dictAttrValue);

        return CalcFightingPower(dictAttrValue) + CalcAllElmMarrowFightingPower(mData.iOccupation);
    }

    /// <summary>
    /// Adds the fixed stat block of an army type at the given grade. The lookup's return value is
    /// not checked.
    /// </summary>
    public static void CalcArmyBattleStatus(XMap<int, float> dictAttrValue, int iArmyID, int iArmyGrade)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        G_ArmyFighting iArmyFight = new G_ArmyFighting();
        ScriptInfo.GetArmyBattle(iArmyID, iArmyGrade, ref iArmyFight);
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP] += iArmyFight.iBaseHP;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_MANA] += iArmyFight.iBaseMP;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_ATTACK] += iArmyFight.iBaseAttack;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DEFENCE] += iArmyFight.iBaseDefense;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_POWER] += iArmyFight.iBasePower;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_AGILE] += iArmyFight.iBaseAgile;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INTELLECT] += iArmyFight.iBaseIntelligence;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_SPRITE] += iArmyFight.iBaseSprite;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HIT_RATE] += iArmyFight.fHitRate;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_DODGE_RATE] += iArmyFight.fDodgeRate;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_CRIT_RATE] += iArmyFight.fCritRate;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_TOUGHNESS] += iArmyFight.fToughness;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_DAMAGE] += iArmyFight.fDmgIncPercent;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_INCREASE_RESIST] += iArmyFight.fDmgDecPercent;
        dictAttrValue[(int)EBATTLE_PROPERTY.EBP_HP_CEILING] += iArmyFight.fHpCeiling;
    }

    /// <summary>
    /// Army IDs above 99 take the army path. Any other ID is treated as the master, and the full
    /// master table is built instead.
    /// </summary>
    public static void CalcArmyFinalBattleStatus(XMap<int, float> dictAttrValue, ref CMD_G_ArmyInfo army)
    {
        if (null == dictAttrValue)
        {
            dictAttrValue = ResetFightingPower();
        }

        if (army.iArmyID > 99 )
        {
            CalcArmyBattleStatus(dictAttrValue, army.iArmyID, army.iArmyGrade);
            CalcRankBattleStatus(dictAttrValue);

            //department occupation style
            XMap<long, ValueType> dictOccu = MasterArray.mIsWallArmy ? PlayerData.MyData.GetDict((int)MASTER_DATA.WALL_ARMY_OCCUPATION) :
                                                   PlayerData.MyData.GetDict((int)MASTER_DATA.ARMY_OCCUPATION);
            // Formation slot target for this army. It matches slots by their flag ID from
            // UnitID2FlagID and uses the same 11/12/13 key rule as CalcOhterBattleStatus, with −1
            // when no slot matches.
            int iRand = -1;
            foreach (KeyValuePair<long, ValueType> iData in dictOccu)
            {
                int iUnitID = ElmWndPower.UnitID2FlagID((int)iData.Value);
                int iCurUnitID = ElmWndPower.UnitID2FlagID(army.iArmyID);
                if (iUnitID == iCurUnitID)
                {
                    if (iData.Key < 3)
                    {
                        iRand = 11;
                    }
                    else if (iData.Key > 3)
                    {
                        iRand = 13;
                    }
                    else
                    {
                        iRand = 12;
                    }
                    break;
                }
            }

            // Talents are selected by target 99, the army's flag ID, or the formation slot target.
            CalcTalentBattleStatus(dictAttrValue, 99, ElmWndPower.UnitID2FlagID(army.iArmyID),iRand);
            CalcClanScienceBattleStatus(dictAttrValue, 99, ElmWndPower.UnitID2FlagID(army.iArmyID));

            //称号的战斗力显示
            CalcTitleBattleStatus(dictAttrValue);



            // The marrows are added into the table here. Their extra fighting value is dropped
            // here and added separately by CalcArmyFinalFightingPower.
            CalcAllElmMarrowBattleStatus(dictAttrValue,ElmWndPower.UnitID2FlagID(army.iArmyID));

            // 宠物
            CalcPetBattleStatus(dictAttrValue, army.iArmyID / 10);

            // Pet and extra attributes use the army ID divided by 10, so army 1234 passes 123.
            CalcExtraAttribute(dictAttrValue, army.iArmyID/10);
            if (MasterArray.mIsWallArmy)
            {
                CalcWallSkillBattleStatus(dictAttrValue);
            }
        }
        else
        {
            CalcMasterBattleStatus(dictAttrValue);
        }
    }

    /// <summary>
    /// For an army above 99, the marrow stats are already in the table, so only their extra
    /// fighting sum is added. It is computed against a throwaway table. Otherwise the master's full
    /// marrow flag power is added, like CalcMasterFightingPower.
    /// </summary>
    public static int CalcArmyFinalFightingPower( ref CMD_G_ArmyInfo info)
    {
        XMap<int, float> dictAttrValue = ResetFightingPower();
        CalcArmyFinalBattleStatus(dictAttrValue, ref info);

        int iBaseFight = CalcFightingPower(dictAttrValue);
        int iFlagFight = info.iArmyID > 99 ? CalcAllElmMarrowBattleStatus(ResetFightingPower(), ElmWndPower.UnitID2FlagID(info.iArmyID))
                                           : CalcAllElmMarrowFightingPower(ElmWndPower.UnitID2FlagID(info.iArmyID));
        return iBaseFight + iFlagFight;
    }

    /// <summary>
    /// Sums the final power of each army ID in the current formation. IDs with no army record are
    /// skipped, and an ID listed twice is counted twice.
    /// </summary>
    public static int CalcAllArrayFightingPower()
    {
        XMap<long, ValueType> dictArmy = PlayerData.MyData.GetDict((int)MASTER_DATA.ARMY);
        XMap<long, ValueType> dictOccu = MasterArray.mIsWallArmy ? PlayerData.MyData.GetDict((int)MASTER_DATA.WALL_ARMY_OCCUPATION) :
                                                   PlayerData.MyData.GetDict((int)MASTER_DATA.ARMY_OCCUPATION );

        int iTotalFight = 0;
        foreach ( int arr in dictOccu.Values)
        {
            ValueType armyBase;
            if (dictArmy.TryGetValue(arr, out armyBase))
            {
                CMD_G_ArmyInfo iArmyData = (CMD_G_ArmyInfo)armyBase;
                iTotalFight += CalcArmyFinalFightingPower(ref iArmyData);
            }
        }
        return iTotalFight;
    }

    /// <summary>
    /// Adds up to four attribute rewards from one reward ID. Types missing from the table are
    /// skipped silently, without a warning.
    /// </summary>
    public static void CalcAttrRewardBattleStatus(XMap<int, float> dictAttrValue, int rewardID)
    {
        G_AttributesReward aReward = new G_AttributesReward();
        if (ScriptInfo.G_GetAttributesReward(rewardID, ref aReward) != 0)
        {
            if (dictAttrValue.ContainsKey(aReward.iResType1))
                dictAttrValue[aReward.iResType1] += aReward.fResNum1;
            if (dictAttrValue.ContainsKey(aReward.iResType2))
                dictAttrValue[aReward.iResType2] += aReward.fResNum2;
            if (dictAttrValue.ContainsKey(aReward.iResType3))
                dictAttrValue[aReward.iResType3] += aReward.fResNum3;
            if (dictAttrValue.ContainsKey(aReward.iResType4))
                dictAttrValue[aReward.iResType4] += aReward.fResNum4;
        }
    }

    /// <summary>
    /// For each requirement it computes lack = required − current. For example, needing 500 gold
    /// with 320 on hand gives 180. Requirements with a positive lack are collected. It returns true
    /// only when nothing is lacking. When showTip is set, reses is replaced by the lacking entries
    /// before the panel is shown.
    /// </summary>
    public static bool CalcLackResource(ref LackRes[] reses, bool showTip = true)
    {
        List<LackRes> lackRes = new List<LackRes>();
        CMD_G_MasterData mBase = mPlayer.GetData<CMD_G_MasterData>((int)MASTER_DATA.MASTER);
        CMD_G_FightTeamBase cBase = new CMD_G_FightTeamBase();
        CMD_G_FightTeamMember tMemb = new CMD_G_FightTeamMember();
        // Outside a clan, the clan record and member record stay default-constructed, and
        // clan-based requirements are compared against those.
        if (ClanData.MyData != null)
        {
            cBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>((int)MASTER_DATA.CLAN);
            tMemb = ClanData.MyData.GetData<CMD_G_FightTeamMember>((int)MASTER_DATA.CLAN_MEMBER, mBase.dwUserID);
        }
        foreach (LackRes res in reses)
        {
            int lack = 0;
            switch ((GuideLack.ELackType)res.iType)
            {
                case GuideLack.ELackType.ELT_RES:
                    switch (res.iID)
                    {
                        case 1:
                            lack = res.iCount - mBase.iGold;
                            break;
                        case 2:
                            lack = res.iCount - mBase.iDiamond;
                            break;
                        case 3:
                            lack = res.iCount - mBase.iWorker;
                            break;
                        case 4:
                            lack = res.iCount - mBase.iFood;
                            break;
                        case 5:
                            lack = res.iCount - mBase.iStamina;
                            break;
                        case 6:
                            lack = res.iCount - mBase.iPotential;
                            break;
                        case (int)ERES_TYPE.CONTRIBUTION:
                            lack = res.iCount - tMemb.iContribution;
                            break;
                        case (int)ERES_TYPE.CLAN_RESOURCE:
                            lack = res.iCount - cBase.iResource;
                            break;
                        case (int)ERES_TYPE.CLAN_ITEM:
                            lack = res.iCount - cBase.iItemCount;
                            break;
                    }
                    break;
                case GuideLack.ELackType.ELT_ITEM:
                case GuideLack.ELackType.ELT_ELM:
                    lack = res.iCount - MasterItem.GetItemCount(res.iID);
                    break;
                case GuideLack.ELackType.ELT_BUILD:
                    lack = res.iCount - BuildingManager.GetBuildingData(res.iID).iBuildingGrade;
                    break;
                case GuideLack.ELackType.ELT_GRADE:
                    // ID 1 compares the player's grade and ID 2 the clan's grade. Any other ID
                    // counts as no lack.
                    if (res.iID == 1) lack = res.iCount - mBase.iGrade;
                    else if (res.iID == 2) lack = res.iCount - cBase.iGrade;
                    break;
                case GuideLack.ELackType.ELT_ARMY:
                    lack = res.iCount - PlayerData.MyData.GetData<CMD_G_ArmyInfo>((int)MASTER_DATA.ARMY, res.iID).iArmyGrade;
                    break;
                case GuideLack.ELackType.ELT_TALENT:
                    // A talent the player has not learned counts as a lack of exactly 1.
                    if (PlayerData.MyData[(int)MASTER_DATA.TALENT, res.iID] == null)
                    {
                        lack = 1;
                    }
                    break;
            }
            if (lack > 0)
            {
                // A shortfall of iType 0 on the EXCHANGE_DIAMOND ID opens the diamond prompt and
                // returns false at once. The remaining requirements are not checked, reses is not
                // rewritten and no panel is shown.
                if (res.iType == 0 && res.iID == (int)EITEM_CONST.EXCHANGE_DIAMOND)
                {
                    MessageBox.ShosLackDiamond(lack);
                    return false;
                }
                lackRes.Add(new LackRes(res.iType, res.iID, lack));
            }
        }
        if (lackRes.Count > 0 && showTip)
        {
            reses = lackRes.ToArray();
            MessageBox.ShowLackPanel(ref reses);
        }
        return lackRes.Count == 0;
    }
}
