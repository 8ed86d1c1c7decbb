/*
 * A countdown bar. SetSlider sets the remaining time and the total. When the bar is not static,
 * Update subtracts each frame's time from the remaining value and redraws. The elapsed share is
 * shown both as the sprite fill and as an "elapsed/total" label, and a CityTime component, if
 * present, gets the same values.
 */
using UnityEngine;


public class MySlider : MonoBehaviour
{
    public UIFilledSprite m_progress;
    public UILabel        m_text;
    public CityTime       m_cityTime;
    public UISprite       m_icon;

    void Start()
    {
        UpdataSlider();
    }

    public void SetSlider(int iCur, int iTotal, bool bStatic = true)
    {
        m_iTotal = iTotal;
        m_iCur   = iCur;
        UpdataSlider();
        // The flag is stored after the redraw and only controls whether Update keeps counting
        // down.
        m_bStatic = bStatic;
        if (m_cityTime != null)
        {
            m_cityTime.SetTime(iCur, bStatic);
        }
    }

    public void SetIcon(string strIconName)
    {
        if (m_icon != null)
        {
            m_icon.spriteName = strIconName;
            m_icon.MakePixelPerfect();
        }
    }

    private void UpdataSlider()
    {
        if (m_iTotal == 0)
        {
            m_progress.fillAmount = 1;
        }
        else
        {
            // m_iCur is a float, so this is float division giving the elapsed share. For example,
            // total 10 with 4 left gives 0.6.
            m_progress.fillAmount = ((m_iTotal - m_iCur) / m_iTotal);
        }

        if (m_text != null)
        {
            // Once time is up, the label shows the full total. Otherwise elapsed time is
            // truncated: 3.7 left of 10 gives 6.3, shown as "6/10".
            if (m_iCur <= 0)
            {
                m_text.text = m_iTotal + "/" + m_iTotal;
            }
            else
            {
                m_text.text = (int) (m_iTotal - m_iCur) + "/" + m_iTotal;
            }
        }
    }

    void Update()
    {
        if (m_bStatic)
        {
            return;
        }

        // The last subtraction can leave m_iCur slightly below zero, which fLeftTime then returns
        // as it is.
        if (m_iCur <= 0)
        {
            return;
        }

        m_iCur -= Time.deltaTime;
        UpdataSlider();
    }

    private float m_iCur;
    /// <summary>
    /// With a total of 1 and nothing remaining, the first draw in Start shows a full bar before
    /// SetSlider is called.
    /// </summary>
    private int   m_iTotal = 1;
    private bool  m_bStatic = true;

    public float fLeftTime
    {
        get { return m_iCur; }
    }
}
