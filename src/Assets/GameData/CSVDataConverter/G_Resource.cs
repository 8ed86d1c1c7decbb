/// <summary>
/// Pairs an ID with a count, eight bytes marshaled.
/// </summary>
public struct G_Resource{

		public int				iID;
		public int				iCount;
};
