/*
 * While the time scale is zero, advances the particle system by unscaled frame time so it keeps
 * animating.
 */
using UnityEngine;

public class UnscaledTimeParticleSystem : MonoBehaviour {

	ParticleSystem ps;
    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (Time.timeScale == 0 && ps)
        {
            ps.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
