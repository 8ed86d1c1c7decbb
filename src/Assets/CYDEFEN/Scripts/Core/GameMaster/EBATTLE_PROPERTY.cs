/// 战斗属性ID(与资源ID同一套编号: 1~11 资源, 12 起属性; 与装备/宝石/天赋表的属性ID一致)
public enum EBATTLE_PROPERTY
{
    EBP_LEVEL = 12,             //等级
    EBP_HP = 13,                //生命
    EBP_HP_CEILING = 14,        //生命上限(百分比)
    EBP_MANA = 15,              //魔法
    EBP_ATTACK = 16,            //攻击
    EBP_DEFENCE = 17,           //防御
    EBP_POWER = 18,             //力量
    EBP_AGILE = 19,             //体质
    EBP_INTELLECT = 20,         //精神
    EBP_SPRITE = 21,            //意志
    EBP_HIT_RATE = 22,          //命中率
    EBP_DODGE_RATE = 23,        //闪避率
    EBP_CRIT_RATE = 24,         //暴击率
    EBP_TOUGHNESS = 25,         //免爆
    EBP_INCREASE_DAMAGE = 26,   //伤害加成
    EBP_INCREASE_RESIST = 27,   //伤害减免
    EBP_SPEED = 28,             //速度
    EBP_HP_RECOVER = 41,        //生命恢复
    EBP_MP_RECOVER = 42,        //魔法恢复
}
