// Stand-in for the Facebook SDK service (not rebuilt): each call is logged and answered. A share or
// invite dialog covers the game: it calls the hide-unity callback with false, then true.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string RawResult { get; }
	}

	public interface IShareResult : IResult { }
	public interface IAppInviteResult : IResult { }
	public interface IAppLinkResult : IResult { }
	public interface IAccessTokenRefreshResult : IResult { }

	class Result : IShareResult, IAppInviteResult, IAppLinkResult, IAccessTokenRefreshResult
	{
		public Result(string raw) { RawResult = raw; }
		public string RawResult { get; }
	}

	public static class FB
	{
		static HideUnityDelegate onHideUnity;

		public static bool IsInitialized { get; private set; }
		/// <summary>
		/// A fixed placeholder here, whereas the SDK returns the app id from its settings.
		/// </summary>
		public static string AppId { get { return "YOUR_FACEBOOK_APP_ID"; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			Debug.Log("Facebook: init");
			IsInitialized = true;
			FB.onHideUnity = onHideUnity;
			// Called at once inside Init. The SDK calls it later, when initialization completes.
			onInitComplete();
		}

		public static void ActivateApp() { Debug.Log("Facebook: app activated"); }

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("Facebook: app event " + logEvent + " " + string.Join(", ", parameters ?? new Dictionary<string, object>()));
		}

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			// A fixed reply, given at once without any request, unlike the SDK.
			callback(new Result("{\"url\":\"\"}"));
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			Debug.Log("Facebook: share " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\" " + photoURL);
			Dialog();
			// A fixed result, given synchronously whatever the arguments. The SDK answers only
			// once the user closes its dialog.
			callback?.Invoke(new Result("{\"posted\":true}"));
		}

		static void Dialog()
		{
			onHideUnity?.Invoke(false);
			onHideUnity?.Invoke(true);
		}

		internal static void Reset()
		{
			IsInitialized = false;
			onHideUnity = null;
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				Debug.Log("Facebook: app invite " + appLinkUrl + " " + previewImageUrl);
				Dialog();
				callback?.Invoke(new Result("{\"invited\":true}"));
			}

			public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
			{
				callback?.Invoke(new Result("{\"access_token\":\"refreshed\"}"));
			}

			public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
			{
				callback?.Invoke(new Result("{\"deferred\":false}"));
			}
		}
	}
}

namespace Facebook.Unity.Example
{
	/// <summary>The SDK's example-menu base: OnGUI draws the menu; a button is true when the host clicks its label.</summary>
	public abstract class MenuBase : MonoBehaviour
	{
		static string clicked;

		/// <summary>Clicks the label on the next OnGUI; false if no shown menu had that button.</summary>
		public static bool Click(string label)
		{
			clicked = label;
			Engine.Frame();
			bool taken = clicked == null;
			clicked = null;
			return taken;
		}

		protected string Status { get; set; }

		protected abstract void GetGui();

		void OnGUI() { GetGui(); }

		protected bool Button(string label)
		{
			if (label != clicked)
				return false;
			clicked = null;
			return true;
		}

		protected void HandleResult(IResult result)
		{
			Status = result.RawResult;
			LogView.AddLog("Result: " + result.RawResult);
		}
	}

	public static class LogView
	{
		public static void AddLog(string log) { Debug.Log(log); }
	}

	public static class Constants
	{
		public static bool IsMobile { get { return true; } }
	}
}
