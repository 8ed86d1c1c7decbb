/// <summary>
/// Holds a turntable ID, gold and iDiamod values each followed by its CF int, iCountMax, a grade
/// and a 256-byte description.
/// </summary>
public struct G_TurntableBase{

		public int				iTurntableID;
		public int				iGold;
		public int				iGoldCF;
		public int				iDiamod;
		public int				iDiamodCF;
		public int				iCountMax;
		public int				iGrade;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
		public byte[]			cDescript;
};
