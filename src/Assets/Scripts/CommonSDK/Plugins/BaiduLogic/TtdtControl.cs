/*
 * Connects a login SDK's JSON callback to the platform server. OnLoginResult reads the callback,
 * turns the fail and cancel codes into toast messages and stores the uid. It then calls
 * base.OnLoginResult, which connects and runs SendSdkLogin to send that uid with the shared login
 * info. RecvSdkLogin decodes the server reply into account, and pay results are ignored.
 */
using Utils.Json;
using System;
using UnityEngine;
using LitJson;
 
public class TtdtControl : SdkControl
{
    private const int RETCODE_SUCCESS = 34950;
    private const int RETCODE_FAIL = 2183; 
    private const int RETCODE_CANCEL = 2184;

    /// <summary>
    /// Assigned only in OnLoginResult and read by SendSdkLogin, so it must be stored before
    /// base.OnLoginResult starts the connection.
    /// </summary>
    private string strUid = string.Empty;
    private string strName = string.Empty;
    public override string strWelcome
    {
        get
        {
            return strName;
        }
    }

    protected override void SendSdkLogin()
    {
        CMD_PS_AiBeiLogin login = new CMD_PS_AiBeiLogin();
        login.cUserID = strUid;
        // SetLoginInfo writes the common login header straight into the request struct through
        // ref.
        PlatformServer.SetLoginInfo(ref login.Logininfo);
        PlatformServer.SendRequst((uint)EPHP_GS.PHP_GS_LOGIN, (uint)EHP_S_LOGIN_SubCmd.PHP_S_LOGIN_SubCmd_PlatFormLPAiBei, login);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_AiBeiReturn result = Converter.Bytes2Struct<CMD_PS_AiBeiReturn>(nm.byteData);
        // The account is stored before the state check, so a non-success state only adds an error
        // log.
        account = result.cAccount;
        if (result.iState != (int)ESF_LoginInterface.SF_LOGIN_SUCCED)
        {
            Debug.LogError("Server return Login Fail");
        }
    }

    protected override void OnLoginResult(string info)
    {
        try
        {
            // A null or empty callback goes to the same login-failed toast as the fail code.
            if (string.IsNullOrEmpty(info))
                throw new ToastException("登录失败");

            JsonData json = JsonMapper.ToObject(info);
            // The code arrives as a JSON string: the (string) cast throws if it is numeric, and
            // that is logged by the generic catch. For example "2184" parses to 2184 and shows the
            // cancel toast.
            int code = int.Parse((string)json["code"]);
            if (code == RETCODE_FAIL)
                throw new ToastException("登录失败");
            if (code == RETCODE_CANCEL)
                throw new ToastException("取消登录");
            // Any code other than the fail and cancel codes falls through and is treated as a
            // successful login.
            strUid = (string)json["uid"];
            base.OnLoginResult(info);
        }
        catch (ToastException e)
        {
            e.Handle();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    protected override void OnPayResult(string info)
    {
    }
}
