/*
 * Pairs a clan id with a user id and shows that member's picture, taken from the clan's cached
 * member data.
 */
using UnityEngine;

public struct CLI_ClanMember
{
    public uint ClanID;
    public uint UserID;

    public CLI_ClanMember(uint clan, uint user)
    {
        ClanID = clan;
        UserID = user;
    }
}

public class ClanMember : Obj<CLI_ClanMember>
{
    public UISprite spIcon;

    private void Start() { }

    private void Update() { }

    public CMD_G_FightTeamMember getInfo()
    {
        // Fetches the member record for this user id from the ClanData instance for this clan,
        // passing 6 as the first argument.
        return ClanData.GetInstance(Data.ClanID).GetData<CMD_G_FightTeamMember>(6, Data.UserID);
    }

    public override void Init(CLI_ClanMember data)
    {
        base.Init(data);
        CMD_G_FightTeamMember member = getInfo();

        spIcon.spriteName = null;
        // Under a member or relic slot a still avatar for the occupation is loaded; elsewhere the
        // master sheet is loaded and played as a looping idle animation at 4 frames per second.
        if (transform.parent.GetComponent<ClanMemberSlot>() != null ||
            transform.parent.GetComponent<ClanRelicSlot>() != null)
        {
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + member.iOccupation, spIcon,
                delegate(UIAtlas atlas, UISprite input)
                {
                    input.MakePixelPerfect();
                });
        }
        else
        {
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Masters/" + member.iOccupation + "/ma" + member.iOccupation, spIcon,
                delegate(UIAtlas atlas, UISprite input)
                {
                    spIcon.spriteName = "daiji_1";
                    input.MakePixelPerfect();

                    UISpriteAnimationEx animator = spIcon.gameObject.AddComponent<UISpriteAnimationEx>();
                    animator.mFPS = 4;
                    animator.m_bIsLoop = true;
                    animator.namePrefix = "daiji_";
                });
        }
    }
}
