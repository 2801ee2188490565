// Stand-in for the Behavior Designer runtime's task deserialization (BehaviorDesigner.Runtime.BehaviorSource
// and its JSON task data): reads a tree's tasks and variables from the JSON the tree holds.
//   { "RootTask": task, "Variables": [ { "$type": "BehaviorDesigner.Runtime.SharedInt", "Name": "..", "PropertyMapping": "Type/Property" } ] }
// A task is { "$type": "Full.Type.Name", "field": value, ..., "Children": [ task, ... ] }. A shared
// variable field is { "Value": v } or { "Name": "tree variable" }; an engine object is the name of
// one of the tree's unity objects; enums are written by name or number.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace BehaviorDesigner.Runtime
{
	internal static class TaskReader
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static object Read(JsonElement e, Type t, IList<UnityEngine.Object> unityObjects)
		{
			if (e.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			{
				string name = e.GetString();
				foreach (UnityEngine.Object o in unityObjects)
					if (o != null && o.name == name && t.IsInstanceOfType(o))
						return o;
				throw new ArgumentException("No unity object named " + name + " in the tree");
			}
			if (t == typeof(string))
				return e.GetString();
			if (t == typeof(bool))
				return e.GetBoolean();
			if (t.IsEnum)
				return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive)
				return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				var items = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
					items.Add(Read(item, et, unityObjects));
				Array array = Array.CreateInstance(et, items.Count);
				for (int i = 0; i < items.Count; i++)
					array.SetValue(items[i], i);
				return array;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Read(item, et, unityObjects));
				return list;
			}
			if (e.TryGetProperty("$type", out JsonElement named))
				t = FindType(named.GetString()) ?? throw new ArgumentException("Unknown task type " + named.GetString());
			object obj = Activator.CreateInstance(t, true);
			foreach (JsonProperty member in e.EnumerateObject())
			{
				if (member.Name.StartsWith("$"))
					continue;
				FieldInfo field = FindField(t, member.Name);
				if (field != null)
				{
					field.SetValue(obj, Read(member.Value, field.FieldType, unityObjects));
					continue;
				}
				PropertyInfo property = t.GetProperty(member.Name, BindingFlags.Instance | BindingFlags.Public);
				if (property == null || !property.CanWrite)
					throw new ArgumentException(t.FullName + " has no member " + member.Name);
				property.SetValue(obj, Read(member.Value, property.PropertyType, unityObjects));
			}
			return obj;
		}

		/// <summary>The type of that full name in any loaded assembly.</summary>
		internal static Type FindType(string fullName)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type found = assembly.GetType(fullName);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The instance fields of a task's type, its base types' included.</summary>
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
					yield return f;
		}

		private static FieldInfo FindField(Type type, string name)
		{
			foreach (FieldInfo f in Fields(type))
				if (f.Name == name && !f.IsInitOnly)
					return f;
			return null;
		}
	}
}
