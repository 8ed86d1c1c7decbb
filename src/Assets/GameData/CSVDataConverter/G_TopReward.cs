/// <summary>
/// Links an iType and iTop pair to an iRewardID.
/// </summary>
public struct G_TopReward{

		public int				iType;
		public int				iTop;
		public int				iRewardID;
};
