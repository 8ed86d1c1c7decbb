/*
 * The find-ball popup. Awake stores it in the static mIntance and wires the Find and Close
 * buttons. Find sends a request with the user ID, Close destroys the popup, and OnDestroy clears
 * the static only if it is still this one.
 */
using UnityEngine;

/// <summary>
/// 寻找龙珠：点寻找向服务器申请，结果(MultipleAnimation、WndDBFindResult)显示在这个窗口上
/// </summary>
public class WndDragonBallFind : MonoBehaviour {

	public const string PATH = "DynamicPrefabs/DragonBall/WndDragonBallFind";

	public static WndDragonBallFind mIntance;

	public GameObject btnFind;
	public GameObject btnClose;

	public static void Create (GameObject parent) {
		AssetBundleLoader.AddChild (parent, PATH);
	}

	void Awake () {
		mIntance = this;
		GlobalMethod.RegistObjectMessage (btnFind, gameObject, "ButtonFind");
		GlobalMethod.RegistObjectMessage (btnClose, gameObject, "ButtonClose");
	}

	void ButtonFind () {
		// Only dwUserID is assigned, so this compiles only while that is the struct's sole
		// instance field.
		CMD_G_DragonBallFind find;
		find.dwUserID = PlayerData.MyData.UserID;
		HandleGameNetMessage.SendNetData (Converter.Struct2Bytes (find), CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_DRAGONBALL);
	}

	void ButtonClose () {
		Destroy (gameObject);
	}

	void OnDestroy () {
		if (mIntance == this) {
			mIntance = null;
		}
	}
}
