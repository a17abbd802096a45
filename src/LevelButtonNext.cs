/*
 * Nudges the next-level button 10 units right over 0.4 seconds and back over 0.2 seconds,
 * repeating for as long as the object exists.
 */
using UnityEngine;

public class LevelButtonNext : MonoBehaviour
{
	private Vector3 startPos;

	void Start ()
	{
		startPos = GetComponent<RectTransform>().anchoredPosition;
		AnimateIdle();
	}
	
	private void AnimateIdle()
	{
		LeanTween.cancel(gameObject);
		LeanTween.move(GetComponent<RectTransform>(), new Vector2(startPos.x + 10, startPos.y), 0.4f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutQuad);
		// The 0.4 second delay starts this move once the first one ends, and its completion
		// restarts the loop. Both tweens ignore time scale.
		LeanTween.move(GetComponent<RectTransform>(), new Vector2(startPos.x, startPos.y), 0.2f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutQuad).setDelay(0.4f).setOnComplete(AnimateIdle);
	}
}
