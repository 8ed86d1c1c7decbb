/// <summary>
/// Holds an ID and iMaterL with two item ID and count pairs.
/// </summary>
public struct G_RegionResource{

		public int				iID;
		public int				iMaterL;
		public int				iItemID1;
		public int				iNum1;
		public int				iItemID2;
		public int				iNum2;
};
