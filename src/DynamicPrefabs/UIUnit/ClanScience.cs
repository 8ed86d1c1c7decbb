/*
 * Displays one clan blessing (tech) tile. It reads the blessing's config and the player's science
 * record for that ID, and fills in the icon, name and "lv:current/max" text; a click reopens the
 * blessing dialog for this ID.
 */
using System;
using UnityEngine;

/// <summary>
/// 战队科技(祝福)项: 图标、名称和当前等级; 点击打开升级对话框 ClanDlgBless
/// </summary>
public class ClanScience : Unit
{
    public static Vector2 Size = new Vector2(200, 120);

    public UISprite spIcon;

    public UILabel lbName;

    public UILabel lbLevel;

    int mData;

    /// 科技(祝福)ID
    public int Data { get { return mData; } }

    private void Start() { }

    private void Update() { }

    void OnClick()
    {
        // Hiding first leaves only one dialog open, even when another tile's dialog is already
        // showing.
        ClanDlgBless.Hide(Unit.goTemp);
        ClanDlgBless.Show(Unit.goTemp, Data);
    }

    public void Init(int data)
    {
        mData = data;
        G_FightTeamBless stBless = new G_FightTeamBless();
        FightTeamStructs.G_GetFightTeamBless(data, ref stBless);
        NumberScience science = PlayerData.MyData.GetData<NumberScience>(PlayerData.SDIC.SCIENCE_INFO, data);

        // Type 2 loads the item atlas and sets the sprite name from the config; type 1 only swaps
        // in the building's atlas. Any other type leaves the icon unchanged.
        if (stBless.iAdditionType == 2)
        {
            // Item
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", spIcon,
                (atlas, sp) =>
                {
                    sp.spriteName = Converter.Bytes2String(stBless.cPicName);
                });
        }
        else if (stBless.iAdditionType == 1)
        {
            // Building
            BuildingDataInfo.GetBuildingAtalas(stBless.iAdditionObj, (atlas) =>
            {
                spIcon.atlas = (UIAtlas)atlas;
            });
        }

        lbName.text = Converter.Bytes2String(stBless.cName);
        // For example, grade 3 of a blessing with max 10 shows "lv:3/10".
        lbLevel.text = "lv:" + science.iScienceGrade + "/" + stBless.iMaxGrade;
    }
}
