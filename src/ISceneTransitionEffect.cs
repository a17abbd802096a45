/// <summary>
/// Contract for one settable float, AnimateOutTime, and nothing else.
/// </summary>
public interface ISceneTransitionEffect
{
	float AnimateOutTime { get; set; }
}
