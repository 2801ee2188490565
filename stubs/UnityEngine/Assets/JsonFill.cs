// Engine stand-in: fills an object's fields from a JSON object by field name, the way the
// engine's serializer reads an asset: numbers, strings, bools, enums (name or number), arrays
// and lists, nested serializable classes and structs; a field holding an engine object gets the
// object `resolve` finds for the string given, or a ScriptableObject written inline (a sub-asset);
// an object written inline may name its subclass in "$type".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	static class JsonFill
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Fill(object target, JsonElement json, Func<string, Type, Object> resolve)
		{
			if (json.ValueKind != JsonValueKind.Object)
				return;
			var type = target.GetType();
			foreach (var prop in json.EnumerateObject())
			{
				if (prop.Name.StartsWith("$"))
					continue;
				var field = FindField(type, prop.Name);
				if (field != null)
				{
					field.SetValue(target, Read(prop.Value, field.FieldType, resolve, field.GetValue(target)));
					continue;
				}
				var property = FindProperty(type, prop.Name);
				if (property != null)
				{
					property.SetValue(target, Read(prop.Value, property.PropertyType, resolve, null));
					continue;
				}
				Debug.LogWarning("Data file: " + type.FullName + " has no field '" + prop.Name + "'");
			}
			Cloner.FillNulls(target, 0);
			if (target is ISerializationCallbackReceiver receiver)
				receiver.OnAfterDeserialize();
		}

		static FieldInfo FindField(Type type, string name)
		{
			foreach (var f in Cloner.SerializedFields(type))
				if (f.Name == name)
					return f;
			for (var t = type; t != null; t = t.BaseType)
			{
				var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsStatic && !f.IsInitOnly)
					return f;
			}
			return null;
		}

		static PropertyInfo FindProperty(Type type, string name)
		{
			var p = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			return p != null && p.CanWrite && p.GetIndexParameters().Length == 0 ? p : null;
		}

		internal static object Read(JsonElement e, Type t, Func<string, Type, Object> resolve, object existing)
		{
			if (e.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out var named)
				&& TypeFinder.Find(named.GetString()) is Type chosen && t.IsAssignableFrom(chosen) && chosen != t)
			{
				// "$type" (a full type name) picks a subclass of the field's type.
				t = chosen;
				existing = null;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(t) && e.ValueKind == JsonValueKind.Object)
			{
				// A sub-asset written inline in the asset that holds it; it gets the messages of a
				// loaded asset, as one read from its own file does.
				var sub = (ScriptableObject)Activator.CreateInstance(t, true);
				Fill(sub, e, resolve);
				ScriptableObject.Loaded(sub);
				return sub;
			}
			if (typeof(Object).IsAssignableFrom(t))
				return e.ValueKind == JsonValueKind.String ? resolve(e.GetString(), t) : null;
			if (t == typeof(string))
				return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t == typeof(bool))
				return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
			if (t.IsEnum)
				return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
			{
				if (e.ValueKind == JsonValueKind.String)
					return Convert.ChangeType(e.GetString(), t, CultureInfo.InvariantCulture);
				if (t == typeof(ulong))
					return e.GetUInt64();
				if (t == typeof(long))
					return e.GetInt64();
				return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
			}
			if (t.IsArray)
			{
				var et = t.GetElementType();
				var items = new List<object>();
				foreach (var item in e.EnumerateArray())
					items.Add(Read(item, et, resolve, null));
				var array = Array.CreateInstance(et, items.Count);
				for (int i = 0; i < items.Count; i++)
					array.SetValue(items[i], i);
				return array;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = t.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(t);
				foreach (var item in e.EnumerateArray())
					list.Add(Read(item, et, resolve, null));
				return list;
			}
			var obj = existing ?? Cloner.New(t);
			Fill(obj, e, resolve);
			return obj;
		}
	}
}
