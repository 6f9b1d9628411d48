namespace Adman
{

	/// <summary>
	/// There are all the identifiers of Vast AdManager tags.
	/// </summary>
	public enum TagName
	{
		/// <summary>
		/// Member order fixes the int values; append new tags at the end.
		/// </summary>
		CompanionAds,
		Duration,
		Impression,
		Creative,
		TrackingEvents,
		StaticResource,
		MediaFiles,
		Extensions
	}
	
}
