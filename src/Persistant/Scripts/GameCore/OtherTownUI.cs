/*
 * A panel shown while viewing another player's town. Create loads it as a child, and Init fills
 * the avatar, name, power, food, gold and level from the entry data stored in
 * PlayerData.GlobalData. The exit button switches the town type back to own, reloads the Town
 * scene and posts a seek-back message. The plunder button sends a plunder request.
 */
using UnityEngine;

public class OtherTownUI : MonoBehaviour
{
    public GameObject m_btExit;
    public GameObject m_btPlunder;
    public GameObject m_goInfoParent;
    public UISprite m_spRoleIcon;
    public UILabel m_lbRoleName;
    public UILabel m_lbPower;
    public UILabel m_lbFood;
    public UILabel m_lbGold;
    public Number m_NumberLV;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(m_btExit,gameObject,"OnButtonExit",UIButtonMessage.Trigger.OnClick);
        GlobalMethod.RegistObjectMessage(m_btPlunder, gameObject, "OnButtonPlunder", UIButtonMessage.Trigger.OnClick);
    }

    void Init()
    {
        // Plunder is offered only in the OnlyLook town type.
        if (BuildingManager.GetTownType() != BuildingManager.TownType.OnlyLook)
        {
            m_btPlunder.SetActive(false);
        }

        CMD_G_EnterTown_Others_Suc other_Suc = ((CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc]);

        // Clears the old sprite so nothing stale shows until the occupation's avatar atlas
        // finishes loading; after loading, the sprite is resized to its pixel size.
        m_spRoleIcon.spriteName = null;
        AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + other_Suc.iOccupation, m_spRoleIcon, (UIAtlas atlas, UISprite sp) => { sp.MakePixelPerfect(); });
        m_lbRoleName.text = other_Suc.cUserName;
        m_lbPower.text = other_Suc.iFightingPower+string.Empty;
        m_lbFood.text = GlobalMethod.FormatValue(other_Suc.iFood);
        m_lbGold.text = GlobalMethod.FormatValue(other_Suc.iMoney);

        m_NumberLV.SetValue(other_Suc.iLevel.ToString());
    }

    void Update()
    {

    }

    void OnButtonExit(GameObject go)
    {
        BuildingManager.SetTownType(BuildingManager.TownType.Own);
        Loading.LoadLevel("Town");

        CMD_G_SeekBack seekBack = new CMD_G_SeekBack();
        seekBack.dwUserID = TownMain.GetMasterInfo().dwUserID;
        byte[] data = Converter.Struct2Bytes<CMD_G_SeekBack>(seekBack);
        HandleGameNetMessage.PostNetData(data, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_BACK);
    }

    void OnButtonPlunder(GameObject go) 
    {
        // Hidden at once so the request cannot be sent twice from this panel.
        m_btPlunder.SetActive(false);

        CMD_G_PlunderRequest plunderRequest = new CMD_G_PlunderRequest();
        plunderRequest.dwUserID = PlayerInfo.m_dwGameID;
        byte[] data = Converter.Struct2Bytes<CMD_G_PlunderRequest>(plunderRequest);
        HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_REQUEST);
    }


    public static void Create(GameObject parent)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/OtherTownUI", null, (go) => 
        {
            go.name = "PanelUI";
            go.transform.position = new Vector3(0, 0, -0.2f);
            // Init runs in the load callback, so the labels are filled only once the prefab
            // instance exists.
            go.GetComponent<OtherTownUI>().Init();
        });
    }

}
