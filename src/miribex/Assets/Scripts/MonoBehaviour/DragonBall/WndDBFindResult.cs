/*
 * A found-ball popup. Create passes the ball ID as the AddChild parameter, Ready turns it back
 * into an int to pick the sprite and label text, and OK destroys the popup.
 */
using UnityEngine;

/// <summary>
/// 寻找龙珠的结果：找到的龙珠，点确定关闭
/// </summary>
public class WndDBFindResult : MonoBehaviour {

	public const string PATH = "DynamicPrefabs/DragonBall/WndDBFindResult";

	public UISprite spBall;
	public UILabel lbName;
	public GameObject btnOk;

	public static void Create (GameObject parent, int iDragonBallID) {
		AssetBundleLoader.AddChild (parent, PATH, iDragonBallID);
	}

	void Awake () {
		GlobalMethod.RegistObjectMessage (btnOk, gameObject, "ButtonOk");
	}

	void Ready (object param) {
		// This is an unboxing cast, so a param that is not a boxed int throws
		// InvalidCastException.
		int iDragonBallID = (int)param;
		spBall.spriteName = "icon_longzhu" + iDragonBallID;
		spBall.MakePixelPerfect ();
		lbName.text = UILabelEx.Format ("找到了{0}星龙珠", iDragonBallID);
	}

	void ButtonOk () {
		Destroy (gameObject);
	}
}
