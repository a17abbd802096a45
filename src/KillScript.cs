/*
 * Counts time down each frame and destroys its GameObject at zero.
 */
using UnityEngine;

public class KillScript : MonoBehaviour
{
	public float time = 2f;

	void Start()
	{
	}

	void Update()
	{
		time -= Time.deltaTime;

		if(time <= 0f)
		{
			Destroy(gameObject);
		}
	}
}
