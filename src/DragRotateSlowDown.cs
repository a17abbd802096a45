/*
 * Lets the player spin this object by dragging around it, and keeps it turning after release with
 * decaying speed. It plays a tick every 36 degrees and adds all rotation to an energy total shown
 * as the deducted score.
 */
using UnityEngine;

public class DragRotateSlowDown : MonoBehaviour 
{
	float lerpSpeed = 4f;
	float rotationSpeed;
	public float RotatationSpeed
	{
		get { return rotationSpeed; }
	}
	Vector3 theSpeed;
	Vector3 avgSpeed;
	bool isDragging;
	Vector3 targetSpeedX;
	float baseAngle;
	float prevAngle;

	public bool isEnabled = true;
	float power = 1f;

	public float Power
	{
		get { return power; }
	}


	float prevSFXAngle;
	Vector3 firstTouchPos;

	float minInitDragDistance = 15f;
	bool isTouching;
	float energy;
	float minRotationSpeedForAfterRotation = 0.3f;

	Quaternion prevRotation;

	void Update () 
	{
		
		float distFromRotator = Vector2.Distance(Camera.main.WorldToScreenPoint(transform.position), Input.mousePosition) * SwipeGesture.ResScale(1080, 1920);

		prevRotation = transform.rotation;
		// prevRotation is stored before this early return, so a skipped frame still has a fresh
		// baseline. Touches within 80 scaled pixels of the centre are ignored.
		if(Game.Controller.GameState != GameState.LEVEL || distFromRotator < 80)
		{
			return;
		}

		if(Input.GetMouseButtonUp(0)) 
		{
			isTouching = false;
		}

		if(Input.GetMouseButtonDown(0) && isEnabled) 
		{
			isTouching = true;
			Vector3 objPos = Camera.main.WorldToScreenPoint(transform.position);
			objPos = Input.mousePosition - objPos;
			// The stored offset between the pointer angle and the object's angle keeps the object
			// from jumping to the finger when grabbed.
			baseAngle = Mathf.Atan2(objPos.y, objPos.x) * Mathf.Rad2Deg;
			baseAngle -= Mathf.Atan2(transform.right.y, transform.right.x) * Mathf.Rad2Deg;
			rotationSpeed = 0;
			firstTouchPos = objPos;
		}

		if(isTouching && !isDragging)
		{
			Vector3 objPos = Camera.main.WorldToScreenPoint(transform.position);
			objPos = Input.mousePosition - objPos;
			float dist = Vector3.Distance(objPos, firstTouchPos);
			// The pointer must move more than 15 px from the first touch before a drag starts, so
			// taps do not rotate the object.
			if(dist > minInitDragDistance)
			{
				isDragging = true;
			}

		}

        if(Input.GetMouseButton(0) && isDragging) 
        {
			Vector3 objPos = Camera.main.WorldToScreenPoint(transform.position);
			objPos = Input.mousePosition - objPos;
            float curAngle = Mathf.Atan2(objPos.y, objPos.x) * Mathf.Rad2Deg - baseAngle;
    		Quaternion newRotation = Quaternion.AngleAxis(curAngle, Vector3.forward);
			transform.rotation = Quaternion.Lerp (transform.rotation, newRotation, Time.deltaTime * 40);
            theSpeed = new Vector3(-Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y"),0);
			avgSpeed = Vector3.Lerp(avgSpeed, theSpeed, Time.deltaTime * 5);
			// The angle change for this frame becomes the coast speed that is used after release.
			rotationSpeed = curAngle - prevAngle;
			prevAngle = curAngle;

        } 
		else 
		{

            if(isDragging)
			{
                theSpeed = avgSpeed;
                isDragging = false;
            }
         
            float time = Time.deltaTime * lerpSpeed;
            theSpeed = Vector3.Lerp(theSpeed, Vector3.zero, time);
			// Each frame the speed shrinks by deltaTime × 4 of itself. Spinning continues only
			// while it stays above 0.3 degrees per frame.
			rotationSpeed = Mathf.Lerp(rotationSpeed, 0, time);

			if(Mathf.Abs(rotationSpeed) > minRotationSpeedForAfterRotation)
			{
				transform.Rotate(Camera.main.transform.forward * rotationSpeed, Space.World);
            
			}

        }


		// Integer division puts the z angle into 36-degree steps, ten per turn. For example, 70
		// maps to 1 and 72 to 2, and the change plays a tick.
		float newAngle = (Mathf.RoundToInt(transform.rotation.eulerAngles.z) / 36);
		if(newAngle != prevSFXAngle)
		{
			SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.turnTick, 1f, 1f);
			prevSFXAngle = newAngle;
		}


		float angle = Quaternion.Angle (prevRotation, transform.rotation);

		if(angle < 0) angle *= -1;
		// Every degree turned adds 0.2, so one full turn adds 72 points of energy.
		energy += angle * 0.2f;
		
		if(energy > 0)
			LevelController.Instance.scoreboard.DeductedScore = (int)energy;
    }

	/// <summary>
	/// Clears the motion state and energy but leaves the current rotation as it is.
	/// </summary>
	public void Reset()
	{
		rotationSpeed = 0;
		isDragging = false;
		isTouching = false;
		energy = 0;
	}
}
