/*
 * Editor-created asset that links a WodIdAsset to a target integer id, both set in the inspector
 * and exposed read-only.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Moonshots.Shared
{
	[CreateAssetMenu(menuName = "ScriptableObjects/WodIdConnection")]
	public class WodIdLinkAsset : ScriptableObject
	{
		[SerializeField, FormerlySerializedAs("WodId")]
		private WodIdAsset _wodId;

		[SerializeField, FormerlySerializedAs("TargetId")]
		private int _targetId;

		public WodIdAsset WodId
		{
			get { return _wodId; }
		}

		public int TargetId
		{
			get { return _targetId; }
		}
	}
}
