/*
 * Carries what ScheduledEventRewardDialog reads: the event, optional message and information text,
 * a progress-bar flag and the rewards.
 */
namespace PELSALIA.Millennium
{
	using System.Collections.Generic;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Millenium.Balancing.Metadata;
	using Para = global::Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent;

	public class ScheduledEventRewardDialogParameters : DialogParameters
	{
		public Para ScheduledEvent;
		public string Message;
		public string Information;
		public bool ShowProgressBar;
		public List<QuantityItemWod> Rewards;
	}
}
