/// <summary>
/// Links iPeopleNum and iType to an iAttrID, 12 bytes.
/// </summary>
public struct G_SummonAttr{

		public int				iPeopleNum;
		public int				iType;
		public int				iAttrID;
};
