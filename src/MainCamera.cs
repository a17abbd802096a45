/*
 * Camera component whose Start and Update methods are empty.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
