/// <summary>
/// For one building grade, holds an experience value and a position int.
/// </summary>
public struct G_TameDragon{

		public int				iBuildGrade;
		public int				iExperience;
		public int				iPosition;
};
