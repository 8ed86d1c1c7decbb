/// <summary>
/// Holds a skill ID and a 32-byte name, an MP cost, trigger and timing values, four affect IDs, two
/// sound IDs each followed by a float delay, movement, action, effect and bullet settings, and a
/// position.
/// </summary>
public struct G_SkillMain{

		public int				iID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			szName;
		public int				iIcon;
		public int				iMpCost;
		public float				fTouchPro;
		public int				iRounds;
		public int				iSkillTime;
		public float				fResidueHPPercent;
		public int				iAffectID1;
		public int				iAffectID2;
		public int				iAffectID3;
		public int				iAffectID4;
		public int				iRoleSound;
		public float				fRoleSoundDelay;
		public int				iSkillSound;
		public float				fSkillSoundDelay;
		public int				iMovement;
		public int				iMovementEffect;
		public int				iSkillAction;
		public int				iSkillEffect;
		public int				iBulletType;
		public int				iBulletOrbit;
		public int				iSkillPos;
		/// <summary>
		/// szDesc begins at offset 120, after the 32-byte name and 21 four-byte fields, so the
		/// marshaled record is 120 + 256 = 376 bytes.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
		public byte[]			szDesc;
};
