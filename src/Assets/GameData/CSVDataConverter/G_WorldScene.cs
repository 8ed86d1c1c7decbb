/// <summary>
/// Holds a scene ID, a 32-byte name, then entry group, world and sub conditions, a scene reward and
/// a count as ints; 56 bytes.
/// </summary>
public struct G_WorldScene{

		public int				iSceneID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cSceneName;
		public int				iEnterGroup;
		public int				iWorldCondition;
		public int				iSubCondition;
		public int				iSceneReward;
		public int				iSceneNum;
};
