/// <summary>
/// A skill icon object whose boxed value is a CMD_G_SkillData. Data unboxes Val, or returns a
/// default record when Val is null. getBase looks up the skill's table entry by Data.iID and logs
/// an error when the lookup does not return 1. Init calls base.Init, loads the skill atlas, and
/// then sets the icon sprite from that entry and fixes its scale at 62 by 62, which matches Width
/// and Height.
/// </summary>
public class Skill : BaseObj
{
    public const string Prefab = "DynamicPrefabs/UIUnit/Skill";

    public const float Width = 62;
    public const float Height = 62;

    public UISprite spIcon;

    public int depTalentID;

	public CMD_G_SkillData Data
	{
		get
		{
			return (Val == null) ? new CMD_G_SkillData() : (CMD_G_SkillData)Val;
		}
	}
	public G_SkillMain getBase()
	{
		G_SkillMain	skill = new G_SkillMain();
		if (ScriptInfo.GetSkillMain(Data.iID, ref skill) != 1)
		{
			UnityEngine.Debug.LogError("Skill <" + Data.iID + "> NOT exist!");
		}
		return skill;
	}
    public override void Init(System.ValueType data)
    {
        base.Init(data);
        AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOSkill", spIcon, delegate(UIAtlas atlas, UISprite sp)
        {
            sp.spriteName = "sk_" + getBase().iIcon;
            sp.transform.localScale = new UnityEngine.Vector3(62,62,1);
        });
    }
}
