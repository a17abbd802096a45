/// <summary>
/// Start, middle and end, each as a target and then its completion. OnTargetUpdateHandler receives
/// one of these.
/// </summary>
public enum FollowPathTargetInfo
{
	START_TARGET,
	START_COMPLETE,
	MIDDLE_TARGET,
	MIDDLE_COMPLETE,
	END_TARGET,
	END_COMPLETE
}

public delegate void OnTargetUpdateHandler(FollowPathTargetInfo info);
