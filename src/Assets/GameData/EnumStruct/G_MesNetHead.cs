/// <summary>
/// The leading long puts the six uints at offset 8, for 32 bytes total.
/// </summary>
internal struct MES_NET_Head
{
	/// llTag
	public long llTag;
	
	/// dwDataSize
	public uint dwDataSize;
	
	/// dwTatolSize
	public uint dwTatolSize;
	
	/// etSysEncryptType
	public uint etSysEncryptType;
	
	/// dwCRCCode
	public uint dwCRCCode;
	
	/// dwReserve0
	public uint dwReserve0;
	
	/// dwReserve1
	public uint dwReserve1;
}
