/// <summary>
/// Holds a sub-task ID, its iTaskID and type, then name, description and picture buffers of 64, 384
/// and 32 bytes, with iTime at offset 492, for 496 bytes.
/// </summary>
public struct G_TaskSubTask{

		public int				iSubTaskID;
		public int				iTaskID;
		public int				iTaskType;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=64)]
		public byte[]			cTaskName;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=384)]
		public byte[]			cTaskDesc;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cTaskPic;
		public int				iTime;
};
