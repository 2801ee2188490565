using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// An asset that holds one string, shared by the objects that reference it.
	/// </summary>
	[CreateAssetMenu(menuName = "ScriptableObjects/ScriptableString")]
	public class ScriptableString : ScriptableObject
	{
		[SerializeField]
		private string _data;

		public string Data
		{
			get { return _data; }
		}
	}
}
