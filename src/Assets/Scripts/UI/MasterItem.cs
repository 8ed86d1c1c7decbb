using System;
using System.Collections.Generic;

/// <summary>
/// 领主背包：物品(PlayerData.MyData 的 MASTER_DATA.ITEM，键为格子索引)的查找与空格子计算。
/// 背包格子索引从 iBegin 开始，格数为领主数据的 iBagSlot。
/// </summary>
public static class MasterItem
{
    static XMap<long, ValueType> Items
    {
        get { return PlayerData.MyData == null ? null : PlayerData.MyData.GetDict((int)MASTER_DATA.ITEM); }
    }

    static int BagSlot
    {
        get { return PlayerData.MyData == null ? 0 : PlayerData.MyData.GetData<CMD_G_MasterData>((long)MASTER_DATA.MASTER).iBagSlot; }
    }

    static bool IsEmpty(int iIndex)
    {
        ValueType v;
        return Items == null || !Items.TryGetValue(iIndex, out v) || ((CMD_G_ItemData)v).iID == 0;
    }

    /// <summary>
    /// 空格子数
    /// </summary>
    public static int CalcEmptySlot(int iBegin)
    {
        int n = 0;
        for (int i = iBegin; i < iBegin + BagSlot; i++)
        {
            if (IsEmpty(i)) n++;
        }
        return n;
    }

    /// <summary>
    /// 第一个空格子的索引，没有空格子时为0
    /// </summary>
    public static int SearchEmptySlot(int iBegin)
    {
        for (int i = iBegin; i < iBegin + BagSlot; i++)
        {
            if (IsEmpty(i)) return i;
        }
        return 0;
    }

    /// <summary>
    /// 某种物品的总数
    /// </summary>
    public static int GetItemCount(int iID)
    {
        int n = 0;
        if (Items != null)
        {
            foreach (CMD_G_ItemData data in Items.Values)
            {
                if (data.iID == iID) n += data.iCount;
            }
        }
        return n;
    }

    /// <summary>
    /// 格子里的物品，有物品时返回1
    /// </summary>
    public static int SearchItemData(int iIndex, ref CMD_G_ItemData data)
    {
        data = new CMD_G_ItemData();
        if (IsEmpty(iIndex)) return 0;
        data = (CMD_G_ItemData)Items[iIndex];
        return 1;
    }

    /// <summary>
    /// 某种物品所在的各个格子，返回格子数
    /// </summary>
    public static int SearchItemData(int iID, List<CMD_G_ItemData> list)
    {
        if (Items != null)
        {
            foreach (CMD_G_ItemData data in Items.Values)
            {
                if (data.iID == iID) list.Add(data);
            }
        }
        return list.Count;
    }
}
