/// <summary>
/// Holds cost ints for one iID and iGrade, two gold and two food values each followed by its Wight
/// int, and a prop group with its own Wight; seventeen ints, 68 bytes.
/// </summary>
public struct G_PetCave{

		public int				iID;
		public int				iGrade;
		public int				iCostGold;
		public int				iCostDiamond;
		public int				iCostTime;
		public int				iCostWorker;
		public int				iCostPower;
		public int				iGetGold1;
		public int				iGetGoldWight1;
		public int				iGetGold2;
		public int				iGetGoldWight2;
		public int				iGetFood1;
		public int				iGetFoodWight1;
		public int				iGetFood2;
		public int				iGetFoodWight2;
		public int				iPropGroupeID;
		public int				iPropWight;
};
