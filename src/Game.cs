/*
 * Static access point for the single GameController, which also holds shared app settings and a
 * shutdown flag.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	public static bool isShuttingDown = false;
	public static SimpleFramework.AppSettings appSettings;

	private static GameController controller;
	/// <summary>
	/// On first use it finds a GameController in the scene. If there is none, it creates a
	/// GameObject with one, and then caches the result.
	/// </summary>
	public static GameController Controller {
		get {
			if(controller == null)
			{
				controller = FindObjectOfType(typeof(GameController)) as GameController;
			}
			if(controller == null)
			{
				GameObject go = new GameObject("GameController"); 
				controller = go.AddComponent<GameController>();
			}
			return controller;
		}
	}

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
