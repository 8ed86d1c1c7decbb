/*
 * Keeps at most one skill tooltip alive through the static mInstance. Show loads the prefab, and
 * ShowTip creates a tip only when none exists, then reinitialises it for the new skill. Init fills
 * the name, description and icon from the skill table, stretches the background to the text, and
 * AdjustPosition places the tip next to the skill. OnDestroy clears mInstance, so the next Show
 * after Hide or exit creates a fresh tip.
 */
using UnityEngine;

public class SkillTip : BaseTip
{
    public UILabel      lbName;
    public UILabel      lbContent;
    public UISprite     spIcon;  
    public UISlicedSprite spBg;

    static SkillTip     mInstance;      

	void Start ()
    {
        BoxCollider box = NGUITools.AddWidgetCollider(gameObject);
        box.center = new Vector3(box.center.x, box.center.y, -0.5f);
        gameObject.AddComponent<EventBlocker>().m_evb = EventBlocker.EventBlockType.Cancel;
	}

    void Update ()
    {
	}

    void OnDestroy()
    {
        if (mInstance == this)
            mInstance = null;
    }

    void OnButtonExit()
    {
        GameObject.Destroy(gameObject);
    }

    void Init(int iSkillID)
    {
      
        G_SkillMain skMain=new G_SkillMain();
        // Nothing is filled unless the lookup returns 1, so a reused tip keeps its previous
        // content.
        if (1 == ScriptInfo.GetSkillMain(iSkillID, ref skMain))
        {
            //技能名称
            lbName.text = GlobalMethod.getIDStr(skMain.iID) +
                         GlobalMethod.getIDStr(skMain.iSkillPos) 
                         + "[00ff00]"+UILabelEx.Get(Converter.RealTrim(ref skMain.szName))+"[-]";

            //技能描述
            lbContent.text = Converter.RealTrim(ref skMain.szDesc);

            //技能图标
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOSkill", spIcon, delegate(UIAtlas atlas, UISprite sp)
            {
                sp.spriteName = "sk_"+skMain.iIcon;
            });

            Transform t = spBg.transform;
            Transform tLb = lbContent.transform;
            // Only the height changes: label height times (y scale + 1), plus both vertical
            // borders, plus the label's downward offset. The background keeps its width.
            Vector3 v = tLb.localScale;
            Vector3 contentSize = lbContent.relativeSize;
            contentSize.x *= v.x;
            contentSize.y *= (v.y+1);
            contentSize.x += spBg.border.x + spBg.border.z;
            contentSize.y += spBg.border.y + spBg.border.w + -lbContent.transform.localPosition.y;
            contentSize.z= 1;
            t.localScale = new Vector3(t.localScale.x,contentSize.y, t.localScale.z);
        }
    }

    public  void Init(Skill skill)
    {
        Obj = skill;
        Init(skill.Data.iID);
        AdjustPosition(transform, skill.transform);
    }
    
    static void ShowTip(GameObject parent, Skill skill)
    {

        if (mInstance == null)
        {
            GameObject go = AssetBundleLoader.AddChild("DynamicPrefabs/UIToolTip/SkillTip", parent);
            mInstance = go.GetComponent<SkillTip>();
        }
        mInstance.Init(skill);
    }

    static public void Show(GameObject parent, Skill skill)
    {
        if (skill)
        {
            AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIToolTip/SkillTip",
           delegate(GameObject go)
           {
               ShowTip(parent, skill);
           });
        }
    }

    /// <summary>
    /// Destroying the tip triggers OnDestroy, which clears mInstance.
    /// </summary>
    static public void Hide()
    {
        if (mInstance != null)
        {
            GameObject.Destroy(mInstance.gameObject);
        }
    }
}
