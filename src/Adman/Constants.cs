/*
 * Enumerations for ad playback states, covering quartile progress, playback lifecycle and errors,
 * and for ad tag element names.
 */
namespace Adman
{
	public enum AdmanState { Initial, FetchingInfo, FirstQuartile, Midpoint, SecondQuartile, ThirdQuartile, ReadyForPlayback,
		MissingAd, PlaybackAction, Playing, Rewind, Paused, Impression, PlaybackStarted, PlaybackResumed, PlaybackStopped, PlaybackCompleted, Error}
	public enum TagName { CompanionAds, Duration, Impression, Creative, TrackingEvents, StaticResource, MediaFiles, Extensions}
}
