/*
 * Fills a bless entry's icon and name from the fight-team bless row for the given id. The icon
 * comes from an atlas loaded asynchronously and chosen by the row's addition type, while the name
 * is set at once.
 */
using System;
using UnityEngine;

public class BlessEntry : Obj<int>
{
    public const float Width = 100;

    public UISprite spIcon;

    public UILabel lbName;

    private void Start() { }

    private void Update() { }

    public override void Init(int data)
    {
        base.Init(data);
        G_FightTeamBless stBless = new G_FightTeamBless();
        // A non-zero return means the row was found; otherwise the icon atlas and the name are
        // cleared.
        if (FightTeamStructs.G_GetFightTeamBless(data, ref stBless) != 0)
        {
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
        }
        else
        {
            spIcon.atlas = null;
            lbName.text = string.Empty;
        }
    }
}
