/*
 * A skill slot that shows a pet skill icon and opens a tips window when clicked. With barID 0, the
 * tips come from the innate skill in the pet's change data. Any other barID uses the id stored by
 * Init or UpdateInfo.
 */
using UnityEngine;

public class InbornSkillSlot : MonoBehaviour 
{
    public int barID;//0:固有技能1:装配技能
    public UISprite spSkill;
    int skillID;
	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
    void Update()
    {
	}

    public void Init(int ID)
    {
        skillID = ID;
        // An id of zero means an empty slot, and clearing the atlas hides the icon.
        if (skillID != 0)
            WndPet.CreatePetSkillIcon(skillID, spSkill);
        else
            spSkill.atlas = null;
    }

    public void UpdateInfo(int ID)
    {
        // Only stores the id for the click handler. The icon is not redrawn.
        skillID = ID;
    }

    void OnClick()
    {
        if (barID == 0)
        {
            CMD_G_PetChangeId changeData = new CMD_G_PetChangeId();
            // On a miss, TryGetValue resets changeData to its default, and the tips window below
            // is still opened with that value.
            if (!PetData.myData.changeInfo.TryGetValue(PetData.myData.petInfo.iChangeID, out changeData))
            {
                Debug.LogError("pet not found : id = " + PetData.myData.petInfo.iChangeID);
            }
            WndPetSkillTips.Create(null,changeData.iSkillID, false);
        }
        else
        {
            WndPetSkillTips.Create(null, skillID);
        }
    }
}
