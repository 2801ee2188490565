// Engine stand-in: UnityEngine.EventSystems: there is no pointer device; pointer events are
// made by code (a test, a debug tool) and routed to the handler interfaces by ExecuteEvents.
// The EventSystem knows a pointer is over UI while a pointer-down routed to a UI object has not
// been followed by its pointer-up.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }

		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> _systems = new List<EventSystem>();
		internal readonly HashSet<int> _pointersOverUI = new HashSet<int>();

		[SerializeField] int m_DragThreshold = 10;

		public static EventSystem current
		{
			get => _systems.Count > 0 ? _systems[_systems.Count - 1] : null;
			set
			{
				if (value == null)
					return;
				_systems.Remove(value);
				_systems.Add(value);
			}
		}

		public int pixelDragThreshold { get => m_DragThreshold; set => m_DragThreshold = value; }

		public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);

		public bool IsPointerOverGameObject(int pointerId) => _pointersOverUI.Contains(pointerId);

		protected override void OnEnable()
		{
			base.OnEnable();
			current = this;
		}

		protected override void OnDisable()
		{
			_systems.Remove(this);
			base.OnDisable();
		}
	}

	public class BaseEventData
	{
		readonly EventSystem _eventSystem;

		public BaseEventData(EventSystem eventSystem) => _eventSystem = eventSystem;

		internal EventSystem eventSystem => _eventSystem;
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId { get; set; } = -1;
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public InputButton button { get; set; }
		public int clickCount { get; set; }
		public bool dragging { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerEnter { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown((PointerEventData)e);
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp((PointerEventData)e);
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick((PointerEventData)e);
		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, e) => h.OnPointerEnter((PointerEventData)e);

		/// <summary>Calls the handler on every active, enabled component of `target` that implements T;
		/// true when there was one.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy)
				return false;
			// Unlike Unity's Execute, a down or up event also updates the event system's record of
			// pointers over UI; this happens before any handler runs, and even when no component
			// handles the event.
			TrackPointer(target, eventData, typeof(T));
			bool handled = false;
			foreach (var c in target.GetComponents<Component>())
			{
				if (!(c is T handler) || (c is Behaviour b && !b.isActiveAndEnabled))
					continue;
				handled = true;
				try
				{
					functor(handler, eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handled;
		}

		static void TrackPointer(GameObject target, BaseEventData eventData, Type handler)
		{
			if (!(eventData is PointerEventData p) || p.eventSystem == null || target.GetComponent<UIBehaviour>() == null)
				return;
			if (handler == typeof(IPointerDownHandler))
				p.eventSystem._pointersOverUI.Add(p.pointerId);
			else if (handler == typeof(IPointerUpHandler))
				p.eventSystem._pointersOverUI.Remove(p.pointerId);
		}
	}
}
