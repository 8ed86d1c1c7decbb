/// <summary>
/// For one iType, holds six pairs of an int base followed by a float, from iGoldCostBase and
/// fGoldCost to iDiamodBase and fDiamod, plus two item group IDs and iMaxGrade.
/// </summary>
public struct G_WorshipReward{

		public int				iType;
		public int				iGoldCostBase;
		public float				fGoldCost;
		public int				iGoldBase;
		public float				fGold;
		public int				iFoodBase;
		public float				fFood;
		public int				iTalentBase;
		public float				fTalent;
		public int				iXpBase;
		public float				fXp;
		public int				iDiamodBase;
		public float				fDiamod;
		public int				iItemGroupID1;
		public int				iItemGroupID2;
		public int				iMaxGrade;
};
