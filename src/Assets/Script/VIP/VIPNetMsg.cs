/*
 * Keeps the client's VIP state in step with the server and sends the VIP requests. Start
 * subscribes this handler to six sub-commands under the VIP main command. HandleNetMsg turns each
 * reply into a VIPData change and a toast, and most branches then redraw the open MasterWnd. The
 * two static senders pack a request struct with the current game ID into bytes and send it under
 * the same main command, so the answers come back through HandleNetMsg.
 */
using UnityEngine;

/// <summary>
/// VIP 消息: 收 VIP 信息/续费成功/到期/礼包, 发开通(续费, 升级)和领礼包的请求
/// </summary>
public class VIPNetMsg : GameMsgHandler
{
	void Start()
	{
		// Each registration pairs the shared main command with one sub-command; a sub-command not
		// registered here never reaches HandleNetMsg.
		RegisterNetEvent(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_INFO);			// VIP 信息
		RegisterNetEvent(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_RENEWALS_SUC);	// 续费成功
		RegisterNetEvent(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_TIME_EXPIRE);		// 过期
		RegisterNetEvent(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_GIFT_SEND_SUC);	// 礼包发送成功
		RegisterNetEvent(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_DATA_ERROR);		// 数据错误
		RegisterNetEvent(CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_BAG_FULL);		// 背包满了
	}

	void OnDestroy()
	{
		// Drops this handler's registrations, so a destroyed object gets no more VIP messages.
		UnregisterNetEventSelf();
	}

	public override void HandleNetMsg(CMD_Net_Mes netData)
	{
		// The sub-command picks the branch; unknown sub IDs fall to default and are ignored.
		switch ((CMD_GAME)netData.dwSubID)
		{
		case CMD_GAME.SUB_G_VIP_INFO:
			VIPData.SetData(Converter.Bytes2Struct<CMD_G_VipInfo>(netData.byteData));
			UpdateWnd();
			break;

		case CMD_GAME.SUB_G_VIP_RENEWALS_SUC:
			{
				CMD_G_VipInfo info = Converter.Bytes2Struct<CMD_G_VipInfo>(netData.byteData);
				VIPData.SetData(info);

				// The master info struct is read, changed and written back, so only its diamond
				// count takes the figure from the renewal reply.
				CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();
				masterInfo.iDiamond = info.iDiamond;
				TownMain.SetMasterInfo(masterInfo);

				Toast.Show(UILabelEx.Format("恭喜您成为{0}！", VIPMain.GetVipName(info.iVipGrade)), null, "DynamicPrefabs/UIToast/Toast");
				UpdateWnd();
			}
			break;

		case CMD_GAME.SUB_G_VIP_TIME_EXPIRE:
			VIPData.Expire();
			Toast.Show(UILabelEx.Get("您的VIP已到期"), null, "DynamicPrefabs/UIToast/Toast");
			UpdateWnd();
			break;

		case CMD_GAME.SUB_G_VIP_GIFT_SEND_SUC:
			VIPData.GiftReceived();
			Toast.Show(UILabelEx.Get("VIP礼包领取成功"), null, "DynamicPrefabs/UIToast/Toast");
			UpdateWnd();
			break;

		// Error and bag-full replies change no data, so they only show a toast and skip the
		// redraw.
		case CMD_GAME.SUB_G_VIP_DATA_ERROR:
			Toast.Show(UILabelEx.Get("数据错误"), null, "DynamicPrefabs/UIToast/Toast");
			break;

		case CMD_GAME.SUB_G_VIP_BAG_FULL:
			Toast.Show(UILabelEx.Get("背包已满，请先清理背包"), null, "DynamicPrefabs/UIToast/Toast");
			break;

		default:
			break;
		}
	}

	static void UpdateWnd()
	{
		// Only the MasterWnd that is open at the moment, if there is one, is redrawn.
		if (MasterWnd.Wnd != null)
			MasterWnd.Wnd.UpdateDisplay(null);
	}

	/// 开通(续费, 升级) VIP: bNomal 为 true 时原价续费, 否则补差价升级
	public static void SendVIPRequest(int iVipGrade, int iItemIndex, bool bNomal)
	{
		CMD_G_VipRenewalsRequest request = new CMD_G_VipRenewalsRequest();
		request.dwUserID = PlayerInfo.m_dwGameID;
		request.iVipGrade = iVipGrade;
		request.iItemIndex = iItemIndex;
		// The wire field is an int: true becomes 1 (full-price renewal) and false becomes 0 (pay
		// the difference to upgrade).
		request.iNomal = bNomal ? 1 : 0;

		byte[] data = Converter.Struct2Bytes(request);
		HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_RENEWALS_REQUEST);
	}

	/// 领取今天的 VIP 礼包
	public static void SendVIPGiftRequest()
	{
		CMD_G_VipGiftRequest request = new CMD_G_VipGiftRequest();
		request.dwUserID = PlayerInfo.m_dwGameID;

		byte[] data = Converter.Struct2Bytes(request);
		HandleGameNetMessage.SendNetData(data, CMD_GAME.MAIN_G_VIP_EVENT_CITY, CMD_GAME.SUB_G_VIP_GIFT_RECEIVE_REQUEST);
	}
}
