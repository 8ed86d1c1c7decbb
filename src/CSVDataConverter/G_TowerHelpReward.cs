/// <summary>
/// Links a help ID and a slot ID to an iGetGroupID.
/// </summary>
public struct G_TowerHelpReward{

		public int				iHelpID;
		public int				iSlotID;
		public int				iGetGroupID;
};
