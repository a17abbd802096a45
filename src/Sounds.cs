/*
 * A set of audio clips held in the scene and assigned in the Inspector, reached through a static
 * Instance.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {
	private static Sounds _instance = null;
	public static Sounds Instance{ 
		get{ 
			// The scene is searched on first access. If no Sounds exists, the result stays null
			// and the search repeats on every later access.
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(Sounds)) as Sounds;
			}
			return _instance;
		}
	}

	public AudioClip turnTick;
	public AudioClip brickDisappear;
	public AudioClip brickReappear;
	public AudioClip brickLightOut;
	public AudioClip brickLightToggle;
	public AudioClip playerBounce;
	public AudioClip playerDie;
	public AudioClip playerRespawn;
	public AudioClip levelComplete;
	public AudioClip levelNewHighScore;


	public AudioClip UIButtonGeneralClick;
	public AudioClip UILevelSelect;
	public AudioClip UILevelStart;
	public AudioClip UILevelContinue;
	public AudioClip UILevelPause;
	public AudioClip UIScoreTotalCountUp;
	public AudioClip[] BGM;
}
