/// <summary>
/// Holds iSubTaskID plus seven ints from iStrenth to iTime, 32 bytes.
/// </summary>
public struct G_TaskSmithy{

		public int				iSubTaskID;
		public int				iStrenth;
		public int				iMix;
		public int				iMosaic;
		public int				iPunch;
		public int				iRefine;
		public int				iInherit;
		public int				iTime;
};
