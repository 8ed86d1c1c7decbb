/*
 * Drives a looping blink on the find button while bAnimation is set. Each step lasts timeDelay
 * seconds, and the effect shows on odd steps. At step frameMax - 2 the background drops 3 units.
 * On reaching frameMax, the cycle waits about 5 seconds before restarting at step 0. StopAnimation
 * hides the effect and restores the position captured in Start.
 */
using UnityEngine;

public class DBButtonFind : MonoBehaviour {

	const float TIME_SPACING = 0.2f;
	public GameObject goBackground;
	public GameObject goEffect;
	float timeDelay = 0.3f;
	int frameMax = 7;
	public bool bAnimation;

	Vector3 startPos;
	float nowTimeDelay;
	int frame;

	// Use this for initialization
	void Start () {
		startPos = goBackground.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (bAnimation) {
			Animation ();
		}
	}

	void Animation () {
		nowTimeDelay += Time.deltaTime;
		if(frame == frameMax){
			if(nowTimeDelay < 5){
				return;
			}
			frame = 0;
			nowTimeDelay = 0;
		}
		goEffect.SetActive (frame % 2 == 1 ? true : false);
		goBackground.transform.localPosition = startPos;
		if(frame == frameMax - 2){
			goBackground.transform.localPosition = new Vector3 (startPos.x, startPos.y - 3, startPos.z);
		}else if(frame == 0){
			goBackground.transform.localPosition = startPos;
		}
		if(frame >= frameMax)
		{
			frame = 0;
		}
		
		if(nowTimeDelay >= timeDelay){
			nowTimeDelay = 0 ;
			frame ++ ;
		}
	}
	
	public void StartAnimation(){
	
		bAnimation = true;
	}

	public void StopAnimation () {
		bAnimation = false;
		goEffect.SetActive (false);
		goBackground.transform.localPosition = startPos;

	}

}
