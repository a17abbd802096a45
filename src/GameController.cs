/*
 * Runs app startup once game data can be accessed. It scales resolution and quality to the screen
 * size, tries social sign-in, picks a supported language, enters the START state and loads the
 * Game scene. Outside PR builds it also requests a delayed banner ad. ReportHighscore sends the
 * summed highscore to a leaderboard and saves whether that worked. Update handles the P key and
 * the Escape key.
 */
using UnityEngine;
using System.Collections;
using SimpleFramework;
using SmartLocalization;

public class GameController : SimpleFrameworkGameController
{
	private static GameController instance;

	public static GameController Instance
	{
		get {
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(GameController)) as GameController;
			}
			if(instance == null)
			{
				GameObject go = new GameObject("GameController"); 
				instance = go.AddComponent<GameController>();
			}
			return instance;
		}
	}

	public override void OnGameDataAccessAvailable ()
	{
		// Screens under 1080 wide and under 1920 tall run at half resolution with quality level 0,
		// e.g. 720x1280 becomes 360x640.
		if (Screen.currentResolution.width < 1080)
			if (Screen.currentResolution.height < 1920)
				{
					Screen.SetResolution(Mathf.RoundToInt(Screen.currentResolution.width * 0.5f),Mathf.RoundToInt(Screen.currentResolution.height * 0.5f),true);
					QualitySettings.SetQualityLevel(0,true);
				}

		// Screens at least 1080x1920 run at three quarters, e.g. 1080x1920 becomes 810x1440. Mixed
		// sizes such as 1200x1800 match neither check and keep their resolution.
		if (Screen.currentResolution.width >= 1080)
			if (Screen.currentResolution.height >= 1920)
				Screen.SetResolution(Mathf.RoundToInt(Screen.currentResolution.width * 0.75f),Mathf.RoundToInt(Screen.currentResolution.height * 0.75f),true);

		// PR builds set quality level 2, replacing the level 0 chosen above.
		if(GameModel.Instance.PRBuild)
			QualitySettings.SetQualityLevel(2,true);


		Application.targetFrameRate = 60;
		Input.multiTouchEnabled = false;

		GooglePlayGames.PlayGamesPlatform.Activate();
		// Sign-in is tried on the first launch, and later only while the last attempt succeeded.
		// Each result is saved as the accepted flag.
		if (GameDataController.Instance.gameData.game.socialPlatformAccepted || GameDataController.Instance.gameData.game.socialPlatfromFirstTimeSignInShown == false)
		{
			Social.localUser.Authenticate ((bool success) => {
				GameDataController.Instance.gameData.game.socialPlatformAccepted = success;
				GameDataController.Instance.Save(true);
			});
		}
		// Marked as shown after the first attempt starts, so a declined or failed sign-in is not
		// retried on later launches.
		GameDataController.Instance.gameData.game.socialPlatfromFirstTimeSignInShown = true;
		GameDataController.Instance.Save(true);

		base.OnGameDataAccessAvailable ();

		// Keeps the language manager alive across the scene load below.
		DontDestroyOnLoad(LanguageManager.Instance);
		LanguageManager.Instance.ChangeLanguage(SupportedSystemLanguage());
		Game.Controller.GameState = GameState.START;
		LoadScene("Game");

		if (GameModel.Instance.PRBuild == false)
			StartCoroutine(RequestBanner(1.2f));
	}

	/// <summary>
	/// Returns the system language's code if the language manager supports it, otherwise "en".
	/// </summary>
	public string SupportedSystemLanguage() {
		SmartCultureInfo systemLanguage = LanguageManager.Instance.GetSupportedSystemLanguage();
		if (systemLanguage != null) 
		{
			return systemLanguage.languageCode;
		}
		return "en";
	}

	public IEnumerator RequestBanner(float delay)
	{
		yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds(delay));
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		XMLServerData xmlds = (XMLServerData)FindObjectOfType(typeof(XMLServerData));
		// If the server config forces test mode, the public AdMob test banner unit is used
		// instead.
		if(xmlds.data.Config.AdMob.ForceTest)
			adUnitId = "ca-app-pub-3940256099942544/6300978111";

		GoogleMobileAds.Api.BannerView bannerView = new GoogleMobileAds.Api.BannerView (adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
		yield return null;
	}

	/// <summary>
	/// Reports only if the user accepted social sign-in. The reported flag follows the callback's
	/// result, or is set to false when nothing is sent, and it is saved in both cases.
	/// </summary>
	public void ReportHighscore()
	{	
		if (GameDataController.Instance.gameData.game.socialPlatformAccepted == true )
		{
			Social.ReportScore (GameDataController.Instance.gameData.player.highscore, "YOUR_LEADERBOARD_ID", (bool success) => {		
				if(success)
				{
					GameDataController.Instance.gameData.player.highscoreIsReported = true;
				}
				else 
				{
					GameDataController.Instance.gameData.player.highscoreIsReported = false;
				}
				GameDataController.Instance.Save(true);
			});
		}
		else
		{
			GameDataController.Instance.gameData.player.highscoreIsReported = false;
			GameDataController.Instance.Save(true);
		}
	}

	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.P))
		{
			// Nothing in this method sets timeScale back after P.
			Time.timeScale = 0;
		}

		if ( Input.GetKeyDown( KeyCode.Escape ) ) 
		{
			// On Escape, moves the Android activity to the background through JNI rather than
			// quitting.
			AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
			AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
			ca.Call<bool>("moveTaskToBack", true);
		}
	}
}
