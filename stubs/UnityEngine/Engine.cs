// Stand-in for the Unity engine's player loop (not the engine itself): the world of objects, scenes
// registered by the host, simulated frames and time, and the calls the engine makes into scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		public static TextWriter Out = Console.Out;
		/// <summary>Exceptions and errors logged since the last reset; a script's exception does not stop the loop, as in the engine.</summary>
		public static int errors;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
		internal static List<GameObject> building;
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string pendingScene;
		static AsyncOperation pendingOperation;

		/// <summary>The objects in the scenes, in the order they were made.</summary>
		public static GameObject[] Objects { get { return objects.ToArray(); } }

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		internal static AsyncOperation Load(string name)
		{
			if (!scenes.ContainsKey(name))
				throw new ArgumentException("Scene '" + name + "' is not registered");
			pendingScene = name;
			return pendingOperation = new AsyncOperation();
		}

		/// <summary>Runs one frame: the pending scene, Starts, Updates, OnGUI, coroutines and Invokes, then the destroys.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.Advance();
			AsyncOperation loaded = null;
			if (pendingScene != null)
				loaded = ActivateScene();
			foreach (MonoBehaviour b in Behaviours())
				if (b.IsRunning && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			if (loaded != null)
			{
				loaded.progress = 1f;
				loaded.isDone = true;
			}
			foreach (MonoBehaviour b in Behaviours())
				if (b.IsRunning && b.started)
					Call(b, "Update");
			foreach (MonoBehaviour b in Behaviours())
				if (b.IsRunning && b.started)
					Call(b, "OnGUI");
			foreach (Coroutine c in coroutines.ToArray())
				c.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (var invoke in invokes.ToArray())
				if (Time.time >= invoke.due && invokes.Remove(invoke) && invoke.owner)
					Call(invoke.owner, invoke.method);
			foreach (var action in later.Where(l => l.frame < Time.frameCount).ToArray())
			{
				later.Remove(action);
				action.action();
			}
			foreach (Object o in toDestroy.ToArray())
				DestroyNow(o);
			toDestroy.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--)
				Frame();
		}

		/// <summary>Destroys everything without calling into it and sets time and input back to the start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
				go.MarkDestroyed();
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			later.Clear();
			toDestroy.Clear();
			pendingScene = null;
			errors = 0;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Random.InitState(0);
			Social.Reset();
			Facebook.Unity.FB.Reset();
		}

		/// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			foreach (GameObject o in go.Hierarchy())
			{
				o.asset = true;
				objects.Remove(o);
			}
			return go;
		}

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());
		}

		static AsyncOperation ActivateScene()
		{
			string name = pendingScene;
			AsyncOperation operation = pendingOperation;
			pendingScene = null;
			foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.keep).ToArray())
				DestroyNow(root);
			building = new List<GameObject>();
			scenes[name]();
			List<GameObject> built = building;
			building = null;
			foreach (GameObject go in built)
				go.pendingAwake = false;
			foreach (GameObject go in built)
				go.ActivateComponents();
			return operation;
		}

		internal static void Later(Action action) { later.Add((Time.frameCount, action)); }

		internal static void DestroyLater(Object o)
		{
			if (o && !toDestroy.Contains(o))
				toDestroy.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o)
				return;
			if (o is GameObject go)
			{
				GameObject[] all = go.Hierarchy().ToArray();
				foreach (GameObject g in all)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
						b.Deactivate();
				foreach (GameObject g in all)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
						if (b.awoken)
							Call(b, "OnDestroy");
				go.transform.SetParent(null);
				foreach (GameObject g in all)
				{
					g.MarkDestroyed();
					objects.Remove(g);
				}
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					b.Deactivate();
					if (b.awoken)
						Call(b, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		/// <summary>Calls a method by name, private ones too, as the engine sends its messages; an exception is logged.</summary>
		internal static bool Call(object target, string name, params object[] args)
		{
			MethodInfo method = Find(target.GetType(), name, args.Length);
			if (method == null)
				return false;
			try
			{
				object result = method.Invoke(target, args);
				if (result is System.Collections.IEnumerator routine && target is MonoBehaviour b)
					b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = found;
		}
	}
}
