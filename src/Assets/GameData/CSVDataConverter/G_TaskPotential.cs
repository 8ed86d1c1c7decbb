/// <summary>
/// Holds iSubTaskID with iLearn, iStrength and iTime ints.
/// </summary>
public struct G_TaskPotential{

		public int				iSubTaskID;
		public int				iLearn;
		public int				iStrength;
		public int				iTime;
};
