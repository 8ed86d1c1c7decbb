/*
 * Shows a timed progress bar for a harvest, then shrinks it away and runs a callback.
 * CreateProgress loads the prefab beside the given transform and calls Init, which resets the
 * timer and the slider. Update fills the slider until the time is up, then scales the object down
 * and destroys it.
 */
using UnityEngine;

public class HarvestProgress : MonoBehaviour {

    public UISprite m_spriteBack;
    public UISlider m_sliderProgress;
    private TargetFun m_targetFun;

    private float m_fLastTime;
    private float m_fCurTime;
    private float m_fCurSize;
    private bool m_bIsFull;
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // A fLastTime of 0 or less skips the filling and goes straight to the shrink phase.
        if (m_fCurTime >= m_fLastTime)
        {
            if (!m_bIsFull)
            {
                m_sliderProgress.sliderValue = 1;
                m_bIsFull = true;
            }
            if (m_fCurSize > 0.1f)
            {
                transform.localScale = new Vector3(m_fCurSize, m_fCurSize, 1);
                // Starting from 1 and dropping by 0.05 per frame, the shrink takes about 18 frames
                // before the callback fires.
                m_fCurSize -= 0.05f;
            }
            else
            {
                if (m_targetFun != null)
                {
                    m_targetFun();
                }

                Destroy(gameObject);
            }
        }
        else
        {
            // The ratio is written before the time advances, so the bar lags one frame behind.
            m_sliderProgress.sliderValue = m_fCurTime/m_fLastTime;
            m_fCurTime += Time.deltaTime;
        }
	}

    public static void CreateProgress(string strSpriteName,float fLastTime,Transform go,TargetFun targetFun)
    {
        AssetBundleLoader.AddChild(go.parent.gameObject, "DynamicPrefabs/CityUnit/Getting", null, (GameObject param) =>
        {
            Transform trans =param.transform;
            trans.position = go.position;
            trans.localScale = Vector3.one;

            param.GetComponent<HarvestProgress>().Init(strSpriteName, fLastTime,targetFun);
        });
    }

    void Init(string strSpriteName, float fLastTime, TargetFun targetFun)
    {
        m_spriteBack.spriteName = strSpriteName;
        m_spriteBack.MakePixelPerfect();
        m_fLastTime = fLastTime;
        m_fCurTime = 0;
        m_sliderProgress.sliderValue = 0;
        m_fCurSize = 1f;
        m_bIsFull = false;
        m_targetFun = targetFun;
    }
}
