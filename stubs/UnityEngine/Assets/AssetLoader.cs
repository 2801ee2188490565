// Engine stand-in: reads assets from a folder layout, for AssetBundle (a bundle is a folder) and
// Resources (<Application.dataPath>/Resources). An asset is a file, found by its name without
// extension (or by its path inside the folder); the type asked for says how it is read:
//   TextAsset              the file's text/bytes.
//   GameObject, Component  a prefab: a JSON description of its objects (see PrefabReader).
//   ScriptableObject       a JSON object read into the type field by field (by field name); a
//                          "$type" member (full type name) picks a subclass.
//   AssetBundleManifest    JSON {"bundles":[{"name":..,"hash":..,"dependencies":[..]}]}.
//   Sprite, Texture, AudioClip, Material, Font, Mesh, Shader   a blank placeholder named after the file.
//   Object (no type)       by extension: .prefab, .asset (with "$type"), picture, sound, .mat,
//                          font and model files as above, anything else a TextAsset.
// In data files a field holding an asset is "@name" (an asset of the same folder); in a prefab a
// field holding one of its own objects is the path of that object below the root ("" = root).
// Each asset is read once: loading it again returns the same object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	static class AssetLoader
	{
		static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

		internal static void Reset()
		{
			lock (_cache)
				_cache.Clear();
		}

		static readonly string[] Pictures = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
		static readonly string[] Sounds = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

		/// <summary>The file in `folder` (searched below too) that holds the named asset, or null.</summary>
		internal static string FindFile(string folder, string assetName)
		{
			if (string.IsNullOrEmpty(assetName) || !Directory.Exists(folder))
				return null;
			string wanted = assetName.Replace('\\', '/').Trim('/').ToLowerInvariant();
			string wantedNoExt = StripExtension(wanted);
			string best = null;
			foreach (var file in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(folder, file).Replace('\\', '/').ToLowerInvariant();
				string relNoExt = StripExtension(rel);
				if (rel == wanted || relNoExt == wantedNoExt)
					return file;
				if (best == null && (wanted.EndsWith("/" + rel) || wantedNoExt.EndsWith("/" + relNoExt)
					|| rel.EndsWith("/" + wanted) || relNoExt.EndsWith("/" + wantedNoExt)))
					best = file;
			}
			return best;
		}

		static string StripExtension(string path)
		{
			int slash = path.LastIndexOf('/');
			int dot = path.LastIndexOf('.');
			return dot > slash + 0 && dot > 0 ? path.Substring(0, dot) : path;
		}

		internal static IEnumerable<string> AllFiles(string folder)
		{
			if (!Directory.Exists(folder))
				return new string[0];
			var files = new List<string>(Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			return files;
		}

		/// <summary>The type an asset file holds when nothing more precise is asked for.</summary>
		static Type NaturalType(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".prefab")
				return typeof(GameObject);
			if (ext == ".asset")
			{
				var typeName = ReadTypeName(file);
				var t = typeName != null ? TypeFinder.Find(typeName) : null;
				return t ?? typeof(TextAsset);
			}
			if (Array.IndexOf(Pictures, ext) >= 0)
				return typeof(Texture2D);
			if (Array.IndexOf(Sounds, ext) >= 0)
				return typeof(AudioClip);
			if (ext == ".mat")
				return typeof(Material);
			if (ext == ".ttf" || ext == ".otf" || ext == ".fontsettings")
				return typeof(Font);
			if (ext == ".fbx" || ext == ".obj")
				return typeof(Mesh);
			if (ext == ".shader")
				return typeof(Shader);
			return typeof(TextAsset);
		}

		static string ReadTypeName(string file)
		{
			try
			{
				using var doc = JsonDocument.Parse(File.ReadAllText(file), Options);
				return doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("$type", out var t) ? t.GetString() : null;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		internal static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		/// <summary>Loads the named asset of `folder` as `type`; null when there is none of that type.</summary>
		internal static Object Load(string folder, string assetName, Type type)
		{
			var file = FindFile(folder, assetName);
			return file == null ? null : LoadFile(folder, file, type ?? typeof(Object));
		}

		internal static Object[] LoadAll(string folder, Type type)
		{
			var list = new List<Object>();
			foreach (var file in AllFiles(folder))
			{
				var o = LoadFile(folder, file, type);
				if (o != null)
					list.Add(o);
			}
			return list.ToArray();
		}

		internal static Object LoadFile(string folder, string file, Type type)
		{
			Type kind = type;
			if (type == typeof(Object) || type == typeof(ScriptableObject) || type.IsInterface)
				kind = NaturalType(file);
			if (typeof(Component).IsAssignableFrom(kind))
				kind = typeof(GameObject);
			if (typeof(ScriptableObject).IsAssignableFrom(kind))
			{
				// A "$type" names the asset's own class, which may be a subclass of the type asked for.
				var named = ReadTypeName(file);
				var own = named != null ? TypeFinder.Find(named) : null;
				if (own != null && kind.IsAssignableFrom(own))
					kind = own;
				else if (kind == typeof(ScriptableObject) || kind.IsAbstract)
					return null;
			}

			string key = Path.GetFullPath(file) + "|" + kind.FullName;
			Object asset;
			lock (_cache)
				_cache.TryGetValue(key, out asset);
			if (asset == null)
			{
				asset = Read(folder, file, kind, key);
				if (asset == null)
					return null;
				lock (_cache)
					_cache[key] = asset;
			}

			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
				return go.GetComponent(type);
			if (!type.IsInstanceOfType(asset))
				return null;
			return asset;
		}

		static Object Read(string folder, string file, Type kind, string key)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			Object asset;
			if (kind == typeof(TextAsset))
				asset = new TextAsset(File.ReadAllBytes(file));
			else if (kind == typeof(GameObject))
				asset = PrefabReader.Read(File.ReadAllText(file), name, folder);
			else if (typeof(ScriptableObject).IsAssignableFrom(kind) || kind == typeof(AssetBundleManifest))
			{
				using var doc = JsonDocument.Parse(File.ReadAllText(file), Options);
				asset = (Object)Activator.CreateInstance(kind, true);
				asset.name = name;
				// Cached before its fields are read, so a prefab it names may name it back.
				lock (_cache)
					_cache[key] = asset;
				JsonFill.Fill(asset, doc.RootElement, (s, t) => Load(folder, s.TrimStart('@'), t));
				if (asset is ScriptableObject so)
					ScriptableObject.Loaded(so);
			}
			else if (kind == typeof(Sprite))
				asset = Sprite.Create(new Texture2D(0, 0) { name = name }, new Rect(0f, 0f, 0f, 0f), new Vector2(0.5f, 0.5f));
			else if (kind == typeof(Texture2D) || kind == typeof(Texture))
				asset = new Texture2D(0, 0);
			else if (kind == typeof(Material))
				asset = new Material();
			else if (kind == typeof(AudioClip) || kind == typeof(Font) || kind == typeof(Mesh) || kind == typeof(Shader)
				|| typeof(Audio.AudioMixer).IsAssignableFrom(kind))
				asset = (Object)Activator.CreateInstance(kind, true);
			else
				return null;
			asset.name = name;
			return asset;
		}
	}
}
