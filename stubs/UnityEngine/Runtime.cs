// Stand-in for the engine's runtime services: simulated Time, a 1080 x 1920 portrait Screen,
// Application (scene loading, URLs, the save folder), Input set by the host, Debug printing and
// Resources read from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A fixed unscaled step of 1/60 s a frame; deltaTime is that times timeScale.</summary>
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			realtimeSinceStartup += unscaledDeltaTime;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static int sleepTimeout;
		public static Resolution currentResolution { get { return new Resolution { width = 1080, height = 1920 }; } }
		public static ScreenOrientation orientation { get { return height >= width ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		internal static void Reset() { SetResolution(1080, 1920, true); }

		static Screen() { Reset(); }
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		static string dataPath = Path.Combine(AppContext.BaseDirectory, "persistent");

		/// <summary>Created when read, as the engine's folder always exists; the host and the tests may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>The scene is built on the next frame; the operation is done once its objects have started.</summary>
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.Load(name); }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public enum KeyCode { None, Escape, P }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The host sets the input for the next frame; a key press lasts one frame and is released on the next.</summary>
	public static class Input
	{
		public static bool multiTouchEnabled = true;
		static Vector3 nextMouse, previousMouse;
		static bool nextHeld, held, wasHeld;
		static readonly List<KeyCode> nextKeys = new List<KeyCode>();
		static KeyCode[] down = new KeyCode[0], up = new KeyCode[0];
		static Touch[] nextTouches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];

		public static void SetMouse(Vector3 position, bool buttonHeld)
		{
			nextMouse = position;
			nextHeld = buttonHeld;
		}

		public static void SetTouches(params Touch[] touches) { nextTouches = touches; }

		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		internal static void Advance()
		{
			previousMouse = mousePosition;
			mousePosition = nextMouse;
			wasHeld = held;
			held = nextHeld;
			up = down;
			down = nextKeys.ToArray();
			nextKeys.Clear();
			touches = nextTouches;
			nextTouches = new Touch[0];
		}

		internal static void Reset()
		{
			nextMouse = previousMouse = mousePosition = Vector3.zero;
			nextHeld = held = wasHeld = false;
			nextKeys.Clear();
			down = up = new KeyCode[0];
			touches = nextTouches = new Touch[0];
		}

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>"Mouse X" and "Mouse Y": the pointer's movement this frame, at the engine's default sensitivity of 0.1.</summary>
		public static float GetAxis(string axisName)
		{
			Vector3 delta = mousePosition - previousMouse;
			return (axisName == "Mouse X" ? delta.x : axisName == "Mouse Y" ? delta.y : 0f) * 0.1f;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Engine.Out.WriteLine(message); }
		public static void LogWarning(object message) { Engine.Out.WriteLine("Warning: " + message); }

		public static void LogError(object message)
		{
			Engine.errors++;
			Engine.Out.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception) { LogError(exception); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		/// <summary>A TextAsset from a file under Resources/ beside the program; another type is a blank placeholder named after the path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file == null)
				return null;
			Object asset = systemTypeInstance == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SelectionBase : Attribute { }

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
