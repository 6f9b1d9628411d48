namespace Analytics
{
	/// <summary>
	/// Enum representing the log level of the Fyber Analytics SDK.
	/// </summary>
	public enum LogLevel
	{
		/// <summary>
		/// Levels rise in verbosity, from None at 0 to All at 3.
		/// </summary>
		None = 0,
		CriticalOnly = 1,
		Debug = 2,
		All = 3
	}
}
