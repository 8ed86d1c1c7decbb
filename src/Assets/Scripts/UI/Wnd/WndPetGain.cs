/*
 * Plays the pet egg-opening popup and then opens the pet gain window. Create passes the pet ID,
 * which Init stores. From Start the animation runs as a chain of Invoke timers and tween finish
 * callbacks: egg glow, crack, light burst, pet reveal, and finally WndPetGain.Create. Each step
 * adds a fresh tween component to its object and passes control to the next step by method name or
 * delegate, so renaming a step breaks the Invoke string that calls it.
 */
using UnityEngine;

public class OpenPetEgg : PopupWnd {

    public UISprite  spEgg = null;
    public UISprite  spEggLight = null;
    public GameObject   goEggUp = null;
    public GameObject   goEggDown = null;

    public GameObject   goLight = null;
    public GameObject   goLightBG = null;
    public GameObject   goLightBG2 = null;

    public GameObject goPet;

    public int petID = 1503;

    // Use this for initialization
    void Start () {
        // After one second the plain egg is swapped for the lit egg, and 0.1 s later EggCracked
        // runs.
        Invoke("EggRotationEnd", 1f);
    }

    // Update is called once per frame
    void Update () {
    }

    void EggRotationEnd()
    {
        spEgg.gameObject.SetActive(false);
        spEggLight.gameObject.SetActive(true);

        Invoke("EggCracked", 0.1f);
    }
    
    void EggCracked()
    {
        spEggLight.gameObject.SetActive(false);

        // up
        goEggUp.SetActive(true);
        TweenPosition tp = goEggUp.AddComponent<TweenPosition>();
        tp.from = goEggUp.transform.localPosition;
        // The two halves move 70 units up and down over 0.2 s; LightBig starts 0.1 s in, while
        // they are still moving.
        tp.to = new Vector3(goEggUp.transform.localPosition.x, goEggUp.transform.localPosition.y + 70, goEggUp.transform.localPosition.z);
        tp.duration = 0.2f;
        tp.eventReceiver = gameObject;
        tp.onFinished = null;
        // down
        goEggDown.SetActive(true);
        tp = goEggDown.AddComponent<TweenPosition>();
        tp.from = goEggDown.transform.localPosition;
        tp.to = new Vector3(goEggDown.transform.localPosition.x, goEggDown.transform.localPosition.y - 70, goEggDown.transform.localPosition.z);
        tp.duration = 0.2f;
        tp.eventReceiver = gameObject;
        tp.onFinished = null;

        
        Invoke("LightBig", 0.1f);

    }
   
    void LightBig()
    {
        // big
        goLight.SetActive(true);
        TweenScale ts = goLight.AddComponent<TweenScale>();
        ts.from = goLight.transform.localScale;
        ts.to = new Vector3(1, 1, 1);
        ts.duration = 0.15f;
        ts.eventReceiver = gameObject;
        // The light grows to full size in 0.15 s and then LightSmall runs; the two background
        // glows scale from 0.3 to 3.5 and to 1.5 over one second on their own, with no callback.
        ts.onFinished = LightSmall;

        goLightBG.SetActive(true);
        ts = goLightBG.AddComponent<TweenScale>();
        ts.from = new Vector3(0.3f, 0.3f, 0);
        ts.to = new Vector3(3.5f, 3.5f, 0);
        ts.duration = 1f;
        goLightBG2.SetActive(true);
        ts = goLightBG2.AddComponent<TweenScale>();
        ts.from = new Vector3(0.3f, 0.3f, 0);
        ts.to = new Vector3(1.5f, 1.5f, 0);
        ts.duration = 1f;

        
    }
    void LightSmall(UITweener tween)
    {
        // Removes the finished grow tween before the shrink tween is added to the same object.
        Destroy(tween);
        // small
        TweenScale ts  = goLight.AddComponent<TweenScale>();
        ts.from = goLight.transform.localScale;
        ts.to = new Vector3(0.3f, 0.3f, 1);
        ts.duration = 0.1f;
        ts.eventReceiver = gameObject;
        ts.onFinished = PetAppear;

    }
 
    void PetAppear(UITweener tween)
    {
        // The tween belongs to the light object, so this destroys the light once it has shrunk to
        // 0.3.
        Destroy(tween.gameObject);

        WndPet.CreatePetHead(petID, goPet.GetComponentInChildren<UISprite>(), WndPet.PetFixPos.Center, null);
        TweenScale ts = goPet.AddComponent<TweenScale>();
        ts.from = new Vector3(0.5f, 0, 0);
        ts.to = new Vector3(1.6f, 1.6f, 1);
        ts.duration = 0.1f;
        ts.eventReceiver = gameObject;
        ts.onFinished = null;


        // The pet head pops from 0.5 to 1.6 scale in 0.1 s; one second later PetGain closes this
        // popup and opens the gain window.
        Invoke("PetGain", 1);
    }

    void PetGain()
    {
        Destroy(gameObject);
        // gainID
        WndPetGain.Create(petID);
    }

    protected override void Init(object param)
    {
        // param must be a boxed int, as Create passes it.
        petID = (int)param;
        base.Init(param);
    }

    public static void Create(int id)
    {
        Create("DynamicPrefabs/Pet/OpenPetEgg", id);
    }
}
