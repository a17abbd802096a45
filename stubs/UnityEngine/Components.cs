// Stand-in for the engine's built-in components. Nothing renders, simulates physics or plays sound:
// these hold their fields; the Camera maps world and screen orthographically.
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5f;

		/// <summary>The first active camera.</summary>
		public static Camera main
		{
			// Any enabled Camera on an active object qualifies, taken in creation order; Unity's
			// Camera.main takes only an enabled camera tagged MainCamera.
			get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z + position.z);
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public sealed class CircleCollider2D : Collider2D { }

	public sealed class BoxCollider2D : Collider2D { }

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public ContactPoint2D[] contacts = new ContactPoint2D[0];
	}

	public class Renderer : Behaviour { }

	public sealed class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public sealed class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public void Stop() { }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}

	public sealed class Canvas : Behaviour { }

	public sealed class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
	}

	public class Material : Object { }

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Playing never ends here, even for a clip without loop, and PlayOneShot changes nothing;
		/// in Unity isPlaying turns false when a non-looping clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	/// <summary>The Android device: each call is logged and answered.</summary>
	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + className + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			return typeof(T) == typeof(bool) ? (T)(object)true : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.Audio
{
	public sealed class AudioMixerGroup : Object { }

	/// <summary>Keeps the values set on it.</summary>
	public sealed class AudioMixer : Object
	{
		readonly System.Collections.Generic.Dictionary<string, float> values = new System.Collections.Generic.Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}
}
