/*
 * Shrinks the flare's vertical scale to zero over 0.3 seconds when the object starts.
 */
using UnityEngine;

public class PSFXPlayerRespawn : MonoBehaviour
{
	public GameObject flare;

	void Start ()
	{
		LeanTween.scaleY(flare, 0, 0.3f).setEase(LeanTweenType.easeOutQuad);
	}

	void Update ()
	{
	
	}
}
