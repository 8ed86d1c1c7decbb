/*
 * Routes pet-related server messages to their handlers and sends pet requests to the server.
 * RegisterMsg runs from Start and subscribes each main/sub command pair through RegisterNetEvent.
 * It stores each pair's handler in MesParser under a combined 64-bit key, and HandleNetMsg
 * rebuilds that key from an incoming message to call the matching handler. Handlers decode the
 * byte payload with Converter and update the shared PetData.myData store, and sometimes master
 * data or player buffs. They then refresh windows or show toasts. The static Send methods
 * serialize request structs and send them under MAIN_G_PET_EVENT_CITY, and the replies come back
 * through the RETURN and FAIL handlers registered here.
 */
using UnityEngine;
using System.Collections.Generic;


public class PetMessage : GameMsgHandler 
{
    // register message for receive
    void Start()
    {
        RegisterMsg();
    }

    void Update()
    {

    }


    // cache dictionary for receive message parser
    Dictionary<System.ValueType, object> MesParser = new Dictionary<System.ValueType, object>();
    /// <summary>
    /// Signature shared by every handler; handlers are stored as object in MesParser and cast back
    /// to this type in HandleNetMsg before they are called.
    /// </summary>
    delegate void ReceiveMsg(CMD_Net_Mes nm );

    void RegisterMsg()
    {
        // Unregisters and forgets any earlier pairs first, so calling RegisterMsg again does not
        // make Dictionary.Add throw on a key that is already present.
        ClearMessage();

        // enter game data receive   --- in TownMain
        Regist(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_PET_INFO, SUB_G_PET_INFO_ENTER);
        Regist(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_PET_CHANGE_INFO, SUB_G_PET_CHANGE_INFO_ENTER);

        // only register
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_UP_GRADE_RETURN, SUB_G_PET_UP_GRADE_RETURN);
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_UP_GRADE_FAIL, SUB_G_PET_UP_GRADE_FAIL);
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_EQUIP_RETURN, SUB_G_PET_SKILL_EQUIP_RETURN);
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_EQUIP_FAIL, SUB_G_PET_SKILL_EQUIP_FAIL);
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_CHANGE_RETURN, SUB_G_PET_CHANGE_RETURN);
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_CHANGE_FAIL, SUB_G_PET_CHANGE_FAIL);
        // SUB_G_PET_INFO and SUB_G_PET_CHANGE_INFO also appear under MAIN_G_ENTER_ENV above; the
        // different main IDs give different keys, so each pair has its own handler, and only the
        // ones registered here open the egg popup.
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_CHANGE_INFO, SUB_G_PET_CHANGE_INFO);
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_INFO, SUB_G_PET_INFO);

        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_UPGRADE_FAIL, SUB_G_PET_SKILL_UPGRADE_FAIL);
        Regist(CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_UPGRADE_RETURN , SUB_G_PET_SKILL_UPGRADE_RETURN);
        
    }

    // register 1 message
    void Regist(CMD_GAME main, CMD_GAME sub, ReceiveMsg parser)
    {
        // Subscribes the pair with the base handler before storing its parser; registering the
        // same pair twice makes Add throw.
        RegisterNetEvent(main, sub);
        // Packs main into the upper 32 bits and sub into the lower, e.g. main 3 and sub 5 give 3 *
        // 2^32 + 5 = 12884901893. The key is a boxed long, so every lookup must also use a long,
        // since a boxed int of the same value does not match.
        MesParser.Add(((long)main << 32) + (int)sub, parser);
    }

    // clear message
    void ClearMessage()
    {
        foreach (var item in MesParser)
        {
            // Reverses the packing from Regist: the shift recovers main and the mask keeps the low
            // 32 bits as sub, so 12884901893 gives main 3 and sub 5.
            long main = (long)item.Key >> 32;
            long sub = (long)item.Key & 0xFFFFFFFF;
            UnregisterNetEvent((CMD_GAME)main, (CMD_GAME)sub);
        }
        // Cleared only after the loop, because a Dictionary cannot be changed while it is being
        // enumerated.
        MesParser.Clear();
    }

    // handle message
    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
        // Builds the key as a long, the same way Regist does, so it matches the stored keys;
        // messages with no registered handler are ignored.
        long key = ((long)netData.dwMainID << 32) + netData.dwSubID;
        if (MesParser.ContainsKey(key))
        {
            ((ReceiveMsg)MesParser[key])(netData);
        }
    }


    // same as combat -- enter pet info
    // load passive skill & equipment & pet into panel data
    void SUB_G_PET_INFO_ENTER(CMD_Net_Mes nm)
    {
        // Only stores the pet state received on entering the game; unlike SUB_G_PET_INFO it opens
        // no egg popup and adds no change entry.
        PetInfo petInfo = Converter.Bytes2Struct<PetInfo>(nm.byteData);

        // save it into panel data 
        PetData.myData.petInfo = petInfo;

        Debug.LogError("pet  id = " + petInfo.iPetID + ",changid=" + petInfo.iChangeID + ",grade=" + petInfo.iGrade);
    }

    void SUB_G_PET_INFO(CMD_Net_Mes nm)
    {
        // Handles a newly gained pet: stores its info, plays the egg-opening popup for its change
        // ID and sets bFirstGet.
        PetInfo petInfo = Converter.Bytes2Struct<PetInfo>(nm.byteData);

        // save it into panel data 
        PetData.myData.petInfo = petInfo;

        // open pet egg & gain new pet
        OpenPetEgg.Create(petInfo.iChangeID);
        PetData.myData.bFirstGet = true;
        // 同步添加  觉得其实应该由服务器推送，不过既然不给，就自己维护一下，不过这样属性就要改两次了
        CMD_G_PetChangeId recv = new CMD_G_PetChangeId();
        // Records the new change ID in changeInfo right away, using the pet's first skill slot as
        // the entry's skill.
        recv.iChangeID = petInfo.iChangeID;
        recv.iSkillID = petInfo.iSkillID[0];
        PetData.myData.changeInfo.Add(petInfo.iChangeID, recv);



    }
    // upgrade fail
    void SUB_G_PET_UP_GRADE_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_PetUpGradeFail failInfo = Converter.Bytes2Struct<CMD_G_PetUpGradeFail>(nm.byteData);

        // The fail code is cast to ENUM_PET_UPGRADE and used as the key into the error-text table;
        // the other FAIL handlers follow the same pattern with their own enum and table.
        Toast.Show(GSTR.dictPetUpgradeErrorTxt[(ENUM_PET_UPGRADE)failInfo.iFailInfo],null, "DynamicPrefabs/UIToast/Toast");
    }
    // upgrade return newgrade + exp
    void SUB_G_PET_UP_GRADE_RETURN(CMD_Net_Mes nm)
    {
        CMD_G_PetUpGradeReturn upgrade = Converter.Bytes2Struct<CMD_G_PetUpGradeReturn>(nm.byteData);

        // Experience and grade are overwritten before the window refresh, so PetData already holds
        // the new grade when WndPetUpgrade is updated.
        PetData.myData.petInfo.iExp = upgrade.iExp;
        PetData.myData.petInfo.iGrade = upgrade.iGrade;

        // update upgrade panel
        MasterWnd.UpdateDisplay<WndPetUpgrade>(upgrade);


    }

    // upgrade skill quality fail
    void SUB_G_PET_SKILL_UPGRADE_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_PetSkillUpGradeFail failInfo = Converter.Bytes2Struct<CMD_G_PetSkillUpGradeFail>(nm.byteData);

        Toast.Show(GSTR.dictPetSkillUpgradeErrorTxt[(ENUM_PET_SKILL_UPGARDE)failInfo.iFailID], null, "DynamicPrefabs/UIToast/Toast");
    }
    // upgrade skill quality return skillid
    void SUB_G_PET_SKILL_UPGRADE_RETURN(CMD_Net_Mes nm)
    {
        CMD_G_PetSkillUpGradeReturn recive = Converter.Bytes2Struct<CMD_G_PetSkillUpGradeReturn>(nm.byteData);
        // change select
        CMD_G_PetChangeId pet = new CMD_G_PetChangeId();
        // Looks up the stored entry for the returned change ID; a miss is only logged and the
        // handler continues with pet as TryGetValue left it.
        if (!PetData.myData.changeInfo.TryGetValue(recive.iPetChangeID , out pet))
        {
            Debug.LogError("pet not found : id = " + PetData.myData.petInfo.iChangeID);
        }
 
        // add change pet info
        if (pet.iSkillID == recive.iSkillID)
        {
            // An unchanged skill ID in the reply means the upgrade did not take, so only the
            // failure toast is shown and the stored entry stays as it was.
            Toast.Show(UILabelEx.Get("技能升级失败"), null, "DynamicPrefabs/UIToast/Toast");
        }
        else
        {
            // A different skill ID means the upgrade succeeded; the entry gets the new skill and
            // the skill-upgrade window plays its update.
            Toast.Show(UILabelEx.Get("技能升级成功"), null, "DynamicPrefabs/UIToast/Toast");

            // update change info
            pet.iSkillID = recive.iSkillID;
            // Remove then Add writes the modified entry back under the same change ID.
            PetData.myData.changeInfo.Remove(recive.iPetChangeID);
            PetData.myData.changeInfo.Add(recive.iPetChangeID, pet);

            // add seccessful play 
            WndPetSkillUpgrade.GetInstance().UpdateInfo(recive.iSkillID);
        }

        // The upgraded pet becomes the current change ID whether or not the upgrade succeeded.
        PetData.myData.petInfo.iChangeID = recive.iPetChangeID;
        // res update
        for (int i = 0;i < 4;i++)
        {
            // Each of the four resource type/count pairs is applied by reading master data,
            // changing it through ref and writing it back, so every pass starts from the result of
            // the previous one.
            CMD_G_MasterData stPlayerInfo = TownMain.GetMasterInfo();
            TownMain.SetDataByType(recive.iResType[i], recive.iResCount[i], ref stPlayerInfo);
            TownMain.SetMasterInfo(stPlayerInfo);
        }

    }

    void SUB_G_PET_SKILL_EQUIP_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_PetSkillEquipFail failInfo = Converter.Bytes2Struct<CMD_G_PetSkillEquipFail>(nm.byteData);

        Toast.Show(GSTR.dictPetSkillErrorTxt[(ENUM_PET_SKILL)failInfo.iFailInfo], null, "DynamicPrefabs/UIToast/Toast");
    }

    void SUB_G_PET_SKILL_EQUIP_RETURN(CMD_Net_Mes nm)
    {
        CMD_G_PetSkillEquipReturn equip = Converter.Bytes2Struct<CMD_G_PetSkillEquipReturn>(nm.byteData);

        Debug.Log("pet equip skill success: skillid = " + equip.iSkillID + ", barid = " + equip.iSkillBar);
        // Equal IDs mean the bar already held this skill, so the reply is toasted as a failed
        // swap. Either way the returned skill is then stored in that bar, so iSkillBar must be a
        // valid index into petInfo.iSkillID.
        if (equip.iSkillID == PetData.myData.petInfo.iSkillID[equip.iSkillBar])
        {
            Toast.Show("替换失败", null, "DynamicPrefabs/UIToast/Toast");
        }
        else
        {
            Toast.Show("替换成功", null, "DynamicPrefabs/UIToast/Toast");
        }

        PetData.myData.petInfo.iSkillID[equip.iSkillBar] = equip.iSkillID;

        // update skill panel
        MasterWnd.UpdateDisplay<WndPetSkill>(equip);

    }
    // pet change
    void SUB_G_PET_CHANGE_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_PetChangeFail failInfo = Converter.Bytes2Struct<CMD_G_PetChangeFail>(nm.byteData);


        Toast.Show(GSTR.dictPetChangeErrorTxt[(ENUM_PET_CHANGE)failInfo.iFailInfo], null, "DynamicPrefabs/UIToast/Toast");
    }

    void SUB_G_PET_CHANGE_RETURN(CMD_Net_Mes nm)
    {
        CMD_G_PetChange change = Converter.Bytes2Struct<CMD_G_PetChange>(nm.byteData);

        // Only the current change ID is updated here; changeInfo is left unchanged.
        PetData.myData.petInfo.iChangeID = change.iChangeID;
        MasterWnd.UpdateDisplay<WndPetChange>(change);

        Debug.LogError("change id = " + change.iChangeID);

        Toast.Show("幻化成功", null, "DynamicPrefabs/UIToast/Toast");
    }

    // 进入游戏收到的  info -- set buff list if it is 
    void SUB_G_PET_CHANGE_INFO_ENTER(CMD_Net_Mes nm)
    {
        // Parses the whole payload from offset 0 as an array of change entries.
        CMD_G_PetChangeId[] changeInfoLof = Converter.Bytes2Structs<CMD_G_PetChangeId>(nm.byteData, 0);
        // save here 
        foreach (CMD_G_PetChangeId item in changeInfoLof)
        {
            // Entries for which changeInfo.ContainsValue reports the change ID are skipped; the
            // rest are added keyed by change ID.
            if (PetData.myData.changeInfo.ContainsValue(item.iChangeID))
                continue;

            PetData.myData.changeInfo.Add(item.iChangeID, item);
        }

        // add pet buff 
        PlayerData.MyData[(int)MASTER_DATA.PET_BUFF] = new XMap<long, System.ValueType>();
        // The pet buff map has just been replaced with an empty one, so buffs are rebuilt from
        // this list alone. An entry gets a buff only if it has pet addition data, a positive
        // change ID and an item buff at 99900 + change ID, e.g. change ID 12 gives buff 99912.
        foreach (CMD_G_PetChangeId item in changeInfoLof)
        {
            G_PetAddition data = new G_PetAddition();
            if (ScriptInfo.GetPetAddition(item.iChangeID, ref data) > 0)
            {
                if (item.iChangeID > 0)
                {
                    // get buff
                    int buffID = 99900 + item.iChangeID;
                    G_ItemBuff itemInfo = new G_ItemBuff();
                    if (!ScriptInfo.GetItemBuff(buffID, ref itemInfo))
                        continue;
                    CMD_G_BuffData buff = new CMD_G_BuffData();
                    buff.leftTime = 0;
                    buff.iID = buffID;
                    buff.iGroup = itemInfo.iGroup;
                    // Stored with zero remaining time under index 38 and the buff's group, so a
                    // later entry whose buff shares a group overwrites the earlier one.
                    PlayerData.MyData[38, buff.iGroup] = buff;
                }
            }
        }
    }

    // 添加 ，或者 更新 后  收到的info
    void SUB_G_PET_CHANGE_INFO(CMD_Net_Mes nm)
    {
        // Handles one added or updated change entry: stores it if it is new, adds its buff without
        // clearing the others, then opens the egg popup.
        CMD_G_PetChangeId item = Converter.Bytes2Struct<CMD_G_PetChangeId>(nm.byteData);

        // add  全部加入对象 ， 用来查询颜色
        if (!PetData.myData.changeInfo.ContainsValue(item.iChangeID))
        {
            PetData.myData.changeInfo.Add(item.iChangeID, item);
        }

        G_PetAddition data = new G_PetAddition();
        if (ScriptInfo.GetPetAddition(item.iChangeID, ref data) > 0)
        {
            if (item.iChangeID > 0)
            {
                // get buff
                int buffID = 99900 + item.iChangeID;
                G_ItemBuff itemInfo = new G_ItemBuff();
                // Same buff rule as the enter handler, but a missing buff only skips the buff; the
                // egg popup below still opens.
                if (ScriptInfo.GetItemBuff(buffID, ref itemInfo))
                {
                    CMD_G_BuffData buff = new CMD_G_BuffData();
                    buff.leftTime = 0;
                    buff.iID = buffID;
                    buff.iGroup = itemInfo.iGroup;
                    PlayerData.MyData[38, buff.iGroup] = buff;
                }
                
            }
        }

        OpenPetEgg.Create(item.iChangeID);
    }


    // ---------------   charge -----------------------

    // send pet fight
    public static void SendFight(int petID)
    {
        CMD_G_PetRequest pet = new CMD_G_PetRequest();
        pet.dwUserID = PlayerInfo.m_dwGameID;
        pet.iID = petID;
    }
 
    // send pet change id
    public static void SendChange(int changeID)
    {
        // Each Send method fills a request with the player's game ID, serializes it with
        // Converter.Struct2Bytes and sends it under MAIN_G_PET_EVENT_CITY; here the reply arrives
        // in SUB_G_PET_CHANGE_RETURN or SUB_G_PET_CHANGE_FAIL.
        CMD_G_PetChange change = new CMD_G_PetChange();
        change.dwUserID = PlayerInfo.m_dwGameID;
        change.iChangeID = changeID;
        byte[] data = Converter.Struct2Bytes(change);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_CHANGE);
    }
    
    // send pet upgrade
    public static void SendUpgrade(int itemID,int num)
    {
        // Sends the item and count chosen for the upgrade; the reply arrives in
        // SUB_G_PET_UP_GRADE_RETURN or SUB_G_PET_UP_GRADE_FAIL.
        CMD_G_PetUpGrade upgrade = new CMD_G_PetUpGrade();
        upgrade.dwUserID = PlayerInfo.m_dwGameID;
        upgrade.iItemID = itemID;
        upgrade.iNum = num;
        byte[] data = Converter.Struct2Bytes(upgrade);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_UP_GRADE);
    }

    // skill
    public static void SendSkill(int itemID, int skillBar)
    {
        Debug.LogError("pet skill change: itemID = " + itemID + ", bar = " + skillBar);
        // skillBar names the slot to fill; SUB_G_PET_SKILL_EQUIP_RETURN later compares the
        // returned skill with that slot's current one.
        CMD_G_PetSkillEquip equip = new CMD_G_PetSkillEquip();
        equip.dwUserID = PlayerInfo.m_dwGameID;
        equip.iItemID = itemID;
        equip.iSkillBar = skillBar;
        byte[] data = Converter.Struct2Bytes(equip);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_EQUIP);
    }

    // skill upgrade quality
    public static void SendSkillUpgrade()
    {
        // Carries only the player's game ID; the reply names the change ID and resulting skill and
        // is handled by SUB_G_PET_SKILL_UPGRADE_RETURN or its FAIL handler.
        CMD_G_PetSkillUpGrade upgrade = new CMD_G_PetSkillUpGrade();
        upgrade.dwUserID = PlayerInfo.m_dwGameID;
        byte[] data = Converter.Struct2Bytes(upgrade);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_PET_EVENT_CITY, CMD_GAME.SUB_G_PET_SKILL_UPGRADE);
    }

}
