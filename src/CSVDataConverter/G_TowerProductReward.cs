/// <summary>
/// Holds product and slot IDs with a get group, product and occupy times, a cost group and
/// iHelpNum.
/// </summary>
public struct G_TowerProductReward{

		public int				iProductID;
		public int				iSlotID;
		public int				iGetGroupID;
		public int				iProductTime;
		public int				iOccupyTime;
		public int				iCostGroupID;
		public int				iHelpNum;
};
