/*
 * Runtime game state shared across scenes: game-over, cleared and PR-build flags, the level in
 * play (-1 for none), and the score gain from the last improved clear.
 */
using UnityEngine;

public class GameModel : SimpleFramework.GameModel
{
	public bool gameOver = true;
	public bool PRBuild = false;
	public bool levelCleared = false;
	public int levelPlaying = -1;
	public int scoreImprovement = 0;

	private static GameModel instance;
	/// <summary>
	/// Finds an existing GameModel or creates one on first access. Start then keeps that object
	/// alive across scene loads.
	/// </summary>
	public static GameModel Instance {
		get {
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(GameModel)) as GameModel;
			}
			if(instance == null)
			{
				GameObject go = new GameObject("GameModel"); 
				instance = go.AddComponent<GameModel>();
			}
			return instance;
		}
	}

	void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update ()
	{
	
	}
}
