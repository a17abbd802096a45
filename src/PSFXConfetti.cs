/*
 * Component whose Start and Update methods are empty, so it does no work.
 */
using UnityEngine;

public class PSFXConfetti : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
