/*
 * Moves its GameObject along the points of one or more PathDefinitions with LeanTween, one tween
 * per segment. Start places it on the starting point and, if autoPlay is set, schedules
 * MoveToTarget; TriggerStart schedules it on demand. MoveToTarget reads and advances the shared
 * index, direction and loopIndex fields, and the tween completion callbacks raise OnTargetUpdate
 * and call it again. At a path end, playmode decides whether to wait and turn back, jump to the
 * next defined loop, or, for Once, stop.
 */
using UnityEngine;
using System;

public class FollowPath : MonoBehaviour, ITriggerable 
{
	public bool autoPlay = true;

	public PlayMode playmode;

	public int startIndex;

	public enum PlayMode
	{
		Once,
		Loop,
		PingPong
	}

	[Serializable]
	public class DefinedLoops
	{
		public PathDefinition pathDefinition;
		public float pingPongDelayFromStart;
		public float pingPongDelayFromEnd;
		public float timeToEnd = 1f;
		public float timeToStart = 1f;
		public LeanTweenType easeFromStart = LeanTweenType.easeInSine;
		public LeanTweenType easeToStart = LeanTweenType.easeOutSine;
		public LeanTweenType easeToEnd = LeanTweenType.easeOutSine;
		public LeanTweenType easeFromEnd = LeanTweenType.easeInSine;

	}
	/// <summary>
	/// Starts with one entry so a new component has a loop to fill in.
	/// </summary>
	public DefinedLoops[] definedLoops = new DefinedLoops[]{new DefinedLoops()};

	/// <summary>
	/// Index of the point being moved to. It starts at 1 so the first tween runs from point 0 to
	/// point 1.
	/// </summary>
	private int index = 1;
	/// <summary>
	/// Selects the definedLoops entry in use.
	/// </summary>
	private int loopIndex = 0;
	/// <summary>
	/// +1 while heading to the last point, -1 while heading back to point 0.
	/// </summary>
	private int direction = 1;

	public int additionalInstances = 0;
	public enum Rotation
	{
		OFF, 
		ROTATE_2D_AXIS,
		ROTATE_3D_AXIS
	}
	public Rotation rotate;
	public float rotationTime = 0f;

	public event OnTargetUpdateHandler OnTargetUpdate;

	
	void Awake()
	{

	}
	
	void Start () 
	{
		if(additionalInstances > 0)
		{
			for(int i = 0; i < additionalInstances; i++)
			{
				GameObject go = Instantiate(this.gameObject);

				FollowPath followPath = go.GetComponent<FollowPath>();
				// Start runs on the copy after Instantiate returns, so zeroing this first stops
				// each copy from spawning copies of its own.
				followPath.additionalInstances = 0;

				int n = 0;
				float loopDuration = 0f;
				//sum up the duration of each loop
				foreach(FollowPath.DefinedLoops definedLoop in definedLoops)
				{
					loopDuration += definedLoop.timeToEnd;
				}

				//match starting delays based on instances;
				foreach(FollowPath.DefinedLoops definedLoop in definedLoops)
				{
					// Spreads the copies evenly over the summed timeToEnd; with timeToEnd 3 and
					// two extra instances, part is 1 and the copies wait 1 and 2 seconds.
					float part = loopDuration / (additionalInstances+1);
					followPath.definedLoops[n].pingPongDelayFromStart = part * (i+1);
					n++;
				}
			}
		}

		//check if we have pathdefintions
		if(definedLoops.Length == 0)
		{
			Debug.LogWarning("FollowPath.cs: There are no defined loops. Define at least one by setting defined loop array size to 1");
			return;
		}

		//check if the first loop has a path definition
		if(definedLoops[0].pathDefinition == null)
		{
			Debug.LogWarning("FollowPath.cs: PathDefinition is missing");
			return;
		}

		//make sure we have a path set
		if(definedLoops[0].pathDefinition.path.Count < 2)
		{
			Debug.LogWarning("FollowPath.cs: PathDefinition only has one point");
			return;
		}

		//check start index
		if(startIndex >= definedLoops[0].pathDefinition.path.Count)
		{
			// A too-large startIndex is clamped to the last point.
			startIndex = definedLoops[0].pathDefinition.path.Count - 1;
		}

		//move to starting point
		transform.position = definedLoops[0].pathDefinition.path[startIndex].position;

		//start moving to target
		if(autoPlay)
		{
			// Invoke defers the call, so index is set below before MoveToTarget reads it.
			Invoke("MoveToTarget", definedLoops[0].pingPongDelayFromStart);
			index = startIndex + 1;
		}
	}
	
	void Update () 
	{
	}

	/// <summary>
	/// Unlike Start, this does not first move the object to the startIndex point.
	/// </summary>
	public void TriggerStart()
	{
		Invoke("MoveToTarget", definedLoops[0].pingPongDelayFromStart);
		index = startIndex + 1;
	}

	/// <summary>
	/// Moves to target.
	/// </summary>
	private void MoveToTarget()
	{
		PathDefinition pathDefinition = definedLoops[loopIndex].pathDefinition;

		if(pathDefinition == null)
		{
			Debug.LogWarning("FollowPath.cs: PathDefinition is missing");
			return;
		}
		
		if(pathDefinition.path.Count < 2)
		{
			Debug.LogWarning("FollowPath.cs: PathDefinition only has one point");
			return;
		}

		//distance to the new target
		float distance = Vector3.Distance(pathDefinition.path[index + (direction * -1)].position, pathDefinition.path[index].position);

		//calculate the new time to get there 
		float time = direction == 1 ? definedLoops[loopIndex].timeToEnd : definedLoops[loopIndex].timeToStart;
		// Each segment gets its share of the loop time by length; with timeToEnd 4, a total path
		// of 10 and a segment of 2.5, the tween lasts 1 second.
		float duration = time * distance / (pathDefinition.Distance);

		// Points from the target back toward the point being left.
		Vector3 targetVector = (pathDefinition.path[index + (direction * -1)].position) -  pathDefinition.path[index].position;
		Quaternion lookRotation = Quaternion.LookRotation(targetVector);
		if(rotate == Rotation.ROTATE_2D_AXIS)
		{
			lookRotation.y = lookRotation.z;
			lookRotation.x = 0f;
			lookRotation.y = 0f;
		}

		if(rotate != Rotation.OFF)
		{
			// A negative rotationTime neither tweens nor snaps, so the rotation is left unchanged.
			if(rotationTime > 0)
			{
				LeanTween.rotate(gameObject, lookRotation.eulerAngles, rotationTime);
			}

			if(rotationTime == 0)
			{
				gameObject.transform.rotation = lookRotation;
			}
		}

		//test if this is a start target
		if(index == 0)
		{
			if(OnTargetUpdate != null)
				OnTargetUpdate(FollowPathTargetInfo.START_TARGET);

			// The ease used depends on whether point 0 is being left or approached.
			LeanTweenType easeType = direction == 1 ? definedLoops[loopIndex].easeFromStart : definedLoops[loopIndex].easeToStart;

			LeanTween.move(this.gameObject, pathDefinition.path[index].position, duration)
				.setEase(easeType)
				.setOnComplete(OnMoveToStartTargetComplete);
		}

		//test if this is end target
		if(index == pathDefinition.path.Count - 1)
		{
			// After this tween starts, direction flips and the step below turns index back inward;
			// with three points, index 2 becomes 1.
			if(OnTargetUpdate != null)
				OnTargetUpdate(FollowPathTargetInfo.END_TARGET);

			LeanTweenType easeType = direction == 1 ? definedLoops[loopIndex].easeToEnd : definedLoops[loopIndex].easeFromEnd;

			LeanTween.move(this.gameObject, pathDefinition.path[index].position, duration)
				.setEase(easeType)
				.setOnComplete(OnMoveToEndTargetComplete);
		}

		//test if this is start or end target
		if(index == 0 || index == pathDefinition.path.Count - 1)
		{
			//change direction
			direction *= -1;
		}else{
			//else this is a mid target
			if(OnTargetUpdate != null)
				OnTargetUpdate(FollowPathTargetInfo.MIDDLE_TARGET);

			// Middle segments use LeanTween's default ease.
			LeanTween.move(this.gameObject, pathDefinition.path[index].position, duration)
				.setOnComplete(OnMoveToMidTargetComplete);
		}

		//next target
		index += direction;
	}

	/// <summary>
	/// Raises the reach mid target event.
	/// </summary>
	private void OnMoveToMidTargetComplete()
	{
		if(OnTargetUpdate != null)
			OnTargetUpdate(FollowPathTargetInfo.MIDDLE_COMPLETE);

		MoveToTarget();
	}

	/// <summary>
	/// Raises the reach end target event.
	/// </summary>
	private void OnMoveToEndTargetComplete()
	{
		if(OnTargetUpdate != null)
			OnTargetUpdate(FollowPathTargetInfo.END_COMPLETE);

		switch(playmode)
		{
			case PlayMode.PingPong :
				// Waits the end delay, then heads back along the path using the already flipped
				// direction and index.
				Invoke("MoveToTarget", definedLoops[loopIndex].pingPongDelayFromEnd);
				break;
			case PlayMode.Loop :
				// Wraps to the first entry after the last.
				loopIndex = (loopIndex < definedLoops.Length - 1) ? loopIndex + 1 : 0;
				index = 1;
				direction = 1;
				// Jumps straight to the new path's first point, since index 1 and direction 1
				// assume the object starts there.
				transform.position = definedLoops[loopIndex].pathDefinition.path[0].position;
				MoveToTarget();
				break;
		}

	}

	/// <summary>
	/// Raises the reach start target event.
	/// </summary>
	private void OnMoveToStartTargetComplete()
	{		
		if(OnTargetUpdate != null)
			OnTargetUpdate(FollowPathTargetInfo.START_COMPLETE);

		// Only loopIndex moves on; index and direction carry over from the path just finished.
		loopIndex = (loopIndex < definedLoops.Length - 1) ? loopIndex + 1 : 0;


			Invoke("MoveToTarget", definedLoops[loopIndex].pingPongDelayFromStart);

	}
}
