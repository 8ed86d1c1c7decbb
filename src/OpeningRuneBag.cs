/*
 * Popup that rocks a rune bag for two seconds, plays a bag-burst animation, then a light
 * animation, and closes when the light ends; Init also opens the chest item dialog for the given
 * resources.
 */
using UnityEngine;

public class OpeningRuneBag : PopupWnd
{
	public UISprite spBag;
	public UISprite spLight;
	private Transform transAni;
	public static void Create(LackRes[] reses)
	{
		Create("DynamicPrefabs/OpeningRuneBag", reses, false);
	}

	const float timeScale = 1f;
	// Use this for initialization
	void Start()
	{
		transform.localPosition = new Vector3(0, 0, -80);
		// Rotating the bag's parent rocks everything under it together.
		transAni = spBag.cachedTransform.parent;
		startShake();
	}

	const float ShakeDuration = 2f;
	private float duration = 0;
	private float shakeOffset = 0;
	private float shakeLast = 0;
	private float shakeDura = 0.1f;
	void Update()
	{
		if (shakeOffset != 0)
		{
			duration += Time.deltaTime;
			shakeLast += Time.deltaTime;
			if (shakeLast > shakeDura)
			{
				transAni.Rotate(new Vector3(0, 0, shakeOffset));
				// Subtracting twice the offset flips its sign, so each 0.1 s tick alternates +5
				// and -5 degrees, swinging between 0 and 5 around z.
				shakeOffset -= shakeOffset * 2;
				shakeLast = 0;
			}
			if (duration > ShakeDuration)
			{
				stopShake();
			}
		}
	}

	/// <summary>
	/// 开始摇晃
	/// </summary>
	void startShake()
	{
		shakeOffset = 5;
	}


	/// <summary>
	/// 停止摇晃, 播放爆炸特效
	/// </summary>
	void stopShake()
	{
		shakeOffset = 0;
		// The tilt may still be 5 degrees when the shake ends.
		transAni.localRotation = Quaternion.Euler(Vector3.zero);

		var spAnima = spBag.gameObject.AddComponent<UISpriteAnimationEx>();
		spAnima.SetCurSprite("fwddh_b", false, ExplodeFinsh);
		spAnima.SetDefaultSprite("fwddh_b7");
		spAnima.mFPS = 12;
	}

	private void ExplodeFinsh(GameObject go)
	{
		spLight.gameObject.SetActive(true);
		var spAniLight = spLight.gameObject.AddComponent<UISpriteAnimationEx>();
		spAniLight.SetCurSprite("fwddh_a", false, LightFinish);
		spAniLight.SetDefaultSprite("fwddh_a8");
		spAniLight.mFPS = 8;
	}

	private void LightFinish(GameObject go)
	{
		OnClose();
	}

	protected override void Init(object param)
	{
		LackRes[] reses = (LackRes[])param;
		base.Init(param);
		DlgChestItem.Show(reses);
	}
}
