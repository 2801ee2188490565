/*
 * Editor-created asset that holds a single serialized integer id and exposes it read-only.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Moonshots.Shared
{
	[CreateAssetMenu(menuName = "ScriptableObjects/WodId")]
	public class WodIdAsset : ScriptableObject
	{
		[SerializeField, FormerlySerializedAs("Id")]
		private int _id;

		public int Id
		{
			get { return _id; }
		}
	}
}
