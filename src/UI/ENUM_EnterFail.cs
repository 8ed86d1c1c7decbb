/*
 * The codes start at 1, so EF_SERVER_NET_ERROR is 2 and EF_SERVER_DB_NO_USER is 3.
 */
using UnityEngine;

public enum ENUM_EnterFail
{
    EF_SERVER_REFUSE = 1,           ///< 服务器拒绝
    EF_SERVER_NET_ERROR,            ///< 网络错误
    EF_SERVER_DB_NO_USER,           ///< 数据库无此角色
}
