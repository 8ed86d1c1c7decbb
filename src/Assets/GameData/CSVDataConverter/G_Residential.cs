/// <summary>
/// For one building grade, holds iPopulation and iResources ints.
/// </summary>
public struct G_Residential{

		public int				iBuildGrade;
		public int				iPopulation;
		public int				iResources;
};
