/// <summary>
/// Holds a group ID, a target ID, a 32-byte name, an iPrevID and a skill ID, then the same
/// attribute fields in the same order as G_RankStatus, plus iHPRecover and iMPRecover.
/// </summary>
public struct G_TalentGroup{

		public int				iGroupID;
		public int				iTargetID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			strName;
		public int				iPrevID;
		public int				iSkillID;
		/// <summary>
		/// The attribute block starts at offset 48 and ends at 116, the record's marshaled size.
		/// </summary>
		public int				iStrength;
		public int				iAgility;
		public int				iIntellect;
		public int				iSpirit;
		public int				iHealth;
		public float				fHealthPercent;
		public int				iMana;
		public int				iAttack;
		public int				iDefence;
		public float				fHitRate;
		public float				fDodgeRate;
		public float				fCritRate;
		public float				fResilient;
		public float				fDmgIncPercent;
		public float				fDmgDecPercent;
		public int				iHPRecover;
		public int				iMPRecover;
};
