/// <summary>
/// Holds iSubTaskID with iBatter, iFormation, iSkill and iTime ints.
/// </summary>
public struct G_TaskFight{

		public int				iSubTaskID;
		public int				iBatter;
		public int				iFormation;
		public int				iSkill;
		public int				iTime;
};
