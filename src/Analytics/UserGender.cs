namespace Analytics
{
	/// <summary>
	/// Enum representing the users gender.
	/// </summary>
	public enum UserGender
	{
		/// <summary>
		/// None is zero, so an unset field reads None.
		/// </summary>
		None,
		Male,
		Female
	}
}
