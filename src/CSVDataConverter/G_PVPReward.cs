/// <summary>
/// Holds a duplicate ID with experience, gold, diamond, potential, prestige and mobility ints, plus
/// a drop group and an int iDropProbability; 36 bytes.
/// </summary>
public struct G_PVPReward{

		public int				iDuplicateID;
		public int				iExperience;
		public int				iGold;
		public int				iDiamond;
		public int				iPotential;
		public int				iPrestige;
		public int				iMobility;
		public int				iDropGroupID;
		public int				iDropProbability;
};
