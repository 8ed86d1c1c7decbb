/// 资源ID常量
public enum EITEM_CONST
{
    EXCHANGE_DIAMOND = 2,   //钻石(不足时提示充值)
}
