/*
 * Header row widget with a left and a right label, plus its serializable parameters and slot type.
 * Each label gets a localization key and an already localized string from the parameters. The
 * labels are spawned in order on initialization; on a data change the parameters are copied again
 * and pushed into the spawned labels.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class ScheduledEventHeaderEntry : Widget<ScheduledEventHeaderEntryParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Left;
		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Right;

		protected override IPromise InitializeData()
		{
			UpdateComponentsParameters();

			return Promise.Sequence(
				() => SpawnContentInLayout(Left, Left.Parameters),
				() => SpawnContentInLayout(Right, Right.Parameters));
		}

		private void UpdateComponentsParameters()
		{
			Left.Parameters.LocId = Model.LeftKey;
			Left.Parameters.LocalizedText = Model.Left;
			Right.Parameters.LocId = Model.RightKey;
			Right.Parameters.LocalizedText = Model.Right;
		}

		private void UpdateComponentsData()
		{
			Left.As<LabelWidget>().UpdateData(Left.Parameters);
			Right.As<LabelWidget>().UpdateData(Right.Parameters);
		}

		protected override IPromise OnDataChanged()
		{
			UpdateComponentsParameters();
			UpdateComponentsData();
			return base.OnDataChanged();
		}
	}

	[Serializable]
	public class ScheduledEventHeaderEntryParameters : WidgetParameters
	{
		public LocalizationKey LeftKey;
		public LocalizationKey RightKey;
		[HideInInspector]
		public string Left;
		[HideInInspector]
		public string Right;

		/// <summary>
		/// Sets only the localized strings, leaving LeftKey and RightKey at their inspector values,
		/// and returns this for chaining.
		/// </summary>
		public ScheduledEventHeaderEntryParameters Set(
			string left, string right)
		{
			Left = left;
			Right = right;
			return this;
		}
	}

	[Serializable]
	public class ScheduledEventHeaderEntrySlotContent : SlotContent
	{
		public ScheduledEventHeaderEntryParameters Parameters;
	}
}
