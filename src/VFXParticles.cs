using UnityEngine;

/// <summary>
/// Spawns the level's particle effects as its own children, so a level reset can clear them.
/// </summary>
public class VFXParticles : MonoBehaviour
{
	public ParticleSystem brickFirstTouched;
	public ParticleSystem brickBlackGrains;
	public ParticleSystem brickGlitter;
	public ParticleSystem playerRespawn;
	public ParticleSystem confetti;

	private static VFXParticles instance;
	public static VFXParticles Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType(typeof(VFXParticles)) as VFXParticles;
			return instance;
		}
	}

	public ParticleSystem Spawn(ParticleSystem prefab, Vector3 position, Color color)
	{
		ParticleSystem ps = Instantiate(prefab, position, Quaternion.identity);
		ps.transform.SetParent(transform);
		ps.startColor = color;
		return ps;
	}

	public void RemoveAllParticleChildren()
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}
}
