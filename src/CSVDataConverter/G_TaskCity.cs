/// <summary>
/// Holds iSubTaskID and eight int conditions from iRegion to iTime; 36 bytes.
/// </summary>
public struct G_TaskCity{

		public int				iSubTaskID;
		public int				iRegion;
		public int				iOwnBuilding;
		public int				iEvent;
		public int				iHavest;
		public int				iProduct;
		public int				iWorship;
		public int				iRole;
		public int				iTime;
};
