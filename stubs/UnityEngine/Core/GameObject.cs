// Engine stand-in: UnityEngine.GameObject: a named node of the scene tree holding components,
// with its own active flag; it is active in the hierarchy when it and all its parents are.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		/// <summary>False for the objects of a loaded prefab asset: they get no messages and are not found.</summary>
		internal bool _inWorld;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool inWorld, bool rect = false)
		{
			this.name = name;
			_transform = rect ? new RectTransform() : new Transform();
			_transform._go = this;
			_components.Add(_transform);
			if (inWorld)
				World.AddRoot(this);
		}

		public Transform transform => _transform;
		public GameObject gameObject => this;

		public bool activeSelf => _activeSelf;

		public bool activeInHierarchy
		{
			get
			{
				for (var t = _transform; t != null; t = t._parent)
					if (!t._go._activeSelf)
						return false;
				return true;
			}
		}

		/// <summary>
		/// Any int is kept as the layer here, while Unity accepts only 0 to 31 and logs an error
		/// for other values.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get => _tag;
			// Any string is accepted as a tag and null becomes Untagged, whereas Unity throws for
			// a tag not defined in the project.
			set => _tag = value ?? "Untagged";
		}

		/// <summary>
		/// A plain string comparison, so an undefined tag just gives false, where Unity logs an
		/// error for it.
		/// </summary>
		public bool CompareTag(string tag) => _tag == tag;

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if (!_inWorld || was == now)
				return;
			if (now)
				World.Activate(this);
			else
				World.Deactivate(this);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return _transform;
			if (componentType == typeof(RectTransform) || NeedsRectTransform(componentType))
				MakeRectTransform();
			if (componentType == typeof(RectTransform))
				return _transform;

			foreach (var required in World.RequiredComponents(componentType))
				if (GetComponent(required) == null)
					AddComponent(required);

			var c = (Component)Activator.CreateInstance(componentType, true);
			c._go = this;
			_components.Add(c);
			if (_inWorld && activeInHierarchy)
				World.Wake(c);
			return c;
		}

		static bool NeedsRectTransform(Type t) =>
			typeof(EventSystems.UIBehaviour).IsAssignableFrom(t) || typeof(Canvas).IsAssignableFrom(t) || typeof(CanvasRenderer).IsAssignableFrom(t);

		internal void MakeRectTransform()
		{
			if (_transform is RectTransform)
				return;
			var old = _transform;
			var rt = new RectTransform();
			rt._go = this;
			rt.CopyStateFrom(old);
			rt._parent = old._parent;
			rt._children.AddRange(old._children);
			foreach (var child in rt._children)
				child._parent = rt;
			if (old._parent != null)
				old._parent._children[old._parent._children.IndexOf(old)] = rt;
			_components[_components.IndexOf(old)] = rt;
			_transform = rt;
			old._destroyed = true;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (var c in _components)
				if (type.IsInstanceOfType(c) && !c._destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in _components)
				if (c is T t && !c._destroyed)
					list.Add(t);
			return list.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (var c in _components)
				if (type.IsInstanceOfType(c) && !c._destroyed)
					list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (var go in Subtree(includeInactive))
			{
				var c = go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (var go in Subtree(includeInactive))
				list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			foreach (var go in Subtree(includeInactive))
				list.AddRange(go.GetComponents(type));
			return list.ToArray();
		}

		public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

		public Component GetComponentInParent(Type type)
		{
			for (var t = _transform; t != null; t = t._parent)
			{
				if (!t._go.activeInHierarchy)
					continue;
				var c = t._go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		/// <summary>This object and its descendants, depth first, skipping inactive ones unless asked.</summary>
		internal IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				yield break;
			yield return this;
			foreach (var child in _transform._children.ToArray())
				foreach (var go in child._go.SubtreeBelow(includeInactive))
					yield return go;
		}

		IEnumerable<GameObject> SubtreeBelow(bool includeInactive)
		{
			if (!includeInactive && !_activeSelf)
				yield break;
			yield return this;
			foreach (var child in _transform._children.ToArray())
				foreach (var go in child._go.SubtreeBelow(includeInactive))
					yield return go;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		public void SendMessage(string methodName, object value)
		{
			foreach (var c in _components.ToArray())
				if (c is MonoBehaviour mb)
					Messages.Send(mb, methodName, value);
		}

		// ---- find ----

		public static GameObject Find(string name)
		{
			foreach (var root in World.Roots)
			{
				if (!root._activeSelf)
					continue;
				if (name.Contains("/"))
				{
					var path = name.TrimStart('/');
					int slash = path.IndexOf('/');
					if (root.name == path.Substring(0, slash))
					{
						var t = root.transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy)
							return t.gameObject;
					}
					continue;
				}
				foreach (var go in root.Subtree(false))
					if (go.name == name)
						return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			var all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag no object has gives an empty array here, while Unity throws when the tag is not
		/// defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var root in World.Roots)
				foreach (var go in root.Subtree(false))
					if (go._tag == tag)
						list.Add(go);
			return list.ToArray();
		}
	}
}
