using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 领主的增益效果列表: 每个效果一个 BuffSlot(倒计时结束时 RemoveBuff), 收到新的效果时加到列表.
/// </summary>
public class BuffList : MasterWnd
{
    private List<BuffSlot> listBuff = new List<BuffSlot>();

    protected override void OnDestroy()
    {
        foreach (BuffSlot slot in listBuff)
            slot.DestroyPooled();
        base.OnDestroy();
    }

    protected override IEnumerator InitDisplay()
    {
        yield return 1;

        AssetBundleLoader.LoadPrefab(BuffSlot.Prefab, (go) =>
        {
            XMap<long, ValueType> mapBuff = PlayerData.MyData.GetDict((int)MASTER_DATA.BUFF);
            foreach (CMD_G_BuffData data in mapBuff.Values)
            {
                G_ItemBase buffBase = new G_ItemBase();
                if (data.iID <= 0 || !ScriptInfo.GetItemBase(data.iID, ref buffBase))
                    continue;
                AddBuff(go, data);
            }
            UpdateDisplay(null);
        });
    }

    void AddBuff(GameObject prefab, CMD_G_BuffData data)
    {
        BuffSlot slot = BaseSlot.CreatePooled(pnClip.gameObject, prefab, data) as BuffSlot;
        slot.name = data.iGroup.ToString();
        listBuff.Add(slot);
    }

    /// 效果到时: 从列表中去掉
    public void RemoveBuff(BuffSlot slot)
    {
        listBuff.Remove(slot);
        slot.DestroyPooled();
        UpdateDisplay(null);
    }

    public override void UpdateDisplay(object obj)
    {
        if (obj is CMD_G_BuffData)
        {
            AddBuff(AssetBundleLoader.GetPrefab(BuffSlot.Prefab), (CMD_G_BuffData)obj);
        }
        for (int i = 0; i < listBuff.Count; i++)
        {
            listBuff[i].transform.localPosition = new Vector3(0, -BuffSlot.Height * i, 0);
        }
    }
}
