/*
 * Stores in PlayerPrefs the last login account, its MD5 password and remember flag, up to five
 * recent accounts, a generated fast-login pair and the platform validation, all in shared static
 * state. The static constructor parses the account list from a tab- and newline-separated string,
 * and SavePlayerInfo1 writes that same format back, so the two must stay in step.
 * CheckAccountPassword vets typed input before login. After a successful login, SaveLoginInfo
 * records either the fast-login state or the account, and LoadSaveValidate stores fresh validation
 * or restores the saved one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 登录方的玩家信息：账号、密码(MD5)、验证信息，保存在 PlayerPrefs 中
/// </summary>
public static class PlayerInfo
{
    const string KEY_ACCOUNT = "PI_Account";
    const string KEY_PASSWORD = "PI_PasswordMD5";
    const string KEY_REMEMBER = "PI_RemenberPassword";
    const string KEY_ACCOUNT_LIST = "PI_AccountList";
    const string KEY_MACHINE = "PI_MachineAccount";
    const string KEY_FAST_ACCOUNT = "PI_FastAccount";
    const string KEY_FAST_PASSWORD = "PI_FastPassword";
    const string KEY_FAST_STATE = "PI_FastLoginState";
    const string KEY_VALIDATE = "PI_Validate";
    /// <summary>
    /// SavePlayerInfo1 drops the oldest entries beyond this many.
    /// </summary>
    const int MAX_SAVE_ACCOUNT = 5;

    public static uint m_dwGameID;                      //游戏中的玩家ID
    public static string m_strAccount = string.Empty;
    public static string m_strPasswordMD5 = string.Empty;
    public static bool m_bRemenberPassword = true;
    public static E_LoginType m_loginType = E_LoginType.NomalLogin;
    public static CMD_PS_Validate m_validate;           //平台服务器的验证信息

    /// 保存过的账号(最近的在前)
    public static List<SaveAccountPassword> m_saveAccountInfo = new List<SaveAccountPassword>();

    /// 按 E_AccountPasswordError 排列的提示
    public static string[] m_AccountPasswordTip = new string[]
    {
        "",
        "账号长度不能少于4位",
        "账号长度不能超过16位",
        "账号只能由字母和数字组成",
        "密码长度不能少于6位",
        "密码长度不能超过16位",
        "密码只能由字母和数字组成",
        "两次输入的密码不一致",
    };

    /// <summary>
    /// Each stored line is account, MD5 and flag separated by tabs. The empty piece after the final
    /// newline, and any line with fewer than three fields or an empty account, are skipped.
    /// Example: "acc1\tX\t1\nacc2\t\t0\n" gives two entries, the second with no password and flag
    /// 0. iIndex equals the list position.
    /// </summary>
    static PlayerInfo()
    {
        m_strAccount = PlayerPrefs.GetString(KEY_ACCOUNT, string.Empty);
        m_strPasswordMD5 = PlayerPrefs.GetString(KEY_PASSWORD, string.Empty);
        m_bRemenberPassword = PlayerPrefs.GetInt(KEY_REMEMBER, 1) != 0;
        foreach (string line in PlayerPrefs.GetString(KEY_ACCOUNT_LIST, string.Empty).Split('\n'))
        {
            string[] part = line.Split('\t');
            if (part.Length < 3 || part[0].Length == 0) continue;
            m_saveAccountInfo.Add(new SaveAccountPassword(part[0], part[1], int.Parse(part[2]), m_saveAccountInfo.Count));
        }
    }

    #region 账号密码检查
    /// <summary>
    /// The checks run in order and the first failure is returned: account length 4 to 16, account
    /// characters, password length 6 to 16, password characters. A null value counts as too short.
    /// </summary>
    public static E_AccountPasswordError CheckAccountPassword(string strAccount, string strPassword)
    {
        if (string.IsNullOrEmpty(strAccount) || strAccount.Length < 4) return E_AccountPasswordError.eAccountToShort;
        if (strAccount.Length > 16) return E_AccountPasswordError.eAccountToLong;
        if (!IsLetterOrDigit(strAccount)) return E_AccountPasswordError.eAccountFail;
        if (string.IsNullOrEmpty(strPassword) || strPassword.Length < 6) return E_AccountPasswordError.ePasswordToShort;
        if (strPassword.Length > 16) return E_AccountPasswordError.ePasswordToLong;
        // SAVED_PASSWORD is six characters, so it passes the length checks. It is not all letters
        // or digits, so it is accepted only while HasSavedPsw is true.
        if (!IsLetterOrDigit(strPassword) && !(strPassword == SAVED_PASSWORD && HasSavedPsw())) return E_AccountPasswordError.ePasswordFail;
        return E_AccountPasswordError.eNoError;
    }

    /// 账号面板代替已存密码显示的文字(登录时发存下的 MD5)
    public const string SAVED_PASSWORD = "~!@#$%";

    public static E_AccountPasswordError CheckAccountPassword(string strAccount, string strPassword1, string strPassword2)
    {
        E_AccountPasswordError err = CheckAccountPassword(strAccount, strPassword1);
        // The two passwords are compared only after every other check passes, so a length or
        // character error takes precedence over ePasswordDiffrent.
        if (err == E_AccountPasswordError.eNoError && strPassword1 != strPassword2) err = E_AccountPasswordError.ePasswordDiffrent;
        return err;
    }

    static bool IsLetterOrDigit(string str)
    {
        foreach (char c in str)
        {
            // The c > 127 test rejects non-ASCII letters, such as CJK, that char.IsLetterOrDigit
            // accepts. An empty string returns true, so callers check the length first.
            if (c > 127 || !char.IsLetterOrDigit(c)) return false;
        }
        return true;
    }
    #endregion

    #region 保存的账号
    public static bool HasSavedAccount()
    {
        return !string.IsNullOrEmpty(m_strAccount);
    }

    public static bool HasSavedPsw()
    {
        // Beyond the global flag, the current account's own list entry decides the result. An
        // account missing from the list falls through to true.
        if (!m_bRemenberPassword || string.IsNullOrEmpty(m_strPasswordMD5)) return false;
        foreach (SaveAccountPassword save in m_saveAccountInfo)
        {
            if (save.cUserAccount == m_strAccount) return save.bSavePassWord != 0;
        }
        return true;
    }

    /// 登录成功后保存当前账号
    public static void SaveLoginInfo()
    {
        // Fast login keeps its own generated pair, so this branch only marks the first fast login
        // and leaves the account list untouched.
        if (m_loginType == E_LoginType.FastLogin)
        {
            if (GetFastLoginState() == E_FastLoginState.eNever) SaveFastLoginInfo(E_FastLoginState.eFastLogin);
            return;
        }
        SavePlayerInfo1(m_strAccount, m_strPasswordMD5, true, m_bRemenberPassword);
    }

    /// 保存账号：bMD5 为 false 时 strPassword 为明文
    public static void SavePlayerInfo1(string strAccount, string strPassword, bool bMD5, bool bRemenber)
    {
        if (string.IsNullOrEmpty(strAccount)) return;
        m_strAccount = strAccount;
        m_strPasswordMD5 = bMD5 ? strPassword : ToolEncode.GetMd5(strPassword);
        m_bRemenberPassword = bRemenber;

        // Removing before inserting at 0 keeps the list most-recent-first with no duplicates.
        // Example: saving B into [A,B,C,D,E] gives [B,A,C,D,E]; then saving F gives [F,B,A,C,D].
        m_saveAccountInfo.RemoveAll(s => s.cUserAccount == strAccount);
        m_saveAccountInfo.Insert(0, new SaveAccountPassword(strAccount, bRemenber ? m_strPasswordMD5 : string.Empty, bRemenber ? 1 : 0, 0));
        if (m_saveAccountInfo.Count > MAX_SAVE_ACCOUNT) m_saveAccountInfo.RemoveRange(MAX_SAVE_ACCOUNT, m_saveAccountInfo.Count - MAX_SAVE_ACCOUNT);

        StringBuilder sb = new StringBuilder();
        // Renumbers iIndex to match the list position and writes the format that the static
        // constructor parses.
        for (int i = 0; i < m_saveAccountInfo.Count; i++)
        {
            SaveAccountPassword s = m_saveAccountInfo[i];
            s.iIndex = i;
            m_saveAccountInfo[i] = s;
            sb.Append(s.cUserAccount).Append('\t').Append(s.cUserPassWord).Append('\t').Append(s.bSavePassWord).Append('\n');
        }
        PlayerPrefs.SetString(KEY_ACCOUNT_LIST, sb.ToString());
        PlayerPrefs.SetString(KEY_ACCOUNT, m_strAccount);
        // Without remember, the password is emptied in storage and in the list entry, but
        // m_strPasswordMD5 still holds it for this session.
        PlayerPrefs.SetString(KEY_PASSWORD, bRemenber ? m_strPasswordMD5 : string.Empty);
        PlayerPrefs.SetInt(KEY_REMEMBER, bRemenber ? 1 : 0);
        PlayerPrefs.Save();
    }
    #endregion

    #region 快速登录(本机账号)
    /// 本机的唯一账号，首次取时生成
    public static string GetMachineAccount()
    {
        string account = PlayerPrefs.GetString(KEY_MACHINE, string.Empty);
        if (account.Length == 0)
        {
            // The "N" format gives 32 hex digits with no hyphens. The value is created only while
            // the key is empty and is reused afterwards.
            account = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString(KEY_MACHINE, account);
            PlayerPrefs.Save();
        }
        return account;
    }

    /// 快速登录用的账号密码：本机账号，首次生成
    public static void CreateFastLoginInfo(ref string strAccount, ref string strPassword)
    {
        strAccount = PlayerPrefs.GetString(KEY_FAST_ACCOUNT, string.Empty);
        strPassword = PlayerPrefs.GetString(KEY_FAST_PASSWORD, string.Empty);
        // Only the stored account is tested. Once created, the pair is read back unchanged on
        // later calls, and whatever was passed in through ref is overwritten.
        if (strAccount.Length == 0)
        {
            // Sixteen hex digits meet the 16-character, letters-and-digits account rule in
            // CheckAccountPassword.
            strAccount = GetMachineAccount().Substring(0, 16);
            strPassword = ToolEncode.GetMd5(strAccount + Guid.NewGuid().ToString("N"));
            PlayerPrefs.SetString(KEY_FAST_ACCOUNT, strAccount);
            PlayerPrefs.SetString(KEY_FAST_PASSWORD, strPassword);
            PlayerPrefs.Save();
        }
    }

    public static E_FastLoginState GetFastLoginState()
    {
        return (E_FastLoginState)PlayerPrefs.GetInt(KEY_FAST_STATE, (int)E_FastLoginState.eNever);
    }

    public static void SaveFastLoginInfo(E_FastLoginState state)
    {
        PlayerPrefs.SetInt(KEY_FAST_STATE, (int)state);
        PlayerPrefs.Save();
    }
    #endregion

    /// 登录完成：保存本次的验证信息，验证信息为空时取回上次的
    public static void LoadSaveValidate()
    {
        // A nonzero user ID means fresh validation, which is stored as "id,high,low". Otherwise
        // the saved value is restored only when it splits into exactly three parts, so an empty
        // key changes nothing.
        if (m_validate.iUserID != 0)
        {
            PlayerPrefs.SetString(KEY_VALIDATE, m_validate.iUserID + "," + m_validate.highValidate + "," + m_validate.lowvalidate);
            PlayerPrefs.Save();
            return;
        }
        string[] part = PlayerPrefs.GetString(KEY_VALIDATE, string.Empty).Split(',');
        if (part.Length == 3)
        {
            m_validate.iUserID = uint.Parse(part[0]);
            m_validate.highValidate = long.Parse(part[1]);
            m_validate.lowvalidate = long.Parse(part[2]);
        }
    }
}
