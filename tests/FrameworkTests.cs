/*
 * Exercises the framework end to end in a simulated World, built in a using block in each test.
 * The tests drive it with text commands to world.Run (wait for seconds, press a key, show the
 * screen text), with single Engine.Frame calls after setting Input, or by calling controllers
 * directly, and then check events, component state and printed output. They cover level loading
 * behind the fade and loading screen, pausing and the keys, the dialog window, swipe detection,
 * path following with extra instances, and scene scripts.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleFramework;
using SimpleFramework.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class FrameworkTests
{
	[Fact]
	public void LoadLevelFadesCoversWithTheLoadingScreenAndCanRunAgain()
	{
		using var world = new World();
		var events = new List<GameEvent>();
		Canvas loading = World.Find<LoadingScreen>().GetComponent<Canvas>();
		bool coveredWhileLoading = false;
		Game.Controller.OnGameEvent += e =>
		{
			events.Add(e);
			coveredWhileLoading |= e == GameEvent.LOADING_SCENE && loading.enabled;
		};
		CanvasGroup fade = SceneTransitionEffects.Instance.effects[0].GetComponent<CanvasGroup>();
		LevelController first = World.Find<LevelController>();

		Game.Controller.LoadLevel("Game", 0);
		// This second call comes while the first load is under way; the event list checked later
		// holds a single LOADING_SCENE and LOADING_SCENE_COMPLETE pair, so the test requires the
		// repeat to start no second load.
		Game.Controller.LoadLevel("Game", 0);
		world.Run("wait 0.5");
		Assert.True(fade.blocksRaycasts && fade.alpha > 0.5f);
		Assert.False(GameModel.userInputEnabled);
		world.Run("wait 1");
		Assert.Equal(new[] { GameEvent.LOADING_SCENE, GameEvent.LOADING_SCENE_COMPLETE }, events);
		Assert.True(coveredWhileLoading);
		Assert.False(loading.enabled);
		Assert.True(GameModel.userInputEnabled && !fade.blocksRaycasts && fade.alpha == 0f);
		LevelController second = World.Find<LevelController>();
		Assert.NotSame(first, second);

		Game.Controller.LoadLevel("Game");
		world.Run("wait 0.5");
		Assert.NotSame(second, World.Find<LevelController>());
		// Two events from the first load plus LOADING_SCENE and LOADING_SCENE_COMPLETE from this
		// one make 4.
		Assert.Equal(4, events.Count);
	}

	[Fact]
	public void PauseToggleAndTheKeys()
	{
		using var world = new World();
		Game.Controller.PauseToggle();
		Assert.True(GameModel.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Game.Controller.PauseToggle();
		Assert.False(GameModel.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Game.Controller.PauseToggle();
		// The game is left paused here, and the asserts after the load require loading to unpause
		// it and restore timeScale to 1.
		Game.Controller.LoadLevel("Game");
		world.Run("wait 0.5");
		Assert.False(GameModel.isPaused);
		Assert.Equal(1f, Time.timeScale);

		world.Run("key P");
		Assert.Equal(0f, Time.timeScale);
		// world.Run returns the text printed during the command, so the Escape key's log line can
		// be searched in it.
		Assert.Contains("Android: currentActivity.moveTaskToBack(True)", world.Run("key Escape"));
	}

	[Fact]
	public void TheDialogReportsTheTappedChoiceAndHides()
	{
		using var world = new World();
		DialogWindow dialog = DialogWindow.Instance;
		var choices = new List<DialogWindowChoice>();
		dialog.OnDialogWindowChoice += choices.Add;
		var buttons = new[] { new DialogWindowButton("Yes", DialogWindowChoice.YES), new DialogWindowButton("No", DialogWindowChoice.NO) };
		dialog.Show("Quit?", "", buttons);
		Assert.Equal(GameEvent.DIALOG_SHOW, Game.Controller.GameEvent);
		string screen = world.Run("show");
		Assert.Contains("DialogTitle: Quit?", screen);
		Assert.Contains("DialogButtonLabel: No", screen);

		World.Find<EventSystem>().Tap(buttons[1].gameObjectReference);
		Assert.Equal(new[] { DialogWindowChoice.NO }, choices);
		Assert.False(dialog.GetComponent<Canvas>().enabled);
		Assert.Equal(GameEvent.DIALOG_HIDE, Game.Controller.GameEvent);

		dialog.Show("Again?", "", new[] { new DialogWindowButton("OK", DialogWindowChoice.OK) });
		// Only one button is passed this time, so the second prefab button must be hidden.
		Assert.False(dialog.prefabButtons[1].activeSelf);
		// The title is not a button: the tap must add no choice, yet the dialog still ends up
		// hidden.
		World.Find<EventSystem>().Tap(World.Named("DialogTitle"));
		Assert.Single(choices);
		Assert.False(dialog.GetComponent<Canvas>().enabled);

		Object.Destroy(dialog.gameObject);
		world.Run("wait 0.1");
		// DialogWindow.Instance must still answer after the first instance is destroyed, with its
		// canvas off.
		Assert.False(DialogWindow.Instance.GetComponent<Canvas>().enabled);
	}

	[Fact]
	public void SwipesFollowTheDominantAxisOfAFastStep()
	{
		using var world = new World();
		SwipeGesture swipe = SwipeGesture.Instance;
		swipe.minSwipeDist = 50;
		var swipes = new List<SwipeDirection>();
		swipe.OnSwipe += swipes.Add;
		foreach (var (x, y, phase) in new[] { (500f, 500f, TouchPhase.Began), (520f, 510f, TouchPhase.Moved), (800f, 530f, TouchPhase.Moved), (790f, 200f, TouchPhase.Moved), (700f, 210f, TouchPhase.Ended) })
		{
			Input.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
			Engine.Frame();
		}
		// Each expected swipe matches one frame-to-frame step longer than minSwipeDist along its
		// larger axis: (20, 10) is too short, (280, 20) gives RIGHT, (-10, -330) gives DOWN, and
		// (-90, 10) gives LEFT.
		Assert.Equal(new[] { SwipeDirection.RIGHT, SwipeDirection.DOWN, SwipeDirection.LEFT }, swipes);
	}

	/// <summary>
	/// The path runs through x = 0, 1 and 3, taking 3 s to the end; the test below expects x near 1
	/// after 1 s, which holds only if speed follows distance (1 unit/s) rather than an equal time
	/// for each of the two segments, which would put it near 0.67.
	/// </summary>
	static FollowPath Follower(FollowPath.PlayMode mode, List<FollowPathTargetInfo> events, int additionalInstances = 0)
	{
		PathDefinition path = new GameObject("Path").AddComponent<PathDefinition>();
		foreach (float x in new[] { 0f, 1f, 3f })
		{
			var point = new GameObject("Point");
			point.transform.position = new Vector3(x, 0f, 0f);
			point.transform.SetParent(path.transform);
			path.path.Add(point.transform);
		}
		FollowPath follower = new GameObject("Follower").AddComponent<FollowPath>();
		follower.playmode = mode;
		follower.additionalInstances = additionalInstances;
		follower.definedLoops[0].pathDefinition = path;
		follower.definedLoops[0].timeToEnd = 3f;
		follower.OnTargetUpdate += events.Add;
		return follower;
	}

	[Fact]
	public void PathsAreFollowedOnceInALoopOrBackAndForth()
	{
		using var world = new World();
		var once = new List<FollowPathTargetInfo>();
		FollowPath follower = Follower(FollowPath.PlayMode.Once, once);
		world.Run("wait 1");
		Assert.InRange(follower.transform.position.x, 0.8f, 1.2f);
		world.Run("wait 4");
		Assert.Equal(3f, follower.transform.position.x, 3);
		Assert.Equal(new[] { FollowPathTargetInfo.MIDDLE_TARGET, FollowPathTargetInfo.MIDDLE_COMPLETE, FollowPathTargetInfo.END_TARGET, FollowPathTargetInfo.END_COMPLETE }, once);

		var pingPong = new List<FollowPathTargetInfo>();
		follower = Follower(FollowPath.PlayMode.PingPong, pingPong);
		world.Run("wait 4.05");
		Assert.InRange(follower.transform.position.x, 0f, 0.25f);
		Assert.Contains(FollowPathTargetInfo.START_COMPLETE, pingPong);

		var loop = new List<FollowPathTargetInfo>();
		follower = Follower(FollowPath.PlayMode.Loop, loop);
		world.Run("wait 3.5");
		// In Loop mode the follower reaches x = 3 at 3 s and starts over, so 0.5 s later it should
		// be near 0.5, having passed the middle point twice.
		Assert.InRange(follower.transform.position.x, 0.2f, 0.8f);
		Assert.Equal(2, loop.FindAll(e => e == FollowPathTargetInfo.MIDDLE_TARGET).Count);
	}

	[Fact]
	public void ExtraPathInstancesStartSpreadOverTheLoop()
	{
		using var world = new World();
		Follower(FollowPath.PlayMode.Once, new List<FollowPathTargetInfo>(), 2);
		world.Run("wait 0.1");
		var delays = new List<float>();
		foreach (GameObject go in Engine.Objects)
			if (go.GetComponent<FollowPath>() is FollowPath f)
				delays.Add(f.definedLoops[0].pingPongDelayFromStart);
		// With two extra instances there are three followers on the 3 s loop, so their start
		// delays are spread 3 / 3 = 1 s apart.
		Assert.Equal(new[] { 0f, 1f, 2f }, delays);
	}

	class IntroScript : SceneScript
	{
		public int steps;

		/// <summary>
		/// Not called anywhere in this class; the autoPlayKey and playOnTriggerKey set in the test
		/// below name it, and the step counts show it was run.
		/// </summary>
		IEnumerator Intro()
		{
			steps++;
			yield return new WaitForSeconds(0.5f);
			steps++;
		}
	}

	[Fact]
	public void SceneScriptsPlayOnStartAndOnTrigger()
	{
		using var world = new World();
		IntroScript script = new GameObject("Intro").AddComponent<IntroScript>();
		script.data.autoPlayKey = "Intro";
		script.data.playOnTriggerKey = "Intro";
		world.Run("wait 0.1");
		Assert.Equal(1, script.steps);
		world.Run("wait 0.5");
		Assert.Equal(2, script.steps);
		((ITriggerable)script).TriggerStart();
		world.Run("wait 1");
		// The trigger runs Intro a second time: one step at once and one after its 0.5 s wait,
		// bringing the count from 2 to 4.
		Assert.Equal(4, script.steps);
	}
}
