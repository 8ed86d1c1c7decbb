/// <summary>
/// For one building grade, holds gold and food maximum ints, 12 bytes.
/// </summary>
public struct G_Warehouse{

		public int				iBuildGrade;
		public int				iGoldMax;
		public int				iFoodMax;
};
