/// <summary>
/// Links iSkillID to iNextSkillID with a cost ID, a success percent and a grade.
/// </summary>
public struct G_PetSkillUpGrade{

		public int				iSkillID;
		public int				iCostID;
		public float				fSucPercent;
		public int				iNextSkillID;
		public int				iGrade;
};
