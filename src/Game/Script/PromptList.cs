using UnityEngine;

public class PromptList : MonoBehaviour {

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        // Clears GuidePrompt's panel reference, then every prompt, when this list is destroyed.
        GuidePrompt.PromptPanel = null;
        GuidePrompt.RemoveAll();
    }
    
}
