/// <summary>
/// Links iTurnTableID and iPosID to iRewardID with an iWeights int.
/// </summary>
public struct G_TurntableRelation{

		public int				iIndex;
		public int				iTurnTableID;
		public int				iPosID;
		public int				iWeights;
		public int				iRewardID;
};
