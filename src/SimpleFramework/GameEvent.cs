/// <summary>
/// Scene loading, save-data result, pause and dialog events. The delegates below take nothing, one
/// event, or a progress float.
/// </summary>
public enum GameEvent
{
	LOADING_SCENE,
	LOADING_SCENE_COMPLETE,
	LOADING_FIRST_SCENE_COMPLETE,
	GAMEDATA_LOADED,
	GAMEDATA_NOT_FOUND,
	PAUSE,
	UNPAUSE,
	DIALOG_SHOW,
	DIALOG_HIDE
}

public delegate void OnStateChangeHandler();
public delegate void OnGameEventHandler(GameEvent gameEvent);
public delegate void OnLoadingSceneHandler(float progress);
public delegate void OnLoadingLevelHandler(float progress);
public delegate void OnLoadingAsyncHandler(float progress);
