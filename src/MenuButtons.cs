/*
 * Routes presses on the main-menu buttons to their actions and keeps the bottom row gently
 * pulsing. OnPointerDown plays a click sound and then matches eventData.selectedObject against
 * each button field. When the saved socialPlatformAccepted flag is false, the social buttons first
 * sign the user in, store the outcome and act only on success. The sound toggle is handled on
 * pointer up instead. Scoreboard calls ShowShareOnFaceBook and HideShareOnFaceBook to bring the
 * Facebook share button in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using System;
using VoxelBusters.NativePlugins;
using Facebook.Unity;

public class MenuButtons : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
    public GameObject worldRankingButton;
    public GameObject soundToggleButton;
    public GameObject achievementsButton;
    public GameObject settingsButton;
    public GameObject rateButton;
    public GameObject shareButton;
    public GameObject shareOnFacebookButton;
    public GameObject appInviteFacebookButton;
    public GameObject gameCenterButton;
    public GameObject[] bottomButtons;

	// Use this for initialization
	void Start () {
        StartCoroutine(IdleBottomButtons());
	}

	public void OnPointerDown(PointerEventData eventData){
		SimpleFramework.SoundEngine.Instance.Play (Sounds.Instance.UIButtonGeneralClick);
        if (eventData.selectedObject == gameCenterButton)
        {
            if (SimpleFramework.GameDataController.Instance.gameData.game.socialPlatformAccepted)
            {
            }
            else
            {
                // The outcome is saved whether or not sign-in succeeded. A failure leaves the flag
                // false, so the next press tries to sign in again.
                Social.localUser.Authenticate(success => {
                    SimpleFramework.GameDataController.Instance.gameData.game.socialPlatformAccepted = success;
                    SimpleFramework.GameDataController.Instance.Save(true);
                    if (success) {
                        Game.Controller.ReportHighscore();
                    }
                });
            }
            // The social branches return early. The share and rate branches fall through to the
            // later checks, which match nothing more as long as each field holds a different
            // object.
            return;
        }
        if (eventData.selectedObject == shareButton) {
            ShareURLUsingShareSheet();
        }
        if (eventData.selectedObject == rateButton) {
            Game.Controller.OpenAppInDeviceStore();
        }
        if (eventData.selectedObject == worldRankingButton) {
            if (SimpleFramework.GameDataController.Instance.gameData.game.socialPlatformAccepted)
            {
                GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            }
            else
            {
                // With no saved acceptance, the leaderboard opens only after a successful sign-in
                // and a highscore report.
                Social.localUser.Authenticate(success => {
                    SimpleFramework.GameDataController.Instance.gameData.game.socialPlatformAccepted = success;
                    SimpleFramework.GameDataController.Instance.Save(true);
                    if (success) {
                        Game.Controller.ReportHighscore();
                        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                    }
                });
            }
            return;
        }
        if (eventData.selectedObject == achievementsButton) {
            if (SimpleFramework.GameDataController.Instance.gameData.game.socialPlatformAccepted)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                Social.localUser.Authenticate(success => {
                    SimpleFramework.GameDataController.Instance.gameData.game.socialPlatformAccepted = success;
                    SimpleFramework.GameDataController.Instance.Save(true);
                    if (success) {
                        Social.ShowAchievementsUI();
                    }
                });
            }
            return;
        }
        if (eventData.selectedObject == settingsButton) {
        }
        if (eventData.selectedObject == shareOnFacebookButton) {
            string title = SmartLocalization.LanguageManager.Instance.GetTextValue("Social.Facebook.Share.Title");
            // The localized description carries a [score] token, which is replaced with the
            // player's saved highscore.
            string description = SmartLocalization.LanguageManager.Instance.GetTextValue("Social.Facebook.Share.Desc").Replace("[score]", SimpleFramework.GameDataController.Instance.gameData.player.highscore.ToString());
            // Both URLs come from Game.appSettings. System.Uri throws on a string it cannot parse,
            // which would end this handler before ShareLink runs.
            FB.ShareLink(
                contentURL: new System.Uri(Game.appSettings.facebookAppInvite.appLinkUrl),
                contentTitle: title,
                contentDescription: description,
                photoURL: new System.Uri(Game.appSettings.platformAppPictureURL),
                callback: ShareCallback
            );
            return;
        }
        if(eventData.selectedObject == appInviteFacebookButton){
            // The invite uses the same app link as the share, plus a separate preview image.
            FB.Mobile.AppInvite(
                new System.Uri(Game.appSettings.facebookAppInvite.appLinkUrl),
                new System.Uri(Game.appSettings.facebookAppInvite.previewImageUrl),
                InviteCallback
            );
        }
    }

    private void ShareCallback(IShareResult result)
    {
    }

    private void InviteCallback(IAppInviteResult result)
    {
    }

    /// <summary>
    /// Builds a native share sheet with fixed text and the platform app URL, then shows it anchored
    /// at the last touch point.
    /// </summary>
    private void ShareURLUsingShareSheet()
    {
        //1. Create share sheet with desired configurations
        ShareSheet shareSheet = new ShareSheet();
        shareSheet.Text = "A Light Bounce";
        shareSheet.URL = Game.appSettings.platformAppURL;

        //(iOS) In case you are using iPad, specify popover point so that share sheet is anchored there
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();

        //2. Show share sheet
        NPBinding.Sharing.ShowView(shareSheet, FinishedSharing);
    }

    public void FinishedSharing(eShareResult result)
    {
    }

    public void OnPointerUp(PointerEventData eventData){
		Debug.Log (eventData.selectedObject);
		// Toggling on release and then calling Invalidate keeps the button's on and off icons in
		// step with the new mute state.
		if (eventData.selectedObject == soundToggleButton) {
			SimpleFramework.SoundEngine.Instance.ToggleMasterMute ();
			soundToggleButton.GetComponent<SoundToggleButton> ().Invalidate ();
		}
	}

	public void OnPointerExit(PointerEventData eventData){

	}

    public void ShowShareOnFaceBook()
    {
        shareOnFacebookButton.SetActive(true);
        shareOnFacebookButton.GetComponent<FacebookShareButton>().AnimateIn();
    }

    public void HideShareOnFaceBook()
    {
        shareOnFacebookButton.SetActive(false);
    }

    /// <summary>
    /// Runs for as long as this object lives: each bottom button swells to 1.1 and back over 0.4 s,
    /// the buttons start 0.1 s apart, and the row then rests for 3 s. With four buttons one cycle
    /// lasts 4 × 0.1 + 3 = 3.4 s. Real-time waits keep it going at a time scale of zero.
    /// </summary>
    IEnumerator IdleBottomButtons()
    {
        while (true)
        {
            foreach (GameObject button in bottomButtons)
            {
                LeanTween.scale(button, Vector2.one * 1.1f, 0.2f).setIgnoreTimeScale(true);
                LeanTween.scale(button, Vector2.one, 0.2f).setDelay(0.2f).setIgnoreTimeScale(true);
                yield return new WaitForSecondsRealtime(0.1f);
            }
            yield return new WaitForSecondsRealtime(3f);
        }
    }
}
