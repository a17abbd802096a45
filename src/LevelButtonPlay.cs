/*
 * While enabled, pulses the play button up to 1.1 scale over 0.2 seconds, then eases it back to
 * its original scale over 1 second, in a loop that uses real-time waits.
 */
using UnityEngine;
using System.Collections;

public class LevelButtonPlay : MonoBehaviour
{
	private Vector3 startScale;
	private Coroutine animateIdle;
	
	void Start ()
	{
		startScale = transform.localScale;
	}

	void OnEnable()
	{
		animateIdle = StartCoroutine( AnimateIdle());
	}

	void OnDisable()
	{
		// Stops the loop on disable. OnEnable starts a fresh one, so only one loop runs at a time.
		StopCoroutine( animateIdle);
	}

	IEnumerator AnimateIdle()
	{
		while(true)
		{
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject, Vector3.one * 1.1f, 0.2f).setIgnoreTimeScale(true);
			yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds(0.2f));
			LeanTween.scale(gameObject, startScale, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutQuad);
			yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds(1f));
		}
	}
}
