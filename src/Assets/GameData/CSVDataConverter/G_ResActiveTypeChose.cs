/// <summary>
/// Pairs a type ID with a float percent and an area.
/// </summary>
public struct G_ResActiveTypeChose{

		public int				iTypeID;
		public float				fPercent;
		public int				iArea;
};
