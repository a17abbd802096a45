/// <summary>
/// The level data the game's server would send; with no server it reads the shipped file.
/// </summary>
public class XMLServerData : XMLData
{
}
