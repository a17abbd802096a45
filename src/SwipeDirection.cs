/// <summary>
/// Swipe directions. NULL is zero, so it is the default value.
/// </summary>
public enum SwipeDirection
{
	NULL,
	UP,
	DOWN,
	LEFT,
	RIGHT
}
