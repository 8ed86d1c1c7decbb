/// <summary>
/// Holds an ID and a value plus four inline float coefficients, 24 bytes.
/// </summary>
public struct G_PetSkill{

		public int				iID;
		public float				fValue;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
		public float[]			fSkillCoefficient;
};
