/*
 * Lists the lord's buffs as stacked slots. After one frame the slot prefab is loaded, and one slot
 * is created for each stored buff with an ID above 0. Buffs are keyed by group through the slot's
 * name, so a new buff in the same group replaces the old slot. After each change the slots are
 * restacked top to bottom.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 领主的 buff 列表: 每个 buff 一格(BuffSlot, 倒计时到了自己移除), 收到新 buff 时加一格(同组的替换).
/// </summary>
public class BuffList : MasterWnd
{
    private List<BuffSlot> listBuff = new List<BuffSlot>();

    protected override void OnDestroy()
    {
        // The slots are pooled objects, so they are returned to the pool instead of being left
        // under the destroyed window.
        foreach (BuffSlot slot in listBuff)
            slot.DestroyPooled();
        base.OnDestroy();
    }

    protected override IEnumerator InitDisplay()
    {
        yield return 1;

        AssetBundleLoader.LoadPrefab(BuffSlot.Prefab, (go) =>
        {
            XMap<long, ValueType> mapBuff = PlayerData.MyData.GetDict((int)PlayerData.MyDataType.Buff);
            foreach (CMD_G_BuffData data in mapBuff.Values)
            {
                if (data.iID <= 0)
                    continue;
                AddBuff(go, data);
            }
            UpdateDisplay(null);
        });
    }

    void AddBuff(GameObject prefab, CMD_G_BuffData data)
    {
        // The slot name holds the group number, so a buff with an existing group replaces the old
        // slot rather than adding a second one.
        BuffSlot old = listBuff.Find(s => s.name == data.iGroup.ToString());
        if (old != null)
        {
            listBuff.Remove(old);
            old.DestroyPooled();
        }
        BuffSlot slot = BaseSlot.CreatePooled(pnClip.gameObject, prefab, data) as BuffSlot;
        slot.name = data.iGroup.ToString();
        listBuff.Add(slot);
    }

    public void RemoveBuff(BuffSlot slot)
    {
        listBuff.Remove(slot);
        slot.DestroyPooled();
        UpdateDisplay(null);
    }

    public override void UpdateDisplay(object obj)
    {
        // A buff passed in is added before restacking; a null argument only restacks.
        if (obj is CMD_G_BuffData)
        {
            AddBuff(AssetBundleLoader.GetPrefab(BuffSlot.Prefab), (CMD_G_BuffData)obj);
        }
        for (int i = 0; i < listBuff.Count; i++)
        {
            // Slot i sits BuffSlot.Height times i below the top; for example, the third slot is at
            // y = -2 times Height.
            listBuff[i].transform.localPosition = new Vector3(0, -BuffSlot.Height * i, 0);
        }
    }
}
