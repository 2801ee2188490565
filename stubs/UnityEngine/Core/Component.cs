// Engine stand-in: UnityEngine.Component: a part of a GameObject; its lookups go to its object.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _go;

		public GameObject gameObject => _go;
		public Transform transform => _go?._transform;

		internal override string GetName() => _go != null ? _go.name : base.GetName();
		internal override void SetName(string value)
		{
			if (_go != null)
				_go.name = value;
			else
				base.SetName(value);
		}

		public string tag
		{
			get => _go.tag;
			set => _go.tag = value;
		}

		public bool CompareTag(string tag) => _go.CompareTag(tag);

		public T GetComponent<T>() => _go.GetComponent<T>();
		public Component GetComponent(Type type) => _go.GetComponent(type);
		public T[] GetComponents<T>() => _go.GetComponents<T>();
		public Component[] GetComponents(Type type) => _go.GetComponents(type);
		public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => _go.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) => _go.GetComponentInChildren(type);
		public Component GetComponentInChildren(Type type, bool includeInactive) => _go.GetComponentInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>() => _go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => _go.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => _go.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => _go.GetComponentInParent<T>();
		public Component GetComponentInParent(Type type) => _go.GetComponentInParent(type);

		public void SendMessage(string methodName) => _go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => _go.SendMessage(methodName, value);
	}
}
