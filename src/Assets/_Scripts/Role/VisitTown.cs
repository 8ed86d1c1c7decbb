/*
 * Populates the current town with visit content from one of two shared data sources: the player's
 * own seek data when the town is their own, or the entered-town data otherwise. CheckTownSeekData
 * is the entry point. It clears the shared owner-id and team-name lists, then spawns kidnapped
 * saintess and farmer NPCs, places team flags and loads the present marker. Finally it lets
 * existing pet instances and a pending profiteer spawn. The present marker is kept in a static
 * field, so a later check can see whether one is already showing.
 */
using UnityEngine;
using System;

public class VisitTown : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Holds the last loaded present object; it is assigned inside the load callback, so it stays
    /// null until the first load completes.
    /// </summary>
    private static GameObject mObjPresent;
    public static void CheckKidnapNpc()
    {
        int nWorkNum = 0;
        int nArmyNum = 0;
        // Own towns read SeekData; every other town type reads EnterOtherSuc, which must already
        // be stored in GlobalData.
        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
        {
            C_SeekData TempSeek = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
            // Ten slots, where each slot's Num spawns that many NPCs. The running counters number
            // them across slots, so slot 0 with Num 2 and slot 1 with Num 1 give saintess indices
            // 0, 1 and 2.
            for (Int32 i = 0; i < 10; i++)
            {
                for (Int32 j = 0; j < TempSeek.aSaintessInfo[i].Num; j++)
                {
                    NPCRole.AddKidnapStaintess("VisitSaintess", nArmyNum, TempSeek.aSaintessInfo[i]);
                    ++nArmyNum;
                }

                for (Int32 j = 0; j < TempSeek.aFarmerInfo[i].Num; j++)
                {
                    NPCRole.AddKidnapFarmer("VisitWorker", nWorkNum, TempSeek.aFarmerInfo[i]);
                    ++nWorkNum;
                }
            }
        }
        else
        {
            CMD_G_EnterTown_Others_Suc EnterOther = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc];
            for (Int32 i = 0; i < 10; i++)
            {
                for (Int32 j = 0; j < EnterOther.aSaintessInfo[i].Num; j++)
                {
                    NPCRole.AddKidnapStaintess("VisitSaintess", nArmyNum, EnterOther.aSaintessInfo[i]);
                    ++nArmyNum;
                }

                for (Int32 j = 0; j < EnterOther.aFarmerInfo[i].Num; j++)
                {
                    NPCRole.AddKidnapFarmer("VisitWorker", nWorkNum, EnterOther.aFarmerInfo[i]);
                    ++nWorkNum;
                }
            }
        }
    }

    public static void CheckFlag()
    {
        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
        {
            C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
            int nFlag = 0;
            // Entries with an empty name are skipped. Type 1 gets a saintess flag by name, and
            // type 2 gets a team flag whose index counts only type 2 entries.
            foreach (TeamSeek item in SeekData.aTeamSeek)
            {
                if (String.IsNullOrEmpty(item.cTName))
                    continue;

                if (item.iType == 1) { TeamFlag.AddSaintessFlag(item.cTName); }
                else if (item.iType == 2)
                {
                    TeamFlag.AddFlag("TeamFlag", item, nFlag);
                    ++nFlag;
                }
            }
        }
        else
        {
            CMD_G_EnterTown_Others_Suc EnterOther = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc];
            int nFlag = 0;
            foreach (TeamSeek item in EnterOther.aTeam)
            {
                if (String.IsNullOrEmpty(item.cTName))
                    continue;

                if (item.iType == 1)
                {
                    // In other towns a type 1 entry shows its saintess flag only when iFightResult
                    // is 2.
                    if (item.iFightResult == 2)
                        TeamFlag.AddSaintessFlag(item.cTName);
                }
                else if (item.iType == 2)
                {
                    TeamFlag.AddFlag("TeamFlag", item, nFlag);
                    ++nFlag;
                }
            }
        }
    }

    public static void CheckPresent()
    {
        // Only an existing, active present stops a new load; a null or hidden one lets another be
        // added.
        if (null != mObjPresent && mObjPresent.activeInHierarchy)
            return;

        AssetBundleLoader.AddChild(GameObject.Find(@"City/SeekTownItem"), "DynamicPrefabs/Visit/TownPresent", null, delegate(GameObject go)
        {
            // Starts hidden and is shown only by the town-type rules below; a town type not listed
            // keeps it hidden.
            go.transform.localPosition = new Vector3(156, 140, 0);
            go.SetActive(false);
            mObjPresent = go;

            if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
            {
                C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
                for (Int32 i = 0; i < 10; i++)
                {
                    // Shown when any of the ten present slots has a positive iGroupID.
                    if (SeekData.aPresent[i].iGroupID > 0)
                    {
                        mObjPresent.SetActive(true);
                        break;
                    }
                }
            }
            else if (BuildingManager.GetTownType() == BuildingManager.TownType.KindVisit)
            {
                mObjPresent.SetActive(true);
            }
            else if (BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit)
            {
                mObjPresent.SetActive(false);
            }

        });
    }

    public static void CheckTownSeekData()
    {
        // Cleared before the checks run, so entries from a previous town do not carry over.
        NPCRole.mSaintessOwerIdList.Clear();
        NPCRole.mFarmerOwerIdList.Clear();
        TeamFlag.mTeamNameList.Clear();
        CheckKidnapNpc();
        CheckFlag();
        CheckPresent();
        if (PetRole.mInstance != null)
            PetRole.mInstance.BornPet();
        if(KidnapPetRole.mInstance != null)
            KidnapPetRole.mInstance.BornPet();
        // The flag is reset after spawning, so the profiteer is born once each time the flag is
        // set.
        if (NPCRole.mBornOtherProfiteer)
        {
            NPCRole.Born("ProfiteerModel");
            NPCRole.mBornOtherProfiteer = false;
        }
    }
}
