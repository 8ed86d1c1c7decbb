/*
 * A slot that shows one buff. AddObj lets the base slot create the Buff object, sets the time text
 * to N/A, fills the effect text from the item description, and switches the arrow sprite when the
 * buff's first attribute value is negative.
 */
using UnityEngine;

public class PetBuffSlot : BaseSlot
{
    public const string Prefab = "DynamicPrefabs/UIUnit/PetBuffSlot";
    public UILabel lbTime;
    public UILabel lbEffect;

    public UISprite spArrow;
    int mBuffGroup;

    void Awake()
    {
        MvToggle = MoveToggle.None;
    }
    public override BaseObj AddObj(System.ValueType data, GameObject parent)
    {
		BaseObj	obj = base.AddObj(data, parent);
        // Reads the base slot's Obj as a Buff after base.AddObj, so that call must have set it.
        var buff = Obj as Buff;
        lbTime.text = "N/A";
        lbEffect.text = Converter.Bytes2String(Item.GetBase(buff.Data.iID).szDesc);

		G_ItemBuff	ibuff = new G_ItemBuff();
		ScriptInfo.GetItemBuff(buff.Data.iID, ref ibuff);
		// Only the first attribute decides the arrow; otherwise the sprite from the prefab stays.
		if (ibuff.Attr[0].fValue < 0.0f)
		{
			spArrow.spriteName = "win_jiantou2";
		}

        return obj;
    }
    public override string strObj
    {
        get
        {
            return "DynamicPrefabs/UIUnit/Buff";
        }
    }
}
