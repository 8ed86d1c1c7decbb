/*
 * Change-password window. Start fills the name from the saved account, hides the three marks and
 * stores itself as the static instance. The change button checks the old password and then the new
 * pair. Only if both pass does it close and reconnect the platform, sending the name and the MD5
 * hashes of both passwords from the connect callback. Judge lets other code show a result on the
 * single error mark, and back destroys the window and reopens account login.
 */
using UnityEngine;

public class ChangePassword : MonoBehaviour
{
    public const string Path = "DynamicPrefabs/Login/ChangePassword";
    public UIInput InName;
    public UIInput InOldPassword;
    public UIInput InNewPassword;
    public UIInput InSureNewPassword;
	
    public UIImageButton BtChange;
    public UIImageButton BtBack;

    public UISprite SpError;
    public UISprite SpOkOne;
    public UISprite SpOkTwo;

    /// <summary>
    /// Set in Start, so GetInstance returns null until a window has started.
    /// </summary>
    public static ChangePassword m_Instance;
    string strGou = "win_gou";
    string strCha = "win_ cha";
	void Start () 
	{
        GetCurAccount();

        SpError.gameObject.SetActive(false);
        SpOkOne.gameObject.SetActive(false);
        SpOkTwo.gameObject.SetActive(false);
		
        GlobalMethod.RegistObjectMessage(BtChange.gameObject, this.gameObject, "OnClickChange", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(BtBack.gameObject, this.gameObject, "OnClickBack", UIButtonMessage.Trigger.OnClick, true);
		
        m_Instance = this;
	}

	void Update () {
	
	}
    void GetCurAccount()
    {
        if (PlayerInfo.HasSavedAccount())
            InName.text = PlayerInfo.m_strAccount;
        else
            InName.text = string.Empty;
    }

    /// <summary>
    /// Both passwords are sent as MD5 hashes and the name as typed.
    /// </summary>
    void SendChangeInfo()
    {
        string strOldPassword = ToolEncode.GetMd5(InOldPassword.text);
        string strNewPassword = ToolEncode.GetMd5(InNewPassword.text);
        PlatformServer.SendChangePasswordInfo(InName.text, strOldPassword, strNewPassword);
    }
    /// <summary>
    /// On error, the toast text is chosen by the error's integer value. The cross appears only for
    /// errors at or below PasswordTooLong1. On success the mark is hidden.
    /// </summary>
    bool CheckOldPassword()
    {
        if (PlayerInfo.CheckAccountPassword(InName.text, InOldPassword.text) != E_AccountPasswordError.NoError)
        {
            Toast.Show(UILabelEx.Get(PlayerInfo.m_AccountPasswordTip[(int)PlayerInfo.CheckAccountPassword(InName.text, InOldPassword.text)]), null, "DynamicPrefabs/UIToast/Toast");
            if (PlayerInfo.CheckAccountPassword(InName.text, InOldPassword.text) <= E_AccountPasswordError.PasswordTooLong1)
            {
                SpError.gameObject.SetActive(true);
                SpError.spriteName = strCha;
            }
            SpError.MakePixelPerfect();
            return false;
        }
        SpError.gameObject.SetActive(false);
        return true;
    }
    /// <summary>
    /// Both marks show ticks first. A failed check crosses the second field for errors up to
    /// PasswordTooLong2 and the first field for errors up to PasswordTooLong1.
    /// </summary>
    bool CheckNewPassword()
    {
        SpOkOne.gameObject.SetActive(true);
        SpOkTwo.gameObject.SetActive(true);
        SpOkOne.spriteName = strGou;
        SpOkTwo.spriteName = strGou;
        if (PlayerInfo.CheckAccountPassword(InName.text, InNewPassword.text, InSureNewPassword.text) != E_AccountPasswordError.NoError)
        {
            Toast.Show(UILabelEx.Get(PlayerInfo.m_AccountPasswordTip[(int)PlayerInfo.CheckAccountPassword(InName.text,InNewPassword.text,InSureNewPassword.text)]), null, "DynamicPrefabs/UIToast/Toast");
            if (PlayerInfo.CheckAccountPassword(InName.text, InNewPassword.text, InSureNewPassword.text) <= E_AccountPasswordError.PasswordTooLong2)
                SpOkTwo.spriteName = strCha;
            if (PlayerInfo.CheckAccountPassword(InName.text, InNewPassword.text, InSureNewPassword.text) <= E_AccountPasswordError.PasswordTooLong1)
                SpOkOne.spriteName = strCha;
            SpOkOne.MakePixelPerfect();
            SpOkTwo.MakePixelPerfect();
            return false;
        }
        return true;
    }
    /// <summary>
    /// With no parent given, the prefab is attached under the object named PanelUI 1 Window.
    /// </summary>
    public static void Create(GameObject Parent = null)
    {
        if (Parent == null)
            Parent = GameObject.Find("PanelUI 1 Window");

        AssetBundleLoader.AddChild(Parent, Path, null, null);
    }

    public void Judge(bool IsTrue)
    {
        SpError.gameObject.SetActive(true);
        if (IsTrue)
            SpError.spriteName = strGou;
        else
            SpError.spriteName = strCha;
        SpError.MakePixelPerfect();
    }

    public static ChangePassword GetInstance()
    {
        return m_Instance;
    }

    void OnClickChange()
    {
        // && short-circuits, so the new passwords are checked only after the old one passes.
        if (CheckOldPassword() && CheckNewPassword())
        {
            PlatformServer.Close();
            PlatformServer.ConnectPlatform(SendChangeInfo);
        }
    }

    void OnClickBack()
    {
        GameObject.Destroy(this.gameObject);
        AccountLoginPanel.Create();
    }
	 
}
