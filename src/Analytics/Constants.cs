namespace Analytics
{
	/// <summary>
	/// This is a list of constansts, for consistency of types defined in this package.
	/// </summary>

	public enum UserGender{ None, Male, Female};
		
	/// <summary>
	/// Implicit ints count from 0 in declaration order, so reordering changes any stored integer.
	/// </summary>
	public enum EventRecordStatus{ Failed, Recorded, UniqueCountExceeded, ParamsCountExceeded, LogCountExceeded, LoggingDelayed};
		
	public enum LogLevel{ None, CriticalOnly, Debug, All };
}
