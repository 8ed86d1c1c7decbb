/*
 * A rank object. Init stores the G_RankStatus, writes the trimmed name into the first child label,
 * and sets the first child sprite to a fixed rank icon once the item atlas has loaded.
 */
using UnityEngine;

public class Rank : Obj<G_RankStatus>
{
    void Start()
    {
    }

	void Update()
    {
    }

    public override void Init(G_RankStatus data)
    {
        base.Init(data);
        GetComponentInChildren<UILabel>().text = Converter.RealTrim(ref data.strName);
        //显示玩家的可用军衔图标
        UISprite sp = GetComponentInChildren<UISprite>();
        AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", sp, delegate(UIAtlas atlas, UISprite s)
        {
            s.spriteName = "icon_junxian";
        });
    }
}
