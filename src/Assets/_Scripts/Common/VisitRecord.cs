/*
 * Builds the visit-record list tab. On display it marks the overview tab as active. It then turns
 * each occupied visitor slot of the shared seek data into a row loaded under the clip panel. The
 * two tab buttons open the overview or statistics window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisitRecord : MasterWnd
{
    private const float ItemHeight = 80;
    public GameObject mPnClip = null;
    public GameObject mObjOverView = null;
    public GameObject mObjStatistics = null;
    private UIDraggablePanel mDragPanel = null;
    #region MonoBehaviour function
    void Start()
    {
        // Every row built in InitDisplay is tied to this panel, so the whole list scrolls as one.
        mDragPanel = mPnClip.GetComponent<UIDraggablePanel>();
        // Handlers are bound by method name, so renaming OnClickOverView or OnClickStatistics
        // breaks the click.
        GlobalMethod.RegistObjectMessage(mObjOverView, gameObject, "OnClickOverView", UIButtonMessage.Trigger.OnClick);
        GlobalMethod.RegistObjectMessage(mObjStatistics, gameObject, "OnClickStatistics", UIButtonMessage.Trigger.OnClick);
    }
    void Update()
    {
    }
    protected override IEnumerator InitDisplay()
    {
        mObjOverView.GetComponentInChildren<UISprite>().spriteName = @"bt_biaoqian1";
        mObjStatistics.GetComponentInChildren<UISprite>().spriteName = @"bt_biaoqian2";

        C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

        int nCount = 0;
        // Scans all 30 slots and skips those whose dwUserID is zero or less, so empty slots leave
        // no gap in the list.
        for (int i = 0; i < 30; ++i)
        {
            if (0 >= SeekData.info[i].dwUserID)
                continue;

            // Copied per iteration because the load callback can run after the loop has moved i
            // on.
            int nIndex = i;
            AssetBundleLoader.AddChild(mPnClip, "DynamicPrefabs/Visit/VisitRecordItem", null, delegate(GameObject go)
            {
                // Rows are stacked 80 units apart in the order their loads finish; with only slots
                // 0 and 5 filled, the rows land at y 0 and -80.
                go.transform.localPosition = new Vector3(0, -ItemHeight * nCount++, 0);
                VisitRecordItem TempVR = go.GetComponent<VisitRecordItem>();
                TempVR.InitVisitRecord(SeekData.info[nIndex]);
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
    #endregion
}
