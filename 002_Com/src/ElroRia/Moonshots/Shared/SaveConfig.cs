using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Keeps saved objects by key in memory, as JSON, and writes them to one file under the
	/// engine's persistentDataPath when asked; LoadData reads that file back.
	/// </summary>
	[CreateAssetMenu(menuName = "ScriptableObjects/SaveConfig")]
	public class SaveConfig : ScriptableObject, ISave
	{
		[SerializeField]
		private string _fileName = "save.json";

		private Dictionary<string, JToken> _data = new Dictionary<string, JToken>();

		private string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, _fileName); }
		}

		/// <summary>
		/// False when there is no save file yet; the store is then empty.
		/// </summary>
		public bool LoadData()
		{
			_data = new Dictionary<string, JToken>();
			if (!File.Exists(FilePath))
			{
				return false;
			}

			_data = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath))
			        ?? new Dictionary<string, JToken>();
			return true;
		}

		public void Save<T>(string objectId, T data)
		{
			_data[objectId] = data == null ? JValue.CreateNull() : JToken.FromObject(data);
		}

		public bool Load<T>(string objectId, ref T outObject)
		{
			JToken token;
			if (!_data.TryGetValue(objectId, out token))
			{
				return false;
			}

			outObject = token.ToObject<T>();
			return true;
		}

		public bool Remove(string objectId)
		{
			return _data.Remove(objectId);
		}

		/// <summary>
		/// Empties the store and deletes the save file.
		/// </summary>
		public void Clear()
		{
			_data.Clear();
			File.Delete(FilePath);
		}

		public void SaveToPersistentLocation()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(_data));
		}

		public string[] GetAllSavedKeys()
		{
			return new List<string>(_data.Keys).ToArray();
		}
	}
}
