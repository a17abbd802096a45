// Stand-in for UnityEngine.GameObject: components, activation with the life cycle it starts, lookups
// and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool asset;
		internal bool keep;
		internal bool pendingAwake;
		public int layer;

		/// <summary>With typeof(RectTransform) among the types, the object's transform is a RectTransform.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			pendingAwake = Engine.building != null;
			Engine.objects.Add(this);
			Engine.building?.Add(this);
			foreach (Type t in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform)))
				AddComponent(t);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			if (c is Transform t)
				transform = t;
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Hierarchy())
					yield return g;
		}

		internal bool Live { get { return !asset && !pendingAwake && !destroyed; } }

		internal void ActivateComponents()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				if (Live && activeInHierarchy)
					b.Activate();
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			GameObject[] all = Hierarchy().ToArray();
			bool[] before = all.Select(g => g.activeInHierarchy).ToArray();
			activeSelfValue = value;
			for (int i = 0; i < all.Length; i++)
			{
				if (!all[i].Live || before[i] == all[i].activeInHierarchy)
					continue;
				if (value)
					all[i].ActivateComponents();
				else
					foreach (MonoBehaviour b in all[i].components.OfType<MonoBehaviour>().ToArray())
						b.Deactivate();
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the required components first; null list, array and serializable fields are created empty, as the engine's serializer leaves them.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => r.type.IsInstanceOfType(c)))
					AddComponent(r.type);
			var component = (Component)Activator.CreateInstance(type, true);
			foreach (var f in SerializedFields(type))
			{
				if (f.GetValue(component) != null)
					continue;
				Type t = f.FieldType;
				if (t.IsArray)
					f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
				else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsSerializableClass(t))
					f.SetValue(component, Activator.CreateInstance(t, true));
			}
			Attach(component);
			if (component is MonoBehaviour b && Live && activeInHierarchy)
				b.Activate();
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Itself first, then its active children.</summary>
		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static GameObject Find(string name)
		{
			// Only an exact name match counts here; Unity also accepts a path of names joined by
			// slashes, which finds nothing in this stub.
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		/// <summary>Calls the named method, private ones too, on every component that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no component has is skipped silently here, while Unity's default
			// SendMessage logs an error when nothing receives the message.
			foreach (Component c in components.ToArray())
				if (!Engine.Call(c, methodName, value))
					Engine.Call(c, methodName);
		}
	}
}
