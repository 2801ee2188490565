// Engine stand-in: builds a prefab (a GameObject tree that is an asset, outside the scene) from
// its JSON description:
//   { "name": "Root", "active": true, "tag": "Untagged", "layer": 0,
//     "components": [ { "type": "Full.Type.Name", "enabled": true, "fields": { "_field": value } } ],
//     "children": [ { ...the same for each child, in order... } ] }
// "UnityEngine.Transform"/"UnityEngine.RectTransform" entries set the object's transform
// (fields such as localPosition, localScale, sizeDelta, anchorMin); a component that another one
// requires ([RequireComponent]) comes with it, and an entry of its type describes that one. Field values follow JsonFill;
// a field holding an object of this prefab is the path of that object below the root ("" is the
// root, "A/B" its child B of child A) and gets that object or its component of the field's type
// ("A/B#Full.Type.Name": its component of that type, for a field typed Object or an interface;
// "A/B#1": its second component of the field's type, where it has several);
// "@name" is another asset of the same folder (another prefab, a ScriptableObject, a sprite...).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	static class PrefabReader
	{
		internal static GameObject Read(string json, string name, string folder)
		{
			using var doc = JsonDocument.Parse(json, AssetLoader.Options);
			var pending = new List<(object target, JsonElement fields)>();
			var root = Build(doc.RootElement, name, pending);
			Object Resolve(string s, Type t)
			{
				if (s.StartsWith("@"))
					return AssetLoader.Load(folder, s.Substring(1), t);
				int hash = s.IndexOf('#');
				int index = 0;
				if (hash >= 0)
				{
					// "path#Full.Type.Name": that component of the object, for a field of a wider type;
					// "path#n": the object's n-th (from 0) component of the field's type.
					if (!int.TryParse(s.Substring(hash + 1), out index))
						t = TypeFinder.Find(s.Substring(hash + 1)) ?? t;
					s = s.Substring(0, hash);
				}
				var tr = s.Length == 0 || s == "." ? root.transform : root.transform.Find(s);
				if (tr == null)
				{
					Debug.LogWarning("Prefab " + name + ": no object at '" + s + "'");
					return null;
				}
				if (t == typeof(GameObject) || t == typeof(Object))
					return tr.gameObject;
				return index == 0 ? tr.gameObject.GetComponent(t) : tr.gameObject.GetComponents(t)[index];
			}
			foreach (var (target, fields) in pending)
				JsonFill.Fill(target, fields, Resolve);
			return root;
		}

		static GameObject Build(JsonElement e, string defaultName, List<(object, JsonElement)> pending)
		{
			string name = e.TryGetProperty("name", out var n) ? n.GetString() : defaultName;
			var go = new GameObject(name, false);
			if (e.TryGetProperty("active", out var active))
				go._activeSelf = active.GetBoolean();
			if (e.TryGetProperty("tag", out var tag))
				go.tag = tag.GetString();
			if (e.TryGetProperty("layer", out var layer))
				go.layer = layer.GetInt32();
			var described = new List<Component>();
			if (e.TryGetProperty("components", out var components))
				foreach (var c in components.EnumerateArray())
				{
					string typeName = c.GetProperty("type").GetString();
					var type = TypeFinder.Find(typeName);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
						throw new InvalidOperationException("Prefab " + defaultName + ": unknown component type " + typeName);
					// A component that an earlier one required is already there: the entry describes it.
					var component = go._components.Find(x => x.GetType() == type && !described.Contains(x)) ?? go.AddComponent(type);
					described.Add(component);
					if (c.TryGetProperty("enabled", out var enabled) && component is Behaviour b)
						b._enabled = enabled.GetBoolean();
					if (c.TryGetProperty("fields", out var fields))
						pending.Add((component, fields));
				}
			if (e.TryGetProperty("children", out var children))
				foreach (var c in children.EnumerateArray())
				{
					var child = Build(c, "GameObject", pending);
					child._transform._parent = go._transform;
					go._transform._children.Add(child._transform);
				}
			return go;
		}
	}
}
