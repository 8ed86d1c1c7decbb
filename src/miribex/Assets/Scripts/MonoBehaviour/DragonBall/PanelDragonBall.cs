/*
 * Builds the dragon ball panel from DragonBallData. InitDisplay sets each slot from its ball bit,
 * enables and animates the find button when finding is allowed, and shows the wish effect when a
 * wish is possible. A click goes to ButtonGet, which either spins the dragon for one second and
 * then hands over to the dragon ball window, or opens the find window.
 */
using UnityEngine;

public class PanelDragonBall : MonoBehaviour {
	
	public GameObject goEffect;
	public Transform tfDragon;
	public UISprite spWishingEffect;
	
	public DragonBallSlot[] ballSlots;
	public DBButtonFind dbButtonFind;
	bool bDragonRotation;

	/// <summary>
	/// Its queries read the activity record directly, so this instance sees the same state as
	/// DragonBallData.myData.
	/// </summary>
	DragonBallData dragonBallData= new DragonBallData();

	// Use this for initialization
	void Start () {
		GlobalMethod.RegistObjectMessage( dbButtonFind.gameObject, gameObject, "ButtonGet");
	}

	// Update is called once per frame
	void Update () {
		if (bDragonRotation) {
			DragonRotation ();		
		}
	}

	public void InitDisplay () {
		for (int i = 0; i < ballSlots.Length; i++) {
			// Slot i shows ball id i + 1, so slot 0 reflects bit 0 of the mask.
			ballSlots[i].InitDisplay (dragonBallData.GetBallOpen(i + 1));
		}
		if (dragonBallData.CanFindBall ()) {
			dbButtonFind.gameObject.GetComponent<UIImageButton>().enabled = true;
			dbButtonFind.gameObject.GetComponent<BoxCollider>().enabled = true;
			dbButtonFind.gameObject.GetComponent<UIImageButton>().normalSprite = "bt_jihuo1";
			dbButtonFind.gameObject.GetComponentInChildren<UISprite> ().spriteName = "bt_jihuo1";
			dbButtonFind.gameObject.SetActive (true);
			GlobalMethod.RegistObjectMessage( dbButtonFind.gameObject, gameObject, "ButtonGet");
			dbButtonFind.StartAnimation();
		} else {
			dbButtonFind.gameObject.GetComponent<UIImageButton>().enabled = false;
			dbButtonFind.gameObject.GetComponent<BoxCollider>().enabled = false;
			dbButtonFind.gameObject.GetComponentInChildren<UISprite> ().spriteName = "bt_jihuo2";
			dbButtonFind.StopAnimation();
		}
		if (dragonBallData.CanWising ()) {
			WishEffect ();
		}
	}

	void WishEffect () {
		spWishingEffect.gameObject.SetActive (true);
	}

	void DragonRotationStop () {
		WndDragonBall.mIntance.MoveDragonBall();
	}

	void DragonRotation () {
		// Rotate takes degrees, so the dragon turns 800 degrees per second while bDragonRotation
		// is set.
		tfDragon.Rotate (new Vector3 (0, 0, Time.deltaTime * 800));
	}

	void ButtonGet(GameObject go){
		dbButtonFind.StopAnimation();
		if (dragonBallData.CanWising ()) {
			bDragonRotation = true;
			tfDragon.gameObject.SetActive(true);
			Invoke("DragonRotationStop", 1f);
			spWishingEffect.gameObject.SetActive(false);
		}else{
			WndDragonBallFind.Create(Unit.goTemp);
		}
	}     
}
