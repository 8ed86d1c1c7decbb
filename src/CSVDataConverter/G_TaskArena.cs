/// <summary>
/// Holds a sub-task ID with iFight, iChest and iTime ints, 16 bytes.
/// </summary>
public struct G_TaskArena{

		public int				iSubTaskID;
		public int				iFight;
		public int				iChest;
		public int				iTime;
};
