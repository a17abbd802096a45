/*
 * Drives the level flow through the World harness. Each test builds a fresh World, feeds it text
 * commands such as tap, wait, drag, hit and miss through Run, and checks game state, save data,
 * log output and scene objects. World.Data, Game.Controller and LevelController.Instance are
 * static, so tests run one at a time. Each test disposes its World, which deletes the save folder
 * and fails the test if the engine logged errors. Play(n) unlocks level n before loading it, so
 * later levels need no earlier clears.
 */
using System.Globalization;
using System.Linq;
using SimpleFramework;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void FirstStartShowsTheStartMenuAndASecondStartReadsTheSave()
	{
		using var world = new World();
		Assert.Equal(GameState.START, Game.Controller.GameState);
		Assert.NotNull(World.Find<LevelController>());
		Assert.False(World.Find<LoadingScreen>().GetComponent<Canvas>().enabled);
		Assert.Equal(1f, World.Find<Scoreboard>().GetComponent<CanvasGroup>().alpha);
		Assert.Contains("Ads: banner", world.Log.ToString());
		// Level indices are zero-based and the screen shows index plus one, so a fresh save at
		// level 0 shows 1.
		Assert.Contains("LevelCurrent: 1", world.Run("show"));
		Assert.True(World.Data.game.socialPlatfromFirstTimeSignInShown);

		World.Data.player.level = 2;
		World.Data.player.highestUnlockedLevel = 3;
		World.Data.player.highscoreLevel[2] = 450;
		// The save is written before Restart, which boots again from the same save folder. Index 2
		// then shows as 3, with its stored 450 against that level's available 800, and the total
		// is the sum of highscores, here 450 alone.
		GameDataController.Instance.Save(true);
		world.Restart();

		Assert.Equal(3, World.Data.player.highestUnlockedLevel);
		string screen = world.Run("show");
		Assert.Contains("LevelCurrent: 3", screen);
		Assert.Contains("Score: 450/800", screen);
		Assert.Contains("TotalHighscoreValue: 450", screen);
	}

	[Fact]
	public void LevelsAreBrowsedWithinTheUnlockedOnes()
	{
		using var world = new World();
		// With nothing unlocked beyond level 0, Next leaves the level unchanged.
		world.Run("tap Next", "wait 2");
		Assert.Equal(0, World.Data.player.level);

		World.Data.player.highestUnlockedLevel = 2;
		LevelController first = World.Find<LevelController>();
		// Three Next taps stop at the highest unlocked index, 2, and each change loads a new
		// LevelController, so the one captured before differs.
		world.Run("tap Next", "wait 2", "tap Next", "wait 2", "tap Next", "wait 2");
		Assert.Equal(2, World.Data.player.level);
		Assert.NotSame(first, World.Find<LevelController>());
		// Index 2 has 8 bricks and index 0 has 6, so the count confirms which level is loaded.
		Assert.Equal(8, World.Find<BrickContainer>().bricks.Count);
		Assert.Contains("LevelCurrent: 3", world.Run("show"));

		world.Run("tap Prev", "wait 2", "tap Prev", "wait 2", "tap Prev", "wait 2");
		Assert.Equal(0, World.Data.player.level);
		Assert.Equal(6, World.Find<BrickContainer>().bricks.Count);
		world.Restart();
		Assert.Equal(0, World.Data.player.level);

		// Seventeen levels over nine steps make a truncated interval of 1, which passes ten steps.
		var levels = World.Find<XMLData>().data.Levels[0].Level;
		// Appending copies of the first seven levels and playing index 16 reaches the last level,
		// where the final music track and start-menu colour are expected.
		levels.AddRange(levels.GetRange(0, 7));
		world.Play(16);
		Assert.Contains("playbgm BGM9", world.Log.ToString());
		ColorUtility.TryParseHtmlString("#444444", out Color lastStartMenuColor);
		Assert.Equal(lastStartMenuColor.r, World.Find<MainCameraRig>().bgColorStartMenu.r, 3);
	}

	[Fact]
	public void PlayStartsTheLevelWithItsBricksAndTheTutorialOnLevelOne()
	{
		using var world = new World();
		world.Run("tap Play", "wait 1");
		Assert.Equal(GameState.LEVEL, Game.Controller.GameState);
		Assert.Equal(6, World.Find<BrickContainer>().bricks.Count);
		Assert.False(World.Find<GlobalMenu>().GetComponent<Canvas>().enabled);
		Assert.True(World.Find<InGameMenu>().GetComponent<Canvas>().enabled);
		string screen = world.Run("show");
		Assert.Contains("TutorialText: Drag to turn the ring", screen);
		// Before any turn the score is the full 600 available for level 0.
		Assert.Contains("Score: 600/600", screen);

		world.Play(1);
		Assert.Null(World.Find<Tutorial>());
		Assert.Equal(8, World.Find<BrickContainer>().bricks.Count);
	}

	[Fact]
	public void BricksAreSpawnedRoundTheCentreWithinTheirRanges()
	{
		// Data.xml always writes a point, whatever the system's number format.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		using var world = new World();
		world.Play(5);
		var bricks = World.Find<BrickContainer>().bricks;
		Assert.Equal(10, bricks.Count);
		// Level index 5 spawns 10 bricks, the first straight below the centre.
		Assert.True(Mathf.Abs(bricks[0].transform.position.x) < 1e-3f && bricks[0].transform.position.y < 0);
		foreach (Brick brick in bricks)
		{
			Vector3 p = brick.transform.position;
			// Each brick lies 2.5 to 3.5 units from the origin, with width 0.8 to 1.4 and a fixed
			// height of 0.3.
			Assert.InRange(p.magnitude, 2.5f, 3.5f);
			Assert.InRange(brick.transform.localScale.x, 0.8f, 1.4f);
			Assert.Equal(0.3f, brick.transform.localScale.y, 3);
			// A dot product above 0.999 means the brick's right axis points at the centre within
			// about 2.6 degrees.
			Assert.True(Vector3.Dot(brick.transform.right, -p.normalized) > 0.999f);
		}
	}

	[Fact]
	public void TurningTheRingCostsScoreOnlyInALevel()
	{
		using var world = new World();
		Transform ring = World.Find<BrickContainer>().transform;
		world.Run("drag 90", "wait 1");
		// Dragging on the start menu leaves the ring unrotated.
		Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, ring.rotation), 3);

		world.Run("tap Play", "wait 1", "drag 90", "wait 1");
		float turned = ring.rotation.eulerAngles.z;
		Assert.InRange(turned, 90f, 180f);
		int deducted = 600 - World.Find<Scoreboard>().levelScoreAccumilated;
		// A turn costs 0.2 points per degree, with one point of slack either way: a 100-degree
		// turn costs 20, leaving 580 of 600.
		Assert.InRange(deducted, (int)(turned * 0.2f) - 1, (int)(turned * 0.2f) + 1);
	}

	[Fact]
	public void ScoreIsAvailableLessDeductedAndNeverBelowZero()
	{
		using var world = new World();
		Scoreboard scoreboard = World.Find<Scoreboard>();
		scoreboard.SetAvailableLevelScore(100);
		scoreboard.DeductedScore = 30;
		// The accumulated score is the available score less deductions, clamped at 0: 100 less 30
		// gives 70, writing 0 leaves 70, and 130 drives it to 0 rather than below.
		Assert.Equal(70, scoreboard.levelScoreAccumilated);
		scoreboard.DeductedScore = 0;
		Assert.Equal(70, scoreboard.levelScoreAccumilated);
		scoreboard.DeductedScore = 130;
		Assert.Equal(0, scoreboard.levelScoreAccumilated);
	}

	[Fact]
	public void BouncesToggleLightOutAndDisappearBricks()
	{
		using var world = new World();
		world.Play(2);
		var bricks = World.Find<BrickContainer>().bricks;
		world.Run("hit 0", "hit 1");
		// In level index 2 a first bounce lights a brick white and a second on the same brick puts
		// it out; touchedBricks still counts both bricks, while activeBricks drops to 1.
		Assert.Equal(2, LevelController.Instance.activeBricks);
		Assert.Equal(Color.white, bricks[0].sr.color);
		world.Run("hit 0");
		Assert.False(bricks[0].active);
		Assert.Equal(1, LevelController.Instance.activeBricks);
		Assert.Equal(2, LevelController.Instance.touchedBricks);

		world.Play(3);
		// At index 3 a lit brick goes out by itself between 2.9 and 3.4 seconds after the hit.
		world.Run("hit 0", "wait 2.9");
		Assert.True(World.Find<BrickContainer>().bricks[0].active);
		world.Run("wait 0.5");
		Assert.False(World.Find<BrickContainer>().bricks[0].active);
		Assert.Equal(0, LevelController.Instance.activeBricks);

		world.Play(4);
		// At index 4 a hit brick vanishes, collider and sprite off, and reappears within two more
		// seconds.
		world.Run("hit 0", "wait 0.5");
		Brick brick = World.Find<BrickContainer>().bricks[0];
		Assert.False(brick.GetComponent<BoxCollider2D>().enabled);
		Assert.False(brick.sr.enabled);
		world.Run("wait 2");
		Assert.True(brick.GetComponent<BoxCollider2D>().enabled && brick.sr.enabled);

		world.Play(6);
		world.Run("hit 0", "wait 5");
		Assert.False(World.Find<BrickContainer>().bricks[0].GetComponent<BoxCollider2D>().enabled);

		world.Play(7);
		world.Run("hit 0", "hit 0", "wait 4.5");
		Assert.Equal(0, LevelController.Instance.activeBricks);
	}

	[Fact]
	public void TheLevelClearsOnlyWhenEveryBrickIsLitAtOnce()
	{
		using var world = new World();
		world.Play(2);
		// Level index 2 has 8 bricks. Lighting 0 to 6, then putting 0 out and lighting 7, leaves
		// seven lit, so no clear. Relighting 0 makes all eight lit at once, and the clear returns
		// to START.
		for (int i = 0; i < 7; i++)
			world.Run("hit " + i);
		world.Run("hit 0", "hit 7", "wait 2");
		Assert.Equal(GameState.LEVEL, Game.Controller.GameState);
		world.Run("hit 0", "wait 2");
		Assert.Equal(GameState.START, Game.Controller.GameState);
	}

	[Fact]
	public void TheBallFallingOutResetsTheLevelButNotDuringAClear()
	{
		using var world = new World();
		// A miss after two hits resets level 0: no brick lit or touched, the ball collider back on
		// and the score back to 600.
		world.Run("tap Play", "wait 1", "hit 0", "hit 1", "miss", "wait 1");
		Assert.Equal(0, LevelController.Instance.activeBricks);
		Assert.All(World.Find<BrickContainer>().bricks, b => Assert.False(b.touched));
		Assert.True(World.Find<Ball>().GetComponent<CircleCollider2D>().enabled);
		Assert.Contains("Score: 600/600", world.Run("show"));

		for (int i = 0; i < 5; i++)
			world.Run("hit " + i);
		// Lighting all six bricks starts a clear; a miss during it saves a highscore and leaves
		// the bricks touched instead of resetting.
		world.Run("hit 5", "miss", "wait 3");
		Assert.True(World.Data.player.highscoreLevel[0] > 0);
		Assert.True(World.Find<BrickContainer>().bricks[0].touched);
	}

	[Fact]
	public void AClearSavesTheScoreUnlocksAndShowsTheClear()
	{
		using var world = new World();
		world.Run("tap Play", "wait 1", "drag 45", "wait 1");
		world.HitAll();
		string during = world.Run("wait 1", "show");
		Assert.Contains("ClearText: CLEAR!", during);
		Assert.Equal(GameState.START, Game.Controller.GameState);
		int score = World.Data.player.highscoreLevel[0];
		// The 45-unit drag costs some score, so the highscore lies between 560 and 599.
		Assert.InRange(score, 560, 599);
		Assert.Equal(1, World.Data.player.highestUnlockedLevel);
		Assert.True(World.Data.player.highscoreIsReported);
		Assert.True(World.Named("ShareOnFacebook").activeSelf);
		Assert.Contains("Social: report score " + score, world.Log.ToString());
		Assert.Contains("NewHighscoreText: NEW HIGHSCORE!", world.Run("wait 1.2", "show"));
		string after = world.Run("wait 3", "show");
		Assert.Contains("TotalHighscoreValue: " + score, after);
		Assert.Contains("ScoreImprovement: +" + score, after);

		// A replay with a longer turn scores lower, so the highscore stays and no improvement
		// shows. The share button is inactive, and GameObject.Find returns null for inactive
		// objects.
		Assert.DoesNotContain("ScoreImprovement", world.Run("tap Replay", "wait 1", "show"));
		world.Run("drag 180", "wait 1");
		world.HitAll();
		world.Run("wait 5");
		Assert.Equal(score, World.Data.player.highscoreLevel[0]);
		Assert.DoesNotContain("ScoreImprovement", world.Run("show"));
		Assert.Null(World.Named("ShareOnFacebook"));
	}

	[Fact]
	public void ARewardedAdPlaysOnEveryThirdClearOnceALevelIsUnlocked()
	{
		using var world = new World();
		for (int clear = 1; clear <= 3; clear++)
		{
			world.Run("tap Play", "wait 1");
			world.HitAll();
			world.Run("wait 3");
			// Splitting the log on the ad line and subtracting one counts its occurrences; only
			// the third clear shows the rewarded video.
			Assert.Equal(clear == 3 ? 1 : 0, world.Log.ToString().Split("Ads: showing rewardedVideo").Length - 1);
		}
		Assert.Contains("The ad was successfully shown.", world.Log.ToString());
		Assert.Equal(GameState.START, Game.Controller.GameState);
		// Time stays stopped after the ad until the next Play sets the scale back to 1.
		Assert.Equal(0f, Time.timeScale);
		world.Run("tap Play", "wait 1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseReturnsToTheStartMenu()
	{
		using var world = new World();
		world.Run("tap Play", "wait 1", "tap Pause", "wait 1");
		Assert.Equal(GameState.START, Game.Controller.GameState);
		Assert.False(World.Find<InGameMenu>().GetComponent<Canvas>().enabled);
		Assert.True(World.Find<GlobalMenu>().GetComponent<Canvas>().enabled);
		// Once the in-game menu is hidden, tapping Pause reports that the button is not on screen.
		Assert.Contains("'Pause' is not on the screen", world.Run("tap Pause"));
	}
}
