/// <summary>
/// Holds a task ID, nine amount fields from iGold to iStamina, and four item ID and count pairs;
/// eighteen ints, 72 bytes.
/// </summary>
public struct G_TaskReward{

		public int				iTaskID;
		public int				iGold;
		public int				iDiamod;
		public int				iXp;
		public int				iFood;
		public int				iPotential;
		public int				iSoul;
		public int				iPrestige;
		public int				iCiviliNum;
		public int				iStamina;
		public int				iItemID1;
		public int				iNum1;
		public int				iItemID2;
		public int				iNum2;
		public int				iItemID3;
		public int				iNum3;
		public int				iItemID4;
		public int				iNum4;
};
