/*
 * The underlying type is int, so ECH_DATA_ERROR can be -1, and success is 0.
 */
using UnityEngine;

public enum ENUM_ChargeFail
{
    ECH_DATA_ERROR = -1,            ///< 数据错误
    ECH_SUCCESS = 0,                ///< 充值成功
    ECH_TIMEOUT = 1                 ///< 充值失败
}
