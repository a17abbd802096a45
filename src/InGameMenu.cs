/*
 * Shows the in-game menu canvas in the LEVEL state and hides it in START, following the
 * controller's state event.
 */
using UnityEngine;

public class InGameMenu : MonoBehaviour
{
	void Start ()
	{
		Game.Controller.OnStateChange += HandleOnStateChange;
		HandleOnStateChange();
	}
	
	void HandleOnStateChange ()
	{
		switch (Game.Controller.GameState)
		{
		case GameState.LEVEL:
			GetComponent<Canvas>().enabled = true;
			break;
		
		case GameState.START:
			GetComponent<Canvas>().enabled = false;
			break;
		}
	}

	public void Pause()
	{
		// Returning to START hides this canvas and, through BrickContainer's handler, disables
		// container rotation.
		Game.Controller.GameState = GameState.START;
	}

	void OnDestroy()
	{
		Game.Controller.OnStateChange -= HandleOnStateChange;
	}
}
