/*
 * Links a native SDK to SdkControl. OnLoginResult parses an error code, user id and session from
 * JSON and, on error 0, stores them in static fields and calls the base. SendSdkLogin sends those
 * values in a CMD_PS_XMLogin packet, and RecvSdkLogin reads the account from the reply. Non-zero
 * codes become toasts through MILoginErrorCode, and strPayParams reports the current character's
 * data as JSON.
 */
using UnityEngine;

/**********************************************************************
// 小米SDK对接
**********************************************************************/
public class MIControl : SdkControl 
{
    /// <summary>
    /// These are static, so the values are shared by every instance and kept until the next
    /// successful login overwrites them.
    /// </summary>
    public static long m_uid = 0;
    public static string m_strSession;
    
    public MIControl()
    {}
    
    public override string strWelcome
    {
        get { return "小米玩家"; }
    }
    
    protected override string strPayParams
    {
        get
        {
            CMD_G_MasterData MasterData = TownMain.GetMasterInfo();
            // Builds JSON from the master data, VIP grade and clan name. For example, VIP grade 3
            // is written as "vip":"vip3". Reading the clan name needs ServerClanPvPData to return
            // a team base.
            string str = "{" +
                         PackJsonString("money", MasterData.iDiamond.ToString()) + "," +
                         PackJsonString("vip", "vip" + VIPData.GetGrade()) + "," +
                         PackJsonString("UserLV", MasterData.iGrade + string.Empty) + "," +
                         PackJsonString("Clan", ServerClanPvPData.GetFightTeamBase().cFightTeamName) + "," +
                         PackJsonString("UserName", MasterData.cNickName) + "," +
                         PackJsonString("UserID", MasterData.dwUserID + string.Empty) + "," +
                         PackJsonString("server", MasterData.iGameServerID.ToString()) +
                         "}";
            return str;
        }
    }
    
    protected override void OnLoginResult(string info)
    {
        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            // err and uid arrive as strings. A non-numeric value throws, and the catch logs it
            // before any error code is handled. uid is parsed even when err is non-zero.
            int iErr = int.Parse((string)jd["err"]);
            long uid = long.Parse((string)jd["uid"]);
            string strSession = (string)jd["session"];
            Debug.Log(iErr.ToString());
            Debug.Log(uid.ToString());

            if (iErr == 0)
            {
                m_uid = uid;
                m_strSession = strSession;
                base.OnLoginResult(info);
            }
            else
            {
                MILoginErrorCode(iErr);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    protected override void SendSdkLogin()
    {
        CMD_PS_XMLogin xmLogin = new CMD_PS_XMLogin();
        xmLogin.iXMId = m_uid;
        // The session string is carried in the packet's cErrcode field.
        xmLogin.cErrcode = m_strSession;
        PlatformServer.SetLoginInfo(ref xmLogin.loginInfo);
        PlatformServer.SendRequst<CMD_PS_XMLogin>((uint)SocketMes.HALL, (uint)HallCmd.HALL_MILOGIN, xmLogin);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_XMReturn xianLiaoReturen = Converter.Bytes2Struct<CMD_PS_XMReturn>(nm.byteData);
        Toast.Show("小米登录");
        Debug.Log("xiaomi :" + xianLiaoReturen.cErrMsg);
        this.account = xianLiaoReturen.cAccount;
    }

    ///
    /// 小米SDK返回Code
    ///*/
    private void MILoginErrorCode(int iErrorCode)
    {
        // Any code outside the listed enum members reaches the default branch and is shown as the
        // raw number.
        switch ((ENUM_MI_LOGIN_ERROR)iErrorCode)
        {
            case ENUM_MI_LOGIN_ERROR.MI_XIAOMI_GAMECENTER_SUCCESS:
                //登入成功
                break;
            case ENUM_MI_LOGIN_ERROR.MI_XIAOMI_GAMECENTER_ERROR_LOGINOUT_SUCCESS:
                Toast.Show("小米账号登出成功！");
                //登出成功
                break;
            case ENUM_MI_LOGIN_ERROR.MI_XIAOMI_GAMECENTER_ERROR_LOGINOUT_FAIL:
                Toast.Show("小米账号登出失败！");
                //登出失败
                break;
            case ENUM_MI_LOGIN_ERROR.MI_XIAOMI_GAMECENTER_ERROR_ACTION_EXECUTED:
                Toast.Show("小米账号正在登陆，请稍后···");
                //操作正在进行
                break;
            default:
                Toast.Show("未处理错误代码：" + iErrorCode);
                //未处理错误代码
                break;
        }
    }

    static private string PackJsonString(string name, string value)
    {
        return "\"" + name + "\":" + "\"" + value + "\"";
    }
}
