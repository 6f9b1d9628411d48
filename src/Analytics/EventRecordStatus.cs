namespace Analytics
{
	/// <summary>
	/// Enum representing the recording status of an event in Fyber Analytics.
	/// </summary>
	public enum EventRecordStatus
	{
		/// <summary>
		/// Values are explicit, so reordering members keeps their numbers.
		/// </summary>
		Failed = 0,
		Recorded = 1,
		UniqueCountExceeded = 2,
		ParamsCountExceeded = 3,
		LogCountExceeded = 4,
		LoggingDelayed = 5
	}
}
