/*
 * Draws a boss health bar split into HP_MAX_NUM segments. UpdateHP shows current/total as text and
 * picks sprites for the current and previous segment. It then sets the slider to the fill of the
 * current segment and shows the segment number beside it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossHPBar : MonoBehaviour 
{
	private const int HP_DIVIDE_VALUE = 1000000;
	private const int HP_MAX_NUM = 5;
    public UISlider HPBar;
    public UILabel labelHPBarNum;
    public UILabel labelHp;
    /// <summary>
    /// Keys are boxed ints looked up with a segment number modulo the count, so the indices cycle
    /// from 0 to 6.
    /// </summary>
    private readonly Dictionary<System.ValueType, object> barSpriteNames = new Dictionary<System.ValueType, object>
    {
        {0, "win_jindutiaodi"},
        {1, "win_chenjindutiao"},
        {2, "win_zijindutiao"},
        {3, "win_baijindutiao"},
        {4, "win_lanjinditiao"},
        {5, "win_lvjindutiao"},
        {6, "win_huangjindutiao"}
    };

    
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void UpdateHP(int hp, int curHp, int totalHp)
    {
        labelHp.text = curHp + "/" + totalHp;

        if (0 == hp)
        {
            HPBar.sliderValue = 0;
            labelHPBarNum.text = "x" + 0;
        }
        else
        {
            // 当前血量条颜色及数量
            int curSliderNum = ((curHp - 1)/ (totalHp / HP_MAX_NUM) + 1);

            UISprite previousBarSprite = HPBar.transform.FindChild("SecondGround").GetComponent<UISprite>();
            UISprite currentBarSprite = HPBar.transform.FindChild("Foreground").GetComponent<UISprite>();

            // 上一格血量条是否存在
            if (curSliderNum > 1)
            {
                previousBarSprite.spriteName = barSpriteNames[(curSliderNum - 1) % barSpriteNames.Count] as string;
            }
            else
            {
                // With only one segment left, the backing bar is hidden.
                previousBarSprite.gameObject.SetActive(false);
            }
            // Segment 3 takes key 3, while segment 7 wraps to key 0.
            currentBarSprite.spriteName = barSpriteNames[curSliderNum % barSpriteNames.Count] as string;

            // 当前血量条
            HPBar.sliderValue = (float) ((hp - 1)%(totalHp/HP_MAX_NUM))/(totalHp/HP_MAX_NUM);
            labelHPBarNum.text = "x" + curSliderNum;
        }

    }
}
