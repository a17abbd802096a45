using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace SimpleFramework
{
	
	/// <summary>
	/// SimpleFrameworkGameController is a persistent controller that controls overall game behaviours such as scenes change and game state etc.
	/// </summary>
    public class SimpleFrameworkGameController : MonoBehaviour
    {
		#region Events

		/// <summary>
		/// Event that fires during a lengthy scene loading process.
		/// </summary>
		public event OnLoadingSceneHandler OnLoadingScene;

		/// <summary>
		/// Event that fires during a lengthy level loading process.
		/// </summary>
		public event OnLoadingLevelHandler OnLoadingLevel;

		public event OnLoadingAsyncHandler OnLoadingAsync;

		/// <summary>
		/// Event that fires when game state changes.
		/// </summary>
		public event OnStateChangeHandler OnStateChange;

		public event OnGameEventHandler OnGameEvent;
		
		#endregion
		
		#region Fields
		public bool frameworkInitialized;
		public bool isLoadingScene = false;
		public bool isLoadingLevel = false;
		public static bool pauseMenuLoaded = false;
		/// <summary>
		/// Set once, after the first finished load, so LOADING_FIRST_SCENE_COMPLETE fires only one
		/// time.
		/// </summary>
		private bool loadedFirstScene = false;

		private GameEvent gameEvent;
		private GameState gameState;
		private GameState previousGameState;

		private string lastLoadedUnitySceneName = string.Empty;
		private string lastLoadedSceneName = string.Empty;
		private string lastLoadedLevelName = string.Empty;
		#endregion
		
		#region Properties

		public string LastLoadedUnitySceneName
		{
			get { return lastLoadedUnitySceneName; }
		}
		
		public string LastLoadedSceneName
		{
			get { return lastLoadedSceneName; }
		}

		public string LastLoadedLevelName
		{
			get { return lastLoadedLevelName; }
		}

		#endregion
		
		#region Initialisation
		
		public virtual void Awake() 
		{
			// keep this controller alive between scenes
			DontDestroyOnLoad(gameObject);

			// Keeps the device awake while the game runs.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			//remember original width and height
			if(Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
			{
				GameModel.deviceNativeWidth = Screen.width;
				GameModel.deviceNativeHeight = Screen.height;
			}else{
				GameModel.deviceNativeHeight = Screen.width;
				GameModel.deviceNativeWidth = Screen.height;
			}

			// The store link and the share buttons read these settings.
			TextAsset appSettingsFile = Resources.Load("AppSettings", typeof(TextAsset)) as TextAsset;
			Game.appSettings = new XmlSerializer(typeof(AppSettings)).Deserialize(new StringReader(appSettingsFile.ToString())) as AppSettings;
		}
		
		
		private void Start () 
		{
		}
		
		#endregion

        public virtual void PauseToggle()
        {
            if (GameModel.isPaused) this.GameEvent = GameEvent.UNPAUSE;
            else this.GameEvent = GameEvent.PAUSE;
        }

		#region Scene Changing Code
		
		/// <summary>
		/// Ignored while a scene load is running or when the name is empty; the flag is cleared
		/// when the coroutine finishes.
		/// </summary>
		public void LoadScene(string sceneName, int effectIndex = -1)
		{
			if(!isLoadingScene && sceneName != string.Empty){
				isLoadingScene = true;
				lastLoadedSceneName = sceneName;
				lastLoadedUnitySceneName = sceneName;

				StartCoroutine(LoadSceneAsync(sceneName, effectIndex));
			}
		}
		
		/// <summary>
		/// Ignored while a level load is running; LoadSceneAsync clears the flag when it finishes.
		/// </summary>
		public void LoadLevel(string sceneName, int effectIndex = -1)
		{
			Debug.Log("LoadLevel "+ sceneName);
            if (!isLoadingLevel && sceneName != string.Empty){
				isLoadingLevel = true;
				lastLoadedLevelName = sceneName;
				lastLoadedUnitySceneName = sceneName;

				StartCoroutine(LoadSceneAsync(sceneName, effectIndex));
			}
		}
		
		/// <summary>
		/// Loads any scene without affecting game state.
		/// Fires OnGameEvent and OnLoadingScene for scene loading progress reporting and UI handling.
		/// </summary>
		/// <param name='sceneName'>Name of the scene to be loaded.</param>
		private IEnumerator LoadSceneAsync(string sceneName, int effectIndex = -1)
		{
			// Input stays off from the start of the out-animation until the new scene has loaded.
			GameModel.userInputEnabled = false;

			if(effectIndex >= 0)
			{
				SceneTransitionEffects.Instance.AnimateOut(effectIndex);
				// Waits in real time, so the out-animation still finishes when Time.timeScale is 0
				// during a pause.
				float delay = SceneTransitionEffects.Instance.effects[effectIndex].GetComponent<ISceneTransitionEffect>().AnimateOutTime;
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delay));
			}
			
			// flag LoadingSceneEvent as loading progress begins
			if(OnGameEvent != null)
				OnGameEvent(GameEvent.LOADING_SCENE);
			
			// load the new scene
			if(Debug.isDebugBuild)
			{
				Debug.Log("LoadSceneAsync " + sceneName);
			}
			
			AsyncOperation async = Application.LoadLevelAsync(sceneName);
		
			// while the scene loads, update progress
			while(!async.isDone)
			{
				//signal that loading is in progress
				if(OnLoadingScene!= null) 
					OnLoadingScene(async.progress);
						
				yield return null;
			}
			
			// flag loading scene events as loading progress reaches 100%
			if(OnLoadingScene != null) 
				OnLoadingScene(1);
				
			if(OnGameEvent != null)
				OnGameEvent(GameEvent.LOADING_SCENE_COMPLETE);

			if(!loadedFirstScene)
			{
				loadedFirstScene = true;
				if(OnGameEvent != null)
					OnGameEvent(GameEvent.LOADING_FIRST_SCENE_COMPLETE);
			}
				
			isLoadingScene = false;
			isLoadingLevel = false;
			GameModel.userInputEnabled = true;
			// A load ends a pause; any other time scale, such as a clear's slow motion, is left as
			// it was.
			if(GameModel.isPaused)
				Time.timeScale = 1f;
			GameModel.isPaused = false;

			// The in-animation uses the same effect index as the out-animation.
			if(effectIndex >= 0)
			{
				SceneTransitionEffects.Instance.AnimateIn(effectIndex);
			}
			
		}
		
		#endregion
		
		#region Setters and Getters
		public virtual GameState GameState
		{
			get { return this.gameState; }
			set
			{
				// save previous state
				previousGameState = gameState;
				gameState = value;

				if(Debug.isDebugBuild)
					Debug.Log("----GameState is set to: " + value + "----");
					
				if(OnStateChange != null) OnStateChange();				
			}
		}

		public virtual GameEvent GameEvent
		{
			get { return gameEvent; }
			set
			{
				gameEvent = value;

				switch(value)
				{
					case GameEvent.GAMEDATA_LOADED:
						OnGameDataAccessAvailable();
						break;

					// A missing save still makes data access available, then runs the first-run
					// setup.
					case GameEvent.GAMEDATA_NOT_FOUND:
						OnGameDataAccessAvailable(); 
						FirstRun();
						break;

					case GameEvent.PAUSE:
						GameModel.isPaused = true;
                        // A timeScale of 0 stops scaled time; effects that must keep running use
                        // unscaled time.
                        Time.timeScale = 0f;
						break;

					case GameEvent.UNPAUSE:
						GameModel.isPaused = false;
                        Time.timeScale = 1f;
						break;
				}

				// Listeners are told after the built-in handling, so they see the updated pause
				// state.
				if(OnGameEvent!= null)
					OnGameEvent(value);
			}
		}

		public GameState PreviousGameState
		{
			get { return previousGameState; }
		}
		#endregion

		void Update()
		{
			
		}

		public virtual void FirstRun(){}
		public virtual void OnGameDataAccessAvailable(){}
		
		public void OpenAppInDeviceStore(string appID = null)
		{
			// With no ID the app's own platform ID is used.
			if(appID == null){
				appID = Game.appSettings.platformAppID;
			}
			Application.OpenURL("market://details?id=" + appID);
		}
	}
}
