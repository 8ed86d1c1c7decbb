/// <summary>
/// Holds a group ID with three treasure ID and iWight pairs.
/// </summary>
public struct G_TowerTreasureGroup{

		public int				iGroupID;
		public int				iTreasureID1;
		public int				iWight1;
		public int				iTreasureID2;
		public int				iWight2;
		public int				iTreasureID3;
		public int				iWight3;
};
