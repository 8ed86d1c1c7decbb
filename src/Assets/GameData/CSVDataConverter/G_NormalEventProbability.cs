/// <summary>
/// Pairs an index and event ID with a float probability, 12 bytes marshaled.
/// </summary>
public struct G_NormalEventProbability{

		public int					iIndex;
		public int					iEventID;
		public float				fProbability;
};
