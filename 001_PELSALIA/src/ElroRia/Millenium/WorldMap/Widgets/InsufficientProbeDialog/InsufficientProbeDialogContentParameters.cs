/*
 * Carries the ids and description key for the probe dialog content. The constructor presets both
 * ids to the same defaults the dialog serializes, and each Set overload returns this so the calls
 * chain.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog
{
	public class InsufficientProbeDialogContentParameters : WidgetParameters
	{
		public int ProbeId;

		public int ConsumableId;

		public LocalizationKey Description;

		public InsufficientProbeDialogContentParameters()
		{
			ProbeId = 1011031;
			ConsumableId = 320089;
		}

		public InsufficientProbeDialogContentParameters Set(int probeId, int consumableId)
		{
			ProbeId = probeId;
			ConsumableId = consumableId;
			return this;
		}

		public InsufficientProbeDialogContentParameters Set(LocalizationKey description)
		{
			Description = description;
			return this;
		}
	}
}
