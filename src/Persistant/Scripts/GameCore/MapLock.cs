/*
 * Keeps the static table of live lock objects keyed by region ID, plus the list of region IDs
 * known to be unlocked, and applies server region messages to both. On entering the environment
 * the server sends the unlocked region list, and the matching locks are destroyed and recorded. An
 * unlock success message updates the master's gold or diamond, destroys the lock and records the
 * region, while a failure shows a message. Because both collections are static, the unlocked list
 * survives scene reloads, and Update replays it once to remove locks that registered after it was
 * filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapLock : GameMsgHandler
{
    public AudioClip m_audioUnlockSuc;
    private bool m_bNeedUpdate;

    /// <summary>
    /// Filled by LockItem.InitMapLock and emptied by LockItem.DestroyLock; the values are LockItem
    /// objects and are cast back on use.
    /// </summary>
    public static XMap<int, System.Object> m_LockInfo = new XMap<int, System.Object>();
    public static List<int> m_unLockInfo = new List<int>();

    void Start()
    {
        RegisterNetMsg();

        m_bNeedUpdate = true;
    }

    void Awake()
    {
        // Awake runs before any Start in the loaded scene, so entries left from a previous scene
        // are cleared before the new LockItems register.
        m_LockInfo.Clear();
    }

    void Update()
    {
        // Start runs for every object present at load before the first Update, so by this one-time
        // pass all LockItems have registered.
        if (m_bNeedUpdate)
        {
            m_bNeedUpdate = false;
            foreach (int item in m_unLockInfo)
            {
                if (m_LockInfo.ContainsKey(item))
                {
                    (m_LockInfo[item] as LockItem).DestroyLock();
                }

            }
        }
    }

    private void RegisterNetMsg()
    {
        RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_REGION_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_REGION_EVENT_CITY, CMD_GAME.SUB_G_REGION_UNLOCK_FAIL);
        RegisterNetEvent(CMD_GAME.MAIN_G_REGION_EVENT_CITY, CMD_GAME.SUB_G_REGION_UNLOCK_SUC);
    }

    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
        Debug.Log("Recive:" + (CMD_GAME)netData.dwSubID);
        switch ((CMD_GAME)netData.dwMainID)
        {
            case CMD_GAME.MAIN_G_REGION_EVENT_CITY:
                switch ((CMD_GAME)netData.dwSubID)
                {
                    case CMD_GAME.SUB_G_REGION_UNLOCK_FAIL:
                        {
                            CMD_G_RegionUnlockFail region = Converter.Bytes2Struct<CMD_G_RegionUnlockFail>(netData.byteData);
                            // The failure code from the message indexes the text array directly.
                            string str = "区域解锁失败\n" + CityResourceInfo.m_strRegionUnlockFail[(int)region.enFail];
                            MessageBox.Show(MessageBox.MB.OK,str);
                        }
                        break;
                    case CMD_GAME.SUB_G_REGION_UNLOCK_SUC:
                        {
                            CMD_G_RegionUnlockSuc region = Converter.Bytes2Struct<CMD_G_RegionUnlockSuc>(netData.byteData);
                            // A reply for another user is only logged and its lock is left in
                            // place, but the sound below still plays.
                            if (region.dwUserID != PlayerInfo.m_dwGameID)
                            {
                                Debug.LogError("Serious Error !");
                            }
                            else
                            {
                                CMD_G_MasterData masterinfo = TownMain.GetMasterInfo();
                                G_RegionResource regionResource = new G_RegionResource();
                                ScriptInfo.GetRegionResource(region.iRegionID, ref regionResource);
                                if (regionResource.iItemID1 == region.iReType)
                                {                                    
                                    // iReNum replaces the stored amount rather than being
                                    // subtracted, so it is taken as the new total. A type that
                                    // matches neither item ID changes nothing.
                                    masterinfo.iGold = region.iReNum;
                                }
                                else if (regionResource.iItemID2 == region.iReType)
                                {                                    
                                    masterinfo.iDiamond = region.iReNum;
                                }

                                TownMain.SetMasterInfo(masterinfo, false);

                                (m_LockInfo[region.iRegionID] as LockItem).DestroyLock();

                                m_unLockInfo.Add(region.iRegionID);

                                WorkerMain.InitCampMapID();
                            }

                            if (m_audioUnlockSuc != null)
                            {
                                AudioMain.PlaySoundAudio(m_audioUnlockSuc, 0f);
                            }
                        }
                        break;
                    default:
                        Debug.LogError("Serious Error !");
                        break;
                }
                break;
            case CMD_GAME.MAIN_G_ENTER_ENV:
                switch ((CMD_GAME)netData.dwSubID)
                {
                    case CMD_GAME.SUB_G_REGION_INFO:
                        {
                            // The list is rebuilt from this message, and IDs with no registered
                            // lock are not recorded.
                            m_unLockInfo.Clear();
                            int[] regionInfo = Converter.Bytes2Structs<int>(netData.byteData,0);
                            foreach (int item in regionInfo)
                            {
                                if (m_LockInfo.ContainsKey(item))
                                {
                                    m_unLockInfo.Add(item);
                                    (m_LockInfo[item] as LockItem).DestroyLock();
                                }
                            }
                        }
                        break;
                    default:
                        Debug.LogError("Serious Error !");
                        break;
                }
                break;
            default:
                Debug.LogError("Serious Error !");
                break;
        }
    }

    void SendRegionUnlock(CMD_G_RegionUnlock regionUnlock)
    {
        // Overwrites any user ID the caller set with the current player's before serialising.
        regionUnlock.dwUserID = PlayerInfo.m_dwGameID;
        byte[] data = Converter.Struct2Bytes<CMD_G_RegionUnlock>(regionUnlock);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_REGION_EVENT_CITY, CMD_GAME.SUB_G_REGION_UNLOCK);
        Debug.Log("Send:" + CMD_GAME.SUB_G_REGION_UNLOCK);
    }

    public static void SendRegionUnlock(int iRegionID,int iUnlockType)
    {
        // iUnlockType is the item ID of the chosen currency, taken from iItemID1 or iItemID2 of
        // the region's resource entry.
        CMD_G_RegionUnlock regionUnlock = new CMD_G_RegionUnlock();
        regionUnlock.dwUserID = PlayerInfo.m_dwGameID;
        regionUnlock.iRegionID = iRegionID;
        regionUnlock.iReType = iUnlockType;
        byte[] data = Converter.Struct2Bytes<CMD_G_RegionUnlock>(regionUnlock);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_REGION_EVENT_CITY, CMD_GAME.SUB_G_REGION_UNLOCK);
        Debug.Log("Send:" + CMD_GAME.SUB_G_REGION_UNLOCK);
    }
}
