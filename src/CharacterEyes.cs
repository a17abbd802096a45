/*
 * Blinks a character's eyes by squashing their y scale at random 1–7 s intervals for as long as
 * idleBlink stays true.
 */
using UnityEngine;
using System.Collections;

public class CharacterEyes : MonoBehaviour 
{

	public bool idleBlink = true;


	void OnEnable () 
	{
		StartCoroutine(BlinkCoroutine());
	}


	IEnumerator BlinkCoroutine()
	{
		while(idleBlink)
		{
			// The int overload of Random.Range excludes the upper bound, so waits are 1 to 7 whole
			// seconds.
			yield return new WaitForSeconds(Random.Range(1,8));
			Blink();
			yield return new WaitForSeconds(0.2f);
		}

	
		yield return null;
	}
	

	
	
	void Blink()
	{
		LeanTween.cancel(gameObject);

		LeanTween.scaleY(gameObject, 0.05f, 0.1f);
		LeanTween.scaleY(gameObject, 1.0f, 0.1f).setDelay(0.1f);
		
	}
}
