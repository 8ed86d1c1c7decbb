/// <summary>
/// Holds the settings for one area and type ID: product and resource IDs, timings, focus-occupy
/// values, iResMin and iResMax with matching float percents, and an appearance probability; sixteen
/// 4-byte fields, 64 bytes.
/// </summary>
public struct G_ResourceActive{

		public int				iArea;
		public int				iTypeID;
		public int				iResEffect;
		public int				iProductType;
		public float				fProductMultiple;
		public int				iResID;
		public int				iItemNum;
		public int				iProductTime;
		public int				iProtectTime;
		public int				iFocusOccupyACTVType;
		public int				iFocusOccupyACTVNum;
		public int				iResMin;
		public int				iResMax;
		public float				fResMinPercent;
		public float				fResMaxPercent;
		public float				fAppearProbability;
};
