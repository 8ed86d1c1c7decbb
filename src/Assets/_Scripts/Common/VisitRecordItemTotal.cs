/*
 * Shows one statistics row by running an already decoded string through ParseTxt and DeleteKeyWord
 * before setting the label.
 */
using UnityEngine;

public class VisitRecordItemTotal : MonoBehaviour
{
    public UILabel mLbVisitRecord = null;
    #region MonoBehaviour function
    void Start()
    {
    }
    void Update()
    {
    }
    #endregion
    public void InitVisitRecord(string info)
    {
        string strVisit = ChatBroadcast.ParseTxt(info);
        mLbVisitRecord.text = UITextListEx.DeleteKeyWord(strVisit, mLbVisitRecord);
    }

}
