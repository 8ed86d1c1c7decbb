using UnityEngine;

public class MapInfo : MonoBehaviour 
{
    /// <summary>
    /// Matches m_fXSize / m_fYSize as set: 10 / 10 = 1.
    /// </summary>
    const float m_fX_Y = 1;     //x:y
    const float m_fXSize = 10;  //x实际距离
    const float m_fYSize = 10;  //y实际距离

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
