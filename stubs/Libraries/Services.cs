// Stand-ins for services that are not rebuilt: Google Play Games, Google Mobile Ads, Unity Ads and
// the VoxelBusters native share sheet. Each call is logged and answered.
using System;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate()
		{
			Debug.Log("PlayGames: activated");
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("PlayGames: leaderboard " + leaderboardId + " shown"); }
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) { Debug.Log("Ads: banner " + adUnitId + " at " + position); }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>An ad is always ready and answers Finished a frame after it is shown.</summary>
	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Ads: showing " + placementId);
			Engine.Later(() => showOptions.resultCallback?.Invoke(ShowResult.Finished));
		}
	}
}

namespace VoxelBusters.NativePlugins
{
	public enum eShareResult { CLOSED }

	public delegate void SharingCompletion(eShareResult result);

	public class ShareSheet
	{
		public string Text { get; set; }
		public string URL { get; set; }
	}

	public class NativeUI
	{
		public void SetPopoverPointAtLastTouchPosition() { }
	}

	/// <summary>The share sheet opens and is closed.</summary>
	public class Sharing
	{
		public void ShowView(ShareSheet shareSheet, SharingCompletion onCompletion)
		{
			Debug.Log("Share sheet: \"" + shareSheet.Text + "\" " + shareSheet.URL);
			onCompletion(eShareResult.CLOSED);
		}
	}

	public static class NPBinding
	{
		public static NativeUI UI { get; } = new NativeUI();
		public static Sharing Sharing { get; } = new Sharing();
	}
}
