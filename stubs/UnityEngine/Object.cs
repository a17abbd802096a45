// Stand-in for UnityEngine.Object: a destroyed object equals null, Instantiate copies a hierarchy,
// Destroy acts at the end of the frame, DontDestroyOnLoad keeps a root across scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, map);
			if (!copy.pendingAwake)
				foreach (GameObject go in copy.Hierarchy())
					go.ActivateComponents();
			return (T)map[original];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = (copy as GameObject ?? (copy as Component).gameObject).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, source.transform.GetType());
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.position = source.transform.position;
			go.transform.rotation = source.transform.rotation;
			go.transform.localScale = source.transform.localScale;
			if (go.transform is RectTransform rect)
				rect.anchoredPosition = ((RectTransform)source.transform).anchoredPosition;
			go.transform.SetParent(parent);
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b)
					((Behaviour)n).enabledValue = b.enabledValue;
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children.ToArray())
				Clone(child.gameObject, go.transform, map);
			return go;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
						yield return f;
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, Map(f.GetValue(from), map));
		}

		static object Map(object value, Dictionary<object, object> map)
		{
			// A null stays null in the copy; Unity's serializer keeps no null for fields of a
			// serializable class, or for arrays and lists, so its copy gets an empty instance
			// there.
			if (value == null)
				return null;
			if (map.TryGetValue(value, out object mapped))
				return mapped;
			if (value is Object)
				return value;
			Type t = value.GetType();
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)value)
					list.Add(Map(e, map));
				return list;
			}
			if (IsSerializableClass(t))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// A reference type of any other kind, such as a dictionary, ends up shared between
			// original and copy; Unity does not serialize such fields, so its copy keeps what the
			// copy's own construction gave.
			return value;
		}

		public static void Destroy(Object obj) { Engine.DestroyLater(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = (target as GameObject ?? (target as Component).gameObject).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}

		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
