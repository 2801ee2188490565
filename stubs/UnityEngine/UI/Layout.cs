// Engine stand-in: UnityEngine.UI layout and scrolling components: they hold their settings;
// no layout pass runs. ScrollRect keeps its scroll position and raises onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		[SerializeField] float m_MinHeight = -1f;
		[SerializeField] float m_PreferredWidth = -1f;
		[SerializeField] float m_PreferredHeight = -1f;
		[SerializeField] float m_FlexibleWidth = -1f;

		public float minHeight { get => m_MinHeight; set => m_MinHeight = value; }
		public float preferredWidth { get => m_PreferredWidth; set => m_PreferredWidth = value; }
		public float preferredHeight { get => m_PreferredHeight; set => m_PreferredHeight = value; }
		public float flexibleWidth { get => m_FlexibleWidth; set => m_FlexibleWidth = value; }
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] RectOffset m_Padding = new RectOffset();
		[SerializeField] TextAnchor m_ChildAlignment;

		public RectOffset padding { get => m_Padding; set => m_Padding = value; }
		public TextAnchor childAlignment { get => m_ChildAlignment; set => m_ChildAlignment = value; }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] float m_Spacing;
		[SerializeField] bool m_ChildForceExpandWidth = true;

		public float spacing { get => m_Spacing; set => m_Spacing = value; }
		public bool childForceExpandWidth { get => m_ChildForceExpandWidth; set => m_ChildForceExpandWidth = value; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] Vector2 m_Spacing;
		[SerializeField] int m_ConstraintCount = 2;

		public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
		public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
		public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = Math.Max(1, value); }
	}

	/// <summary>
	/// Mask, CanvasScaler and GraphicRaycaster have empty bodies here, while in Unity they clip
	/// children, scale the canvas and raycast its graphics.
	/// </summary>
	public class Mask : UIBehaviour
	{
	}

	public class CanvasScaler : UIBehaviour
	{
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] Scrollbar m_HorizontalScrollbar;
		[SerializeField] Scrollbar m_VerticalScrollbar;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		Vector2 _normalized = new Vector2(0f, 1f);
		bool _dragging;

		public RectTransform content { get => m_Content; set => m_Content = value; }
		public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
		public bool vertical { get => m_Vertical; set => m_Vertical = value; }
		public Scrollbar horizontalScrollbar { get => m_HorizontalScrollbar; set => m_HorizontalScrollbar = value; }
		public Scrollbar verticalScrollbar { get => m_VerticalScrollbar; set => m_VerticalScrollbar = value; }
		public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public Vector2 velocity { get; set; }

		public Vector2 normalizedPosition
		{
			get => _normalized;
			// Unity derives this from the content's place in the viewport and raises
			// onValueChanged in LateUpdate; here a stored, clamped value raises it at once, and
			// only on a change.
			set
			{
				var v = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
				if (v == _normalized)
					return;
				_normalized = v;
				if (m_HorizontalScrollbar != null)
					m_HorizontalScrollbar.value = v.x;
				if (m_VerticalScrollbar != null)
					m_VerticalScrollbar.value = v.y;
				m_OnValueChanged.Invoke(v);
			}
		}

		public float horizontalNormalizedPosition
		{
			get => _normalized.x;
			set => normalizedPosition = new Vector2(value, _normalized.y);
		}

		public float verticalNormalizedPosition
		{
			get => _normalized.y;
			set => normalizedPosition = new Vector2(_normalized.x, value);
		}

		public void StopMovement() => velocity = Vector2.zero;

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive())
				_dragging = true;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!_dragging || m_Content == null)
				return;
			// Unity moves the content by the drag delta; here the delta is scaled by the content
			// size, so a drag of 50 to the right over width 500 lowers x by 0.1.
			var size = m_Content.rect;
			float dx = m_Horizontal && size.width > 0f ? -eventData.delta.x / size.width : 0f;
			float dy = m_Vertical && size.height > 0f ? -eventData.delta.y / size.height : 0f;
			normalizedPosition = new Vector2(_normalized.x + dx, _normalized.y + dy);
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
				_dragging = false;
		}
	}
}
