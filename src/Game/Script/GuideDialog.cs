/*
 * Plays a story dialog box line by line: role name, text, and an optional bust prefab. Each click
 * runs the current line's onEnd callback and shows the next line; the optional skip button jumps
 * past all lines. After the last line the box destroys itself, and if the Param asks for it, the
 * battle is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 剧情对话框：逐条显示角色、半身像和对话内容，点击显示下一条；全部显示完后关闭，并执行对话后的动作
/// </summary>
public class GuideDialog : MonoBehaviour
{
    public const string PATH = "DynamicPrefabs/Guide/GuideDialog";

    /// <summary>
    /// 对话结束后的动作
    /// </summary>
    public enum AfterDlg
    {
        None,
        StartBattle,        //开始战斗
    }

    public delegate void OnDialogEnd();

    /// <summary>
    /// 一条对话
    /// </summary>
    public class Dialog
    {
        public string role;             //角色名
        public string sprite;           //半身像预制，空为无
        public string content;          //对话内容
        public OnDialogEnd onEnd;       //这条对话看完时调用
    }

    /// <summary>
    /// 一段剧情
    /// </summary>
    public class Param
    {
        public List<Dialog> dlgList;
        public AfterDlg after = AfterDlg.None;
        public string content;          //剧本文本
    }

    public UILabel m_lbRole;            //角色名
    public UILabel m_lbContent;         //对话内容
    public GameObject m_goBust;         //半身像挂点
    public GameObject m_btSkip;         //跳过按钮

    private Param m_param;
    private int m_index;

    public static Dialog CreateDialog(string role, string sprite, string content, OnDialogEnd onEnd = null)
    {
        Dialog dlg = new Dialog();
        dlg.role = role;
        dlg.sprite = sprite;
        dlg.content = content;
        dlg.onEnd = onEnd;
        return dlg;
    }

    /// <summary>
    /// 显示一段剧情
    /// </summary>
    /// <param name="param">剧情</param>
    /// <param name="bSkip">可以跳过(战前剧情)</param>
    public static void Show(Param param, bool bSkip = false)
    {
        AssetBundleLoader.AddChild(BaseWnd.GetLayer(BaseWnd.LAYER_MESSAGEBOX), PATH, param, delegate(GameObject go)
        {
            // The skip button is hidden unless bSkip is true.
            go.GetComponent<GuideDialog>().m_btSkip.SetActive(bSkip);
        });
    }

    void Awake()
    {
        // Routes the skip button's message to ClickSkip on this object.
        GlobalMethod.RegistObjectMessage(m_btSkip, gameObject, "ClickSkip");
    }

    void Ready(object param)
    {
        // The argument is cast to Param; an empty dlgList makes ShowDialog call End at once.
        m_param = (Param)param;
        m_index = 0;
        ShowDialog();
    }

    /// <summary>
    /// 点击对话框：下一条
    /// </summary>
    void OnClick()
    {
        // The callback is read before the index moves, but called after it, so onEnd already sees
        // the next index before the next line is shown.
        OnDialogEnd onEnd = m_param.dlgList[m_index].onEnd;
        ++m_index;
        if (onEnd != null)
        {
            onEnd();
        }
        ShowDialog();
    }

    void ClickSkip()
    {
        // Jumping to the end does not call the onEnd callbacks of the skipped lines.
        m_index = m_param.dlgList.Count;
        ShowDialog();
    }

    void ShowDialog()
    {
        if (m_index >= m_param.dlgList.Count)
        {
            End();
            return;
        }
        Dialog dlg = m_param.dlgList[m_index];
        m_lbRole.text = dlg.role;
        m_lbContent.text = dlg.content;
        // The previous bust is cleared first, so a line with no sprite shows no bust.
        GlobalMethod.DestroyChildren(m_goBust.transform);
        if (!string.IsNullOrEmpty(dlg.sprite))
        {
            AssetBundleLoader.AddChild(m_goBust, dlg.sprite);
        }
    }

    void End()
    {
        // Unity's Destroy takes effect at the end of the frame, so m_param is still readable for
        // the after-dialog check below.
        Destroy(gameObject);
        if (m_param.after == AfterDlg.StartBattle)
        {
            DuplicateMessage.LoadBattle();
        }
    }
}
