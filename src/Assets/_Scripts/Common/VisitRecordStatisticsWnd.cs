/*
 * Shows the visit statistics tab as a scrolling list of summary rows, switching between daily and
 * weekly totals from the shared seek data. InitDisplay marks this tab and the today button, then
 * builds the daily list. OnClickTodayTotal and OnClickWeekTotal clear the clip panel, rebuild it
 * from the other set and swap the two button sprites. mDayOrWeekType records which list is
 * showing, so a repeated click on the same button does nothing. Each build loads up to four row
 * prefabs and places them as their load callbacks complete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisitRecordStatisticsWnd : MasterWnd
{
    private enum DayOrWeekType
    {
        DayOrWeekType_Day=0,
        DayOrWeekType_Week=1,
    }
    private const float ItemHeight = 80;
    public GameObject mPnClip = null;
    public GameObject mObjOverView = null;
    public GameObject mObjStatistics = null;

    public GameObject mObjTodayTotal = null;
    public GameObject mObjWeekTotal = null;
    private UIDraggablePanel mDragPanel = null;
    /// <summary>
    /// Starts as DayOrWeekType_Day by default, matching the daily list InitDisplay builds, so the
    /// first today click is ignored and the first week click rebuilds.
    /// </summary>
    private DayOrWeekType mDayOrWeekType;
    #region MonoBehaviour function
    void Start()
    {
        mDragPanel = mPnClip.GetComponent<UIDraggablePanel>();
        GlobalMethod.RegistObjectMessage(mObjOverView, gameObject, "OnClickOverView", UIButtonMessage.Trigger.OnClick);
        GlobalMethod.RegistObjectMessage(mObjStatistics, gameObject, "OnClickStatistics", UIButtonMessage.Trigger.OnClick);
        GlobalMethod.RegistObjectMessage(mObjTodayTotal, gameObject, "OnClickTodayTotal", UIButtonMessage.Trigger.OnClick);
        GlobalMethod.RegistObjectMessage(mObjWeekTotal, gameObject, "OnClickWeekTotal", UIButtonMessage.Trigger.OnClick);
    }
    void Update()
    {
    }
    protected override IEnumerator InitDisplay()
    {
        // The tab sprites are swapped relative to VisitRecord, marking this tab as the selected
        // one; the week button sprite is not set here.
        mObjOverView.GetComponentInChildren<UISprite>().spriteName = @"bt_biaoqian2";
        mObjStatistics.GetComponentInChildren<UISprite>().spriteName = @"bt_biaoqian1";

        mObjTodayTotal.GetComponentInChildren<UISprite>().spriteName = @"bt_huang";
       
        C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

        int nCount = 0;
        // Shows at most four days. With iDayNum 2, two rows appear at y 0 and -80; with iDayNum 7,
        // only four rows appear.
        for (int i = 0; i < 4 && i < SeekData.VisitorTotalInfo.iDayNum;i++)
        {
            // Copied per iteration since the callback can run after the loop has advanced i.
            int idx = i;
            AssetBundleLoader.AddChild(mPnClip, "DynamicPrefabs/Visit/VisitRecordItemTotal", null, delegate(GameObject go)
            {
                go.transform.localPosition = new Vector3(0, -ItemHeight * nCount++, 0);
                VisitRecordItemTotal TempVR = go.GetComponent<VisitRecordItemTotal>();
                // Day rows read tDayTotal, converting each entry's cInfo bytes to a string before
                // passing it on.
                TempVR.InitVisitRecord(ChatInput.BytesToString(SeekData.VisitorTotalInfo.tDayTotal[idx].cInfo));
                //拖动
                go.AddComponent<UIDragPanelContents>().draggablePanel = mDragPanel;
            });
        }
        yield return 1;
    }

    void OnClickOverView()
    {
        MasterWnd.Create(@"Visit/VisitRecordWnd", null, null);
    }

    void OnClickStatistics()
    {
        MasterWnd.Create(@"Visit/VisitRecordStatisticsWnd", null, null);
    }

    void OnClickTodayTotal() 
    {
        if (mDayOrWeekType != DayOrWeekType.DayOrWeekType_Day)
        {
            // Existing rows are removed before the new set is loaded into the same panel.
            GlobalMethod.DestroyChildren(mPnClip.transform);

            C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

            // nCount restarts at zero for each rebuild, so the new list begins at the top.
            int nCount = 0;
            for (int i = 0; i < 4 && i < SeekData.VisitorTotalInfo.iDayNum; i++)
            {
                int idx = i;
                AssetBundleLoader.AddChild(mPnClip, "DynamicPrefabs/Visit/VisitRecordItemTotal", null, delegate(GameObject go)
                {
                    go.transform.localPosition = new Vector3(0, -ItemHeight * nCount++, 0);
                    VisitRecordItemTotal TempVR = go.GetComponent<VisitRecordItemTotal>();
                    TempVR.InitVisitRecord(ChatInput.BytesToString(SeekData.VisitorTotalInfo.tDayTotal[idx].cInfo));
                    //拖动
                    go.AddComponent<UIDragPanelContents>().draggablePanel = mDragPanel;
                });
            }
            mObjTodayTotal.GetComponentInChildren<UISprite>().spriteName = @"bt_huang";
            mObjWeekTotal.GetComponentInChildren<UISprite>().spriteName = @"bt_cheng";
            mDayOrWeekType = DayOrWeekType.DayOrWeekType_Day;
        }
    }

    void OnClickWeekTotal()
    {
        if (mDayOrWeekType != DayOrWeekType.DayOrWeekType_Week)
        {
            GlobalMethod.DestroyChildren(mPnClip.transform);
            C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

            int nCount = 0;
            // Week rows are capped by iWeekNum and at four, and they read wDayTotal instead of
            // tDayTotal.
            for (int i = 0; i < 4 && i < SeekData.VisitorTotalInfo.iWeekNum; i++)
            {
                int idx = i;
                AssetBundleLoader.AddChild(mPnClip, "DynamicPrefabs/Visit/VisitRecordItemTotal", null, delegate(GameObject go)
                {
                    go.transform.localPosition = new Vector3(0, -ItemHeight * nCount++, 0);
                    VisitRecordItemTotal TempVR = go.GetComponent<VisitRecordItemTotal>();
                    TempVR.InitVisitRecord(ChatInput.BytesToString(SeekData.VisitorTotalInfo.wDayTotal[idx].cInfo));
                    //拖动
                    go.AddComponent<UIDragPanelContents>().draggablePanel = mDragPanel;
                });
            }
            // The active button gets bt_huang and the other gets bt_cheng; the mode is recorded
            // last.
            mObjTodayTotal.GetComponentInChildren<UISprite>().spriteName = @"bt_cheng";
            mObjWeekTotal.GetComponentInChildren<UISprite>().spriteName = @"bt_huang";
            mDayOrWeekType = DayOrWeekType.DayOrWeekType_Week;
        }
    }
    #endregion
}
