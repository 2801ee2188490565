// Engine stand-in: finds a type by its full name in the loaded assemblies (components and
// ScriptableObjects named in data files).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	static class TypeFinder
	{
		static readonly Dictionary<string, Type> _cache = new Dictionary<string, Type>();

		internal static Type Find(string name)
		{
			lock (_cache)
			{
				if (_cache.TryGetValue(name, out var t) && t != null)
					return t;
				t = Type.GetType(name);
				if (t == null)
					foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
					{
						t = asm.GetType(name);
						if (t != null)
							break;
					}
				if (t == null && !name.Contains("."))
					foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
					{
						Type[] types;
						try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
						foreach (var c in types)
							if (c != null && c.Name == name)
							{
								t = c;
								break;
							}
						if (t != null)
							break;
					}
				_cache[name] = t;
				return t;
			}
		}
	}
}
