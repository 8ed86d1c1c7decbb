/// <summary>
/// Holds a quality value, a 32-byte name and three monster IDs, then two parallel sets of base
/// number, level ratio, time ratio, interval and resource type, where the second set is prefixed
/// Active and adds a probability.
/// </summary>
public struct G_ResourceQuality{

		public int				iQuality;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst= 32)]
		public byte[]			cName;
		public int				iMonsterID1;
		public int				iMonsterID2;
		public int				iMonsterID3;
		public int				iBaseNum;
		public float				fLevelRatio;
		public float				fTimeRatio;
		public int				iInterval;
		public int				iResType;
		public int				iActiveBaseNum;
		public float				fActiveLevelRatio;
		public float				fActiveTimeRatio;
		public float				fActiveProbability;
		public int				iActiveInterval;
		public int				iActiveResType;
};
