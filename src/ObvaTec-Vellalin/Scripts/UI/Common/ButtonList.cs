using UnityEngine;

/// <summary>
/// Unity cannot attach an open generic component, so use a closed subclass.
/// </summary>
public class ButtonList<T> : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Add(string strResource)
    {
    }
}
