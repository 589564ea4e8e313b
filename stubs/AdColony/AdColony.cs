// Stand-in for the AdColony video ads plugin: no video is ever available and nothing plays.
// Events fire only when a test calls the Fire* methods below (the test's entry):
//   AdColony.FireVideoStarted(), FireVideoFinished(adShown), FireV4VCResult(success, name, amount),
//   FireAdAvailabilityChange(available, zoneId).
// A zone reports a video available only after a test fired FireAdAvailabilityChange(true, thatZone).
using System.Collections.Generic;

public class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool adShown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

	public static event VideoStartedDelegate OnVideoStarted;
	public static event VideoFinishedDelegate OnVideoFinished;
	public static event V4VCResultDelegate OnV4VCResult;
	public static event AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	private static List<string> zonesWithVideo = new List<string>();

	public static void Configure(string appId, params string[] zoneIds)
	{
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return zonesWithVideo.Contains(zoneId);
	}

	// Answers whether a video started; no event is raised here.
	public static bool ShowVideoAd(string zoneId)
	{
		return IsVideoAvailable(zoneId);
	}

	// Test entries.
	public static void FireVideoStarted()
	{
		if (OnVideoStarted != null) OnVideoStarted();
	}

	public static void FireVideoFinished(bool adShown)
	{
		if (OnVideoFinished != null) OnVideoFinished(adShown);
	}

	public static void FireV4VCResult(bool success, string name, int amount)
	{
		if (OnV4VCResult != null) OnV4VCResult(success, name, amount);
	}

	public static void FireAdAvailabilityChange(bool available, string zoneId)
	{
		zonesWithVideo.Remove(zoneId);
		if (available) zonesWithVideo.Add(zoneId);
		if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(available, zoneId);
	}
}
