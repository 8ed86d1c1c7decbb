/*
 * Lets the player browse every owned pet form and switch to one. InitDisplay builds or refreshes a
 * row of head slots, one per entry in PetData.myData.changeInfo, and a click on a head passes its
 * ID to InfoInit. InfoInit stores it in selectPetID and redraws the large head, name, skill
 * description, skill icons and attribute bonuses. The two skill icons switch the description
 * between the active and passive skill, and the change button sends the selected ID through
 * PetMessage. UpdateDisplay reruns InitDisplay, which reuses existing slots after the first build.
 */
using UnityEngine;

public class WndPetChange : MasterWnd
{
    public GameObject buttonChange;
    public UILabel lbSkillInfo;
    public UILabel lbAttr;
    public GameObject goPetList;
    public UISprite spPet;
    public UISprite spActiveSkill;
    public UISprite spPassiveSkill;
    public UISprite spActiveSkillFrame;
    public UISprite spPassiveSkillFrame;
    public UILabel lbName;

    /// <summary>
    /// Change ID of the pet being shown; starts as the pet in use and changes with each head click.
    /// </summary>
    private int selectPetID = 0;
    private int selectSkillID = 0;
    private	PetHeadSlot[] petHeadSlots;
	/// <summary>
	/// False until the first InitDisplay finishes; afterwards existing slots are refreshed instead
	/// of recreated.
	/// </summary>
	private bool bInit = false;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(buttonChange, gameObject, "OnButtonChange", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(spActiveSkill.gameObject, gameObject, "OnShowActiveSkillInfo", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(spPassiveSkill.gameObject, gameObject, "OnShowPassiveSkillInfo", UIButtonMessage.Trigger.OnClick, true);
    }
    void Update()
    {

    }

    protected override System.Collections.IEnumerator InitDisplay()
    {
		// Slots below oldCount already exist; the array only grows, so when entries disappear the
		// extra slots stay.
		int oldCount = bInit ? petHeadSlots.Length : 0;
		if (!bInit) {
			selectPetID = PetData.myData.petInfo.iChangeID;
			petHeadSlots = new PetHeadSlot[PetData.myData.changeInfo.Count];
		}
		else if (petHeadSlots.Length < PetData.myData.changeInfo.Count) {
			System.Array.Resize(ref petHeadSlots, PetData.myData.changeInfo.Count);
		}
		int i = 0;

		foreach (var pet in PetData.myData.changeInfo.Values) {
			// Copies for the load callback, which runs later; capturing i itself would see its
			// value after the loop.
			int index = i;
			int petID = pet.iChangeID;
			
			// New slots load asynchronously and enter the array only in the callback, so entries
			// can be null until then.
			if (!bInit || i >= oldCount) {//初始化
				selectPetID = PetData.myData.petInfo.iChangeID;
				AssetBundleLoader.AddChild (goPetList, "DynamicPrefabs/pet/PetHeadSlot",null,
				                            (GameObject go) => {
					                            // Heads sit in one row 100 units apart, so the third
					                            // head is at x 200.
					                            go.transform.localPosition = new Vector3(index * 100,0,0);
					                            PetHeadSlot slot = go.GetComponent<PetHeadSlot>();
					                            // The second argument highlights the selected head,
					                            // the third marks the pet in use, and InfoInit
					                            // becomes the click handler.
					                            slot.SetHead(petID,selectPetID == petID,PetData.myData.petInfo.iChangeID == petID,InfoInit);
					                            petHeadSlots[index] = slot;
				                            });
			}
			else if (petHeadSlots[i] != null) {
				// Slots still loading are skipped; their own callback sets them up.
				petHeadSlots[i].SetHead(petID,selectPetID == petID,PetData.myData.petInfo.iChangeID == petID,InfoInit); 
			}
			i++;
		}
        // Redraws the details right away without waiting for the head slots to load.
        InfoInit (selectPetID);
		bInit = true;
		yield return 1;
    }

    void InfoInit(int petID)
    {
        selectPetID = petID;
        WndPet.CreatePetHead(petID, spPet, WndPet.PetFixPos.Bottom, lbName);
		OnShowPassiveSkillInfo();
		CreatePetSkillIcon();
		AttrTxt(selectPetID);
    }

    public override void UpdateDisplay(object obj)
    {
		StartCoroutine (InitDisplay ());
    }

    void OnShowActiveSkillInfo()
    {
        SkillInfo(selectPetID, true, spActiveSkill, lbSkillInfo);
    }

    void OnShowPassiveSkillInfo()
    {
        SkillInfo(selectPetID, false, spPassiveSkill, lbSkillInfo);
    }

    void SkillInfo(int petID, bool IsActive, UISprite spSkill, UILabel SkillInfo)
    {
        // Cleared first so a failed lookup leaves an empty description rather than the previous
        // skill's.
        SkillInfo.text = string.Empty;

        var petAdd = new G_PetAddition();
        if (ScriptInfo.GetPetAddition(petID, ref petAdd) <= 0)
        {
            Debug.LogError("pet not found : id = " + petID);
            return;
        }

        var changeInfo = new CMD_G_PetChangeId();

        // Uses selectPetID rather than petID; both callers in this class pass selectPetID, so they
        // agree.
        if (!PetData.myData.changeInfo.TryGetValue(selectPetID, out changeInfo))
        {
            Debug.LogError("pet not found : id = " + selectPetID);
        }

        var skMain = new G_SkillMain();

        // The frames mark which icon's description is shown and are switched before the skill
        // lookup, so they change even when the skill is missing.
        if (IsActive)
        {
            spActiveSkillFrame.gameObject.SetActive(true);
            spPassiveSkillFrame.gameObject.SetActive(false);
            if (ScriptInfo.GetSkillMain(changeInfo.iSkillID, ref skMain) <= 0)
            {
                Debug.LogError("skill no found : id = " + changeInfo.iSkillID);
                return;
            }
        }
        else
        {
            spActiveSkillFrame.gameObject.SetActive(false);
            spPassiveSkillFrame.gameObject.SetActive(true);
            if (ScriptInfo.GetSkillMain(petAdd.iPassiveSkill, ref skMain) <= 0)
            {
                Debug.LogError("skill no found : id = " + petAdd.iPassiveSkill);
                return;
            }
        }

        SkillInfo.text = ChatInput.BytesToString(skMain.szDesc);
    }

    void CreatePetSkillIcon()
    {
        // Cleared first because WndPet.CreatePetSkillIcon leaves the sprite unchanged for a
        // missing or zero skill, which would keep the previous pet's icon.
        spActiveSkill.atlas = null;
        spPassiveSkill.atlas = null;

        var changeInfo = new CMD_G_PetChangeId();

        if (!PetData.myData.changeInfo.TryGetValue(selectPetID, out changeInfo))
        {
            Debug.LogError("pet not found : id = " + selectPetID);
        }
        else
        {
            WndPet.CreatePetSkillIcon(changeInfo.iSkillID, spActiveSkill);
        }

        var petAdd = new G_PetAddition();
        if (ScriptInfo.GetPetAddition(selectPetID, ref petAdd) <= 0)
        {
            Debug.LogError("pet not found : id = " + selectPetID);
            return;
        }

        WndPet.CreatePetSkillIcon(petAdd.iPassiveSkill, spPassiveSkill);
    }

    void AttrTxt(int petID)
    {
        var petAdd = new G_PetAddition();
        if (ScriptInfo.GetPetAddition(petID, ref petAdd) <= 0)
        {
            return;
        }

        lbAttr.text = string.Empty;
        // Fractions are shown as percentages: 0.1 appears as 10%.
        lbAttr.text += "生命加成：     " + petAdd.fHPCoefficient * 100 + "%\n";
        lbAttr.text += "攻击加成：     " + petAdd.fAckCoefficient * 100 + "%\n";
        lbAttr.text += "防御加成：     " + petAdd.fDefCoefficient * 100 + "%\n";
        lbAttr.text += "速度加成：     " + petAdd.fSepCoefficient * 100 + "%";
    }

    #region button event

    void OnButtonChange(GameObject go)
    {      
        PetMessage.SendChange(selectPetID);
    }
			
	/// <summary>
	/// A non-null go, as from an exit button, also reopens the main pet window; with null the
	/// window only closes.
	/// </summary>
	public override void OnButtonExit(GameObject go)
	{
		if (go != null)
		{
			base.OnButtonExit(go);
			WndPet.Create();
		}
		else
		{
			base.OnButtonExit(go);
		}
	}

    #endregion
}
