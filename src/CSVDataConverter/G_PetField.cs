/// <summary>
/// Holds iTrainID and iGrade with iTime and iWorker, then four value and coefficient pairs for
/// food, gold, XP and civili; 48 bytes.
/// </summary>
public struct G_PetField{

		public int				iTrainID;
		public int				iGrade;
		public int				iTime;
		public int				iWorker;
		public int				iFood;
		public float				fFoodCoefficient;
		public int				iGold;
		public float				fGoldCoefficient;
		public int				iXP;
		public int				fXPCoefficient;
		public int				iCivili;
		public float				fCiviliCoefficient;
};
