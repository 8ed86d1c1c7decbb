/// <summary>
/// Gives a float production value for a scene ID and a grade range.
/// </summary>
public struct G_ResProductionLimit{

		public int				iSceneID;
		public int				iMinGrade;
		public int				iMaxGrade;
		public float				fProduction;
};
