// Engine stand-in: UnityEngine.Object, the base of every engine object. A destroyed object
// compares equal to null and converts to false, as the callers' null checks expect.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only a destroyed object counts as null here, in the operators and in Equals; in Unity, an
	/// object with no engine-side counterpart also compares equal to null, such as a MonoBehaviour
	/// made with new.
	/// </summary>
	public class Object
	{
		string _name;
		internal bool _destroyed;

		public string name
		{
			get => GetName();
			set => SetName(value);
		}

		internal virtual string GetName() => _name ?? "";
		internal virtual void SetName(string value) => _name = value;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other)
		{
			if (other == null)
				return _destroyed;
			return other is Object o && this == o;
		}

		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public override string ToString() => name + " (" + GetType().FullName + ")";

		// ---- Instantiate ----

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false);

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
			=> (T)Cloner.Clone(original, parent, worldPositionStays);

		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false);

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
			=> Cloner.Clone(original, parent, instantiateInWorldSpace);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
			=> Cloner.Clone(original, null, false, position, rotation);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)Cloner.Clone(original, null, false, position, rotation);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
			=> (T)Cloner.Clone(original, parent, true, position, rotation);

		// ---- Destroy ----

		/// <summary>Destroys the object at the end of the current frame (or of the next one
		/// when called between frames).</summary>
		public static void Destroy(Object obj) => Destroy(obj, 0f);

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			World.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

		// ---- Find ----

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in World.FindObjects(type))
				return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var o in World.FindObjects(typeof(T)))
				list.Add((T)o);
			return list.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type) => new List<Object>(World.FindObjects(type)).ToArray();
	}
}
