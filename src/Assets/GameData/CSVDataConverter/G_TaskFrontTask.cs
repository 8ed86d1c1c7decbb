/// <summary>
/// Holds four task ID slots as separate ints, 16 bytes.
/// </summary>
public struct G_TaskFrontTask{

		public int				iTaskID1;
		public int				iTaskID2;
		public int				iTaskID3;
		public int				iTaskID4;
};
