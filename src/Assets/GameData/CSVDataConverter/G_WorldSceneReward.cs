/// <summary>
/// Holds a world scene ID and a reward ID with experience, gold, score, two goods ID and count
/// pairs, potential, diamond and iSkillPrint; twelve ints, 48 bytes.
/// </summary>
public struct G_WorldSceneReward{

		public int				iWorldSceneID;
		public int				iRewardID;
		public int				iExperience;
		public int				iGold;
		public int				iScore;
		public int				iGoodsID1;
		public int				iCount1;
		public int				iGoodsID2;
		public int				iCount2;
		public int				iPotential;
		public int				iDiamond;
		public int				iSkillPrint;
};
