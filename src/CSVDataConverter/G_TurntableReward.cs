/// <summary>
/// Holds a reward ID with weights, type, ID, count and iFakeProID ints.
/// </summary>
public struct G_TurntableReward{

		public int				iRewardID;
		public int				iWeights;
		public int				iType;
		public int				iID;
		public int				iCount;
		public int				iFakeProID;
};
