/*
 * Runs one level of the Game scene. Start reads the current level from XML, spawns bricks, sets up
 * the ball and sets the available score. When activeBricks reaches the level's brick count,
 * LevelCleared slows time, may show a rewarded ad, records score and unlocks, saves, and returns
 * to START. Entering LEVEL after a clear, or the ball leaving bounds, runs ResetLevelCoroutine.
 * The player's saved level index selects the level throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour
{
	private XMLData xmlData;
	private XMLData.Level levelData;
	private BrickSpawner brickSpawner;
	private BrickContainer brickContainer;
	private Ball ball;
	private GlobalMenu globalMenu;
	/// <summary>
	/// True while a rewarded ad is showing. LevelCleared waits on it, and HandleShowAdResult clears
	/// it.
	/// </summary>
	private bool showingAd = false;

	private Scoreboard _scoreboard;
	public Scoreboard scoreboard
	{
		get { return _scoreboard; }
	}

	private int _activeBricks;
	/// <summary>
	/// Writing the current level's BrickAmount starts LevelCleared, e.g. 12 on a 12-brick level.
	/// Any other value, including the 0 written on reset, is only stored.
	/// </summary>
	public int activeBricks
	{
		get { return _activeBricks; }
		set {
			_activeBricks = value;
			if (_activeBricks == xmlData.data.Levels[0].Level[SimpleFramework.GameDataController.Instance.gameData.player.level].BrickAmount)
			{
				StartCoroutine(LevelCleared());
			}
		}
	}

	private int _touchedBricks;
	public int touchedBricks
	{
		get { return _touchedBricks; }
		set { _touchedBricks = value; }
	}

	private static LevelController instance;
	
	public static LevelController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(LevelController)) as LevelController;
				if (instance == null) {
					GameObject go = new GameObject ("LevelController"); 
					instance = go.AddComponent<LevelController> ();
				}
			}
			return instance;
		}
	}
	
	void Start ()
	{
		int level = SimpleFramework.GameDataController.Instance.gameData.player.level;

		globalMenu = FindObjectOfType (typeof(GlobalMenu)) as GlobalMenu;
		xmlData = (XMLData)FindObjectOfType(typeof(XMLData));
		// Levels are read from the first Levels group, indexed by the saved player level.
		levelData = xmlData.data.Levels[0].Level[level];
		brickSpawner = (BrickSpawner)FindObjectOfType(typeof(BrickSpawner));
		brickContainer = (BrickContainer)FindObjectOfType(typeof(BrickContainer));
		ball = (Ball)FindObjectOfType(typeof(Ball));
		_scoreboard = (Scoreboard)FindObjectOfType(typeof(Scoreboard));

		brickSpawner.Spawn(levelData);
		ball.GetComponent<Rigidbody2D>().gravityScale = levelData.Gravity;
		ball.Respawn(levelData.BallYPos);
		ball.transform.localScale = Vector2.one * levelData.BallSize;
		scoreboard.Reset();
		// The available score is 100 per brick, e.g. 20 bricks give 2000.
		scoreboard.SetAvailableLevelScore(xmlData.data.Levels[0].Level[level].BrickAmount * 100);
		scoreboard.Invalidate();

		Game.Controller.OnStateChange += HandleOnStateChange;
		// Runs once now so that levelPlaying is set if the state is already LEVEL.
		HandleOnStateChange();
	}

	private void HandleOnStateChange()
	{
		switch (Game.Controller.GameState) {
		case GameState.START:
			break;

		case GameState.LEVEL:
			GameModel.Instance.levelPlaying = SimpleFramework.GameDataController.Instance.gameData.player.level;
			// Only a level cleared earlier is reset on entering LEVEL. A fresh level was already
			// set up in Start.
			if (GameModel.Instance.levelCleared)
			{
				StartCoroutine(ResetLevelCoroutine());
			}
			break;
		}
	}

	public void BallOutOfBounds()
	{
		// Ignored while the ball is not killable, which covers the clear sequence and the time
		// until SpawnBall runs after a reset.
		if (!ball.isKillable)
			return;
		StartCoroutine(ResetLevelCoroutine());
	}

	private void SpawnBall()
	{
		ball.isKillable = true;
		ball.Respawn(levelData.BallYPos);
	}

	private IEnumerator ShowAd()
	{
		// Freezes game time and fades out before showing the ad. showingAd stays true until
		// HandleShowAdResult runs.
		Time.timeScale = 0;
		showingAd = true;
		SceneTransitionEffects.Instance.AnimateOut(0);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.7f));
		UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowAdResult };
		UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
		yield return null;
	}

	IEnumerator LevelCleared()
	{
		// Keeps a ball leaving bounds from starting a reset during the clear sequence.
		ball.isKillable = false;
		SimpleFramework.GameDataController.Instance.gameData.player.playedAmountOfTimes++;
		SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.levelComplete,1,1);
		int level = SimpleFramework.GameDataController.Instance.gameData.player.level;
		brickContainer.OnLevelCleared();
		// Half-speed slow motion for half a real second before the ad check and scoring.
		Time.timeScale = 0.5f;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

		XMLServerData xmlSD = (XMLServerData)FindObjectOfType(typeof(XMLServerData));

        // Every Frequency-th counted clear qualifies once level 1 is unlocked, e.g. Frequency 3
        // gives the 3rd, 6th and 9th clears.
        if (xmlSD != null && SimpleFramework.GameDataController.Instance.gameData.player.playedAmountOfTimes % xmlSD.data.Config.UnityAds.Frequency == 0 &&  SimpleFramework.GameDataController.Instance.gameData.player.highestUnlockedLevel >= 1 )
        {
            // The ad shows only if Wi-Fi-only is off or the device is on a local network, a
            // rewarded video is ready, and this is not a PR build.
            if ((!xmlSD.data.Config.UnityAds.WifiOnly || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) && UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo") && GameModel.Instance.PRBuild == false)
            {
                yield return StartCoroutine(ShowAd());
            }
        }

		// Holds until the ad callback clears the flag. If no ad was shown, this passes at once.
		while (showingAd)
		{
			yield return null;
		}

		GameModel.Instance.levelPlaying = -1;
		GameModel.Instance.levelCleared = true;
		SimpleFramework.GameDataController.Instance.gameData.player.levelLastCleared = level;
		// A higher level score replaces the stored one and its gain is kept, e.g. 1500 over a
		// stored 1200 sets scoreImprovement to 300.
		if(scoreboard.levelScoreAccumilated > SimpleFramework.GameDataController.Instance.gameData.player.highscoreLevel[level])
		{
			SceneTransitionEffects.Instance.AnimateIn(1);
			GameModel.Instance.scoreImprovement = scoreboard.levelScoreAccumilated - SimpleFramework.GameDataController.Instance.gameData.player.highscoreLevel[level];
			SimpleFramework.GameDataController.Instance.gameData.player.highscoreLevel[level] = scoreboard.levelScoreAccumilated;
		}
		// The summed highscore is reported on every clear, whether or not it improved.
		GameController.Instance.ReportHighscore();


		// Unlocks the next level only if one exists and is not already unlocked, e.g. clearing
		// level 4 of 10 with 4 unlocked raises the value to 5.
		if (level + 1 < xmlData.data.Levels[0].Level.Count && SimpleFramework.GameDataController.Instance.gameData.player.highestUnlockedLevel < SimpleFramework.GameDataController.Instance.gameData.player.level + 1)
		{
			SimpleFramework.GameDataController.Instance.gameData.player.highestUnlockedLevel = SimpleFramework.GameDataController.Instance.gameData.player.level + 1;	
		}
		SimpleFramework.GameDataController.Instance.Save (true);

		StartCoroutine(LevelClearedCoroutine());
		yield return null;
	}

	/// <summary>
	/// Clears the cleared flag, particles, ball and score, then resets bricks and respawns a
	/// killable ball.
	/// </summary>
	IEnumerator ResetLevelCoroutine()
	{
		GameModel.Instance.levelCleared = false;
		VFXParticles.Instance.RemoveAllParticleChildren();
		ball.Hide();
		_scoreboard.Reset();
		_scoreboard.SetAvailableLevelScore(xmlData.data.Levels[0].Level[SimpleFramework.GameDataController.Instance.gameData.player.level].BrickAmount * 100);
		activeBricks = 0;
		// Runs AnimateReset as a nested coroutine, so the 0.2 second wait below starts only after
		// the bricks are reset and rotation is back on.
		yield return brickContainer.AnimateReset();
		yield return new WaitForSeconds(0.2f);
		SpawnBall();

		yield return null;
	}

	IEnumerator LevelClearedCoroutine()
	{
		// Switching to START hides the in-game menu and disables container rotation through their
		// state handlers.
		Game.Controller.GameState = GameState.START;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		yield return null;
	}

	/// <summary>
	/// Runs for any ad result. It clears showingAd so LevelCleared can continue, and fades the
	/// scene back in.
	/// </summary>
	void HandleShowAdResult (UnityEngine.Advertisements.ShowResult result) {
		showingAd = false;
		SceneTransitionEffects.Instance.AnimateIn(0);
		switch (result) {
		case UnityEngine.Advertisements.ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case UnityEngine.Advertisements.ShowResult.Failed:
			Debug.LogWarning ("The ad failed to be shown.");
			break;
		}
	}

	void OnDestroy()
	{
		Game.Controller.OnStateChange -= HandleOnStateChange;
	}
}
