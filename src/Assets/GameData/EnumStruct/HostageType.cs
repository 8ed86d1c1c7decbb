/// <summary>
/// Numbers hostage kinds from 1, so default(HostageType), 0, matches no member.
/// </summary>
public enum HostageType
{
	HostageType_Saintess = 1,
	HostageType_Farmer = 2,
	HostageType_Pet = 3,
}
