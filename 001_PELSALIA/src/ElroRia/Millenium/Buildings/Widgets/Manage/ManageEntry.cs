/*
 * A table row, or a header row, made of a name label and one label per attribute value. Each
 * attribute label is cloned from the Default template label with its own text. InitializeData sets
 * the name and then spawns the base row, the name label and the attribute labels together through
 * Promise.All. ManageEntriesHeader uses the same layout under its own type, so slots can require a
 * header specifically.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Widgets.Manage
{
	public sealed class ManageEntriesHeader : ManageEntry
	{
	}

	[Serializable]
	public class ManageEntry : ListEntry<ManageEntryParameters>
	{
		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent EntryName;

		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected List<LabelSlotContent> AttributeTexts;

		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Default;

		protected override IPromise InitializeData()
		{
			EntryName.Parameters.Text = Model.EntryName;
			// The AttributeTexts reference is evaluated before GetParameters runs, and
			// GetParameters appends the new labels to that same list, so the spawn call receives
			// it already filled.
			return Promise.All(new List<IPromise>()
			{
				base.InitializeData(),
				SpawnContentInLayout(EntryName, EntryName.Parameters),
				SpawnContentInLayout<LabelSlotContent>(AttributeTexts, GetParameters())
			});
		}

		/// <summary>
		/// Returns one cloned parameter set per attribute value and also appends a matching slot to
		/// AttributeTexts that reuses the template's content and slot id.
		/// </summary>
		private List<object> GetParameters()
		{
			List<object> result = new List<object>();
			for (int i = 0; i < Model.AttributesValues.Count; i++)
			{
				LabelParameters childParameters = Default.Parameters.Clone();
				childParameters.Text = Model.AttributesValues[i];
				result.Add(childParameters);
				LabelSlotContent child = new LabelSlotContent()
				{
					Content = Default.Content,
					SlotId = Default.SlotId,
					Parameters = childParameters
				};
				AttributeTexts.Add(child);
			}
			return result;
		}

		/// <summary>
		/// AttributeTexts is cleared so that a later initialization does not keep the labels added
		/// by an earlier one.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			AttributeTexts.Clear();
		}
	}

	[Serializable]
	public class ManageEntrySlotContent : SlotContent
	{
		public ManageEntryParameters Parameters = new ManageEntryParameters();
	}

	[Serializable]
	public class ManageEntryParameters : WidgetParameters
	{
		public string EntryName;
		public List<string> AttributesValues;
	}
}
