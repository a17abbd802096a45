/*
 * Drives the player ball: a respawn coroutine that resets its physics and blinks its sprite, a
 * per-frame spin that follows horizontal movement, and an out-of-bounds report to the level
 * controller. Hide disables the collider, sprite and trail, and Respawn turns all three back on.
 * Awake must run before either method, because both use the cached body and trail.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour 
{
	Rigidbody2D rb;
	TrailRenderer tr;
	public GameObject sprite;
	Vector2 prevPos;

	public bool isKillable = true;


	void Awake () 
	{
		rb = GetComponent<Rigidbody2D>();
		tr = GetComponentInChildren<TrailRenderer>();
	}

	public void Respawn(float yPos)
	{
		StartCoroutine(RespawnCoroutine(yPos));
	}



	/// <summary>
	/// Keeps the ball kinematic with zero velocity through about 0.4 s of blinking, so it cannot
	/// fall while the player sees it reappear. It then restores physics and the collider. The trail
	/// length shrinks with gravity: a gravityScale of 1 gives 0.5 - 0.25 = 0.25 s, and 2 gives 0 s.
	/// </summary>
	IEnumerator RespawnCoroutine(float yPos)
	{
		tr.enabled = false;
		transform.position = new Vector2(0.0f, yPos);
		rb.velocity = Vector2.zero;
		rb.isKinematic = true;
		// The sound and particles play only during a level, so respawning in other game states
		// stays silent.
		if(Game.Controller.GameState == GameState.LEVEL)
		{
			SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.playerDie, 1f, 1f);
			VFXParticles.Instance.Spawn(VFXParticles.Instance.playerRespawn, transform.position, Color.white);
		}

		yield return new WaitForSeconds(0.1f);
		sprite.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		sprite.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		sprite.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		sprite.SetActive(true);
		
		tr.enabled = true;
		rb.isKinematic = false;
		GetComponent<CircleCollider2D>().enabled = true;
		tr.time = 0.5f - (rb.gravityScale * 0.25f);

		yield return null;
	}


	void Update ()
	{
		// A positive value means the ball moved left since the last frame. Times 10, a shift of
		// 0.1 units spins it 1 degree, so it appears to roll.
		float val = prevPos.x - transform.position.x;
		prevPos = transform.position;

		transform.Rotate(Camera.main.transform.forward * (val * 10), Space.World);
	}


	/// <summary>
	/// The only trigger is the out-of-bounds area below the ring.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		// Reports for any trigger it enters, whatever the other collider is.
		LevelController.Instance.BallOutOfBounds();
	}


	public void Hide()
	{
		GetComponent<CircleCollider2D>().enabled = false;
		sprite.SetActive(false);
		tr.enabled = false;

	}


}
