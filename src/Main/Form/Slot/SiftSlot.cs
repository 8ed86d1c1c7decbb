/*
 * Keeps a pressed-unit record separate from Unit's by overriding GetPressed, so pressing a row
 * here does not release a unit pressed elsewhere, and the reverse.
 */
using UnityEngine;

/** 筛选列表(铁匠铺道具列表)中的格子: 有自己的按下记录, 按下时窗口显示这个道具 */
public class SiftSlot : ItemSlot
{
    static Unit mPressed;

    public new static Unit goPressed
    {
        get { return mPressed; }
        protected set { mPressed = value; }
    }

    public override Unit GetPressed
    {
        get { return goPressed; }
        protected set { goPressed = value; }
    }
}
