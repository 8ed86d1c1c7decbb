/*
 * Drives one row of the visit-record list. InitVisitRecord stores the visitor entry, decides which
 * of the help and replay buttons show, and fills the label from the entry's description bytes.
 * Both buttons then act on that stored entry: one opens the rescue window and the other sends a
 * request to view the fight. Each also passes the visitor's name, grade and occupation to
 * VisitNetMsg.
 */
using UnityEngine;

public class VisitRecordItem : MonoBehaviour
{
    public UILabel mLbVisitRecord = null;
    public UIButton mBtnHelp = null;
    public UIButton mBtnRecord = null;
    private CMD_G_UpdateVisitorInfo mSeekInfo;
    #region MonoBehaviour function
    void Start()
    {
        GlobalMethod.RegistObjectMessage(mBtnHelp.gameObject, gameObject, "OnClickHelp", UIButtonMessage.Trigger.OnClick);
        // The registered name must match OnClicRecord exactly, since the handler is found by that
        // string.
        GlobalMethod.RegistObjectMessage(mBtnRecord.gameObject, gameObject, "OnClicRecord", UIButtonMessage.Trigger.OnClick);
    }
    void Update()
    {
    }
    #endregion
    public void InitVisitRecord(CMD_G_UpdateVisitorInfo info)
    {
        mSeekInfo = info;
        // A nonzero bIsKidnap shows both buttons whatever iType is. Otherwise iType 3 shows replay
        // only if one of the first three iPlunderBID entries is 100, iType 4 always shows replay,
        // and any other type shows neither.
        if (mSeekInfo.bIsKidnap != 0)
        {
            mBtnHelp.gameObject.SetActive(true);
            mBtnRecord.gameObject.SetActive(true);
        }
        else
        {
            if (mSeekInfo.seekInfo.iType == 3)
            {
                mBtnHelp.gameObject.SetActive(false);
                mBtnRecord.gameObject.SetActive(false);
                for (int i = 0; i < 3; i++)
                {
                    if (info.iPlunderBID[i] == 100)
                    {
                        mBtnRecord.gameObject.SetActive(true);
                        break;
                    }
                }
            }
            else if (mSeekInfo.seekInfo.iType == 4)
            {
                mBtnHelp.gameObject.SetActive(false);
                mBtnRecord.gameObject.SetActive(true);
            }
            else 
            {
                mBtnHelp.gameObject.SetActive(false);
                mBtnRecord.gameObject.SetActive(false);
            }
            
        }
        // Raw bytes become text, pass through ParseTxt, and DeleteKeyWord then fits the result to
        // this label.
        string strVisit = ChatInput.BytesToString(mSeekInfo.cVisitDesc);
        strVisit = ChatBroadcast.ParseTxt(strVisit);
        mLbVisitRecord.text = UITextListEx.DeleteKeyWord(strVisit, mLbVisitRecord);
    }
    void OnClickHelp()
    {
        // The target id goes into a static field before the window opens. The head info is then
        // set with false, where the replay path passes true.
        RescueWnd.mUserId = mSeekInfo.dwUserID;
        MasterWnd.CreateNew(@"Visit/RescueWnd", null, null);
        VisitNetMsg.SetBattleHeadInfo(mSeekInfo.cUserName, mSeekInfo.iGrade, mSeekInfo.iOccupation, false);
    }

    void OnClicRecord()
    {
        // The request carries the local player's id, the visitor's id and the entry's seek type;
        // it is serialized to bytes and sent on the seek main/sub command pair.
        CMD_G_SeekLookFighting look = new CMD_G_SeekLookFighting();
        look.dwUserID = TownMain.GetMasterInfo().dwUserID;
        look.dwDstUserID = mSeekInfo.dwUserID;
        look.iType = mSeekInfo.seekInfo.iType;

        byte[] by = Converter.Struct2Bytes(look);

        HandleGameNetMessage.SendNetData(by, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_LOOK_FIGHTING);
        VisitNetMsg.SetBattleHeadInfo(mSeekInfo.cUserName, mSeekInfo.iGrade, mSeekInfo.iOccupation, true);
    } 
}
