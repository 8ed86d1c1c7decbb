/*
 * Bobs a status icon up and down over a building head and forwards clicks on it, as a named
 * message, to a receiver set by SetHeadState. SetHeadState shows or hides the object, swaps the
 * sprite and enables the collider that lets OnClick fire.
 */
using UnityEngine;

public class HeadState : MonoBehaviour 
{
    public UISprite m_spriteState;
    public float m_fDriftDestion = 10;
    public float m_fSpeed = 10;
    private float m_fCurDestion;
    private float m_fCurSpeed;
    
    private GameObject m_recive;
    private string m_strFunName;

	// Use this for initialization
	void Start () 
    {
        m_fCurSpeed = m_fSpeed;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Displacement builds up in m_fCurDestion, and the direction flips at +m_fDriftDestion and
        // -m_fDriftDestion. With the defaults of 10 and 10, the icon rises for 1 s, then swings
        // between +10 and -10, taking 2 s each way.
        float fDritf = m_fCurSpeed*Time.deltaTime;
        Vector3 position = transform.localPosition;
        position.y +=fDritf;
        transform.localPosition = position;
        m_fCurDestion += fDritf;
        if (m_fCurSpeed >= 0)
        {
            if (m_fCurDestion >= m_fDriftDestion)
            {
                m_fCurSpeed = -m_fSpeed;
            }
        }
        else
        {
            if (m_fCurDestion <= -m_fDriftDestion)
            {
                m_fCurSpeed = m_fSpeed;
            }
        }
	}

    void OnClick()
    {
        if (m_recive != null && m_strFunName != null)
        {
            m_recive.SendMessage(m_strFunName);
        }
    }

    public void SetHeadState(string strName)
    {
        // A null or empty name hides the icon and clears the receiver.
        SetHeadState(strName, !string.IsNullOrEmpty(strName), null, null);
    }

    public void SetHeadState(string strName,bool bActive,GameObject recive,string strFunName)
    {
        if (bActive)
        {
            this.gameObject.SetActive(true);
            if (m_spriteState == null)
            {
                m_spriteState =GetComponentInChildren<UISprite>();
            }
            m_spriteState.spriteName = strName;
            m_spriteState.MakePixelPerfect();
            m_recive = recive;
            m_strFunName = strFunName;
            collider.enabled = true;
        }
        else
        {
            this.gameObject.SetActive(false);
            m_recive = null;
            collider.enabled = false;
        }

    }
}
