/*
 * Profession selection buttons that share static state: the selected button and the chosen
 * profession, FirePriest by default. InitState must run first; it marks LordsSelect/Button2 as
 * selected by disabling its collider. Each later selection re-enables the old button's collider,
 * disables the new one's and swaps their sprites.
 */
using UnityEngine;

public class ButtonLords : MonoBehaviour {

    static GameObject m_objOldButton;
    static LordsProfession m_eLordProfession = LordsProfession.FirePriest;
	void Start () {	
	}

    public static void InitState()
    {
        m_objOldButton = GameObject.Find("LordsSelect/Button2");
        m_objOldButton.collider.enabled = false;
    }
	
	void Update () {
	}
    void ChangeObjectState(GameObject newObject,GameObject oldObject)
    {
        newObject.collider.enabled = false;
        oldObject.collider.enabled = true;

        UISprite spriteNew = newObject.GetComponentInChildren<UISprite>();
        spriteNew.spriteName = "box_chuangjianjuese1";
        spriteNew.MakePixelPerfect();
        UISprite spriteOld = oldObject.GetComponentInChildren<UISprite>();
        spriteOld.spriteName = "box_chuangjianjuese2";
        spriteOld.MakePixelPerfect(); 
    }
    void SelectOneProfession(LordsProfession eProfession)
    {
        ChangeObjectState(this.gameObject,m_objOldButton);
        m_eLordProfession = eProfession;
        m_objOldButton = this.gameObject;
    }
    public static LordsProfession profession
    {
        get { return m_eLordProfession; }
    }
}
