/*
 * Turns drag rotation of the brick container off in the START state and on in the LEVEL state, and
 * runs the reset and level-cleared steps for every brick in the list. It subscribes to the
 * controller's state event in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrickContainer : MonoBehaviour
{
	public List<Brick> bricks;
	private DragRotateSlowDown rotatationController;

	void Start ()
	{
		rotatationController = GetComponent<DragRotateSlowDown>();

		Game.Controller.OnStateChange += HandleOnStateChange;
		// Applies the current state once now, so the rotation flag matches a state that was set
		// before this subscription.
		HandleOnStateChange();
	}

	void HandleOnStateChange ()
	{
		switch (Game.Controller.GameState)
		{
		case GameState.START:
			rotatationController.isEnabled = false;
			break;
		
		case GameState.LEVEL:
			rotatationController.isEnabled = true;
			break;
		}
	}
	
	public IEnumerator AnimateReset()
	{
		rotatationController.Reset();
		rotatationController.isEnabled = false;
		foreach (Brick brick in bricks )
		{
			brick.Reset();
		}

		// Cancels running tweens on this object so that nothing competes with the rotate back to
		// zero.
		LeanTween.cancel(gameObject);

		LeanTween.rotateZ(gameObject, 0, 0.2f);
		// WaitForSeconds uses scaled time, so a reduced timeScale makes rotation stay off for
		// longer.
		yield return new WaitForSeconds(0.2f);
		rotatationController.isEnabled = true;
	}

	public void OnLevelCleared()
	{
		rotatationController.isEnabled = false;
		rotatationController.Reset();
		foreach(Brick brick in bricks)
		{
			brick.OnLevelCleared();
		}
	}

	void OnDestroy()
	{
		Game.Controller.OnStateChange -= HandleOnStateChange;
	}
}
