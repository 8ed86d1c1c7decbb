using UnityEngine;

/// <summary>
/// 一次副本扫荡(托管): 共扫 mTotalNum 次, 已扫 mCurrentNum 次, 每次的奖励按次数记在 mRaidsRewardMap, 剩余时间 mTotalTime(秒)
/// </summary>
public class Trusteeship
{
	public TrusteeshipState mState = TrusteeshipState.NULL;
	public int mCurrentNum;
	public int mTotalNum;
	public float mTotalTime;
	public XMap<int, System.Object> mRaidsRewardMap = new XMap<int, System.Object>();

	public bool mIsPlaying
	{
		get { return mState == TrusteeshipState.START || mState == TrusteeshipState.PLAYING; }
	}

	/// <summary>
	/// 服务器开始扫荡 iTotalNum 次, 每次 fDelayTime 秒
	/// </summary>
	public void RaidStart(int iTotalNum, float fDelayTime)
	{
		mRaidsRewardMap.Clear();
		mCurrentNum = 0;
		mTotalNum = iTotalNum;
		mTotalTime = iTotalNum * fDelayTime;
		mState = TrusteeshipState.PLAYING;
	}

	/// <summary>
	/// 又扫完一次, 扫够了就结束
	/// </summary>
	public void RaidReward(CMD_G_RaidsReward reward, float fDelayTime)
	{
		++mCurrentNum;
		mRaidsRewardMap[mCurrentNum] = reward;
		mTotalTime = Mathf.Max(0, (mTotalNum - mCurrentNum) * fDelayTime);
		if (mCurrentNum >= mTotalNum)
		{
			RaidStop();
		}
	}

	/// <summary>
	/// 扫荡结束(扫完或被服务器停止), 奖励留着看
	/// </summary>
	public void RaidStop()
	{
		mTotalTime = 0;
		mState = TrusteeshipState.STOP;
	}

	/// <summary>
	/// 玩家中断扫荡
	/// </summary>
	public void RaidCancle()
	{
		mTotalTime = 0;
		mState = TrusteeshipState.CANCLE;
		RaidClose();
	}

	/// <summary>
	/// 关掉扫荡(看完奖励), 回到没有扫荡
	/// </summary>
	public void RaidClose()
	{
		mRaidsRewardMap.Clear();
		mCurrentNum = 0;
		mTotalNum = 0;
		mTotalTime = 0;
		mState = TrusteeshipState.NULL;
	}

	public void Update(float fDeltaTime)
	{
		if (mIsPlaying && mTotalTime > 0)
		{
			mTotalTime = Mathf.Max(0, mTotalTime - fDeltaTime);
		}
	}
}
