/// <summary>
/// START shows GlobalMenu's canvas, and LEVEL hides it for play.
/// </summary>
public enum GameState
{
	START,
	LEVEL
}
