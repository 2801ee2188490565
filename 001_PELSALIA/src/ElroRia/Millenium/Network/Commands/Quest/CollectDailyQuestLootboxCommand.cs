/*
 * Asks the server to collect the daily quest lootbox; the request carries no fields. On success
 * the result is spread over three events in a fixed order: changed stats, then the reward, then
 * the current inventory. On an error reply the error dialog opens and a CommandException tagged
 * with this command's MessageId is thrown, so the caller sees the failure after the player has
 * been told.
 */
using Com.Elroria.Millennium.Protobuf.Quests;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Quest
{
    public class CollectDailyQuestLootboxCommand : ClientServerCommand<CollectDailyQuestLootboxRequest, CollectDailyQuestLootboxResponse>
    {
        #region Constructors

        public CollectDailyQuestLootboxCommand() : base((int)GameCommands.CollectDailyQuestLootbox)
        {
                
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(CollectDailyQuestLootboxResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.ChangedStat.ToValueStatList()));
                
                EventsManager.SendEvent<ServerDailyQuestLootboxCollectedEvent>(new ServerDailyQuestLootboxCollectedEvent().Set(response.Reward));
                
                EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.CurrentInventory));
            }
            else
            {
                // The dialog has to open before the throw, because the throw ends processing.
                Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            //no mock needed
        }

        #endregion
    }
}
