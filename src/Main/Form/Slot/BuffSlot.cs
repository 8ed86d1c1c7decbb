/*
 * Shows one active buff: AddObj builds the Buff object, works out the seconds remaining and starts
 * a once-per-second countdown that updates the time label and removes the slot from its BuffList
 * window when time runs out. Buffs whose group equals sStaintessBuffGroup show N/A and do not
 * count down.
 */
using System;
using UnityEngine;

public class BuffSlot : BaseSlot
{
    public const string Prefab = "DynamicPrefabs/UIUnit/BuffSlot";
    public const float Width = 200f;
    public const float Height = 100f;
    public static int sStaintessBuffGroup = 30;

    private UILabel lbTime;
    private UILabel lbEffect;
    private UISprite spArrow;
    private float leftTime;
    private int mBuffGroup;

    void Awake()
    {
        lbTime = transform.Find("lbTime").GetComponent<UILabel>();
        lbEffect = transform.Find("lbEffect").GetComponent<UILabel>();
        spArrow = transform.Find("spArrow").GetComponent<UISprite>();
        MvToggle = MoveToggle.None;
    }

    // 计算秒
    void CountDuration()
    {
        // The countdown runs only in the player's own town; elsewhere leftTime does not change.
        // Example: 3725 seconds gives 3725/3600 = 1, 125/60 = 2 and 125%60 = 5, shown as 01:02:05.
        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own && mBuffGroup != sStaintessBuffGroup)
        {
            int total = (int)leftTime;
            string s = string.Format("{0:00}:{1:00}:{2:00}", total / 3600, (total % 3600) / 60, total % 3600 % 60);
            lbTime.text = s;
            if (leftTime < 60)
            {
                lbTime.color = Color.red;
            }
            leftTime--;
            if (leftTime <= 0)
            {
                // Ticking stops before removal so the slot is not asked to remove itself again.
                this.CancelInvoke();
                BuffList m = MasterWnd.Wnd as BuffList;
                if (m != null)
                {
                    m.RemoveBuff(this);
                }
            }
        }
    }

    public override BaseObj AddObj(ValueType data, GameObject parent)
    {
        BaseObj bo = base.AddObj(data, parent);
        Buff buff = this.Obj as Buff;
        // Subtracts the current time in total seconds from the buff's leftTime value to get the
        // seconds left.
        leftTime = buff.Data.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
        lbEffect.text = Converter.Bytes2String(Item.GetBase(buff.Data.iID).szDesc);

        G_ItemBuff gItemBuff = new G_ItemBuff();
        ScriptInfo.GetItemBuff(buff.Data.iID, ref gItemBuff);
        if (gItemBuff.Attr[0].fValue < 0)
        {
            spArrow.spriteName = "win_jiantou2";
        }
        mBuffGroup = gItemBuff.iGroup;
        if (mBuffGroup == sStaintessBuffGroup)
        {
            lbTime.text = "N/A";
            spArrow.spriteName = "win_jiantou2";
        }

        // Cancelling first keeps a reused slot from running two countdowns at once.
        this.CancelInvoke("CountDuration");
        this.InvokeRepeating("CountDuration", 0, 1);
        return bo;
    }

    public override string strObj { get { return "DynamicPrefabs/UIUnit/Buff"; } }
}
