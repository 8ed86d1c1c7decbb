/// <summary>
/// Holds a world scene ID and iShadeNum beside eight inline iOpenID slots.
/// </summary>
public struct G_SceneShadeOpen{

		public int				iWorldSceneID;
		public int				iShadeNum;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
		public int[]			iOpenID;
};
