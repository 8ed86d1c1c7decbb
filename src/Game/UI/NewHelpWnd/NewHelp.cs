/*
 * Builds the help window from native script tables. NewHelpSpace copies category and entry ID
 * lists out of ScriptInfo through an unmanaged buffer. On display, the window enables one top
 * button per returned category and selects the first, which fills up to eight entry buttons with
 * titles and shows the first entry's description. Clicking entry button n calls PublicOnClick(n -
 * 1), which fetches the current category's entry IDs again, loads that help record and highlights
 * the button. mCurButtonType links these steps and must be set before PublicOnClick runs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ProtoBuf;

public class NewHelpSpace
{
    /*获取所有一级按钮Id*/
    public static int GetAllMainId(ref int[] idList)
    {
        // The buffer holds as many ints as idList and its byte size is passed to the native call;
        // the returned count is then used as the number of ints to copy back, so it must not
        // exceed idList.Length or Marshal.Copy throws, and the buffer is freed afterwards.
        int nSize = Marshal.SizeOf(typeof(int));
        IntPtr buf = Marshal.AllocHGlobal(idList.Length * nSize);

        int len = 0;
        len = ScriptInfo.G_GetAllMainID(ref buf, idList.Length * nSize);
        Marshal.Copy(buf, idList, 0, len);
        Marshal.FreeHGlobal(buf);

        return len;
    }
    /*获取所有二级按钮Id*/
    public static int GetAllSubId(MainButtonId MainId, ref int[] idList)
    {
        // Same buffer handling as GetAllMainId, for the entries of one category.
        int nSize = Marshal.SizeOf(typeof(int));
        IntPtr buf = Marshal.AllocHGlobal(idList.Length * nSize);

        int len = 0;
        len = ScriptInfo.G_GetAllSubID((int)MainId, ref buf, idList.Length * nSize);
        Marshal.Copy(buf, idList, 0, len);
        Marshal.FreeHGlobal(buf);

        return len;
    }
}

public class NewHelp : MasterWnd
{
    public UIButton[] mTopButtonList;             //上方按钮

    private MainButtonId mCurButtonType;          //当前按钮类型

    /*顶部一级按钮*/
    public GameObject mPlayKindBtn;
    public GameObject mBuildingBtn;
    public GameObject mFightBtn;
    public GameObject mOtherBtn;

    /*介绍版块*/
    public UILabel mLbDesc;
    public GameObject mObjDescInfo;

    public GameObject mObjButtonList;

    #region 奇葩方法
    //方法表
    XMap<int, string> FunNameMap = new XMap<int, string>
    {
        {0, "OnClickButton1"},
        {1, "OnClickButton2"},
        {2, "OnClickButton3"},
        {3, "OnClickButton4"},
        {4, "OnClickButton5"},
        {5, "OnClickButton6"},
        {6, "OnClickButton7"},
        {7, "OnClickButton8"},
    };
    #endregion

	// Use this for initialization
	void Start () 
    {

        #region 注册按钮消息
        // Button i gets the handler FunNameMap[i], so the first eight buttons call OnClickButton1
        // to OnClickButton8, which pass indexes 0 to 7.
        int index = 0;
        foreach (UIButton btn in mTopButtonList)
        {
            GlobalMethod.RegistObjectMessage(btn.gameObject, base.gameObject, FunNameMap[index], UIButtonMessage.Trigger.OnClick, true);
            index++;
        }
        #endregion

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    #region 数据初始化

    protected override IEnumerator InitDisplay()
    {
        #region 获取所有一级菜单

        // Room for eight category IDs; the loop stops at the first ID that is zero or negative.
        int[] MainIdList = new int[8];
        int MainIdNum = NewHelpSpace.GetAllMainId(ref MainIdList);

        for (int i = 0; i < MainIdNum; i++)
        {
            if (MainIdList[i] <= 0)
            {
                break;
            }

            // IDs outside the four known categories activate nothing.
            switch((MainButtonId)MainIdList[i])
            {
                case MainButtonId.MainButton_PlayKind:
                    {
                        mPlayKindBtn.SetActive(true);
                    }
                    break;
                case MainButtonId.MainButton_Building:
                    {
                        mBuildingBtn.SetActive(true);
                    }
                    break;
                case MainButtonId.MainButton_Fight:
                    {
                        mFightBtn.SetActive(true);
                    }
                    break;
                case MainButtonId.MainButton_Other:
                    {
                        mOtherBtn.SetActive(true);
                    }
                    break;
            }
            
        }
        #endregion

        // PlayKind is selected by default, even when its button was not activated.
        ChangeMainBtnBg(MainButtonId.MainButton_PlayKind);          //玩法
        UpDateDisPlay(MainButtonId.MainButton_PlayKind);            //数据更新

        mCurButtonType = MainButtonId.MainButton_PlayKind;          //切换后，当前的按钮类型

        yield return null;
    }


    #endregion

    #region 顶部按钮
    void OnClickPlayKind()
    {
        ChangeMainBtnBg(MainButtonId.MainButton_PlayKind);          //玩法
        UpDateDisPlay(MainButtonId.MainButton_PlayKind);            //数据更新
    }

    void OnClickBuilding()
    {
        ChangeMainBtnBg(MainButtonId.MainButton_Building);          //建筑
        UpDateDisPlay(MainButtonId.MainButton_Building);            //数据更新
    }

    void OnClickFight()
    {
        ChangeMainBtnBg(MainButtonId.MainButton_Fight);             //战斗
        UpDateDisPlay(MainButtonId.MainButton_Fight);               //数据更新
    }

    void OnClickOther()
    {
        ChangeMainBtnBg(MainButtonId.MainButton_Other);             //其他  
        UpDateDisPlay(MainButtonId.MainButton_Other);               //数据更新
    }

    /// <summary>
    /// 更新一级菜单按钮的样式
    /// </summary>
    /// <param name="buttonType">Button type.</param>
    void ChangeMainBtnBg(MainButtonId buttonType)
    {
        // Every active category button is reset to the unselected sprite, then the chosen one gets
        // the selected sprite whether or not it is active.
        if (mPlayKindBtn.activeInHierarchy)
        {
            mPlayKindBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_biaoqian2";
        }

        if (mBuildingBtn.activeInHierarchy)
        {
            mBuildingBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_biaoqian2";
        }

        if (mFightBtn.activeInHierarchy)
        {
            mFightBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_biaoqian2";
        }

         if (mOtherBtn.activeInHierarchy)
        {
            mOtherBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_biaoqian2";
        }

        switch (buttonType)
        {
            case MainButtonId.MainButton_PlayKind:
                {
                    mPlayKindBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_biaoqian1";
                }
                break;
            case MainButtonId.MainButton_Building:
                {
                    mBuildingBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_biaoqian1";
                }
                break;
            case MainButtonId.MainButton_Fight:
                {
                    mFightBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_biaoqian1";
                }
                break;
            case MainButtonId.MainButton_Other:
                {
                    mOtherBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_biaoqian1";
                }
                break;
            default:
                {
                    
                }
                break;
        }
    }

    /// <summary>
    /// 显示数据更新（默认读取队列的第一个信息）
    /// </summary>
    void UpDateDisPlay(MainButtonId buttonType)
    {
        // The list scroll is reset before the buttons are refilled.
        mObjButtonList.GetComponent<UIDraggablePanel>().ResetPosition();

        #region 更新下方文本信息
        int[] idList = new int[8];
        int iObjCount = NewHelpSpace.GetAllSubId(buttonType, ref idList);

        // All eight entry buttons are hidden first and only the first iObjCount are shown again,
        // so buttons from a previous category never stay visible; each entry ID is mapped to a
        // help record ID together with the category, and the record's name bytes become the title.
        for (int i = 0; i < 8; i++)
        {
            mTopButtonList[i].gameObject.SetActive(false);
            if (i < iObjCount)
            {
                int rID = 0;
                ScriptInfo.G_GetHelpInfoId((int)buttonType, idList[i], ref rID);

                G_HelpInfo helpInfo = new G_HelpInfo();
                ScriptInfo.G_GetHelpInfo(rID, ref helpInfo);

                string title = ChatInput.BytesToString(helpInfo.cName);

                mTopButtonList[i].gameObject.SetActive(true);
                mTopButtonList[i].gameObject.GetComponentInChildren<UILabel>().text = title;
                mTopButtonList[i].gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_cheng";
            }
        }
        #endregion

        #region 重置显示

        mLbDesc.text = string.Empty;

        // mCurButtonType must be set before PublicOnClick, which reads entries for that category;
        // the first entry is then shown by default.
        mCurButtonType = buttonType;

        PublicOnClick(0);

        #endregion
    }

    #endregion

    #region 显示按钮

    void OnClickButton1()
    {
        PublicOnClick(0);
    }

    void OnClickButton2()
    {
        PublicOnClick(1);
    }

    void OnClickButton3()
    {
        PublicOnClick(2);
    }

    void OnClickButton4()
    {
        PublicOnClick(3);
    }

    void OnClickButton5()
    {
        PublicOnClick(4);
    }

    void OnClickButton6()
    {
        PublicOnClick(5);
    }

    void OnClickButton7()
    {
        PublicOnClick(6);
    }

    void OnClickButton8()
    {
        PublicOnClick(7);
    }

    #endregion

    void PublicOnClick(int index)
    {
        mObjDescInfo.GetComponent<UIDraggablePanel>().ResetPosition();

        #region 获取需要显示的信息
        int[] idList = new int[8];
        // Entry IDs are fetched again for the current category; if index is not below the count,
        // idList[index] is the zero left in the new array.
        int iObjCount = NewHelpSpace.GetAllSubId(mCurButtonType, ref idList);

        int rID = 0;
        ScriptInfo.G_GetHelpInfoId((int)mCurButtonType, idList[index], ref rID);

        G_HelpInfo helpInfo = new G_HelpInfo();
        ScriptInfo.G_GetHelpInfo(rID, ref helpInfo);

        string desc1 = ChatInput.BytesToString(helpInfo.cDesc1);
        string desc2 = ChatInput.BytesToString(helpInfo.cDesc2);
        string desc3 = ChatInput.BytesToString(helpInfo.cDesc3);
        string desc4 = ChatInput.BytesToString(helpInfo.cDesc4);
        string desc5 = ChatInput.BytesToString(helpInfo.cDesc5);
        string desc6 = ChatInput.BytesToString(helpInfo.cDesc6);
        string desc7 = ChatInput.BytesToString(helpInfo.cDesc7);
        string desc8 = ChatInput.BytesToString(helpInfo.cDesc8);
        string desc9 = ChatInput.BytesToString(helpInfo.cDesc9);
        #endregion

        #region 显示信息
        // All nine fields are joined with line breaks, so empty fields still leave blank lines,
        // e.g. only desc1 set gives desc1 followed by eight line breaks.
        mLbDesc.text = desc1 + "\n" + desc2 + "\n" + desc3 + "\n" + desc4
             + "\n" + desc5 + "\n" + desc6 + "\n" + desc7 + "\n" + desc8 + "\n" + desc9;
        #endregion

        
        // Only the first iObjCount buttons are restyled: the clicked one gets bt_huang and the
        // rest bt_cheng.
        for (int i = 0; i < iObjCount; i++)
        {
            mTopButtonList[i].gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_cheng";
            if (i == index)
            {
                mTopButtonList[i].gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "bt_huang";
            }
        }
    }

   
    
}
