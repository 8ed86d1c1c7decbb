/*
 * Reads dragon ball progress from the activity record of type 40, which is fetched again on every
 * access. iActiveQuanity is a bitmask in which ball id n is bit n - 1, and iActiveStatus decides
 * whether finding or wishing is allowed. Every check combines the mask with that status.
 */
using UnityEngine;

public class DragonBallData
{	
	/// <summary>
	/// 127 has bits 0 to 6 set, so it equals the mask with all seven balls held.
	/// </summary>
	const int wishState = 127;
	
	public static DragonBallData myData{
		get{
			if(PlayerData.MyData[(int)DataType.DRAGON_BALL_DATA] == null)
				PlayerData.MyData[(int)DataType.DRAGON_BALL_DATA] = new DragonBallData();
			DragonBallData dragonBallData = (DragonBallData)PlayerData.MyData[(int)DataType.DRAGON_BALL_DATA];
			return dragonBallData;
		}
	}

	public CMD_G_ActiveEventRewardUpdate activeData{
		get{
			ActivitiesData activeData = ActivitiesData.GetFirstDataByType(40);
			return activeData.GetNetData();
		}
	}
	
	int ballState{
		get{
			return activeData.iActiveQuanity;
		}
	}

	public int GetBallState ()
	{
		return ballState;
	}

	public bool GetBallOpen (int id)
	{
		Debug.LogError (ballState +"=============");
		int bit = 1;
		// Ids 1 to 7 map to bits 0 to 6, so id 3 tests 1 << 2 = 4; an id of 1 or less tests bit 0.
		if (id > 1) {
			bit = 1 << (id - 1);
		}
		return (ballState & bit) != 0;
	}

	public bool CanWising ()
	{
		if (ballState == wishState) {
			if (activeData.iActiveStatus != 2) {
				return true;
			}
		}
		return false;
	}

	public int GetBallNum ()
	{
		int num = 0;
		for (int i = 0; i < 7; i++) {
			if (GetBallOpen (i + 1)) {
				num++;
			}
		}
		return num;
	}

	public bool CanFindBall ()
	{
		// Finding stays open while the status is 0, and also once a wish is possible.
		if (activeData.iActiveStatus == 0 || CanWising ()) {
			return true;
		}
		return false;
	}

	public bool WisingFinish ()
	{
		if (ballState == wishState) {
			if (activeData.iActiveStatus == 2) {
				return true;
			}
		}
		return false;
	}
}
