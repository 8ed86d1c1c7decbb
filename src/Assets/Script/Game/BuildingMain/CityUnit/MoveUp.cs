using UnityEngine;

/// <summary>
/// Rises 150 units/s and destroys itself after 100 units, about 0.67 s.
/// </summary>
public class MoveUp : MonoBehaviour 
{
   float m_speed = 150;
   float m_upLen = 100;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        float fTime = m_speed*Time.deltaTime;
        Vector3 position = transform.localPosition;
        position.y += fTime;
        m_upLen -= fTime;
        transform.localPosition = position;
        if (m_upLen < 0)
        {
            Destroy(this.gameObject);
        }
	}
}
