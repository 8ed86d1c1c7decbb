/// <summary>
/// Holds a task ID and a 64-byte name, four sub-task IDs, then iFastComplete, iDiamod and
/// iRewardGet, followed by a 384-byte description and a 32-byte picture buffer; cTaskDesc starts at
/// offset 96, and the record is exactly 512 bytes.
/// </summary>
public struct G_TaskRelation{

		public int				iTaskID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=64)]
		public byte[]			cTaskName;
		public int				iSubTaskID1;
		public int				iSubTaskID2;
		public int				iSubTaskID3;
		public int				iSubTaskID4;
		public int				iFastComplete;
		public int				iDiamod;
		public int				iRewardGet;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=384)]
		public byte[]			cTaskDesc;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cPicture;
};
