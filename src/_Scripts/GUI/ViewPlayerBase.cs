/*
 * Fills a panel with another player's basic profile from a PVPUserInfo record: name with VIP tag,
 * title art, level, clan, rank, attack and defence, enchant stars, six equipment slots, class
 * animation, heraldry effect, power numbers and HP/MP bars. Init does all of this in one pass. It
 * also starts atlas loads whose callbacks finish the title, class sprite and heraldry effect once
 * each bundle arrives. The two static SetHeraldryEffectType overloads need no instance: one takes
 * element item data directly, and the other gathers that data from the local player's stored data
 * by army ID and forwards it to the first.
 */
using UnityEngine;
using System;

public class ViewPlayerBaseInfo : MonoBehaviour
{
    public UISprite mAniMaster;
    public UISprite mFlagEffect;
    public UILabel mLabelName;
    public UILabel mLabelLevel;
    public UILabel mLabelClan;
    public UILabel mLabelRank;
    public UILabel mLabelAttack;
    public UILabel mLabelDefence;
	
    public UISlider mSliderHp;
    public UISlider mSliderMp;
	
    public  EquipSlot[] mSlotEquip;
    public Number mNumPower = null;
    public Number numTotalPower = null;
    public  UISprite[]    mSpriteEnchantStar;
    public UISprite mTitleSprite;
    public static bool mIsMove = false;
    public static GameObject mGo = null;
	void Start () {
    }
	
    void Update()
    {
    }

    /// <summary>
    /// Indexes without bounds checks, so mSlotEquip needs at least six slots, userInfo.enchantData
    /// at least 18 entries, and EquipedItemData and EquipmentInfo at least six entries each.
    /// mSpriteEnchantStar needs one sprite for every qualifying enchant entry.
    /// </summary>
    public void Init(ref PVPUserInfo userInfo)
    {
        G_ClassStatus _gClassStatus = new G_ClassStatus();
        ScriptInfo.GetClassStatus(userInfo.iOccupation, ref _gClassStatus);
        // A positive VIP level puts a yellow tag before the name; for example, iVIPLevel 3 gives
        // "[FFFF00][VIP3][-]" followed by the name. A level of zero or less adds nothing.
        mLabelName.text =
			(userInfo.iVIPLevel > 0 ? "[FFFF00][VIP" + userInfo.iVIPLevel + "][-]" : "")
				+ userInfo.cUserName;
        if (userInfo.iTitleId != 0)
        {
            // The title atlas is chosen by title ID, and the callback resizes the sprite to its
            // pixel size once the atlas is loaded.
            AssetBundleLoader.LoadAtlas("Atlas/UI/UITitle_" + userInfo.iTitleId, mTitleSprite, (UIAtlas atlas, UISprite sp) => 
                {
                    sp.MakePixelPerfect();
                });
        }
        else
        {
            mTitleSprite.gameObject.SetActive(false);
        }
        mLabelLevel.text = userInfo.iGrade.ToString();
        // Cleared first so a reused panel does not keep the previous player's clan; it stays empty
        // for a null or empty team name.
        mLabelClan.text = string.Empty;
        if (userInfo.cFightTeam != null)
        {
            string clan = userInfo.cFightTeam;
            if (!string.IsNullOrEmpty(clan))
            {
                mLabelClan.text = "< " + clan + " >";
            }
        }
        G_RankStatus _gRankStatus = new G_RankStatus();
		ScriptInfo.GetRankStatus(userInfo.iRank, ref _gRankStatus);
		mLabelRank.text = Converter.Bytes2String(_gRankStatus.strName);
        mLabelAttack.text = UILabelEx.Get("攻击：")+ "[692A00]" + userInfo.iAttack.ToString() + "[-]";
        mLabelDefence.text = UILabelEx.Get("防御：")+ "[692A00]" + userInfo.iDefence.ToString() + "[-]";
        int iStar = 0;
        // Counts enchant entries whose iIDX is 3 and whose grade is non-negative. Each one lights
        // the next star sprite, so the stars fill from index 0 upward.
        for (int i = 0; i < 18; i++)
        {
            if (userInfo.enchantData[i].iIDX == 3 && userInfo.enchantData[i].iGrade >= 0)
            {
                mSpriteEnchantStar[iStar].spriteName = "win_xingxing1";
                iStar++;
            }
        }
		// --- equipment ------
		for (int i = 0; i < 6; ++i)
		{
			// Each slot is emptied, then matched to equipped item data by parsing the slot
			// GameObject's name as an item index; a name that does not parse leaves idx at 0. The
			// first of the six entries whose iIndex equals it fills the slot, and the
			// EquipmentInfo entry at the same position is attached as the slot's extra data.
			mSlotEquip[i].RemoveObj();
			for (int j = 0; j < 6; j++)
			{
				int idx = 0;
				int.TryParse(mSlotEquip[i].gameObject.name, out idx);
				if (idx == userInfo.EquipedItemData[j].iIndex)
				{
					mSlotEquip[i].itemIndex = 0;
					mSlotEquip[i].AddObj(userInfo.EquipedItemData[j], null);
					mSlotEquip[i].Obj.ExtraData = userInfo.EquipmentInfo[j];
					break;
				} // if idx
			}
		
		} // for i
		// --- master animation ------
		int occ = (userInfo.iOccupation > 0) ? userInfo.iOccupation : 1;
		// An occupation of zero or less falls back to class 1, giving a path such as
		// .../Masters/1/ma1. The callback starts a looping 4 fps animation over sprites prefixed
		// daiji_, beginning at daiji_1.
		AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Masters/" + occ.ToString() + "/ma" + occ.ToString(),
			mAniMaster, 
			(UIAtlas atlas, UISprite sp) => {
				if (sp)
				{
					sp.spriteName = "daiji_1";
					mAniMaster.MakePixelPerfect();
					UISpriteAnimationEx ani = sp.gameObject.GetComponent<UISpriteAnimationEx>();
					if (ani == null)
						ani = sp.gameObject.AddComponent<UISpriteAnimationEx>();
					ani.mFPS = 4;
					ani.m_bIsLoop = true;
					ani.namePrefix = "daiji_";
				}
			});
		// Heraldry comes from the equipped element items; a null array leaves mFlagEffect
		// untouched.
		SetHeraldryEffectType(mFlagEffect, userInfo.EquipedElmData);
        mNumPower.SetValue(userInfo.iFightingPower.ToString());

        numTotalPower.SetValue(userInfo.iAllFightingPower.ToString());
        // The HP bar is drawn full and only labelled with max HP. The MP bar shows max MP on a
        // scale of 100; for example, iMaxMP 40 gives a value of 0.4 and the label "40/100".
        mSliderHp.sliderValue =1.0f;
        mSliderMp.sliderValue = (float)userInfo.iMaxMP / 100.0f;
        mSliderHp.GetComponentInChildren<UILabel>().text = userInfo.iMaxHP.ToString();
        mSliderMp.GetComponentInChildren<UILabel>().text = userInfo.iMaxMP.ToString() + "/100";
        
    }
    /// <summary>
    /// Clears item.iIndex before adding the item. Nothing is added when the item ID is 0 or the
    /// slot is null.
    /// </summary>
    public void SetItem(CMD_G_ItemData item, CMD_G_EquipData equip, int iSlot)
    {
        item.iIndex = 0;
        if ((null != mSlotEquip[iSlot]) && (item.iID != 0))
        {
            mSlotEquip[iSlot].AddObj(item, null);
        }
    }

    /// <summary>
    /// Combines the equip skills of up to the first seven element items into one HeraldryEffectType
    /// by bitwise OR: skill 1 adds Dark, 2 adds Light and 3 adds LightAndDark. Items missing from
    /// the item base data, or with any other skill value, add nothing. For example, one skill-1
    /// item and one skill-2 item yield Dark|Light.
    /// </summary>
    public static void SetHeraldryEffectType(UISprite sp, CMD_G_ItemData[] equipedElmData)
    {
        if (equipedElmData == null)
            return;

        BattleUnit.HeraldryEffectType tp = BattleUnit.HeraldryEffectType.Null;
        int len = 7 > equipedElmData.Length ? equipedElmData.Length : 7;
        for (int i = 0; i < len; i++)
        {
            G_ItemBase itemBase = new G_ItemBase();
            if (ScriptInfo.GetItemBase(equipedElmData[i].iID, ref itemBase))
            {
                switch (itemBase.iEquipSkill)
                {
                    case 1:
                        tp |= BattleUnit.HeraldryEffectType.Dark;
                        break;
                    case 2:
                        tp |= BattleUnit.HeraldryEffectType.Light;
                        break;
                    case 3:
                        tp |= BattleUnit.HeraldryEffectType.LightAndDark;
                        break;
                }
            }
        }

        // The atlas is cleared first so the old effect disappears. A new one loads only when
        // mHeraldryDeadEffect contains the combined type, and its sprite path is taken from
        // mHeraldryEffect. The loaded effect loops at 10 fps over sprites prefixed sk_.
        sp.atlas = null;
        if (BattleUnit.mHeraldryDeadEffect.ContainsKey((int)tp))
        {
            AssetBundleLoader.LoadAtlas(
            "DynamicPrefabs/SkillEffects/sk_" + BattleUnit.mHeraldryEffect[(int)tp]
            , sp
            , delegate(UIAtlas atlas, UISprite s)
            {
                if (s)
                {
                    s.MakePixelPerfect();
                    UISpriteAnimationEx ani = s.gameObject.GetComponent<UISpriteAnimationEx>();
                    if (ani == null)
                        ani = s.gameObject.AddComponent<UISpriteAnimationEx>();
                    ani.namePrefix = "sk_";
                    ani.mFPS = 10;
                    ani.m_bIsLoop = true;
                }
            });
        }
    }

    /// <summary>
    /// Looks up the local player's element slots 1 to 7 for armyID in data dictionary 22, using
    /// keys built by EncodeElmIndex. Found items are packed from index 0; for example, if only
    /// slots 2 and 5 are filled, elms[0] and elms[1] hold them and the rest keep default values.
    /// </summary>
    public static void SetHeraldryEffectType(UISprite sp, int armyID)
    {
        XMap<long, ValueType> dict = PlayerData.MyData.GetDict(22);
        CMD_G_ItemData[] elms = new CMD_G_ItemData[7];
        int index = 0;
        for (int i = 0; i < 7; i++)
        {
            ValueType t;
            if (dict.TryGetValue(ElmWndPower.EncodeElmIndex(armyID, i + 1), out t))
            {
                elms[index++] = (CMD_G_ItemData)t;
            }
        }
        SetHeraldryEffectType(sp, elms);
    }
}
