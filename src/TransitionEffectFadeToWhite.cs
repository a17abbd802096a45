/*
 * Fades a CanvasGroup over the scene and back, blocking input while it covers the scene. It starts
 * transparent and lets clicks through. AnimateOut raises alpha from 0 to 1 over 0.6 seconds, and
 * AnimateIn lowers it to 0 over 0.2 seconds. Both ignore time scale, so they run while time is
 * frozen.
 */
using UnityEngine;

public class TransitionEffectFadeToWhite : SceneTransitionEffect, ISceneTransitionEffect
{
	private float animateOutTime = 0.7f;

	public float AnimateOutTime
	{
		get { return animateOutTime; }
		set { animateOutTime = value; }
	}

	// Use this for initialization
	void Start ()
	{
		gameObject.GetComponent<CanvasGroup>().alpha = 0;
		gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
	}
	
	public override void AnimateOut()
	{
		// Input is blocked from the start of the fade, so taps during the transition never reach
		// the scene.
		gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
		gameObject.GetComponent<CanvasGroup>().alpha = 0;
		LeanTween.value(gameObject, 0, 1, 0.6f).setOnUpdate((float alpha) => {
			gameObject.GetComponent<CanvasGroup>().alpha = alpha;
		}).setEase(LeanTweenType.easeInQuad).setIgnoreTimeScale(true);
	}

	public override void AnimateIn()
	{
		// Input is let through again as soon as the fade back starts, before alpha reaches 0.
		gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
		LeanTween.value(gameObject, 1, 0, 0.2f).setOnUpdate((float alpha) => {
			gameObject.GetComponent<CanvasGroup>().alpha = alpha;
		}).setEase(LeanTweenType.easeOutQuad).setIgnoreTimeScale(true);
	}

	void OnAnimatedInComplete()
	{
	}
}
