public struct G_SkillStar{

		/// <summary>
		/// Two ints, 8 bytes, in declared order.
		/// </summary>
		public int				iLevel;
		public int				iValue;
};
