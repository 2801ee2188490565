// Stand-in for the game's server: the queries the client sends right after login and the player's
// rename, answered from the logged-in player's state.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Account;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Mtf;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;

namespace GameServer
{
    public static class PlayerHandlers
    {

        public static void Register(Server server)
        {
            server.On<PlayerStatsQueryRequest>((int)GameCommands.UpdatePlayerStats, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new PlayerStatsQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                server.World.ProducePveLicences(session.Player);
                UnitsHandlers.Might(server.World, session.Player);
                List<Stat> stats = new List<Stat>();
                foreach (KeyValuePair<int, double> stat in server.World.BuffedStats(session.Player, DateTime.UtcNow))
                    stats.Add(new Stat { StatId = stat.Key, CurrentValue = stat.Value });
                // The events button's mining rig level is the rules' stat, the same for every player.
                QuestRules quests = server.World.QuestRules;
                stats.Add(new Stat { StatId = quests.EventButtonMinMiningRigLevelStatId, CurrentValue = quests.EventButtonMinMiningRigLevel });
                return Reply.Ok(new PlayerStatsQueryResponse { StatList = stats }.ToBytes());
            });

            server.On<ChangeLanguageRequest>((int)GameCommands.ChangeLanguage, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ChangeLanguageResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                session.Player.Language = request.Language;
                session.Player.Country = request.Country;
                return Reply.Ok(new ChangeLanguageResponse().ToBytes());
            });

            server.On<ChangePlayerNameRequest>((int)GameCommands.ChangePlayerName, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ChangePlayerNameResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<int> changedStats = new List<int>();
                string refusal = Rename(server.World, session.Player, request, changedStats);
                if (refusal != null)
                    return Reply.Fail(new ChangePlayerNameResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                return Reply.Ok(new ChangePlayerNameResponse
                {
                    Player = new Player { Id = session.Player.Id, Name = session.Player.Name, AllianceId = session.Player.AllianceId },
                    RemainingConsumable = session.Player.ConsumableList(),
                    StatList = session.Player.StatList(changedStats)
                }.ToBytes());
            });

            server.On<VaultQueryRequest>((int)GameCommands.VaultQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new VaultQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                PlayerState.Investment investment = session.Player.VaultInvestment;
                return Reply.Ok(new VaultQueryResponse
                {
                    VaultLevel = session.Player.VaultLevel,
                    VaultInvestment = investment == null ? null : QuestHandlers.Investment(investment)
                }.ToBytes());
            });
        }

        /// <summary>
        /// A new name, free and not blank, for a rename consumable: one held, else (buyAndUse) one
        /// bought at its player-store price. Returns why it is refused, or null.
        /// </summary>
        private static string Rename(World world, PlayerState player, ChangePlayerNameRequest request, List<int> changedStats)
        {
            string name = request.NewName == null ? null : request.NewName.Trim();
            if (string.IsNullOrEmpty(name))
                return "Empty name";
            PlayerState holder = world.FindByName(name);
            if (holder != null)
                return holder == player ? "That is the current name" : "Name taken";

            ConsumableWod consumable = world.FindConsumable(request.ConsumableWodId);
            if (consumable == null || world.ConsumableTypeOf(consumable) != ConsumableType.RenamePlayer)
                return "Not a rename consumable: " + request.ConsumableWodId;
            if (player.ConsumableCount(consumable.Id) == 0)
            {
                ConsumableStoreWod price = request.PurchaseAndUse ? world.PlayerStorePrice(consumable) : null;
                if (price == null)
                    return "No rename consumable held";
                if (player.StatValue(price.TargetCostWodId) < price.Quantity)
                    return "Not enough of currency " + price.TargetCostWodId;
                player.Stats[price.TargetCostWodId] = player.StatValue(price.TargetCostWodId) - price.Quantity;
                changedStats.Add(price.TargetCostWodId);
                player.AddConsumables(consumable.Id, 1);
            }

            player.AddConsumables(consumable.Id, -1);
            player.Name = name;
            return null;
        }
    }
}
