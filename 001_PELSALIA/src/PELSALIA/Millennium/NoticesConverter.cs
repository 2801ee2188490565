/*
 * Server notice handlers that turn pushed protobuf messages into local events; each passes a fixed
 * number to its ServerNotice base and handles the real payload in ProcessNotice. The classes sit
 * in two namespaces within this one file, PELSALIA.Millennium and ElroRia.Millenium.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using Com.Elroria.Millennium.Protobuf.Misc;
using Com.Elroria.Millennium.Protobuf.Vault;
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    #region Misc.

    public class RequestDataConsentNotice : ServerNotice<RequestDataConsentPopup>
    {
        public RequestDataConsentNotice() : base( 539 )
        {

        }

        /// <summary>
        /// The payload's contents are not read; receiving the notice is enough to raise the consent
        /// dialog event.
        /// </summary>
        public override void ProcessNotice( RequestDataConsentPopup response )
        {
            EventsManager.SendEvent( new ShowGDPRDialogEvent() );
        }

        public override void ProcessMockResponse()
        {

        }
    }

    #endregion
}

namespace ElroRia.Millenium
{
    #region Scheduled Events

    public class ScheduledEventEndUpdateNotice : ServerNotice<EventRankingEndUpdateNotice>
    {
        public ScheduledEventEndUpdateNotice() : base(164)
        {
        }

        /// <summary>
        /// A stats update is always sent, an inventory update only when the message carries an
        /// inventory, and the whole message goes last for listeners of the event end.
        /// </summary>
        public override void ProcessNotice(EventRankingEndUpdateNotice response)
        {
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatChanges.ToValueStatList()));

            if (response.ConsumableInventory != null)
            {
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.ConsumableInventory));
            }

            EventsManager.SendEvent(new ServerScheduledEventEndEvent().Set(response));
        }

        public override void ProcessMockResponse()
        {
        }
    }

    #endregion
}

namespace PELSALIA.Millennium
{
    #region Scheduled Events

    public class ScheduledEventProgressServerNotice : ServerNotice<EventProgressNotice>
    {
        public ScheduledEventProgressServerNotice() : base(163)
        {
        }

        /// <summary>
        /// Same sequence as the event-end handler, with the progress event carrying the full
        /// message last.
        /// </summary>
        public override void ProcessNotice(EventProgressNotice response)
        {
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatChanges.ToValueStatList()));

            if (response.ConsumableInventory != null)
            {
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.ConsumableInventory));
            }

            EventsManager.SendEvent(new ScheduledEventProgressEvent().Set(response));
        }

        public override void ProcessMockResponse()
        {
        }
    }
    #endregion

    #region Vault
    
    public class VaultUpdateLevelServerNotice : ServerNotice<VaultUpdateLevelNotice>
    {
        public VaultUpdateLevelServerNotice() : base(201)
        {
        }

        /// <summary>
        /// Sends the changed stat, then the vault's new level; unlike the event notices there is no
        /// inventory step.
        /// </summary>
        public override void ProcessNotice(VaultUpdateLevelNotice response)
        {
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.ChangedStat.ToValueStatList()));
            EventsManager.SendEvent(new Server.ServerVaultUpgradedEvent().Set(response.NewLevel));
        }

        public override void ProcessMockResponse()
        {
        }
    }

    #endregion
}
