/*
 * Fills an empty-queue entry from the task type string in its parameters. The icon sprite id comes
 * from a formatted affix, and the label gets one of three serialized localization keys, chosen by
 * the parsed task type. Data setup finishes synchronously and returns an already-resolved promise.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class EmptyQueueTaskEntryWidget : Widget<EmptyQueueTaskEntryWidgetParameters>
	{
		#region Serialized fields

		[SerializeField]
		private LabelSlotContentBehaviour _descriptionLabel;
		[SerializeField]
		private ImageSlotContentBehaviour _iconImage;

		[Header("Localization keys")]
		[SerializeField]
		private LocalizationKey _buildingQueueEmptyLocId;
		[SerializeField]
		private LocalizationKey _researchQueueEmptyLocId;
		[SerializeField]
		private LocalizationKey _unitQueueEmptyLocId;

		#endregion

		protected override IPromise InitializeData()
		{
			var taskType = Model.TaskType;
			_iconImage.SlotParameters.SpriteId = Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format(taskType);

			var locKey = GetLocalizationKeyForTaskType(taskType);
			_descriptionLabel.LabelParameters.LocId = locKey;
			return Promise.Resolved();
		}

		private LocalizationKey GetLocalizationKeyForTaskType(string taskType)
		{
			var taskTypeEnum = TaskType.StringTypeToEnum(taskType);
			switch (taskTypeEnum)
			{
				case TaskTypeEnum.Unit:
					return _unitQueueEmptyLocId;
				case TaskTypeEnum.Research:
					return _researchQueueEmptyLocId;
				// Any task type other than Unit or Research, including ones that parse to no known
				// value, falls back to the building key.
				default:
					return _buildingQueueEmptyLocId;
			}
		}
	}
}
