/// <summary>
/// Holds iPriID, four ints from iStrength to iSpirit, five float factors, four ints from iHealth to
/// iDefence and four float rates; every field is 4 bytes, so 72 in all.
/// </summary>
public struct G_VipRoleAdd{

		public int				iPriID;
		public int				iStrength;
		public int				iAgility;
		public int				iIntellect;
		public int				iSpirit;
		public float				fLifeCF;
		public float				fDamage;
		public float				fDamageReduce;
		public float				fProductFactor;
		public float				fBattleFactor;
		public int				iHealth;
		public int				iMana;
		public int				iAttack;
		public int				iDefence;
		public float				fHitRate;
		public float				fDodgeRate;
		public float				fCritRate;
		public float				fResilient;
};
