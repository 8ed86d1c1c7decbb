/// <summary>
/// Holds a reward ID with iNum and iAttributesID ints.
/// </summary>
public struct G_TowerTeamReward{

		public int				iRewardID;
		public int				iNum;
		public int				iAttributesID;
};
