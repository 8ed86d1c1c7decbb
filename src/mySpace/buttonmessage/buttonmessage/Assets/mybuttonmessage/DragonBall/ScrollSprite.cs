using UnityEngine;

/// <summary>
/// Blocks and move_x are serialized fields set in the inspector.
/// </summary>
public class ScrollSprite : MonoBehaviour
{
	
	public GameObject[] goBlocks ;
	public float move_x ;
 	// Use this for initialization
	void Start ()
	{ 
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	void move ()
	{
	}
}
