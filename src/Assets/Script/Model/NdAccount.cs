/*
 * Result codes for account calls: zero is success and cancellation is -12.
 */
using UnityEngine;


public enum NdErrorCode
{
    /** 服务器返回成功 */
    ND_COM_PLATFORM_SUCCESS = 0,
    ND_COM_PLATFORM_ERROR_CANCEL = -12,			/** 客户中途取消 */
}
