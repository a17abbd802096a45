/*
 * Pops the share button in from 0.8 scale with an elastic ease. After one real second it pulses
 * the button to 1.02 and back, every 3.3 seconds, while the object stays active. Every tween
 * ignores time scale and every wait uses real time, so the animation runs while the game is
 * paused.
 */
using UnityEngine;
using System.Collections;

public class FacebookShareButton : MonoBehaviour
{
	void Start ()
	{

	}

	public void AnimateIn()
	{
		transform.localScale = Vector3.one * 0.8f;
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.one, 0.6f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutElastic);
		StartCoroutine( AnimateIdleCoroutine());
	}

	IEnumerator AnimateIdleCoroutine()
	{
		
		yield return new WaitForSecondsRealtime(1f);
		while(gameObject.activeSelf)
		{
			
			// Cancels first so a pulse does not overlap the AnimateIn tween or the previous cycle.
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject, Vector3.one * 1.02f, 0.1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutQuad);
			yield return new WaitForSecondsRealtime(0.1f);
			LeanTween.scale(gameObject, Vector3.one, 0.2f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutQuad);
			yield return new WaitForSecondsRealtime(3f);
		}
		yield return null;
	}
}
