/*
 * The dragon ball event window. It exposes itself through the static mIntance, makes sure a sub
 * panel exists, and redraws PanelDragonBall on init, on update and after a wish. MoveDragonBall
 * sends the wish request.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 龙珠活动窗口：七颗龙珠的收集情况，寻找龙珠，集齐后神龙转动并许愿
/// </summary>
public class WndDragonBall : MasterWnd {

	public static WndDragonBall mIntance;

	public PanelDragonBall panelDragonBall;

	void Awake () {
		mIntance = this;
		if (Unit.goTemp == null) {
			Unit.CreateSubPanel (gameObject);
		}
	}

	protected override IEnumerator InitDisplay () {
		panelDragonBall.InitDisplay ();
		yield return null;
	}

	public override void UpdateDisplay (object obj = null) {
		panelDragonBall.InitDisplay ();
	}

	/// <summary>
	/// 神龙转完：向服务器许愿
	/// </summary>
	public void MoveDragonBall () {
		// Every field must be set before the local is passed, so this compiles only while dwUserID
		// is the struct's sole instance field.
		CMD_G_DragonBallWish wish;
		wish.dwUserID = PlayerData.MyData.UserID;
		HandleGameNetMessage.SendNetData (Converter.Struct2Bytes (wish), CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_DRAGONBALL_WISHING);
	}

	/// <summary>
	/// 许愿成功：按许愿后的状态刷新龙珠和按钮
	/// </summary>
	public void UpdateWishingButton () {
		panelDragonBall.InitDisplay ();
	}

	protected override void OnDestroy () {
		base.OnDestroy ();
		// The static is cleared only while it still points here, so a newer window set in its own
		// Awake is kept.
		if (mIntance == this) {
			mIntance = null;
		}
	}
}
