using UnityEngine;
using SimpleFramework;

/// <summary>
/// The start menu: shown only in the START state, it starts the level and browses the unlocked levels.
/// </summary>
public class GlobalMenu : MonoBehaviour
{
	public MenuItemLevel menuItemLevel;
	public LevelClearTextClear levelClearText;

	void Start ()
	{
		Game.Controller.OnStateChange += HandleOnStateChange;
		HandleOnStateChange();
	}

	void HandleOnStateChange ()
	{
		switch (Game.Controller.GameState)
		{
		case GameState.START:
			GetComponent<Canvas>().enabled = true;
			menuItemLevel.Invalidate();
			if (GameModel.Instance.levelCleared)
				levelClearText.Show(true);
			break;

		case GameState.LEVEL:
			GetComponent<Canvas>().enabled = false;
			break;
		}
	}

	/// <summary>
	/// Also the replay button's action. A clear leaves the time scale at 0.5, or at 0 after an ad.
	/// </summary>
	public void Play()
	{
		Time.timeScale = 1f;
		Game.Controller.GameState = GameState.LEVEL;
	}

	public void NextLevel()
	{
		ChangeLevel(GameDataController.Instance.gameData.player.level + 1);
	}

	public void PrevLevel()
	{
		ChangeLevel(GameDataController.Instance.gameData.player.level - 1);
	}

	/// <summary>
	/// Only unlocked levels can be chosen; the level scene is loaded again so its bricks, colour and
	/// music follow.
	/// </summary>
	private void ChangeLevel(int level)
	{
		XMLData xmlData = FindObjectOfType(typeof(XMLData)) as XMLData;
		if (level < 0 || level > GameDataController.Instance.gameData.player.highestUnlockedLevel || level >= xmlData.data.Levels[0].Level.Count)
			return;

		GameDataController.Instance.gameData.player.level = level;
		GameDataController.Instance.Save(true);
		menuItemLevel.Invalidate();
		Game.Controller.LoadLevel("Game", 0);
	}

	void OnDestroy()
	{
		Game.Controller.OnStateChange -= HandleOnStateChange;
	}
}
