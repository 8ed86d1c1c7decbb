/// <summary>
/// Holds iSubTaskID and nine ints from iMaster to iLevel; 40 bytes marshaled.
/// </summary>
public struct G_TaskUpgrade{

		public int				iSubTaskID;
		public int				iMaster;
		public int				iCivil;
		public int				iRank;
		public int				iPet;
		public int				iBuild;
		public int				iArm;
		public int				iArmAdv;
		public int				iTime;
		public int				iLevel;
};
