/*
 * Records the replay button's original scale, then enlarges the button to 1.1 at start.
 * AnimateIdle pulses between 1.1 and that recorded scale in a 1.2 second real-time cycle.
 */
using UnityEngine;
using System.Collections;

public class LevelButtonReplay : MonoBehaviour
{
	private Vector3 startScale;
	
	void Start ()
	{
		startScale = transform.localScale;
		transform.localScale = Vector3.one * 1.1f;
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	IEnumerator AnimateIdle()
	{
		while(true)
		{
			// Cancels earlier tweens so the scale steps of one cycle do not overlap.
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject, Vector3.one * 1.1f, 0.2f).setIgnoreTimeScale(true);
			yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds(0.2f));
			LeanTween.scale(gameObject, startScale, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutQuad);
			yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds(1f));
		}
	}
}
