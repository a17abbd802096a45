/*
 * Plays a transition by index into effects, calling the SceneTransitionEffect on that object.
 * Instance searches the scene once and keeps what it finds. In Boot, index 0 is FadeToWhite and
 * index 1 is FadeToWhiteHighscore.
 */
using UnityEngine;

/// <summary>
/// The screen transitions, addressed by their index in effects.
/// </summary>
public class SceneTransitionEffects : MonoBehaviour
{
	public GameObject[] effects;

	private static SceneTransitionEffects instance;
	public static SceneTransitionEffects Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType(typeof(SceneTransitionEffects)) as SceneTransitionEffects;
			return instance;
		}
	}

	public void AnimateOut(int effectIndex)
	{
		effects[effectIndex].GetComponent<SceneTransitionEffect>().AnimateOut();
	}

	public void AnimateIn(int effectIndex)
	{
		effects[effectIndex].GetComponent<SceneTransitionEffect>().AnimateIn();
	}
}
