// Engine stand-in: UnityEngine.RectTransform: the layout rectangle of a UI object (anchors,
// pivot, size), held as state; no layout pass runs.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		internal Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
		internal Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
		internal Vector2 _sizeDelta = new Vector2(100f, 100f);
		internal Vector2 _pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		internal override void CopyStateFrom(Transform other)
		{
			base.CopyStateFrom(other);
			if (other is RectTransform r)
			{
				_anchorMin = r._anchorMin;
				_anchorMax = r._anchorMax;
				_sizeDelta = r._sizeDelta;
				_pivot = r._pivot;
			}
		}

		public Vector2 anchorMin { get => _anchorMin; set => _anchorMin = value; }
		public Vector2 anchorMax { get => _anchorMax; set => _anchorMax = value; }
		public Vector2 sizeDelta { get => _sizeDelta; set => _sizeDelta = value; }
		public Vector2 pivot { get => _pivot; set => _pivot = value; }

		Rect ParentRect => _parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

		/// <summary>Where the anchors put the pivot in the parent's space when anchoredPosition is zero.</summary>
		Vector2 AnchorReference
		{
			get
			{
				var pr = ParentRect;
				float ax = _anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x;
				float ay = _anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y;
				return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
			}
		}

		public Vector2 anchoredPosition
		{
			get
			{
				var r = AnchorReference;
				return new Vector2(_localPosition.x - r.x, _localPosition.y - r.y);
			}
			set
			{
				var r = AnchorReference;
				_localPosition = new Vector3(value.x + r.x, value.y + r.y, _localPosition.z);
			}
		}

		public Rect rect
		{
			get
			{
				var pr = ParentRect;
				float w = pr.width * (_anchorMax.x - _anchorMin.x) + _sizeDelta.x;
				float h = pr.height * (_anchorMax.y - _anchorMin.y) + _sizeDelta.y;
				return new Rect(-_pivot.x * w, -_pivot.y * h, w, h);
			}
		}

		public Vector2 offsetMin
		{
			get
			{
				var a = anchoredPosition;
				return new Vector2(a.x - _sizeDelta.x * _pivot.x, a.y - _sizeDelta.y * _pivot.y);
			}
			set
			{
				var max = offsetMax;
				_sizeDelta = new Vector2(max.x - value.x, max.y - value.y);
				anchoredPosition = new Vector2(value.x + _sizeDelta.x * _pivot.x, value.y + _sizeDelta.y * _pivot.y);
			}
		}

		public Vector2 offsetMax
		{
			get
			{
				var a = anchoredPosition;
				return new Vector2(a.x + _sizeDelta.x * (1f - _pivot.x), a.y + _sizeDelta.y * (1f - _pivot.y));
			}
			set
			{
				var min = offsetMin;
				_sizeDelta = new Vector2(value.x - min.x, value.y - min.y);
				anchoredPosition = new Vector2(min.x + _sizeDelta.x * _pivot.x, min.y + _sizeDelta.y * _pivot.y);
			}
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			// A null array or one shorter than four throws here when the corners are written,
			// whereas Unity logs an error and leaves the array alone.
			GetLocalCorners(fourCornersArray);
			for (int i = 0; i < 4; i++)
				fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
		}

		void GetLocalCorners(Vector3[] fourCornersArray)
		{
			var r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}
	}
}
