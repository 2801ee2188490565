/*
 * Looks up the consumable for Model.ConsumableId and formats its name into the name and
 * description labels using the shared affixes. It then applies the optional localization key and
 * spawns the icon and three labels in parallel. The returned promise completes when all four
 * spawns complete.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog
{
	public class InsufficientProbeDialogContent : Widget<InsufficientProbeDialogContentParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(ConsumableIconWithEffectEntry))]
		private SlotContent _consumableIcon;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _description;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _probeName;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _dialogDescription;

		protected override IPromise InitializeData()
		{
			ConsumableWod consumableByWod = Systems.Get<ConsumablesSystem>().GetConsumableByWod(base.Model.ConsumableId);
			// With no consumable for the id, both name-based labels spawn with whatever text their
			// slot parameters already hold, and the icon is still spawned from the id alone.
			if (consumableByWod != null)
			{
				Affixes affixes = Systems.Get<IAffixesHolder>().Affixes;
				_probeName.Parameters.Text = affixes.Name.Format(consumableByWod.Name);
				_description.Parameters.Text = affixes.Description.Format(consumableByWod.Name);
			}
			// A null key leaves the serialized parameters of _dialogDescription as they are.
			if (base.Model.Description != null)
			{
				_dialogDescription.Parameters.LocId = base.Model.Description;
			}
			ItemParameters parameters = new ItemParameters().Set(base.Model.ConsumableId);
			return Promise.All(SpawnContentInLayout(_consumableIcon, parameters), SpawnContentInLayout(_description, _description.Parameters), SpawnContentInLayout(_probeName, _probeName.Parameters), SpawnContentInLayout(_dialogDescription, _dialogDescription.Parameters));
		}
	}
}
