using UnityEngine;

public class DragonBallSlot : MonoBehaviour {

	public UISprite spIcon;

	public int index;
	string[] spriteName = {"icon_longzhu"};
	// Use this for initialization
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sprite names follow index, with "_1" for a ball not yet found, e.g. index 3 not found gives
	/// "icon_longzhu3_1".
	/// </summary>
	public void InitDisplay(bool bOpen){
		string name = "icon_longzhu" + index;
		if(!bOpen){
			name += "_1";
		}
        spIcon.spriteName = name;
		spIcon.MakePixelPerfect ();
	}
}
