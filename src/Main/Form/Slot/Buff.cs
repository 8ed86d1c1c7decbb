/*
 * Wraps the buff data held in Val and draws its icon and quality border from the item base table
 * row for the buff's item id.
 */
using System;
using UnityEngine;

public class Buff : BaseObj
{
    /// <summary>
    /// Each read builds a fresh struct and refills it from the buff table, so read it once into a
    /// local when it is used more than once.
    /// </summary>
    public G_ItemBuff Base
    {
        get
        {
            G_ItemBuff gItemBuff = new G_ItemBuff();
            ScriptInfo.GetItemBuff(Data.iID, ref gItemBuff);
            return gItemBuff;
        }
    }
    public CMD_G_BuffData Data { get { return Val != null ? (CMD_G_BuffData)Val : default(CMD_G_BuffData); } }
    public override void Init(ValueType data)
    {
        base.Init(data);

        //道具基表信息

        G_ItemBase gItemBase = new G_ItemBase();
        ScriptInfo.GetItemBase(Data.iID, ref gItemBase);

        UISprite spIcon = cachedTransform.Find("Icon").GetComponent<UISprite>();
        spIcon.spriteName = Converter.RealTrim(ref gItemBase.szIcon);
        spIcon.MakePixelPerfect();

        UISprite spBorder = cachedTransform.Find("Border").GetComponent<UISprite>();
        spBorder.spriteName = Item.ItemQualityBorder[gItemBase.iQuality];
    }
}
