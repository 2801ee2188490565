/*
 * ScriptableObject asset that pairs a task type with a building characteristic id asset. Both
 * values are set in the inspector through private serialized fields and exposed read-only through
 * the two properties.
 */
using System;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Hud
{
	[Serializable]
	public class BuildingRequiredForTaskType : ScriptableObject
	{
		[SerializeField] private TaskTypeEnum _taskTypeEnum;
		[SerializeField] private WodIdAsset _buildingCharacteristicWodId;

		public TaskTypeEnum TypeEnum => _taskTypeEnum;
		public WodIdAsset BuildingCharacteristicWodId => _buildingCharacteristicWodId;
	}
}
