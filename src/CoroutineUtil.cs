/*
 * Waits a span of real time, unaffected by Time.timeScale, so delays still run while paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class CoroutineUtil
{
	public static IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
