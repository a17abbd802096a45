/*
 * Picks the background colour band and the music from the player's progress through the level
 * list, and moves the camera rig between two depths as the game state changes. Start needs an
 * XMLData object in the scene, and it sets bgColor and bgColorStartMenu, which other scripts read
 * later.
 */
using UnityEngine;


public class MainCameraRig : MonoBehaviour {

	public string[] bgColors = new string[] { "#C1224301", "#6A812905", "#436ADB05", "#6A376305", "#24713A01", "#AA621501", "#CC4A6C05", "#59635C01", "#24477101", "#34343405" };
	public string[] bgColorsStartMenu = new string[] { "#c02a50", "#8ea33f", "#5b85d8", "#603259", "#2a7b43", "#bb7c1f", "#ce6083", "#67726a", "#204066", "#444444" };

	public Color bgColor;
	public Color bgColorStartMenu;

	private XMLData xmlData;

	// Use this for initialization
	void Start () {
		xmlData = FindObjectOfType (typeof(XMLData)) as XMLData;
		SetBGColor ();

		Game.Controller.OnStateChange += HandleOnStateChange;
		// The first position is set directly, without a tween, from whatever state is current at
		// Start.
		if (Game.Controller.GameState == GameState.START) {
			gameObject.transform.position = new Vector3 (0, 0, -20);
		} else {
			gameObject.transform.position = new Vector3 (0, 0, -10);
		}
	}
	
	private void HandleOnStateChange(){
		// Cancelling first keeps a new move from running against one still in progress. States
		// other than START and LEVEL leave the rig where it is.
		LeanTween.cancel (gameObject);
		switch (Game.Controller.GameState) {
		case GameState.START:
			LeanTween.moveZ (gameObject, -20f, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeSpring);
			break;
		case GameState.LEVEL:
			LeanTween.moveZ (gameObject, -10f, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeSpring);
			break;
		}
	}

	private void SetBGColor(){
		int totalLevel = xmlData.data.Levels[0].Level.Count;
		int currentLevel = SimpleFramework.GameDataController.Instance.gameData.player.level;
		// Both operands are integers, so the quotient is truncated before it becomes a float: 50
		// levels over 9 steps give 5, not 5.56.
		float interval = totalLevel / (bgColors.Length - 1);
		int bgNumber = 0;
		// The loop counts steps passed, e.g. interval 5 and level 12: 12 > 5 and 12 > 10 give
		// bgNumber 2. It stops at the last colour, as a truncated interval can pass more steps.
		foreach (string bgColor in bgColors) {
			if (bgNumber < bgColors.Length - 1 && currentLevel > Mathf.RoundToInt (interval) * (bgNumber + 1)) {
				bgNumber++;
			}
		}
		// Sounds.Instance.BGM needs an entry for every colour index that can be reached.
		if (GameModel.Instance.PRBuild == false) SimpleFramework.SoundEngine.Instance.PlayBGM (Sounds.Instance.BGM [bgNumber]);

		Color newCol;
		ColorUtility.TryParseHtmlString(bgColors[bgNumber], out newCol);
		// The parsed alpha is overridden, so the colour is always opaque.
		newCol.a = 1f;
		bgColor = newCol;
		Camera.main.backgroundColor = newCol;

		ColorUtility.TryParseHtmlString(bgColorsStartMenu[bgNumber], out newCol);
		newCol.a = 1f;
		bgColorStartMenu = newCol;
	}

	void OnDestroy(){
		Game.Controller.OnStateChange -= HandleOnStateChange;
	}
}
