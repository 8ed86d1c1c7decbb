/*
 * Builds the clan science tab. On the left is a column of army slots: one for the player's
 * occupation plus one per distinct camp grade among the listed armies, each also holding the
 * player's own armies of that grade. On the right is a three-column grid of bless entries filtered
 * by the selected army. InitDisplay builds both, then simulates a click on the remembered slot, or
 * on the first slot. ShowItemTip, given an Army, records its camp grade and calls Filter.
 * UpdateDisplay refreshes the contribution label, re-inits a changed science entry and refreshes
 * an open bless dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClanViewScience : ClanWndView
{
    /// <summary>
    /// Number of columns in the bless grid used by AlignEntry.
    /// </summary>
    private const int COL = 3;

    public UIImageButton btnDescription;

    public UIPanel pnSci;
    public UILabel lbDonate;

    UIPanel pnDlg;

    /// <summary>
    /// Maps camp grade to its ArmySlot; key 0 holds the occupation slot.
    /// </summary>
    protected XMap<int, object> dictArmySlot = new XMap<int, object>();
    List<ClanScience> listEntry = new List<ClanScience>();

    void Awake()
    {
        GuideArrow.Pause();
    }

    // Use this for initialization
    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnDescription.gameObject, gameObject, "onButtonDescription", UIButtonMessage.Trigger.OnClick, true);

        pnDlg = NGUITools.AddChild<UIPanel>(gameObject);
        pnDlg.name = "pnDialog";
        pnDlg.cachedTransform.localPosition = new Vector3(0f, 0f, -10f);

        UpdateDisplay(null);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void onButtonDescription()
    {
        ClanDlgDescription.Show(pnDlg.gameObject);
    }

    void AlignEntry(ClanScience entry, int index)
    {
        // For example, index 4 gives row 1 and column 1, so the position is (Size.x, -Size.y).
        int iRow = index / COL;
        int iCol = index % COL;
        entry.cachedTransform.localPosition = new Vector3(iCol * ClanScience.Size.x, -iRow * ClanScience.Size.y);
    }

    /// <summary>
    /// Static, so the last chosen camp grade carries over to later instances of this view and picks
    /// the slot that is clicked by default.
    /// </summary>
    private static int defaultArmy = 0;

    void Filter(int type, bool bActive)
    {
        // Only shown entries advance count, so the visible ones pack into the grid without gaps.
        int count = 0;
        foreach (ClanScience entry in listEntry)
        {
            //找出加成类型
            G_FightTeamBless bless = new G_FightTeamBless();
            FightTeamStructs.G_GetFightTeamBless(entry.Data, ref bless);

            //根据加成类型决定是否显示
            if (bless.iAdditionType == 2)
            {
                // A type-2 bless shows when its iAdditionObj equals type, or when it is 0 and type
                // is the master's occupation. Type-1 blesses show only for the occupation. Entries
                // of other types keep their current visibility and position.
                if (bless.iAdditionObj == 0 && type == (int)TownMain.GetMasterInfo().iOccupation
                    || bless.iAdditionObj == type)
                {
                    entry.gameObject.SetActive(true);
                    AlignEntry(entry, count);
                    count++;
                }
                else
                {
                    entry.gameObject.SetActive(false);
                }
            }
            else if (bless.iAdditionType == 1)
            {
                if (type == (int)TownMain.GetMasterInfo().iOccupation)
                {
                    entry.gameObject.SetActive(true);
                    AlignEntry(entry, count);
                    count++;
                }
                else
                {
                    entry.gameObject.SetActive(false);
                }
            }
        }

        // Scrolls the bless panel back to its start after the set of visible entries changes.
        pnSci.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    protected override IEnumerator InitDisplay()
    {
        CMD_G_MasterData md = PlayerData.MyData.GetData<CMD_G_MasterData>();

        int[] armys = new int[100];
        // GetArmyList fills the 100-slot buffer and returns how many IDs it wrote.
        int size = ScriptInfo.GetArmyList(ref armys);

        List<int> liArmyType = new List<int>();
        List<int> liArmyID = new List<int>();
        // Slot 0 is camp grade 0 and shows the occupation. The Contains check keeps only the first
        // army of each new camp grade and skips any army of camp grade 0.
        liArmyType.Add(0);
        liArmyID.Add(md.iOccupation);

        for (int i = 0; i < size; ++i)
        {
            G_Army armyBase = new G_Army();
            if (ScriptInfo.GetArmyBase(armys[i], ref armyBase) && !liArmyType.Contains(armyBase.iArmyCampGrade))
            {
                liArmyType.Add(armyBase.iArmyCampGrade);
                liArmyID.Add(armys[i]);
            }
        }

        // Yields once after the army lists are gathered and before any slot is instantiated.
        yield return (1);

        ArmySlot[] armySlots = AssetBundleLoader.AddChildren<ArmySlot>(pnClip.gameObject, "DynamicPrefabs/UIUnit/ArmySlot", liArmyType.Count);
        for (int i = 0, count = liArmyType.Count; i < count; ++i)
        {
            ArmySlot slot = armySlots[i];
            slot.AddObj(new CMD_G_ArmyInfo(){iArmyID = liArmyID[i], iArmyGrade = 1}, null);
            // Slots stack 100 units apart because dictArmySlot.Count equals the number already
            // placed.
            slot.cachedTransform.localPosition = new Vector3(0, -100 * dictArmySlot.Count, 0);
            slot.name = liArmyType[i].ToString();
            dictArmySlot.Add(liArmyType[i], slot);
        }

        // Each owned army joins the slot of its camp grade; armies whose grade has no slot are
        // left out.
        XMap<long, System.ValueType> dictArmy = PlayerData.MyData.GetDict(PlayerData.ARMY);
        foreach (CMD_G_ArmyInfo info in dictArmy.Values)
        {
            G_Army armyBase = new G_Army();

            ScriptInfo.GetArmyBase(info.iArmyID, ref armyBase);
            object obj = null;
            if (dictArmySlot.TryGetValue(armyBase.iArmyCampGrade, out obj))
            {
                ArmySlot slot = (ArmySlot)obj;
                slot.AddObj(info, null);
            }
        }                

        int[] scNum = new int[100];
        size = FightTeamStructs.GetBlessList(ref scNum);
        ClanScience[] sciences = AssetBundleLoader.AddChildren<ClanScience>(pnSci.gameObject, "DynamicPrefabs/UIUnit/ClanScience", size);
        for (int i = 0; i < size; ++i)
        {
            ClanScience entry = sciences[i];
            entry.Init(scNum[i]);
            entry.name = scNum[i].ToString();
            listEntry.Add(entry);            
        }

        //set default
        object objSlot = null;
        // Restores the previous selection through the slot's own OnClick; if that grade has no
        // slot, the first slot is clicked.
        if (dictArmySlot.TryGetValue(defaultArmy, out objSlot))
        {
            ArmySlot slot = (ArmySlot)objSlot;
            slot.gameObject.SendMessage("OnClick");
        }
        else
        {
            armySlots[0].gameObject.SendMessage("OnClick");                
        }

        GuideArrow.Continue();
    }

    public override void ShowItemTip(object obj)
    {
        Army army = obj as Army;

        if(army)
        {
            int iFlagID = ElmWndPower.UnitID2FlagID(army.Data.iArmyID);

            // The army counts as active when its first child UISprite is tinted exactly white.
            bool bActive = army.gameObject.GetComponentInChildren<UISprite>().color == Color.white ? true : false;

            G_Army armyBase = new G_Army();
            if (ScriptInfo.GetArmyBase(army.Data.iArmyID, ref armyBase))
            {
                // defaultArmy changes only if the base lookup succeeds.
                defaultArmy = armyBase.iArmyCampGrade;
            }

            Filter(iFlagID, bActive);
        }
    }

    public override void UpdateDisplay(object obj)
    {
        CalcStatus();

        CMD_G_FightTeamMember member = ClanData.MyData.GetData<CMD_G_FightTeamMember>(GameConst.FIGHTTEAM_MEMBER, PlayerData.MyData.UserID);
        lbDonate.text = UILabelEx.Get("我的贡献值：") + "[0E7300]" + member.iContribution + "[-]";

        // Only a NumberScience argument re-inits the entry whose Data matches its science ID.
        if (obj is NumberScience)
        {
            NumberScience numSc = (NumberScience)obj;
            foreach (ClanScience entry in listEntry)
            {
                if (entry.Data == numSc.iScienceID)
                {
                    entry.Init(numSc.iScienceID);
                }
            }
        }

        // Bless dialogs live under the window's temporary panel, Unit.goTemp, not under pnDlg.
        ClanDlgBless dlg = Unit.goTemp.GetComponentInChildren<ClanDlgBless>();
        if (dlg) { dlg.UpdateDisplay(); }
    }

    /// <summary>
    /// Returns the first bless whose fields match every nonzero argument; a zero argument matches
    /// anything. For example, (2, 0, 5) returns the first bless with iAdditionType 2 and iAttrID 5.
    /// With no match it falls back to the first listed bless.
    /// </summary>
    public static int GetBlessIDByAttrID(int iAdditionType, int iAdditionObj, int iAtrID)
    {
        int[] array = new int[100];
        int iNum = FightTeamStructs.GetBlessList(ref array);

        // One struct is reused, and each lookup fills it by ref before the test.
        G_FightTeamBless bless = new G_FightTeamBless();
        for (int i = 0; i < iNum; i++)
        {
            FightTeamStructs.G_GetFightTeamBless(array[i], ref bless);

            if ((iAtrID == 0 || bless.iAttrID == iAtrID)
            && (iAdditionType == 0 || iAdditionType == bless.iAdditionType)
            && (iAdditionObj == 0 || iAdditionObj == bless.iAdditionObj))
            {
                return array[i];
            }
        }

        return array[0];//返回第一个
    }

}
