using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for one test: a new save folder, the example's scenes started as the program starts
/// them, and its commands. A script exception logged on the way fails the test.
/// </summary>
public sealed class World : IDisposable
{
	public readonly StringWriter Log = new StringWriter();
	public readonly Commands Commands;
	readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	int errorsBeforeRestart;

	public World(string scene = "Boot", string language = "en", bool signInAccepted = true)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(language);
		Engine.Reset();
		Social.signInAccepted = signInAccepted;
		Application.persistentDataPath = saveFolder;
		Commands = new Commands(Log);
		Commands.Start(scene);
	}

	public static GameData Data { get { return SimpleFramework.GameDataController.Instance.gameData; } }

	public static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

	public static GameObject Named(string name) { return GameObject.Find(name); }

	public void Restart()
	{
		errorsBeforeRestart += Engine.errors;
		Engine.Reset();
		Commands.Start("Boot");
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		int start = Log.ToString().Length;
		foreach (string line in lines)
			Commands.Run(line);
		return Log.ToString().Substring(start);
	}

	/// <summary>Unlocks and loads the level, then plays it.</summary>
	public void Play(int level)
	{
		Data.player.level = level;
		Data.player.highestUnlockedLevel = Math.Max(level, Data.player.highestUnlockedLevel);
		Game.Controller.LoadLevel("Game");
		Run("wait 1", "tap Play", "wait 1");
	}

	public void HitAll()
	{
		for (int i = 0; i < Find<BrickContainer>().bricks.Count; i++)
			Run("hit " + i);
	}

	public void Dispose()
	{
		int errors = errorsBeforeRestart + Engine.errors;
		Engine.Reset();
		if (Directory.Exists(saveFolder))
			Directory.Delete(saveFolder, true);
		Assert.True(errors == 0, Log.ToString());
	}
}
