/*
 * Initializes the Facebook SDK on Awake, or activates the app if the SDK is already initialized,
 * and pauses game time while the SDK hides the game.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookController : MonoBehaviour
{
	void Awake () {
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(InitCallback, OnHideUnity);
		} else {
			FB.ActivateApp();
		}
	}
	
	void InitCallback ()
	{
		if (FB.IsInitialized) {
			FB.ActivateApp();
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}
	
	void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			// This overwrites any other timeScale value, such as a pause set elsewhere.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
}
