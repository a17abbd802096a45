// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour (life cycle, coroutines, Invoke),
// Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy)
				{
					if (value)
						b.Activate();
					else
						b.Deactivate();
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnableCalled, started;

		internal bool IsRunning { get { return awoken && enabledValue && !destroyed && gameObject.Live && gameObject.activeInHierarchy; } }

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			if (enabledValue && !onEnableCalled && !destroyed)
			{
				onEnableCalled = true;
				Engine.Call(this, "OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (onEnableCalled)
			{
				onEnableCalled = false;
				Engine.Call(this, "OnDisable");
			}
			StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				coroutine.done = true;
				return coroutine;
			}
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName, 0).Invoke(this, null));
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.done = true;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.root == routine))
				c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this))
				c.done = true;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>Runs to its first yield when started; the engine resumes it once what it yielded is over.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		Func<bool> ready = () => true;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Step()
		{
			while (!done)
			{
				if (!owner || !owner.gameObject.activeInHierarchy)
				{
					done = true;
					return;
				}
				if (!ready())
					return;
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					ready = () => true;
					continue;
				}
				object yielded = top.Current;
				int frame = Time.frameCount;
				float time = Time.time, realtime = Time.realtimeSinceStartup;
				switch (yielded)
				{
					case IEnumerator nested:
						stack.Push(nested);
						ready = () => true;
						break;
					case Coroutine other:
						ready = () => other.done;
						break;
					case WaitForSeconds wait:
						ready = () => Time.time >= time + wait.seconds;
						break;
					case WaitForSecondsRealtime wait:
						ready = () => Time.realtimeSinceStartup >= realtime + wait.seconds;
						break;
					// WaitForEndOfFrame falls into this case along with null and any other value,
					// so it resumes on the next frame; in Unity it resumes at the end of the frame
					// it was yielded in, after rendering.
					default:
						ready = () => Time.frameCount > frame;
						break;
				}
			}
		}
	}

	public enum Space { World, Self }

	/// <summary>Position, rotation and scale are kept as set: a parent does not move its children.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>
		/// worldPositionStays is ignored and only the parent and child lists change here; Unity
		/// adjusts the local values to keep the world placement when it is true, and keeps the
		/// local values so the object follows its new parent when it is false.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			parentValue?.children.Remove(this);
			parentValue = parent;
			parent?.children.Add(this);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
