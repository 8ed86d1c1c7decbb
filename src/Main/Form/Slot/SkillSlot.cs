/*
 * Skill slot that never drags. A click toggles its press state, hides any tooltip and asks the
 * master window to show the skill's tip.
 */
using UnityEngine;

/** 技能格子: 对象是Skill(CMD_G_SkillData); 点击显示技能提示 */
public class SkillSlot : BaseSlot
{
    void Awake()
    {
        MvToggle = MoveToggle.None;
    }

    protected override void OnClick()
    {
        base.OnClick();
        BaseTip.Hide(null);
        if (MasterWnd.Wnd != null)
        {
            MasterWnd.Wnd.ShowItemTip(this);
        }
    }

    public override string strObj { get { return Skill.Prefab; } }
}
