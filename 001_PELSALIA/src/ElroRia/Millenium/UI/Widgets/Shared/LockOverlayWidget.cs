/*
 * Copies the model's two image parameter sets into the icon and overlay slots, then spawns both
 * images together; the returned promise settles when both spawns have finished.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Shared
{
	public class LockOverlayWidget : Widget<LockOverlayParameters>
	{
		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent IconSlot;

		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent OverlaySlot;

		protected override IPromise InitializeData()
		{
			IconSlot.Parameters = Model.LockIconParameters;
			OverlaySlot.Parameters = Model.OverlayImageParameters;

			return Promise.All(
				SpawnContentInLayout(IconSlot, IconSlot.Parameters),
				SpawnContentInLayout(OverlaySlot, OverlaySlot.Parameters));
		}
	}
}
