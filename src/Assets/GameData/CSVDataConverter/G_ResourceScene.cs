/// <summary>
/// Pairs a scene ID with an area ID, eight bytes.
/// </summary>
public struct G_ResourceScene{

		public int				iSceneID;
		public int				iAreaID;
};
