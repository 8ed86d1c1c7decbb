/// <summary>
/// Holds a sub-task ID with iMonster, iCheckP, iTime and iLevel ints.
/// </summary>
public struct G_TaskDuplicate{

		public int				iSubTaskID;
		public int				iMonster;
		public int				iCheckP;
		public int				iTime;
		public int				iLevel;
};
