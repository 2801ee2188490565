using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// An asset that holds a unique id, so objects can name the same slot or key by referencing it.
	/// </summary>
	[CreateAssetMenu(menuName = "ScriptableObjects/ScriptableGuid")]
	public class ScriptableGuid : ScriptableObject
	{
		[SerializeField]
		private string _guid = System.Guid.NewGuid().ToString();

		public string Guid
		{
			get { return _guid; }
		}
	}
}
