/*
 * Throws a coin sprite on a random upward arc, then fades it out and destroys it. Start picks the
 * launch speeds once and hands them to CurveMovement, which moves the object under the fixed
 * gravity m_fG for m_fMaxTime seconds; Update only handles the fade.
 */
using UnityEngine;

public class GoldsSpray : MonoBehaviour 
{
    public float m_fMaxXSpeed = 70;
    public float m_fMaxYSpeed = 700;
    public float m_fMaxTime = 1;
    public int m_iMaxStep = 3;
    public float m_fHight = 100;
    public float m_fReboundstrength = 0.7f;
    public UISprite m_sprite;


    bool m_bInit;
    float m_fXSpeed;
    float m_fYSpeed;
    float m_fG = -1200;

    float m_fTime;
    bool m_bDisappear;
    Color m_color;

    CurveMovement m_movement;


    
	void Start () {
        if (!m_bInit)
        {
            RandomMoveInfo();
            m_bInit = true;
        }
	}
	
	void Update () 
    {
        m_fTime += Time.deltaTime;
        // With the defaults, alpha is 1 - t, so at 0.8 s it is 0.2, and past 1 s it turns negative
        // and the object is destroyed. Fading starts at 0.75 s whatever m_fMaxTime is, so alpha
        // drops straight to about 0.25 there.
        if (m_fTime > 0.75 && m_bDisappear)
        {
            m_color = m_sprite.color;
            m_color.a = m_fMaxTime - m_fTime;
            if (m_color.a < 0)
            {
                m_bDisappear = false;
                UnityEngine.Object.Destroy(this.gameObject);
                
            }
            else
            {
                m_sprite.color = m_color;
            }
        }	
	}

    void RandomMoveInfo()
    {
        m_fXSpeed = UnityEngine.Random.Range(0, m_fMaxXSpeed);
        m_fYSpeed = UnityEngine.Random.Range(m_fMaxYSpeed*0.9f, m_fMaxYSpeed);
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            m_fXSpeed = -m_fXSpeed;
        }
        m_movement = CurveMovement.AnyMovement(gameObject,
                                              m_fXSpeed, m_fYSpeed,
                                              0, m_fG, m_fMaxTime,E_PositionType.eLocal);
        m_bDisappear = true;
        
    }

    void OneStepEnd()
    {
        Vector3 speed = m_movement.GetCurSpeed();
        m_bDisappear = true;
        CurveMovement.AnyMovement(gameObject, speed.x,speed.y,0,m_fG, 0.2f,E_PositionType.eLocal);
    }
}
