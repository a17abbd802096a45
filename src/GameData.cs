/*
 * Serializable save data tree with settings, game flags, player progress and store sections, three
 * of which extend framework base types.
 */
using System;
using System.Collections.Generic;
using SimpleFramework;

[Serializable]
public class GameData : SimpleFrameworkGameData
{
	public GameDataSettings settings = new GameDataSettings();
	public GameDataGame game = new GameDataGame();
	public GameDataPlayer player = new GameDataPlayer();
	public GameDataStore store = new GameDataStore();
}

[Serializable]
public class GameDataSettings : SimpleFrameworkGameDataSettings
{
}

[Serializable]
public class GameDataGame : SimpleFramworkGameDataGame
{
	public bool socialPlatformAccepted = false;
	/// <summary>
	/// Set after the first sign-in attempt. Together with socialPlatformAccepted it decides whether
	/// startup tries sign-in again.
	/// </summary>
	public bool socialPlatfromFirstTimeSignInShown = false;
}

[Serializable]
public class GameDataPlayer
{
	public int playedAmountOfTimes = 0;
	public bool highscoreIsReported = false; //Whether or not the highscore has been reported to the social platform
	public int level = 0;
	public int highestUnlockedLevel = 0;
	public List <AchievementSimpleData> achievementsReported = new List <AchievementSimpleData>();
	/// <summary>
	/// Score per level index, with room for 100 levels.
	/// </summary>
	public int[] highscoreLevel = new int[100];
	/// <summary>
	/// -1 means no level has been cleared yet.
	/// </summary>
	public int levelLastCleared = -1;

	/// <summary>
	/// Sum of all per-level scores, recomputed on each read, e.g. 300 on level 0 plus 500 on level
	/// 1 gives 800.
	/// </summary>
	public int highscore
	{
		get { 
			int highscore = 0;
			foreach(int hs in highscoreLevel)
			{
				highscore += hs;
			}
			return highscore;
		}
	}
}



[Serializable]
public class GameDataStore
{
}
