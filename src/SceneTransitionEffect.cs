/*
 * Base class for the transitions that SceneTransitionEffects plays by calling AnimateOut or
 * AnimateIn.
 */
using UnityEngine;

public abstract class SceneTransitionEffect : MonoBehaviour
{
	public abstract void AnimateOut();
	public abstract void AnimateIn();
}
