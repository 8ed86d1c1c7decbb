/*
 * Pops up a notice for a newly gained pet under the message-box panel, showing its name and
 * animated head once the prefab loads. Create also spawns the pet through PetRole when an instance
 * exists and refreshes the main UI layout. Both buttons close the popup, and while
 * PetData.myData.bFirstGet is set closing it also opens the main pet window.
 */
using UnityEngine;

public class WndPetGain : BaseWnd
{
    public UISprite spPet;
    public UILabel lbName;
    public GameObject btExit;
	public GameObject btOK;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btExit, gameObject, "ButtonExit", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btOK, gameObject, "ButtonExit", UIButtonMessage.Trigger.OnClick, true);
    }
    void Update()
    {

    }

    public void Init(int petID)
    {
        var petAdd = new G_PetAddition();
        ScriptInfo.GetPetAddition(petID, ref petAdd);
        
        lbName.text = ChatInput.BytesToString(petAdd.cName);

        WndPet.CreatePetHead(petID, spPet, WndPet.PetFixPos.Bottom);
    }

    void ButtonExit(GameObject go)
    {
        OnClose();
        // The flag is cleared before opening so the main window opens this way only once.
        if(PetData.myData.bFirstGet)
        {
            PetData.myData.bFirstGet = false;
            WndPet.Create();
        }
    }

    public static void Create(int petID)
    {
        AssetBundleLoader.AddChild(GameObject.Find("PanelUI 2 MessageBox"), "DynamicPrefabs/Pet/WndPetGain", null,
            (GameObject go) =>
            {
                go.GetComponent<WndPetGain>().Init(petID);
            }  
        );
        if (PetRole.mInstance != null)
        {
            PetRole.mInstance.BornSinglePet(petID);
        }
        MainUI.UpdateLayout(null);
    }
}
