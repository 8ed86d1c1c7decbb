/// <summary>
/// bIsUse marshals by default as a 4-byte BOOL, so the record is 16 bytes.
/// </summary>
public struct G_TitleData{

		public int				iTitleID;
		public int				ibTime;
		public int				iEffectiveTime;
		public bool			bIsUse;
};
