/*
 * Manages NPCs in the town. Role NPCs are spawned once by prefab path and kept in a static
 * registry. Kidnap NPCs go on the plunder panel, in one of five fixed slots per kind, keyed by the
 * owner's user id. What a click on a role does depends on whose town is shown: in the player's own
 * town it reports the role task, and in a spite visit the saintess sends a kidnap request against
 * the town's owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCRole : MonoBehaviour {

    public ENUM_RoleType m_eRoleType;
    public Vector3 m_rolePosition = new Vector3();

    /// <summary>
    /// Filled when Born finishes loading and emptied one entry at a time in OnDestroy, so it lists
    /// only roles that are alive.
    /// </summary>
    private static List<NPCRole> m_roleList = new List<NPCRole>();

    
    /// <summary>
    /// Slot positions for kidnapped saintesses, keyed 0 to 4; AddKidnapStaintess places each NPC by
    /// this key.
    /// </summary>
    private static XMap<int, Vector3> SaintessPosMap = new XMap<int, Vector3>()
    {
        { 0, new Vector3(419,412,40) },
        { 1, new Vector3(467,402,40) },
        { 2, new Vector3(511,387,40) },
        { 3, new Vector3(551,380,40) },
        { 4, new Vector3(596,362,40) },
    };

    private static XMap<int, Vector3> FarmerPosMap = new XMap<int, Vector3>()
    {
        { 0, new Vector3(412,357,30) },
        { 1, new Vector3(454,339,30) },
        { 2, new Vector3(499,326,30) },
        { 3, new Vector3(546,307,30) },
        { 4, new Vector3(588,302,30) },
    };
    /// <summary>
    /// Owner ids that have a kidnap NPC on the panel. An id is added only after the prefab has
    /// loaded, and RemoveKidnapNpc clears it together with the matching map entry.
    /// </summary>
    public static List<uint> mSaintessOwerIdList = new List<uint>();
    public static List<uint> mFarmerOwerIdList = new List<uint>();
    private static Dictionary<uint, GameObject> mSaintessNpcMap = new Dictionary<uint, GameObject>();
    private static Dictionary<uint, GameObject> mFarmerNpcMap = new Dictionary<uint, GameObject>();

    public static bool mBornOtherProfiteer = false;  //当前攻击的敌人生成分支
    /// <summary>
    /// Returns true only in the player's own town when the role has a task, after sending that
    /// task; every other case returns false.
    /// </summary>
    protected virtual bool OnClick()
    {
        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
        {
            TaskData taskData = TASKS.GetRoleTask(m_eRoleType);
            if (taskData != null)
            {
                TASKS.SendTaskRole(m_eRoleType);
            }
            return !(taskData==null);
        }
        else if (BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit)
        {

            if (m_eRoleType == ENUM_RoleType.eSaintess)
            {
                // The visited town's owner comes from global data stored under EnterOtherSuc. The
                // request targets that user, and the battle head shows their name, level and
                // occupation.
                CMD_G_EnterTown_Others_Suc cOwner = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc];
                CMD_G_SeekKidnapApply kidnapApply = new CMD_G_SeekKidnapApply();
                kidnapApply.dwUserID = TownMain.GetMasterInfo().dwUserID;
                kidnapApply.dwDstUserID = cOwner.dwUserID;
                kidnapApply.iType = 1;
                byte[] bData = Converter.Struct2Bytes<CMD_G_SeekKidnapApply>(kidnapApply);
                HandleGameNetMessage.SendNetData(bData, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_KIDNAP_APPLY);
                VisitNetMsg.SetBattleHeadInfo(cOwner.cUserName, cOwner.iLevel, cOwner.iOccupation, false);//设置头像
            }

            return false;
        }
        return false;
    }
   
    protected virtual void OnDestroy()
    {
        m_roleList.Remove(this);
    }

    /// <summary>
    /// eAnyOne returns the first registered role; with no match, or an empty registry, the result
    /// is null.
    /// </summary>
    public static NPCRole GetRoleByType(ENUM_RoleType eType)
    {
        NPCRole select = null;
        foreach (NPCRole npc in m_roleList)
        {
            if (eType == ENUM_RoleType.eAnyOne || npc.m_eRoleType == eType)
            {
                select = npc;
                break;
            }
        }
        return select;
    }
    public static void Born(string strPath)
    {
        // An object already under City/TownItem with this name stops a second spawn. The load
        // callback sets the name to strPath, so this lookup finds the object later.
        GameObject gamObj = GameObject.Find("City/TownItem/" + strPath);

        if (gamObj != null)
        {
            return;
        }

        AssetBundleLoader.AddChild(GameObject.Find("City/TownItem"), "DynamicPrefabs/CityUnit/" + strPath, null, (GameObject param) =>
        {
            NPCRole npcRole = param.GetComponent<NPCRole>();
            param.name = strPath;
            param.transform.localPosition = npcRole.m_rolePosition;
            m_roleList.Add(npcRole);
        });
    }

    public static void AddKidnapStaintess(string strPath, int Index,KidnapInfo Info)
    {
        // Out-of-range slots and owners already shown are ignored.
        if (Index < 0 || Index >= SaintessPosMap.Count)
            return;

        if (mSaintessOwerIdList.Contains(Info.owerUserId))
            return;

        AssetBundleLoader.AddChild(GameObject.Find("City/SeekTownItem/PlunderPanel"), "DynamicPrefabs/Visit/" + strPath, null, (GameObject param) =>
        {
            param.name = strPath;
            param.transform.localPosition = SaintessPosMap[Index];
            mSaintessOwerIdList.Add(Info.owerUserId);
            mSaintessNpcMap[Info.owerUserId] = param;
        });
    }

    public static void AddKidnapFarmer(string strPath, int Index, KidnapInfo Info)
    {
        if (Index < 0 || Index >= SaintessPosMap.Count)
            return;

        if (mFarmerOwerIdList.Contains(Info.owerUserId))
            return;

        AssetBundleLoader.AddChild(GameObject.Find("City/SeekTownItem/PlunderPanel"), "DynamicPrefabs/Visit/" + strPath, null, (GameObject param) =>
        {
            param.name = strPath;
            param.transform.localPosition =FarmerPosMap[Index];
            mFarmerOwerIdList.Add(Info.owerUserId);
            mFarmerNpcMap[Info.owerUserId] = param;
        });
    }

    /// <summary>
    /// Removes the owner's NPC from each kind it appears in. The object is destroyed only if it
    /// still exists, and an unknown id changes nothing.
    /// </summary>
    public static void RemoveKidnapNpc(uint OwerId)
    {
        if (mSaintessOwerIdList.Contains(OwerId))
        {
            GameObject npc;
            if (mSaintessNpcMap.TryGetValue(OwerId, out npc) && npc != null)
                Destroy(npc);
            mSaintessNpcMap.Remove(OwerId);
            mSaintessOwerIdList.Remove(OwerId);
        }

        if (mFarmerOwerIdList.Contains(OwerId))
        {
            GameObject npc;
            if (mFarmerNpcMap.TryGetValue(OwerId, out npc) && npc != null)
                Destroy(npc);
            mFarmerNpcMap.Remove(OwerId);
            mFarmerOwerIdList.Remove(OwerId);
        }
    }
}
