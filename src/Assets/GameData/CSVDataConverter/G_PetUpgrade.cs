/// <summary>
/// Holds iExp and iSkillNum for one iGrade, 12 bytes in all.
/// </summary>
public struct G_PetUpgrade{

		public int				iGrade;
		public int				iExp;
		public int				iSkillNum;
};
