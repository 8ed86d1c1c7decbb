/*
 * Plays a short burst of fireworks on a UI object and limits how many bursts run at once. SummonFx
 * attaches this component to a target and raises a shared counter. Update then spawns one firework
 * child per timer step until five have been created, and the component removes itself five seconds
 * later, lowering the counter in OnDestroy. Requests queued by AddFireWork wait until
 * CheckFireWorkList sees fewer than five bursts alive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FxCivilUpgrade : MonoBehaviour
{
    private const int MAX_FIRE_WORKS_COUNT = 5;
    /// <summary>
    /// Queued scale values, consumed first-in first-out by CheckFireWorkList.
    /// </summary>
    private static List<float> m_fireWorksList = new List<float>();
    /// <summary>
    /// Bursts alive across all instances; SummonFx raises it and OnDestroy lowers it.
    /// </summary>
    private static int m_iCreatedFireWorks = 0;

    private const int m_iMaxCount = 5;
    private float m_fTimer = 0;
    private int m_iCount = 0;

    private float m_fPosX = 0;
    private float m_fPosY = 0;
    private float m_fRangeX = 0;
    private float m_fRangeY = 0;

    private float m_fScale = 1.0f;

    private void Start()
    {
        m_fTimer = 0.0f;
        m_iCount = 0;
    }
    
    private void Update()
    {
        // The timer runs at 1.5 times real time, and each spawn needs it to pass the next whole
        // number. Spawns therefore land near 0, 0.67, 1.33, 2 and 2.67 seconds, with at most one
        // per frame.
        m_fTimer += Time.deltaTime * 1.5f;
        if (m_fTimer > m_iCount)
        {
            m_iCount++;
   
            AssetBundleLoader.AddChild(gameObject, "FullEffect/Firework", null,
                (GameObject go) => 
                { 
                    go.layer = 9;
                    go.transform.localPosition = new Vector3(m_fPosX + UnityEngine.Random.Range(-m_fRangeX, m_fRangeX),
                                                             m_fPosY + UnityEngine.Random.Range(-m_fRangeY, m_fRangeY), 0);

                    ParticleEmitter emitter = go.GetComponent<ParticleEmitter>();
                    emitter.minSize = emitter.minSize * m_fScale;
                    emitter.maxSize = emitter.maxSize * m_fScale;
                    
                    AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_FIREWORKS, AudioMain.STYLE.New);
                });
        }
        if (m_iMaxCount <= m_iCount)
        {
            // Removes only this component, not the target object, after a delay that lets the last
            // firework play out.
            Destroy(this, 5.0f);
        }
    }

    void OnDestroy()
    {
        m_iCreatedFireWorks--;
    }

    public void SetRange(float fPosX, float fPosY, float fRangeX, float fRangeY, float fScale)
    {
        m_fPosX = fPosX;
        m_fPosY = fPosY;
        m_fRangeX = fRangeX;
        m_fRangeY = fRangeY;
        m_fScale = fScale;
    }

    public static void SummonFx(float fScal = 1)
    {
        // Default target, with a 200 by 200 scatter around offset (0, 50).
        SummonFx(GameObject.Find("Anchor/PanelUI 3 Toast"), 0, 50, 200, 200, fScal);
    }

    public static void SummonFx(GameObject go, float fPosX, float fPosY, float fRangeX, float fRangeY, float fscale)
    {
        go.AddComponent<FxCivilUpgrade>().SetRange(fPosX, fPosY, fRangeX, fRangeY, fscale);
        m_iCreatedFireWorks ++;
    }

    public static void AddFireWork(float fScale)
    {
        m_fireWorksList.Add(fScale);
    }

    public static void CheckFireWorkList()
    {
        if (m_iCreatedFireWorks < MAX_FIRE_WORKS_COUNT)
        {
            if (m_fireWorksList.Count > 0)
            {
                SummonFx(m_fireWorksList[0]);
                m_fireWorksList.RemoveAt(0);
            }
        }
    }
}
