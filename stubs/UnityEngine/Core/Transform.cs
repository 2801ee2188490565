// Engine stand-in: UnityEngine.Transform: parent, ordered children and the local position,
// rotation and scale of an object; world values are worked out through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = new Vector3(1f, 1f, 1f);

		internal Transform() { }

		internal virtual void CopyStateFrom(Transform other)
		{
			_localPosition = other._localPosition;
			_localRotation = other._localRotation;
			_localScale = other._localScale;
		}

		// ---- hierarchy ----

		public Transform parent
		{
			get => _parent;
			set => SetParent(value, true);
		}

		public Transform root
		{
			get
			{
				var t = this;
				while (t._parent != null)
					t = t._parent;
				return t;
			}
		}

		public int childCount => _children.Count;

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
		/// its own out-of-bounds exception.
		/// </summary>
		public Transform GetChild(int index) => _children[index];

		public void SetParent(Transform parent) => SetParent(parent, true);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == _parent)
				return;
			for (var p = parent; p != null; p = p._parent)
				if (p == this)
					return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = _go.activeInHierarchy;

			if (_parent != null)
				_parent._children.Remove(this);
			else
				World.RemoveRoot(_go);
			_parent = parent;
			if (parent != null)
				parent._children.Add(this);
			else if (_go._inWorld)
				World.AddRoot(_go);

			if (parent != null && parent._go._inWorld && !_go._inWorld)
				World.Enter(_go);

			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				var ps = parent != null ? parent.lossyScale : new Vector3(1f, 1f, 1f);
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}

			bool nowActive = _go.activeInHierarchy;
			if (_go._inWorld && wasActive != nowActive)
			{
				if (nowActive)
					World.Activate(_go);
				else
					World.Deactivate(_go);
			}
		}

		static float Div(float a, float b) => b == 0f ? a : a / b;

		public int GetSiblingIndex() => _parent != null ? _parent._children.IndexOf(this) : World.RootIndex(_go);

		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place here, while Unity reorders root objects among the
			// scene's roots.
			if (_parent == null)
				return;
			_parent._children.Remove(this);
			if (index < 0) index = 0;
			if (index > _parent._children.Count) index = _parent._children.Count;
			_parent._children.Insert(index, this);
		}

		public void SetAsFirstSibling() => SetSiblingIndex(0);

		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		/// <summary>A child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform found = null;
				foreach (var c in t._children)
					if (c.name == part)
					{
						found = c;
						break;
					}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		// ---- local state ----

		public Vector3 localPosition
		{
			get => _localPosition;
			set => _localPosition = value;
		}

		public Quaternion localRotation
		{
			get => _localRotation;
			set => _localRotation = value;
		}

		public Vector3 localScale
		{
			get => _localScale;
			set => _localScale = value;
		}

		public Vector3 localEulerAngles
		{
			get => _localRotation.eulerAngles;
			set => _localRotation = Quaternion.Euler(value);
		}

		// ---- world state ----

		public Vector3 position
		{
			get => _parent != null ? _parent.TransformPoint(_localPosition) : _localPosition;
			set => _localPosition = _parent != null ? _parent.InverseTransformPoint(value) : value;
		}

		public Quaternion rotation
		{
			get => _parent != null ? _parent.rotation * _localRotation : _localRotation;
			set => _localRotation = _parent != null ? Quaternion.Inverse(_parent.rotation) * value : value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 lossyScale
		{
			get
			{
				if (_parent == null)
					return _localScale;
				var p = _parent.lossyScale;
				return new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
			}
		}

		public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);

		public Vector3 TransformPoint(Vector3 p)
		{
			var local = _localPosition + _localRotation * new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
			return _parent != null ? _parent.TransformPoint(local) : local;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var inParent = _parent != null ? _parent.InverseTransformPoint(p) : p;
			var v = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
			return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
		}

		/// <summary>
		/// The matrix is rebuilt from world position, rotation and lossy scale, so it equals the
		/// product of the parents' local matrices only when no parent combines a rotation with
		/// uneven scale.
		/// </summary>
		public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, lossyScale);

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
