/// 装备/纹章的战斗属性ID(与 EBATTLE_PROPERTY 同一套编号)
public enum tagBATTLE_ATTR
{
    ATTR_EVADE = 23,                //闪避率
    ATTR_CRIT = 24,                 //暴击率
    ATTR_ANTI_CRIT = 25,            //专精率
    ATTR_DMG_REDUCE_RATE = 27,      //伤害减免
    ATTR_CRIT_PERCENT = 29,         //暴击效果
    ATTR_EVADE_PERCENT = 30,        //闪避效果
    ATTR_ANTI_CRIT_PERCENT = 31,    //专精效果
    ATTR_EXP_EXTRACT = 32,          //吞噬概率
    ATTR_EXP_EXTRACT_PERCENT = 33,  //吞噬额外经验
    ATTR_REAL_DMG_RATE = 36,        //真实伤害
}
