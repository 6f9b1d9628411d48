/// <summary>
/// Names the two app build types, each pairing a store with an edition.
/// </summary>
public enum AppType
{
	GooglePlay_iOsFree,
	Amazon_iOsFull
}
