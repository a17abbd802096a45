/*
 * Runs one ring brick, whose Level data decides how it reacts each time the ball leaves contact.
 * The brick can light up, toggle off, vanish and reappear, or dim again after a timer. It keeps
 * LevelController's touched and active counters in step with its own flags. Reset and
 * OnLevelCleared stop the two stored coroutines, so no old timer changes a brick after a restart
 * or a win.
 */
using UnityEngine;
using System.Collections;
using static XMLData;

public class Brick : MonoBehaviour 
{
	public Level xmlData;
	public bool touched = false;
	public bool active = false;

	public SpriteRenderer sr;
	Coroutine lightOutCountCoroutine;
	Coroutine explodeCoroutine;


	void Start()
	{
		sr = GetComponentInChildren<SpriteRenderer>();
	}



	/// <summary>
	/// Uses exit rather than enter, so the bounce sound and every state change happen once per
	/// bounce, as the ball leaves.
	/// </summary>
	void OnCollisionExit2D(Collision2D coll)
	{

		SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.playerBounce, 1f, 1f);
		if(!touched)
		{
			touched = true;
			LevelController.Instance.touchedBricks++;
			VFXParticles.Instance.Spawn(VFXParticles.Instance.brickFirstTouched, coll.contacts[0].point, Color.white);
			VFXParticles.Instance.Spawn(VFXParticles.Instance.brickBlackGrains, coll.contacts[0].point, Color.white);
			ParticleSystem ps = VFXParticles.Instance.Spawn(VFXParticles.Instance.brickGlitter, transform.position, Color.white);
			// The glitter is parented to the brick so that Reset finds it with
			// GetComponentsInChildren and destroys it.
			ps.transform.SetParent(transform);
			ps.transform.rotation = transform.rotation;
		}

		if(!active)
		{
			sr.color = Color.white;
			active = true;
			LevelController.Instance.activeBricks++;
		}
		else if(xmlData.Toggles)
		{
			SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.brickLightToggle, 1f, 1f);
			sr.color = new Color(1,1,1,0.25f);
			active = false;
			LevelController.Instance.activeBricks--;
			if(lightOutCountCoroutine != null)
			{
				StopCoroutine(lightOutCountCoroutine);
			}
		}


		if(xmlData.Disappears)
		{
			explodeCoroutine = StartCoroutine(ExplodeCoroutine());
		}

		// Each hit on a lit brick restarts the countdown, so hitting it again delays the light
		// going out.
		if(active && !xmlData.Disappears && xmlData.LightOutTime > 0)
		{
			if(lightOutCountCoroutine != null)
			{
				StopCoroutine(lightOutCountCoroutine);
			}
			lightOutCountCoroutine = StartCoroutine(LightOutCountCoroutine());
		}		

	}

	void ApplyDamage(int value)
	{

	}


	/// <summary>
	/// After LightOutTime seconds the brick is counted as inactive. It then flickers five times at
	/// 0.05 s steps and ends dimmed at 25% alpha.
	/// </summary>
	IEnumerator LightOutCountCoroutine()
	{		

		yield return new WaitForSeconds(xmlData.LightOutTime);

		active = false;
		LevelController.Instance.activeBricks--;
		SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.brickLightOut, 1f, 1f);
		sr.color = new Color(1,1,1,0.25f);
		yield return new WaitForSeconds(0.05f);
		SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.brickLightOut, 1f, 1f);
		sr.color = Color.white;
		yield return new WaitForSeconds(0.05f);
		SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.brickLightOut, 1f, 1f);
		sr.color = new Color(1,1,1,0.25f);
		yield return new WaitForSeconds(0.05f);
		SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.brickLightOut, 1f, 1f);
		sr.color = Color.white;
		yield return new WaitForSeconds(0.05f);
		SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.brickLightOut, 1f, 1f);
		sr.color = new Color(1,1,1,0.25f);

		yield return null;
	}


	IEnumerator ExplodeCoroutine()
	{
		// The collider is turned off first so the ball passes through during the 0.1 s before the
		// sprite hides. The active flag and counter are left unchanged.
		GetComponent<BoxCollider2D>().enabled = false;


		yield return new WaitForSeconds(0.1f);
		sr.enabled = false;

		if(xmlData.ReappearTime > 0)
		{
			yield return new WaitForSeconds(xmlData.ReappearTime);
			GetComponent<BoxCollider2D>().enabled = true;
			sr.enabled = true;
		}

		yield return null;
	}

	/// <summary>
	/// Restores the unlit dark colour and clears the flags but leaves LevelController's counters
	/// alone. The caller is expected to reset those.
	/// </summary>
	public void Reset()
	{
		if(lightOutCountCoroutine != null)
		{
			StopCoroutine(lightOutCountCoroutine);
		}

		if(explodeCoroutine != null)
		{
			StopCoroutine(explodeCoroutine);
		}
		
		sr.color = new Color32(5,14,48,255);
		sr.enabled = true;
		GetComponent<BoxCollider2D>().enabled = true;
		touched = false;
		active = false;

		ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
		Debug.Log(systems.Length);
		foreach(ParticleSystem c in systems)
		{
			c.Stop();
			Destroy(c.gameObject);
		}
		
	}

	public void OnLevelCleared()
	{
		if(lightOutCountCoroutine != null)
		{
			StopCoroutine(lightOutCountCoroutine);
		}
		if(explodeCoroutine != null)
		{
			StopCoroutine(explodeCoroutine);
		}
	}
}
