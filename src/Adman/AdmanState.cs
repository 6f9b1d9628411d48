/*
 * Lists the states an ad manager reports, from fetching through playback progress to completion or
 * error.
 */
namespace Adman
{

	public enum AdmanState
	{
		Initial, FetchingInfo, FirstQuartile, Midpoint, SecondQuartile, ThirdQuartile, ReadyForPlayback, MissingAd, 
		PlaybackAction, Playing, Rewind, Paused, Impression, PlaybackStarted, PlaybackResumed, PlaybackStopped, PlaybackCompleted, Error
	}
}
