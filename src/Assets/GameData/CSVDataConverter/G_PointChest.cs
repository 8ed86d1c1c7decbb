/// <summary>
/// Pairs an iType and iLimit with an iChestID; three ints, 12 bytes.
/// </summary>
public struct G_PointChest{

		public int				iType;
		public int				iLimit;
		public int				iChestID;
};
