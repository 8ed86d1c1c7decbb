/// <summary>
/// Holds an item ID with grade and time ints, 12 bytes.
/// </summary>
public struct G_VipItem{

		public int				iItemId;
		public int				iGrade;
		public int				iTime;
};
