/// <summary>
/// Holds experience, gold, two goods IDs, potential, diamond and iSkillPrint for one world scene
/// and scene pair.
/// </summary>
public struct G_SceneReward{

		public int				iWorldSceneID;
		public int				iSceneID;
		public int				iExperience;
		public int				iGold;
		public int				iGoodsID;
		public int				iGoodsID2;
		public int				iPotential;
		public int				iDiamond;
		public int				iSkillPrint;
};
