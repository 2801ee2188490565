/*
 * Go-to handler that opens a tabbed screen named by the asset of the serialized _hcShopScreen
 * reference, ignoring the scheduled event.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MtxGoToAction : ScheduledEventGoToAction
    {
        [SerializeField]
        private AssetReference _hcShopScreen;

        public override void GoToAction(Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent scheduledEvent)
        {
            EventsManager.SendEvent(new OpenScreenWithTabs().Set(_hcShopScreen.AssetName));
        }
    }
}
