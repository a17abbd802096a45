/*
 * Jitters the transform's position and rotation each frame while the shake intensity is positive,
 * reducing it by a fixed decay per frame. Activate records the current pose and starts a shake;
 * Deactivate zeroes the intensity and leaves the transform where it is.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
    public bool shakePosition = true;
    public float shakeIntensity;
    public float shakeDecay;
    public bool decayShake = true;
    public bool freezePosition;
    public bool shakeRotation;
    public bool shakeOnAwake;

    private Vector3 originPosition;
    private Quaternion originRotation;

    private float currentShakeDecay;
    private float currentShakeIntensity;
    
    void Awake()
    {
		if(shakeOnAwake){
       		Activate(0.1f, 0.002f);
		}
    }

    void Update()
    {
        if (currentShakeIntensity > 0)
        {
            if(shakePosition){
				// Without freezePosition the offsets add up into a wander from wherever the object
				// is; with it each frame is a fresh offset around originPosition.
				transform.position = !freezePosition? transform.position + Random.insideUnitSphere * currentShakeIntensity : originPosition + Random.insideUnitSphere * currentShakeIntensity;
			}
            if(shakeRotation){
				transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-currentShakeIntensity, currentShakeIntensity) * .2f,
                originRotation.y + Random.Range(-currentShakeIntensity, currentShakeIntensity) * .2f,
                originRotation.z + Random.Range(-currentShakeIntensity, currentShakeIntensity) * .2f,
                originRotation.w + Random.Range(-currentShakeIntensity, currentShakeIntensity) * .2f);
			}
            		
			// A per-frame step, so intensity 0.1 with decay 0.002 lasts 50 frames whatever the
			// frame rate.
			if(decayShake)
				currentShakeIntensity -= currentShakeDecay;
        }
    }

    public void Activate(float intensity = 0.1f, float decay = 0.002f, bool autoDecay = true)
    {	
        originPosition = transform.position;
        originRotation = transform.rotation;

		decayShake = autoDecay;

        // Positive inspector values override the arguments.
        currentShakeIntensity = (shakeIntensity > 0)? shakeIntensity : intensity;
        currentShakeDecay = (shakeDecay > 0)? shakeDecay : decay;
    }

    public void Deactivate()
    {
        currentShakeIntensity = 0f;
    }
}
