/// <summary>
/// Holds iSubTaskID plus seven int fields from iSubmitItem to iLevel, 32 bytes.
/// </summary>
public struct G_TaskItem{

		public int				iSubTaskID;
		public int				iSubmitItem;
		public int				iOwnItem;
		public int				iUseItem;
		public int				iEnlargeItem;
		public int				iEnchant;
		public int				iTime;
		public int				iLevel;
};
