/*
 * Shows a persistent canvas during scene loads. It is enabled in Awake until the framework is
 * initialized, then shown on LOADING_SCENE and hidden on LOADING_SCENE_COMPLETE through controller
 * events subscribed in Start.
 */
using UnityEngine;

namespace SimpleFramework 
{
	[RequireComponent(typeof(CanvasGroup))]
	[RequireComponent(typeof(Canvas))]
    public class LoadingScreen : MonoBehaviour
    {
		protected Canvas canvas;
		protected CanvasGroup canvasGroup;

		protected virtual void Awake()
		{
			DontDestroyOnLoad(gameObject);

			canvas = GetComponent<Canvas>();
			canvasGroup = GetComponent<CanvasGroup>();

			if(!Game.Controller.frameworkInitialized)
				canvas.enabled = true;
		}

		protected virtual void Start()
		{
			Game.Controller.OnGameEvent += HandleOnGameEvent;
			Game.Controller.OnLoadingScene += HandleOnLoadingScene;
		}

        public virtual void HandleOnGameEvent(GameEvent gameEvent)
		{
			if(gameEvent == GameEvent.LOADING_SCENE)
				canvas.enabled = true;

			if(gameEvent == GameEvent.LOADING_SCENE_COMPLETE)
				canvas.enabled = false;

		}

		public virtual void HandleOnLoadingScene(float progress)
		{
			// Progress is only logged here; subclasses can override this.
			Debug.Log("progress " +progress);
		}

	}

	
}
