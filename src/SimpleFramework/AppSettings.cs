using System;

namespace SimpleFramework
{
	/// <summary>
	/// The app's store and share links, read from Resources/AppSettings.xml.
	/// </summary>
	[Serializable]
	public class AppSettings
	{
		public string platformAppID;
		public string platformAppURL;
		public string platformAppPictureURL;
		public FacebookAppInvite facebookAppInvite = new FacebookAppInvite();

		[Serializable]
		public class FacebookAppInvite
		{
			public string appLinkUrl;
			public string previewImageUrl;
		}
	}
}
