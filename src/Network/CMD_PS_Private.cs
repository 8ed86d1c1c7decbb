using UnityEngine;

/// <summary>
/// 平台服务器返回的结果号: CMD_PS_LoginLost.iLoginLost 与 CMD_PS_ReturnBind.cbReturnBind. 数值自定(代码里没有).
/// </summary>
public class CMD_PS_Private
{
	/** 账号已存在 */
	public const int LL_ACCOUNT_EXIST = 1;
	/** 账号长度不对 */
	public const int LL_ACCOUNT_SIZEERROR = 2;
	/** 找不到账号 */
	public const int LL_CANNOT_FINDACCOUNT = 3;
	/** 密码错误 */
	public const int LL_PASSWORD_ERROR = 4;
	/** 数据库错误 */
	public const int LL_DATABASE_ERROR = 5;
	/** 没有账号 */
	public const int LL_NOTHAS_ACCOUNT = 6;

	/** 绑定成功 */
	public const byte RETURN_BIND_SUCCESS = 0;
	/** 没有需要绑定的账号 */
	public const byte RETURN_BIND_NOHAVE = 1;
	/** 新账号已存在 */
	public const byte RETURN_BIND_HAVE = 2;
	/** 绑定失败 */
	public const byte RETURN_BIND_ERROR = 3;
}
