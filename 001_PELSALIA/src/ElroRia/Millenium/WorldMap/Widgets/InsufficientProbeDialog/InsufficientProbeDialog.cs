/*
 * Opens a dialog whose body is an InsufficientProbeDialogContent, configured from two serialized
 * ids and a description key set on this component.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog
{
	public class InsufficientProbeDialog : DialogWidget<DialogParameters>
	{
		[SerializeField]
		[FormerlySerializedAs("_titleBar")]
		[SlotConstrain(typeof(InsufficientProbeDialogContent))]
		private SlotContent _content;

		[SerializeField]
		private LocalizationKey _description;

		[SerializeField]
		private int _probePossessedId = 1011031;

		[SerializeField]
		private int _consumableWodId = 320089;

		protected override IPromise InitializeData()
		{
			InsufficientProbeDialogContentParameters parameters = new InsufficientProbeDialogContentParameters().Set(_probePossessedId, _consumableWodId).Set(_description);
			// The content spawn is chained after the base dialog's own initialization rather than
			// run beside it, so the returned promise completes only once both have finished.
			return base.InitializeData().Then(() => SpawnContentInLayout(_content, parameters));
		}
	}
}
