/*
 * Translates building events raised elsewhere in the client into server commands, one handler per
 * event type, each registered in AddListeners and all dropped together in RemoveListeners. Most
 * handlers just copy event fields into a command and send it. Whole-base refreshes go through
 * PlayerBaseQueryCommand built from PlayerProfile: on an explicit query, on login, when a
 * construction completes, and after a cancellation has been answered. None of the handlers keeps
 * state between events.
 */
using System;
using System.Net.Sockets;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.PlayerBase.Events;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Network.Commands.Cheats;

namespace ElroRia.Millenium.Network
{
    public class BuildingsNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            this.Listeners().Add<BuyMainBasePremiumSlotEvent>(OnBuyMainBasePremiumSlotEvent)
                            .Add<PlayerBaseQueryEvent>(OnPlayerBaseQueryEvent)
                            .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                            .Add<ConstructBuildingEvent>(OnConstructBuildingEvent)
                            .Add<CompleteConstructionEvent>(OnCompleteConstructionEvent)
                            .Add<ConstructionTimeSkipEvent>(OnConstructionTimeSkipEvent)
                            .Add<ConstructionCancelEvent>(OnConstructionCancelEvent)
                            .Add<RemoveBuildingEvent>(OnRemoveBuildingEvent)
                            .Add<BuildingUpgradeCheatEvent>(OnBuildingUpgradeCheatEvent);
        }

        private void OnPlayerBaseQueryEvent(PlayerBaseQueryEvent eventData)
        {
            this.SendCommand(new PlayerBaseQueryCommand(PlayerProfile));
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            // Each login loads the whole base; the building system takes its first reply as the
            // start-up state.
            this.SendCommand(new PlayerBaseQueryCommand(PlayerProfile));
        }

        private void OnBuildingUpgradeCheatEvent(BuildingUpgradeCheatEvent eventData)
        {
            // Passes BaseId and WodId straight through; no local checks are made before the cheat
            // command goes out.
            SendCommand(new BuildingToLevelCheatCommand(eventData.BaseId, eventData.WodId));
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnConstructBuildingEvent(ConstructBuildingEvent eventData)
        {
            SendCommand(new ConstructBuildingCommand(eventData.SlotId, eventData.BuildingId, eventData.IsInstant));
        }

        /// <summary>
        /// Completion sends no completion command of its own; the client only re-reads the base, so
        /// the finished building arrives from the server's state.
        /// </summary>
        private void OnCompleteConstructionEvent(CompleteConstructionEvent eventData)
        {
            this.SendCommand(new PlayerBaseQueryCommand(PlayerProfile));
        }

        private void OnConstructionTimeSkipEvent(ConstructionTimeSkipEvent eventData)
        {
            SendCommand(new ConstructionTimeSkipCommand(eventData.SlotId, eventData.Consumables, eventData.SkipWithHardCurrency, eventData.BuyAndUse));
        }

        private void OnConstructionCancelEvent(ConstructionCancelEvent eventData)
        {

            // The cast requires eventData.Action to be a BuildingTask; any other action type makes
            // it throw InvalidCastException before anything is sent.
            IPromise p = SendCommand(new ConstructionCancelCommand((BuildingTask)eventData.Action));
            // The base is re-queried only inside Then, so the refresh follows the cancel command's
            // promise rather than racing it; the inner promise is returned to continue the chain.
            p.Then(() =>
            {
                return SendCommand(new PlayerBaseQueryCommand(PlayerProfile));
            });
        }

        private void OnRemoveBuildingEvent(RemoveBuildingEvent eventData)
        {
            SendCommand(new RemoveBuildingCommand(eventData.Building));
        }
        private void OnBuyMainBasePremiumSlotEvent(BuyMainBasePremiumSlotEvent eventData)
        {
            SendCommand(new BuyMainBasePremiumSlotCommand(eventData.SlotId));
        }
    }
}
