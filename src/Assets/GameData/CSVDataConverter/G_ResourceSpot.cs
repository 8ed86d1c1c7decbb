/// <summary>
/// Ties a spot ID to a scene ID and a quality value.
/// </summary>
public struct G_ResourceSpot{

		public int				iSpotID;
		public int				iSceneID;
		public int				iQuality;
};
