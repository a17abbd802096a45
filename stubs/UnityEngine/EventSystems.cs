// Stand-in for UnityEngine.EventSystems, UnityEngine.UI's Button and UnityEngine.Events: a tap selects
// an object and sends pointer down, up and click to the nearest handler of each on it or its parents.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class PointerEventData
	{
		public GameObject selectedObject;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public class EventSystem : MonoBehaviour
	{
		public GameObject currentSelectedGameObject { get; private set; }

		/// <summary>A finger on the object; false when it is inactive or on a hidden canvas, where no tap can reach it.</summary>
		public bool Tap(GameObject target)
		{
			for (Transform t = target.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled)
					return false;
			if (!target.activeInHierarchy)
				return false;
			currentSelectedGameObject = target;
			var data = new PointerEventData(this) { selectedObject = target };
			Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
			return true;
		}

		static void Send<T>(GameObject target, Action<T> send)
		{
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				T handler = t.gameObject.GetComponent<T>();
				if (handler != null)
				{
					try { send(handler); }
					catch (Exception e) { Debug.LogException(e); }
					return;
				}
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour, EventSystems.IPointerClickHandler
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();

		public void OnPointerClick(EventSystems.PointerEventData eventData)
		{
			if (enabled)
				onClick.Invoke();
		}
	}
}
