/// <summary>
/// Holds a scene ID and a 32-byte name, a difficulty, iOpen grade, task, scene and difficulty
/// fields, a resource ID, three monster groups, a stamina cost, a reward ID and a power value;
/// twelve ints after the name, 84 bytes.
/// </summary>
public struct G_TeamDuplicate{

		public int				iSceneID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cSceneName;
		public int				iDifficulty;
		public int				iOpenGrade;
		public int				iOpenTask;
		public int				iOpenSceneID;
		public int				iOpenDifficulty;
		public int				iResID;
		public int				iMosterGroup1;
		public int				iMosterGroup2;
		public int				iMosterGroup3;
		public int				iCostStamina;
		public int				iRewardID;
		public int				iPowerValue;
};
