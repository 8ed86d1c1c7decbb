/*
 * There is a single code, 1, so a zero value matches no member.
 */
using UnityEngine;

public enum ENUM_PlunderRequestFail
{
	ERF_SEEKERID_ERROR = 1,		///< 请求的探子Id错误
}
