/// <summary>
/// Pairs an iMinGrade and iMaxGrade bound and an item ID with an iExp value.
/// </summary>
public struct G_PetDevour{

		public int				iID;
		public int				iMinGrade;
		public int				iMaxGrade;
		public int				iItemID;
		public int				iExp;
};
