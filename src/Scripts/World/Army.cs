/*
 * Displays an army. Init reads the army's record through Base, which queries the script table on
 * every access, and chooses art by where the army sits. Under an ArmySlot it shows an avatar and a
 * name label, using the player's occupation and name when the army ID equals the occupation.
 * Elsewhere it loads a master or monster atlas, starts a looping animation, clears the label and
 * sets the heraldry effect.
 */
using UnityEngine;

public class Army : Obj<CMD_G_ArmyInfo>
{
    public const float  Width = 62;
    public const float  Height = 62;

    UISprite            sp;
    public UISprite     spIcon
    {
        get
        {
            // Looks up the Icon child on first access and caches it.
            if (!sp)
                sp = transform.FindChild("Icon").GetComponent<UISprite>();
            return sp;
        }
    }

    /// <summary>
    /// new hides the base Restart; this version only resets the icon tint to white.
    /// </summary>
    new void Restart()
    {
        spIcon.color = Color.white;
    }

    public G_Army Base
    {
        get
        {
            G_Army army = new G_Army();
            ScriptInfo.GetArmyBase(mData.iArmyID, ref army);
            return army;
        }
    }

    static AssetBundleLoader.DelegateAtlas aca;
    static AssetBundleLoader.DelegateAtlas acb;

    void addArmyAnimation(UISprite sp)
    {
        // Starts on daiji_1 and sizes the sprite to it, then loops the daiji_ frames at 4 per
        // second. An existing animation component is reused.
        sp.spriteName = "daiji_1";
        sp.MakePixelPerfect();
        UISpriteAnimationEx ua = sp.GetComponent<UISpriteAnimationEx>();
        if (!ua)
            ua = sp.gameObject.AddComponent<UISpriteAnimationEx>();
        ua.mFPS = 4;
        ua.m_bIsLoop = true;
        ua.namePrefix = "daiji_";
    }

    public override void Init(CMD_G_ArmyInfo data)
    {
        base.Init(data);
        UILabel lb = GetComponentInChildren<UILabel>();
        UISprite sp = transform.FindChild("Icon").GetComponent<UISprite>();
        UISprite spEffect = transform.FindChild("Effect").GetComponent<UISprite>();
        G_Army a = Base;
        string res = Converter.RealTrim(ref a.cResource);
        sp.spriteName = null;
        if (transform.parent.GetComponent<ArmySlot>() != null)
        {
            // In a slot the effect atlas is cleared, so no heraldry effect shows there.
            spEffect.atlas = null;
            if (Data.iArmyID == TownMain.MasterInfo.iOccupation)
            {
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + TownMain.MasterInfo.iOccupation, sp
                    , delegate(UIAtlas atlas, UISprite s) { s.MakePixelPerfect(); });
                lb.text = "[692A00]" + GlobalMethod.getIDStr(TownMain.MasterInfo.iOccupation) +
                                     UILabelEx.Get(TownMain.MasterName) + "[-]";
            }
            else
            {
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + res, sp
                    , delegate(UIAtlas atlas, UISprite s) { s.MakePixelPerfect(); });
                lb.text = "[692A00]" + GlobalMethod.getIDStr(a.iArmyID) +
                          UILabelEx.Get(Converter.RealTrim(ref a.cArmyName)) + "[-]";
            }
        }
        else
        {
            if (Data.iArmyID == TownMain.MasterInfo.iOccupation)
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Masters/" + UILabelEx.Get(TownMain.MasterInfo.iOccupation.ToString()) + "/ma" + UILabelEx.Get(TownMain.MasterInfo.iOccupation.ToString()), sp
                    , delegate(UIAtlas atlas, UISprite s) { addArmyAnimation(s); });
            else
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/" + UILabelEx.Get(res) + "/mo" + UILabelEx.Get(res), sp
                    , delegate(UIAtlas atlas, UISprite s) { addArmyAnimation(s); });
            lb.text = string.Empty;
            ViewPlayerBaseInfo.SetHeraldryEffectType(spEffect, Data.iArmyID);
        }
    }
}
