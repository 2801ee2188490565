// Engine stand-in: Object.Instantiate. Copies an object tree with the serialized fields of its
// components, the way the engine's serializer does: public or [SerializeField] fields of
// serializable types; references to objects inside the copied tree point to their copies,
// references outside it (assets, scene objects) stay as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> _fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays,
			Vector3? position = null, Quaternion? rotation = null)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			switch (original)
			{
				case GameObject go:
					return CloneTree(go, parent, worldPositionStays, position, rotation);
				case Component c:
					var copy = CloneTree(c.gameObject, parent, worldPositionStays, position, rotation, c);
					return _lastComponent;
				case ScriptableObject so:
					var clone = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
					CopySerialized(so, clone, new Dictionary<Object, Object>());
					clone.name = so.name + "(Clone)";
					ScriptableObject.Loaded(clone);
					return clone;
				default:
					var other = (Object)Activator.CreateInstance(original.GetType(), true);
					CopySerialized(original, other, new Dictionary<Object, Object>());
					other.name = original.name + "(Clone)";
					return other;
			}
		}

		static Component _lastComponent;

		static GameObject CloneTree(GameObject original, Transform parent, bool worldPositionStays,
			Vector3? position, Quaternion? rotation, Component wanted = null)
		{
			var map = new Dictionary<Object, Object>();
			var root = CopyObjects(original, map);
			foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Key is Component c && !(c is Transform))
					CopySerialized(c, pair.Value, map);
			root.name = original.name + "(Clone)";
			_lastComponent = wanted != null ? (Component)map[wanted] : null;

			if (parent != null)
			{
				root._transform._parent = parent;
				parent._children.Add(root._transform);
				if (worldPositionStays && position == null)
				{
					root._transform.position = original._transform.position;
					root._transform.rotation = original._transform.rotation;
				}
			}
			if (position != null)
			{
				root._transform.position = position.Value;
				root._transform.rotation = rotation.Value;
			}

			if (parent == null || parent._go._inWorld)
			{
				if (parent == null)
					World.AddRoot(root);
				World.Enter(root);
				if (root.activeInHierarchy)
					World.Activate(root);
			}
			return root;
		}

		static GameObject CopyObjects(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name, false, original._transform is RectTransform);
			copy._activeSelf = original._activeSelf;
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy._transform.CopyStateFrom(original._transform);
			map[original] = copy;
			map[original._transform] = copy._transform;
			foreach (var c in original._components)
			{
				if (c is Transform || c._destroyed)
					continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc._go = copy;
				if (c is Behaviour b)
					((Behaviour)cc)._enabled = b._enabled;
				copy._components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in original._transform._children)
			{
				var cc = CopyObjects(child._go, map);
				cc._transform._parent = copy._transform;
				copy._transform._children.Add(cc._transform);
			}
			return copy;
		}

		/// <summary>Copies the serialized fields of `from` into `to` (same type).</summary>
		internal static void CopySerialized(object from, object to, Dictionary<Object, Object> map)
		{
			(from as ISerializationCallbackReceiver)?.OnBeforeSerialize();
			foreach (var f in SerializedFields(from.GetType()))
			{
				var value = CopyValue(f.GetValue(from), f.FieldType, map, 0, out bool ok);
				if (ok)
					f.SetValue(to, value);
			}
			FillNulls(to, 0);
			(to as ISerializationCallbackReceiver)?.OnAfterDeserialize();
		}

		/// <summary>
		/// The engine's serializer leaves no serialized string, array, list or serializable class
		/// null: each gets an empty one, nested to its depth limit (engine objects stay null).
		/// </summary>
		internal static void FillNulls(object target, int depth)
		{
			if (depth > 10)
				return;
			foreach (var f in SerializedFields(target.GetType()))
			{
				var t = f.FieldType;
				if (t.IsValueType || typeof(Object).IsAssignableFrom(t) || f.GetValue(target) != null || HasAttribute(f, "SerializeReference"))
					continue;
				object value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : New(t);
				f.SetValue(target, value);
				if (!(value is string) && !(value is IList))
					FillNulls(value, depth + 1);
			}
		}

		/// <summary>The fields the engine's serializer keeps for a type, base classes included.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (_fieldCache)
			{
				if (_fieldCache.TryGetValue(type, out var cached))
					return cached;
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
					&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				{
					foreach (var f in t.GetFields(Fields))
						if (IsSerialized(f))
							list.Add(f);
				}
				return _fieldCache[type] = list.ToArray();
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
				return false;
			// A [SerializeReference] field of interface or abstract type fails IsSerializableType
			// below and is not copied, whereas Unity serializes such fields and keeps the runtime
			// type of the object they hold.
			if (!f.IsPublic && !HasAttribute(f, "SerializeField") && !HasAttribute(f, "SerializeReference"))
				return false;
			return IsSerializableType(f.FieldType);
		}

		static bool HasAttribute(MemberInfo m, string name)
		{
			foreach (var a in m.GetCustomAttributesData())
				if (a.AttributeType.Name == name || a.AttributeType.Name == name + "Attribute")
					return true;
			return false;
		}

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			// Each level is checked on its own, so jagged arrays such as int[][] and lists of
			// lists are copied here, while Unity's serializer skips nested containers.
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsPointer)
				return false;
			if (t.Assembly == typeof(Object).Assembly)
				return true;
			return t.IsSerializable;
		}

		static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = true;
			if (value == null)
				return null;
			if (value is Object o)
				return map.TryGetValue(o, out var mapped) ? mapped : o;
			var t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string)
				return value;
			if (depth > 10)
			{
				ok = false;
				return null;
			}
			if (value is Array array)
			{
				var et = t.GetElementType();
				var copy = Array.CreateInstance(et, array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), et, map, depth + 1, out _), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = t.GetGenericArguments()[0];
				var copy = (IList)Activator.CreateInstance(t);
				foreach (var item in list)
					copy.Add(CopyValue(item, et, map, depth + 1, out _));
				return copy;
			}
			if (t.IsValueType)
			{
				object boxed = value;
				foreach (var f in SerializedFields(t))
					if (!f.FieldType.IsValueType || !f.FieldType.IsPrimitive)
					{
						var v = CopyValue(f.GetValue(value), f.FieldType, map, depth + 1, out bool fok);
						if (fok)
							f.SetValue(boxed, v);
					}
				return boxed;
			}
			if (!IsSerializableType(t))
			{
				ok = false;
				return null;
			}
			var obj = New(t);
			foreach (var f in SerializedFields(t))
			{
				var v = CopyValue(f.GetValue(value), f.FieldType, map, depth + 1, out bool fok);
				if (fok)
					f.SetValue(obj, v);
			}
			return obj;
		}

		internal static object New(Type t)
		{
			if (t.IsValueType)
				return Activator.CreateInstance(t);
			var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
