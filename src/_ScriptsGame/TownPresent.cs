using UnityEngine;

public class TownPresent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// The own town opens the receiving window and a KindVisit town opens the giving window.
		// Other town types do nothing.
		if( BuildingManager.GetTownType() == BuildingManager.TownType.Own)
		{
			MasterWnd.CreateNew( "Visit/PresentWnd", null, null );
		}
		else if(BuildingManager.GetTownType() == BuildingManager.TownType.KindVisit )
		{
			MasterWnd.CreateNew( "Visit/GivePresentWnd", null, null );
		}
	}
}
