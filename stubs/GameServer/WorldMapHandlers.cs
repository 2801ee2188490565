// Stand-in for the game's server: the world map requests (map segments and objects, bookmarks,
// teleport, peace shield, prospecting, marches), answered from the world and the player's state.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Base;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Marches.Rallies;
using Com.Elroria.Millennium.Protobuf.Alliance.Rallies;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace GameServer
{
    public static class WorldMapHandlers
    {
        private const int InterestAreaUpdateNoticeId = 48;
        private const int MarchBattleArrivalNoticeId = 186;
        private const int DeliveryMarchReportNoticeId = 162;

        public static void Register(Server server)
        {
            World world = server.World;

            server.On<RegionSegmentQueryRequest>((int)GameCommands.RegionSegmentQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new RegionSegmentQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                world.BaseOf(session.Player);
                world.AdvanceMarches();
                List<WorldMapObject> objects = world.ObjectsIn(session.Player, request.RegionId, request.TilePositionTopLeft, request.TilePositionBottomRight);
                List<March> marches = new List<March>();
                List<Player> players = PlayersOf(world, objects);
                foreach (World.ServerMarch march in world.Marches.Values)
                    if (march.To.RegionId == request.RegionId)
                    {
                        marches.Add(march.March);
                        // The marches' owners too, whose names their info boxes show.
                        if (!players.Exists(p => p.Id == march.Owner.Id))
                            players.Add(PlayerOf(march.Owner));
                    }
                // The players' alliances, whose names and tags their info boxes show.
                List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance> alliances = players.Select(p => world.FindAlliance(p.AllianceId)).Where(a => a != null).Distinct().Select(world.ToMessage).ToList();
                return Reply.Ok(new RegionSegmentQueryResponse { WorldMapObject = objects, Marches = marches, Players = players, Alliances = alliances }.ToBytes());
            });

            Func<Session, WorldMapObjectQueryRequest, Reply> objectQuery = (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new WorldMapObjectQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                world.BaseOf(session.Player);
                List<WorldMapObject> objects = new List<WorldMapObject>();
                foreach (long id in request.WorldMapObjectIds)
                {
                    WorldMapObject found;
                    if (world.MapObjects.TryGetValue(id, out found))
                        objects.Add(found);
                }
                if (objects.Count == 0)
                    return Reply.Fail(new WorldMapObjectQueryResponse { Error = AccountHandlers.Refused("No such world map object") }.ToBytes());

                // Asked for: which of them a hostile march is on its way to, and how many defenders
                // the alliance's bases among them take.
                world.AdvanceMarches();
                WorldMapObjectQueryResponse answer = new WorldMapObjectQueryResponse { WorldMapObject = objects, WorldMapObjectsUnderAttackIds = new List<long>(), AllyMemberBaseCapacities = new List<BaseDefenseCapacity>() };
                foreach (WorldMapObject found in objects)
                {
                    PlayerState owner = found.PlayerBaseData != null ? world.Find(found.PlayerBaseData.OwnerId) : null;
                    if (request.ShouldIndicateIfEntitiesAreUnderAttack && world.Marches.Values.Any(m => m.March.TargetWorldMapObjectId == found.Id && m.March.Status == MarchStatus.Outbound && !World.Returning(m)
                        && (m.March.MarchData.Type == MarchType.Attack || m.March.MarchData.Type == MarchType.Rally) && (owner == null || owner.AllianceId == 0 || m.Owner.AllianceId != owner.AllianceId)))
                        answer.WorldMapObjectsUnderAttackIds.Add(found.Id);
                    if (request.ShouldQueryTroopCapacity && owner != null && session.Player.AllianceId != 0 && owner.AllianceId == session.Player.AllianceId)
                        answer.AllyMemberBaseCapacities.Add(new BaseDefenseCapacity { Id = found.Id, MaxCapacity = world.DefendersPerBase, OccupiedCapacity = DefendingUnits(world, found.Id) });
                }
                answer.DidIndicateIfEntitiesAreUnderAttack = request.ShouldIndicateIfEntitiesAreUnderAttack;
                answer.DidQueryTroopCapacity = request.ShouldQueryTroopCapacity;
                return Reply.Ok(answer.ToBytes());
            };
            server.On(37, objectQuery);
            server.On((int)GameCommands.WorldMapObjectQuery, objectQuery);

            RegisterBookmarks(server);

            // A player's name, might, kills and alliance as the map's boxes show them; an asker in an
            // alliance can recruit a player who is in none.
            server.On<WorldMapPlayerInfoRequest>((int)GameCommands.WorldMapPlayerInfoQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new WorldMapPlayerInfoResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                PlayerState player = world.Find(request.PlayerId);
                if (player == null)
                    return Reply.Fail(new WorldMapPlayerInfoResponse { Error = AccountHandlers.Refused("No such player") }.ToBytes());
                AllianceState alliance = world.FindAlliance(player.AllianceId);
                return Reply.Ok(new WorldMapPlayerInfoResponse
                {
                    PlayerInfoData = new WorldMapPlayerInfoData { PlayerName = player.Name, Might = (long)UnitsHandlers.Might(world, player).CurrentValue, PvpKills = (long)player.StatValue(world.QuestRules.KillsStatId) },
                    AllianceInfoData = alliance == null ? null : new WorldMapAllianceInfoData { AllianceName = alliance.Name, AllianceTag = alliance.Tag },
                    CanBeRecruited = alliance == null && session.Player.AllianceId != 0
                }.ToBytes());
            });

            server.On<TeleportPlayerBaseRequest>((int)GameCommands.TeleportPlayerBase, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new TeleportPlayerBaseResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                WorldMapObject playerBase = world.BaseOf(session.Player);
                WorldMapPosition target = request.ToWorldMapPosition;
                string refusal = request.BaseId != playerBase.Id ? "Not your base"
                    : !World.IsOnMap(target) ? "Target is off the map"
                    : target.RegionId != playerBase.Position.RegionId ? "Target is in another region"
                    : world.ObjectAt(target) != null ? "Target tile is taken"
                    : ItemRefusal(session.Player, request.ConsumableWodId);
                if (refusal != null)
                    return Reply.Fail(new TeleportPlayerBaseResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                UseItem(session.Player, request.ConsumableWodId);
                playerBase.Position = target;
                PushAreaUpdate(server, playerBase, null);
                return Reply.Ok(new TeleportPlayerBaseResponse
                {
                    TeleportedBase = playerBase,
                    TeleportInformation = new TeleportInformation { TeleportStatus = TeleportStatus.Finished },
                    ItemList = session.Player.ConsumableList()
                }.ToBytes());
            });

            server.On<ActivatePeaceShieldRequest>((int)GameCommands.ActivatePeaceShield, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ActivatePeaceShieldResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                string shieldRefusal = request.BaseId != world.BaseOf(session.Player).Id ? "Not your base" : ItemRefusal(session.Player, request.ConsumableWodId);
                if (shieldRefusal != null)
                    return Reply.Fail(new ActivatePeaceShieldResponse { Error = AccountHandlers.Refused(shieldRefusal) }.ToBytes());

                UseItem(session.Player, request.ConsumableWodId);
                DateTime now = world.Clock();
                session.Player.ShieldUntil = (session.Player.ShieldUntil > now ? session.Player.ShieldUntil : now).AddSeconds(world.PeaceShieldSeconds);
                UpdateShield(world, session.Player);
                return Reply.Ok(new ActivatePeaceShieldResponse
                {
                    ShieldSecondsRemaining = ShieldSeconds(world, session.Player),
                    ShieldDurationSeconds = ShieldSeconds(world, session.Player),
                    CurrentInventory = session.Player.ConsumableList(),
                    StatList = new List<Stat>()
                }.ToBytes());
            });

            // The console's cheat: the base's shield lasts the given seconds from now (0 ends it).
            server.On<UpdatePlayerBaseShieldCheatRequest>((int)GameCommands.UpdatePlayerBaseShieldCheat, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new UpdatePlayerBaseShieldCheatResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (request.BaseId != world.BaseOf(session.Player).Id)
                    return Reply.Fail(new UpdatePlayerBaseShieldCheatResponse { Error = AccountHandlers.Refused("Not your base") }.ToBytes());

                session.Player.ShieldUntil = world.Clock().AddSeconds(request.TimeInSecondsShielded);
                UpdateShield(world, session.Player);
                return Reply.Ok(new UpdatePlayerBaseShieldCheatResponse().ToBytes());
            });

            server.On<ScanVeinsRequest>((int)GameCommands.ScanVeins, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ScanVeinsResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (request.BaseId != world.BaseOf(session.Player).Id)
                    return Reply.Fail(new ScanVeinsResponse { Error = AccountHandlers.Refused("Not your base") }.ToBytes());

                // Before the free scan is due the scan asked (the prospecting camera's request of the last scan on entering
                // prospecting) answers the player's finds still hidden, and the costs of the next scan.
                bool due = FreeScanDue(world, session.Player);
                if (due)
                    StartFreeScanCooldown(world, session.Player);
                return Reply.Ok(new ScanVeinsResponse { WorldMapObject = due ? world.Scan(session.Player) : world.MapObjects.Values.Where(o => session.Player.ScannedVeins.Contains(o.Id) && (o.UnrevealedVeinData != null || o.UnrevealedTreasureData != null)).ToList(), NextScanCost = ScanCost(world, session.Player), SecondsUntilNextFreeScan = NextFreeScanSeconds(world, session.Player), SecondsUntilNextRenewal = RenewalSeconds(world) }.ToBytes());
            });

            server.On<DeepScanRequest>((int)GameCommands.DeepScan, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new DeepScanResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                int currency = world.BuildingRules.HardCurrencyStatId;
                // With the free scan due the client's scan button asks for it (its cost list is empty): it costs nothing.
                bool free = FreeScanDue(world, session.Player);
                int cost = free ? 0 : world.DeepScanCost;
                string refusal = request.BaseId != world.BaseOf(session.Player).Id ? "Not your base"
                    : session.Player.StatValue(currency) < cost ? "Not enough hard currency"
                    : null;
                if (refusal != null)
                    return Reply.Fail(new DeepScanResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                if (free)
                    StartFreeScanCooldown(world, session.Player);
                session.Player.Stats[currency] = session.Player.StatValue(currency) - cost;
                return Reply.Ok(new DeepScanResponse
                {
                    WorldMapObject = world.Scan(session.Player),
                    NextScanCost = ScanCost(world, session.Player),
                    SecondsUntilNextFreeScan = NextFreeScanSeconds(world, session.Player),
                    SecondsUntilNextRenewal = RenewalSeconds(world),
                    StatList = session.Player.StatList(new[] { currency }),
                    StatsConsumed = new List<Stat> { new Stat { StatId = currency, CurrentValue = cost } }
                }.ToBytes());
            });

            server.On<ScanInfoQueryRequest>((int)GameCommands.ScanInfoQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ScanInfoQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                return Reply.Ok(new ScanInfoQueryResponse { NextScanCost = ScanCost(world, session.Player), SecondsUntilNextFreeScan = NextFreeScanSeconds(world, session.Player), SecondsUntilNextRenewal = RenewalSeconds(world) }.ToBytes());
            });

            server.On<RevealScannedObjectRequest>((int)GameCommands.RevealScannedObject, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new RevealScannedObjectResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                WorldMapObject vein = World.IsOnMap(request.PositionToReveal) ? world.ObjectAt(request.PositionToReveal) : null;
                double probes;
                session.Player.Stats.TryGetValue(request.ProbeWodId, out probes);
                string refusal = vein == null || (vein.UnrevealedVeinData == null && vein.UnrevealedTreasureData == null) || !session.Player.ScannedVeins.Contains(vein.Id) ? "Nothing scanned there"
                    : probes < 1 ? "No probe left"
                    : null;
                if (refusal != null)
                    return Reply.Fail(new RevealScannedObjectResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                session.Player.Stats[request.ProbeWodId] = probes - 1;
                if (vein.UnrevealedTreasureData != null)
                {
                    // A revealed treasure is collected: its consumables go to the player and it leaves the map.
                    List<Quantity> contents = world.TreasureContents[vein.Id];
                    foreach (Quantity item in contents)
                        session.Player.AddConsumables(item.WodId, item.Amount);
                    world.TreasureContents.Remove(vein.Id);
                    world.MapObjects.Remove(vein.Id);
                    PushAreaUpdate(server, null, vein);
                    session.Player.ScannedVeins.Remove(vein.Id);
                    vein.RevealedTreasureData = new RevealedTreasureData { LevelAndQualityWodId = vein.UnrevealedTreasureData.LevelAndQualityWodId, TreasureRewards = contents };
                    vein.UnrevealedTreasureData = null;
                    return Reply.Ok(new RevealScannedObjectResponse
                    {
                        WorldMapObject = vein,
                        StatList = new List<Stat> { new Stat { StatId = request.ProbeWodId, CurrentValue = probes - 1 } },
                        InventoryList = session.Player.ConsumableList()
                    }.ToBytes());
                }
                // A revealed vein holds its level's most unobtainium.
                ElroRia.Millenium.WorldMap.Metadata.VeinLevelCharacteristics level = world.VeinLevel(vein.UnrevealedVeinData.RichnessWodId);
                long amount = level != null ? level.MaximumAmountResourceInVeins : 0;
                vein.RevealedVeinData = new RevealedVeinData { LevelAndQualityWodId = vein.UnrevealedVeinData.RichnessWodId, SecondsDuration = 3600, MaxResourceAmount = amount, CurrentResourceAmount = amount };
                vein.UnrevealedVeinData = null;
                PushAreaUpdate(server, vein, null);
                return Reply.Ok(new RevealScannedObjectResponse
                {
                    WorldMapObject = vein,
                    StatList = new List<Stat> { new Stat { StatId = request.ProbeWodId, CurrentValue = probes - 1 } },
                    InventoryList = new List<Quantity>()
                }.ToBytes());
            });

            // A revealed vein someone gathers on: its public data (who gathers, what it holds, the
            // mining rate), and for that march's owner its private data (load, seconds, looted).
            server.On<RevealedVeinQueryRequest>((int)GameCommands.RevealedVeinQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new RevealedVeinQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                world.AdvanceMarches();
                WorldMapObject vein;
                world.MapObjects.TryGetValue(request.Id, out vein);
                World.ServerMarch march = vein != null && vein.RevealedVeinData != null ? world.GatheringOn(vein) : null;
                if (march == null)
                    return Reply.Fail(new RevealedVeinQueryResponse { Error = AccountHandlers.Refused(vein == null || vein.RevealedVeinData == null ? "No revealed vein there" : "Nobody gathers on that vein") }.ToBytes());

                Stat rate = new Stat { StatId = world.UnobtainiumRateStatId, CurrentValue = world.MiningRate(march) };
                AllianceState alliance = world.FindAlliance(march.Owner.AllianceId);
                RevealedVeinQueryResponse answer = new RevealedVeinQueryResponse { PublicData = new RevealedVeinPublicMessage
                {
                    OwnerName = march.Owner.Name, Millennium = vein.RevealedVeinData.CurrentResourceAmount, VeinStats = rate,
                    OwnerAllianceTag = alliance != null ? alliance.Tag : null, OwnerAllianceName = alliance != null ? alliance.Name : null
                } };
                if (march.Owner == session.Player)
                    answer.PrivateData = new RevealedVeinPrivateMessage
                    {
                        OwnerName = march.Owner.Name, Millennium = vein.RevealedVeinData.CurrentResourceAmount, VeinStats = rate,
                        CurrentLoadCapacity = world.Load(march), TotalLoadCapacity = world.LoadCapacity(march),
                        // The camp's own time there (until its load is full or the vein empty).
                        SecondsSinceStart = march.March.DurationData.SecondsSinceStart,
                        SecondsDuration = march.March.DurationData.SecondsDuration,
                        ConsumablesLooted = march.Looted
                    };
                return Reply.Ok(answer.ToBytes());
            });

            RegisterMarches(server);
        }

        private static void RegisterBookmarks(Server server)
        {
            server.On<CreateWorldMapBookmarkRequest>((int)GameCommands.CreateWorldMapBookmark, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new CreateWorldMapBookmarkResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                string refusal = BookmarkRefusal(session.Player, request.WorldMapPosition, request.Name, 0);
                if (refusal != null)
                    return Reply.Fail(new CreateWorldMapBookmarkResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                WorldMapBookmark bookmark = new WorldMapBookmark { Id = ++session.Player.LastBookmarkId, WorldMapPosition = request.WorldMapPosition, Name = request.Name, Type = request.Type };
                session.Player.Bookmarks.Add(bookmark);
                return Reply.Ok(new CreateWorldMapBookmarkResponse { WorldMapBookmark = bookmark }.ToBytes());
            });

            server.On<UpdateWorldMapBookmarkRequest>((int)GameCommands.UpdateWorldMapBookmark, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new UpdateWorldMapBookmarkResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                WorldMapBookmark bookmark = session.Player.Bookmarks.Find(b => b.Id == request.Id);
                string refusal = bookmark == null ? "No such bookmark" : BookmarkRefusal(session.Player, request.WorldMapPosition, request.Name, request.Id);
                if (refusal != null)
                    return Reply.Fail(new UpdateWorldMapBookmarkResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                bookmark.Name = request.Name;
                bookmark.Type = request.Type;
                bookmark.WorldMapPosition = request.WorldMapPosition;
                return Reply.Ok(new UpdateWorldMapBookmarkResponse { WorldMapBookmark = bookmark }.ToBytes());
            });

            server.On<DeleteWorldMapBookmarksRequest>((int)GameCommands.DeleteWorldMapBookmark, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new DeleteWorldMapBookmarksResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                foreach (long id in request.WorldMapBookmarkIds)
                    if (!session.Player.Bookmarks.Exists(b => b.Id == id))
                        return Reply.Fail(new DeleteWorldMapBookmarksResponse { Error = AccountHandlers.Refused("No such bookmark " + id) }.ToBytes());

                session.Player.Bookmarks.RemoveAll(b => request.WorldMapBookmarkIds.Contains(b.Id));
                return Reply.Ok(new DeleteWorldMapBookmarksResponse { RemainingWorldMapBookmarkIds = session.Player.Bookmarks.ConvertAll(b => b.Id) }.ToBytes());
            });

            server.On<GetWorldMapBookmarksRequest>((int)GameCommands.GetWorldMapBookmarks, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new GetWorldMapBookmarksResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                return Reply.Ok(new GetWorldMapBookmarksResponse { WorldMapBookmark = new List<WorldMapBookmark>(session.Player.Bookmarks) }.ToBytes());
            });
        }

        /// <summary>
        /// A bookmark needs a name no other bookmark of the player has and a tile on the map.
        /// </summary>
        private static string BookmarkRefusal(PlayerState player, WorldMapPosition position, string name, long ownId)
        {
            if (string.IsNullOrWhiteSpace(name))
                return "Bookmark name is empty";
            if (!World.IsOnMap(position))
                return "Bookmark is off the map";
            if (player.Bookmarks.Exists(b => b.Id != ownId && b.Name == name))
                return "Bookmark name is taken";
            return null;
        }

        private static void RegisterMarches(Server server)
        {
            World world = server.World;
            world.Arrived = march =>
            {
                if (march.March.MarchData.Type == MarchType.Attack || march.March.MarchData.Type == MarchType.Rally)
                    Battle(server, march);
                else if (march.March.MarchData.Type == MarchType.AtkBoss)
                    MercenaryBattle(server, march);
                else if (march.March.MarchData.Type == MarchType.KickDefOutsideBase)
                    InterceptionBattle(server, march);
                else if (march.March.MarchData.Type == MarchType.PlayerToPlayerTransport)
                    Deliver(server, march);
                else if (march.March.MarchData.Type == MarchType.Scout && world.Find(march.March.TargetPlayerId) is PlayerState scouted)
                    MailHandlers.PushReport(server, march.Owner, world.ReportScouting(march, scouted));
                else if (march.March.MarchData.Type == MarchType.OccupyTile)
                    MailHandlers.PushReport(server, march.Owner, world.ReportOccupation(march));
            };
            world.Moved = (marches, ended) =>
            {
                foreach (World.ServerMarch march in marches)
                {
                    RemovedMarch removed = ended.Find(r => r.MarchId == march.March.MarchData.Id);
                    PushMarch(server, march, removed);
                    // A gathering march home (full, the vein empty or recalled) reports the unobtainium it brought.
                    if (removed != null && removed.Reason == MarchRemovalReason.ReturnedHome && march.March.MarchData.Type == MarchType.GatherResources)
                        MailHandlers.PushReport(server, march.Owner, world.ReportReturn(march));
                }
            };
            // The client asks for the inventory when it hears the inventory notice (173).
            world.BroughtLoot = march => server.PushTo(march.Owner, 173, new Com.Elroria.Millennium.Protobuf.Player.InventoryUpdateNotice().ToBytes());

            // The deployment stats of the base's units, as the march set-up reads them (the same
            // with the hero: the stand-in's hero gives no bonus).
            server.On<DeploymentInfoRequest>((int)GameCommands.DeploymentInfo, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new DeploymentInfoResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (request.BaseId != world.BaseOf(session.Player).Id)
                    return Reply.Fail(new DeploymentInfoResponse { Error = AccountHandlers.Refused("Not your base") }.ToBytes());

                Dictionary<int, long> stats = new Dictionary<int, long>(world.UnitDeploymentStats);
                foreach (int speedStat in world.UnitSpeedStats)
                    stats[speedStat] = (long)(world.MarchTilesPerSecond * 3600);
                List<DeploymentData> data = new List<DeploymentData>();
                foreach (KeyValuePair<int, long> stat in stats)
                    data.Add(new DeploymentData { WodId = stat.Key, StatData = new List<DeploymentStatData> { new DeploymentStatData { ValueWithHero = stat.Value, ValueWithoutHero = stat.Value } } });
                return Reply.Ok(new DeploymentInfoResponse { Stats = data }.ToBytes());
            });

            server.On<SendGatheringMarchRequest>((int)GameCommands.SendGatheringMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendGatheringMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                WorldMapObject vein;
                world.MapObjects.TryGetValue(request.TargetVeinId, out vein);
                string refusal = MarchRefusal(world, session.Player, request.OwningBase, request.UnitList)
                    ?? (vein == null || vein.RevealedVeinData == null ? "No revealed vein there" : null);
                World.ServerMarch march = refusal == null ? world.SendMarch(session.Player, MarchType.GatherResources, vein.Position, vein.Id, request.UnitList) : null;
                if (march == null)
                    return Reply.Fail(new SendGatheringMarchResponse { Error = AccountHandlers.Refused(refusal ?? "Vein cannot be reached") }.ToBytes());

                return Reply.Ok(new SendGatheringMarchResponse { March = march.March, UnitList = TakeUnits(session.Player, request.UnitList), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            server.On<SendMilitaryMarchToAttackBaseRequest>((int)GameCommands.SendMilitaryMarchToAttackBase, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendMilitaryMarchToAttackBaseResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                WorldMapObject target = null;
                if (request.TargetBase != null)
                    world.MapObjects.TryGetValue(request.TargetBase.ObjectId, out target);
                PlayerState defender = target != null && target.PlayerBaseData != null ? world.Find(target.PlayerBaseData.OwnerId) : null;
                world.ProducePveLicences(session.Player);
                string refusal = MarchRefusal(world, session.Player, request.OwningBase, request.UnitList)
                    ?? (target == null || (target.PlayerBaseData == null && target.MercenaryBaseData == null) ? "No base there"
                    : defender == session.Player ? "That is your own base"
                    : defender != null && ShieldSeconds(world, defender) > 0 ? "Target is under a peace shield"
                    : defender == null && session.Player.StatValue(world.PveLicenceStatId) < 1 ? "Not enough PvE licences"
                    : null);
                if (refusal != null)
                    return Reply.Fail(new SendMilitaryMarchToAttackBaseResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());
                // An attack ends the attacker's own shield, once the player has agreed to it.
                if (ShieldSeconds(world, session.Player) > 0)
                {
                    if (!request.ShouldBeAggressive)
                        return Reply.Fail(new SendMilitaryMarchToAttackBaseResponse { Error = AccountHandlers.Error(ErrorCodes.PEACE_SHIELD_ACTIVE, "Attacking ends your peace shield") }.ToBytes());
                    session.Player.ShieldUntil = DateTime.MinValue;
                    UpdateShield(world, session.Player);
                }

                // An attack on a mercenary base costs one PvE licence (the info box's attack cost).
                if (defender == null)
                    session.Player.Stats[world.PveLicenceStatId] = session.Player.StatValue(world.PveLicenceStatId) - 1;
                World.ServerMarch march = world.SendMarch(session.Player, defender != null ? MarchType.Attack : MarchType.AtkBoss, target.Position, target.Id, request.UnitList);
                PushIncoming(server, march);
                return Reply.Ok(new SendMilitaryMarchToAttackBaseResponse { March = march.March, UnitList = TakeUnits(session.Player, request.UnitList), ShieldSecondsRemaining = 0,
                    StatList = (defender == null ? session.Player.StatList(new[] { world.PveLicenceStatId }) : new List<Stat>()).Concat(new[] { UnitsHandlers.Might(world, session.Player) }).ToList() }.ToBytes());
            });

            server.On<SendScoutingMarchRequest>((int)GameCommands.SendScoutingMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendScoutingMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                WorldMapObject target;
                world.MapObjects.TryGetValue(request.TargetBaseId, out target);
                PlayerState owner = target != null && target.PlayerBaseData != null ? world.Find(target.PlayerBaseData.OwnerId) : null;
                long cost = 0;
                if (target != null && target.PlayerBaseData != null)
                    world.ScoutCosts.TryGetValue(target.PlayerBaseData.Level, out cost);
                string refusal = request.OwningBase == null || request.OwningBase.ObjectId != world.BaseOf(session.Player).Id ? "Not your base"
                    : target == null || (target.PlayerBaseData == null && target.MercenaryBaseData == null) ? "No base there"
                    : owner == session.Player ? "That is your own base"
                    : owner != null && ShieldSeconds(world, owner) > 0 ? "Target is under a peace shield"
                    : session.Player.StatValue(world.ScoutCostStatId) < cost ? "Not enough resources to scout"
                    : null;
                if (refusal != null)
                    return Reply.Fail(new SendScoutingMarchResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                // Scouts go without units; the base's level sets their cost.
                session.Player.Stats[world.ScoutCostStatId] = session.Player.StatValue(world.ScoutCostStatId) - cost;
                World.ServerMarch march = world.SendMarch(session.Player, MarchType.Scout, target.Position, target.Id, new List<Quantity>());
                PushIncoming(server, march);
                return Reply.Ok(new SendScoutingMarchResponse { March = march.March, StatList = session.Player.StatList(new[] { world.ScoutCostStatId }), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            server.On<SendOccupyTileMarchRequest>((int)GameCommands.SendOccupyTileMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendOccupyTileMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                string refusal = MarchRefusal(world, session.Player, request.OwningBase, request.UnitList)
                    ?? (!World.IsOnMap(request.TileToOccupy) ? "Tile is off the map"
                    : world.ObjectAt(request.TileToOccupy) != null ? "Tile is taken"
                    : null);
                World.ServerMarch march = refusal == null ? world.SendMarch(session.Player, MarchType.OccupyTile, request.TileToOccupy, World.TileIndex(request.TileToOccupy), request.UnitList) : null;
                if (march == null)
                    return Reply.Fail(new SendOccupyTileMarchResponse { Error = AccountHandlers.Refused(refusal ?? "Tile cannot be reached") }.ToBytes());

                // The hero the set-up sends with it (0: none), whom its occupation's report names.
                march.March.MarchData.PrivateData.HeroId = request.HeroId;
                return Reply.Ok(new SendOccupyTileMarchResponse { March = march.March, UnitList = TakeUnits(session.Player, request.UnitList), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            // A delivery march carries unobtainium the base holds to a spaceport of its region.
            server.On<SendDeliveryMarchRequest>((int)GameCommands.SendDeliveryMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendDeliveryMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                WorldMapObject spaceport;
                world.MapObjects.TryGetValue(request.SpaceportId, out spaceport);
                long amount = request.Resources != null && request.Resources.WodId == world.UnobtainiumStatId ? request.Resources.Amount : 0;
                string refusal = MarchRefusal(world, session.Player, request.OwningBase, request.UnitList, true)
                    ?? (!world.IsSpaceport(spaceport) ? "No spaceport there"
                    : amount <= 0 ? "Nothing to deliver"
                    : session.Player.StatValue(world.UnobtainiumStatId) < amount ? "Not so much unobtainium held"
                    : null);
                World.ServerMarch march = refusal == null ? world.SendMarch(session.Player, MarchType.PlayerToPlayerTransport, spaceport.Position, spaceport.Id, request.UnitList) : null;
                if (march == null)
                    return Reply.Fail(new SendDeliveryMarchResponse { Error = AccountHandlers.Refused(refusal ?? "Spaceport cannot be reached") }.ToBytes());

                march.Carried = amount;
                session.Player.Stats[world.UnobtainiumStatId] = session.Player.StatValue(world.UnobtainiumStatId) - amount;
                return Reply.Ok(new SendDeliveryMarchResponse { March = march.March, UnitList = TakeUnits(session.Player, request.UnitList),
                    RemainingAmountOfResourcesOnBase = session.Player.StatList(new[] { world.UnobtainiumStatId }), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            server.On<SendDefendBaseRequest>((int)GameCommands.SendDefendBaseMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendDefendBaseResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                WorldMapObject target = null;
                if (request.TargetBase != null)
                    world.MapObjects.TryGetValue(request.TargetBase.ObjectId, out target);
                PlayerState ally = target != null && target.PlayerBaseData != null ? world.Find(target.PlayerBaseData.OwnerId) : null;
                string refusal = MarchRefusal(world, session.Player, request.OwningBase, request.UnitList)
                    ?? (ally == null ? "No base there"
                    : ally == session.Player ? "That is your own base"
                    : session.Player.AllianceId == 0 || ally.AllianceId != session.Player.AllianceId ? "Not your alliance's base"
                    : DefendingUnits(world, target.Id) + request.UnitList.Sum(u => u.Amount) > world.DefendersPerBase ? "The base's defense is full"
                    : null);
                if (refusal != null)
                    return Reply.Fail(new SendDefendBaseResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                World.ServerMarch march = world.SendMarch(session.Player, MarchType.RallyDefMove, target.Position, target.Id, request.UnitList);
                return Reply.Ok(new SendDefendBaseResponse { March = march.March, UnitList = TakeUnits(session.Player, request.UnitList), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            server.On<SendInterceptingMarchRequest>((int)GameCommands.SendInterceptionMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendInterceptingMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                world.AdvanceMarches();
                World.ServerMarch target;
                world.Marches.TryGetValue(request.TargetMarchId, out target);
                string refusal = MarchRefusal(world, session.Player, request.OwningBase, request.UnitList)
                    ?? (target == null || !World.Reachable(target) ? "No march to reach there"
                    : target.Owner == session.Player ? (target.March.Status != MarchStatus.Outbound || World.Returning(target)) && ((target.March.MarchData.Type != MarchType.OccupyTile && target.March.MarchData.Type != MarchType.GatherResources) || target.March.StationedData == null) ? "Only a camp, an occupation or a march on its way of yours is reinforced" : null
                    : session.Player.AllianceId != 0 && target.Owner.AllianceId == session.Player.AllianceId ? "That march is your alliance's"
                    : null);
                World.ServerMarch march = refusal == null ? world.Intercept(session.Player, target, request.UnitList) : null;
                if (march == null)
                    return Reply.Fail(new SendInterceptingMarchResponse { Error = AccountHandlers.Refused(refusal ?? "The march cannot be reached") }.ToBytes());

                PushIncoming(server, march);
                return Reply.Ok(new SendInterceptingMarchResponse { March = march.March, UnitList = TakeUnits(session.Player, request.UnitList), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            server.On<SpeedUpMarchRequest>((int)GameCommands.SpeedUpMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SpeedUpMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                world.AdvanceMarches();
                World.ServerMarch march;
                world.Marches.TryGetValue(request.MarchId, out march);
                // A march boost item, bought first when asked.
                List<int> changedStats = new List<int>();
                string refusal = march == null || march.Owner != session.Player ? "No such march"
                    : march.March.Status != MarchStatus.Outbound ? "March is not moving"
                    : InventoryHandlers.TakeOrBuy(world, session.Player, request.ConsumableWodId, ElroRia.Moonshots.Millenium.Consumables.Metadata.ConsumableType.ActiveMarchBoosts, request.PurchaseAndUse, changedStats);
                if (refusal != null)
                    return Reply.Fail(new SpeedUpMarchResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                world.SpeedUp(march);
                return Reply.Ok(new SpeedUpMarchResponse { March = march.March, StatList = session.Player.StatList(changedStats), CurrentInventory = session.Player.ConsumableList() }.ToBytes());
            });

            server.On<BeginRallyAttackBaseRequest>((int)GameCommands.BeginRallyAttackBase, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new BeginRallyAttackBaseResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                WorldMapObject target = null;
                if (request.TargetBase != null)
                    world.MapObjects.TryGetValue(request.TargetBase.ObjectId, out target);
                PlayerState defender = target != null && target.PlayerBaseData != null ? world.Find(target.PlayerBaseData.OwnerId) : null;
                int setUpSeconds = 0;
                string refusal = MarchRefusal(world, session.Player, request.OwningBase, request.UnitList)
                    ?? (session.Player.AllianceId == 0 ? "A rally needs an alliance"
                    : world.Marches.Values.Any(m => m.Owner == session.Player && m.March.MarchData.Type == MarchType.Rally && m.March.Status == MarchStatus.SettingUp) ? "A rally of yours is still setting up"
                    : defender == null ? "No base there"
                    : defender == session.Player || defender.AllianceId == session.Player.AllianceId ? "That base is your alliance's"
                    : ShieldSeconds(world, defender) > 0 ? "Target is under a peace shield"
                    : !world.RallyDurations.TryGetValue(request.RallySetUpTimeWodId, out setUpSeconds) ? "No such rally set-up time"
                    : null);
                if (refusal != null)
                    return Reply.Fail(new BeginRallyAttackBaseResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                World.ServerMarch rally = world.BeginRally(session.Player, target, request.UnitList, setUpSeconds);
                PushIncoming(server, rally);
                return Reply.Ok(new BeginRallyAttackBaseResponse { March = rally.March, UnitList = TakeUnits(session.Player, request.UnitList), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            server.On<SendParticipateInRallyAttackBaseMarchRequest>((int)GameCommands.SendParticipateInRallyAttackBaseMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendParticipateInRallyAttackBaseMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                string refusal;
                World.ServerMarch join = JoinRally(world, session.Player, request.OwningBase, request.TargetMarchId, request.UnitList, out refusal);
                if (join == null)
                    return Reply.Fail(new SendParticipateInRallyAttackBaseMarchResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                return Reply.Ok(new SendParticipateInRallyAttackBaseMarchResponse { March = join.March, UnitList = TakeUnits(session.Player, request.UnitList), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            // A rally reinforced by a march of its alliance, as a participant.
            server.On<SendReinforceMarchRequest>((int)GameCommands.SendReinforceMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendReinforceMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                string refusal;
                World.ServerMarch join = JoinRally(world, session.Player, request.OwningBase, request.TargetMarchId, request.UnitList, out refusal);
                if (join == null)
                    return Reply.Fail(new SendReinforceMarchResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                return Reply.Ok(new SendReinforceMarchResponse { March = join.March, UnitList = TakeUnits(session.Player, request.UnitList), ShieldSecondsRemaining = ShieldSeconds(world, session.Player) }.ToBytes());
            });

            server.On<GetAllianceRalliesRequest>((int)GameCommands.GetAllianceRallies, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new GetAllianceRalliesResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (request.AllianceId == 0 || request.AllianceId != session.Player.AllianceId)
                    return Reply.Fail(new GetAllianceRalliesResponse { Error = AccountHandlers.Refused("Not your alliance") }.ToBytes());

                // The alliance's rallies with the marches joining them, and the rallies against its members.
                world.AdvanceMarches();
                List<March> rallies = new List<March>();
                List<March> incoming = new List<March>();
                List<Player> players = new List<Player>();
                foreach (World.ServerMarch march in world.Marches.Values)
                {
                    bool own = march.Owner.AllianceId == request.AllianceId;
                    bool rallyMarch = march.March.MarchData.Type == MarchType.Rally || march.March.MarchData.Type == MarchType.Join;
                    PlayerState targeted = world.Find(march.March.TargetPlayerId);
                    if (own && rallyMarch)
                        rallies.Add(march.March);
                    else if (march.March.MarchData.Type == MarchType.Rally && targeted != null && targeted.AllianceId == request.AllianceId)
                        incoming.Add(march.March);
                    else
                        continue;
                    foreach (PlayerState shown in new[] { march.Owner, targeted })
                        if (shown != null && !players.Exists(p => p.Id == shown.Id))
                            players.Add(PlayerOf(shown));
                }
                return Reply.Ok(new GetAllianceRalliesResponse { Marches = rallies, IncomingMarch = incoming, Players = players, Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>() }.ToBytes());
            });

            server.On<GetPlayerMarchesRequest>((int)GameCommands.GetPlayerMarches, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new GetPlayerMarchesResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                world.AdvanceMarches();
                List<March> own = new List<March>();
                List<March> incoming = new List<March>();
                foreach (World.ServerMarch march in world.Marches.Values)
                {
                    if (march.Owner == session.Player)
                        own.Add(march.March);
                    else if (march.March.TargetPlayerId == session.Player.Id && (march.March.Status == MarchStatus.Outbound || march.March.Status == MarchStatus.SettingUp) && !World.Returning(march))
                        incoming.Add(march.March);
                }
                return Reply.Ok(new GetPlayerMarchesResponse
                {
                    Marches = own,
                    IncomingMarch = incoming,
                    DefendingBaseMarches = new List<March>(),
                    Players = new List<Player> { PlayerOf(session.Player) },
                    Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>()
                }.ToBytes());
            });

            server.On<RecallMarchRequest>((int)GameCommands.RecallMarch, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new RecallMarchResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                world.AdvanceMarches();
                World.ServerMarch march;
                world.Marches.TryGetValue(request.MarchId, out march);
                // A march on its way is turned back by a recall item (bought first when asked); one that stands somewhere goes home for free.
                List<int> changedStats = new List<int>();
                string refusal = march == null || march.Owner != session.Player ? "No such march"
                    : World.Returning(march) ? "March is already returning"
                    : march.March.Status == MarchStatus.Outbound ? InventoryHandlers.TakeOrBuy(world, session.Player, request.ConsumableWodId, ElroRia.Moonshots.Millenium.Consumables.Metadata.ConsumableType.DeploymentRecall, request.PurchaseAndUse, changedStats)
                    : null;
                if (refusal != null)
                    return Reply.Fail(new RecallMarchResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                world.Recall(march);
                return Reply.Ok(new RecallMarchResponse { March = march.March, RemainingConsumable = session.Player.ConsumableList(), StatList = session.Player.StatList(changedStats) }.ToBytes());
            });
        }

        /// <summary>
        /// An attack that reaches a player's base fights the units at home (its owner's tasks settled
        /// as of now, as its own next request would) and the allies' stationed there: the side with
        /// more units wins and keeps the share of its units the other side did not match. Both sides
        /// are told (MarchBattleArrival notice).
        /// </summary>
        private static void Battle(Server server, World.ServerMarch march)
        {
            WorldMapObject target;
            server.World.MapObjects.TryGetValue(march.March.TargetWorldMapObjectId, out target);
            PlayerState defender = target != null && target.PlayerBaseData != null ? server.World.Find(target.PlayerBaseData.OwnerId) : null;
            if (defender == null)
                return;
            defender.SettleTasks(DateTime.UtcNow, server.World.UnitRules);

            List<MarchData> participants = server.World.Participants(march);
            long attack = march.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount) + participants.Sum(m => m.PrivateData.Army.Units.Sum(u => u.Amount));
            // The alliance's marches stationed at the base defend it too, their owners as the defender's supporters.
            List<World.ServerMarch> stationed = server.World.Marches.Values.Where(m => m.March.MarchData.Type == MarchType.RallyDefMove && m.March.Status == MarchStatus.Stationed && m.March.TargetWorldMapObjectId == target.Id).ToList();
            long defense = defender.Units.Values.Sum() + stationed.Sum(m => m.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount));
            MarchBattleArrivalNotice notice = BattleOutcome(attack, defense, Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.PLAYER_BASE_ATTACK, target.Position, out double attackerLeft, out double defenderLeft);
            notice.MailId = MailHandlers.ReportBattle(server, march, defender, notice.AttackerWon, attackerLeft, defenderLeft, target.Position, null, participants,
                supporting: stationed.Select(m => m.March.MarchData).ToList());
            PushToBothSides(server, notice, march.Owner, defender, participants.Select(m => server.World.Find(m.PlayerId)), stationed.Select(m => m.Owner).Distinct().ToList());
            march.March.MarchData.PrivateData.Army.Units = UnitsHandlers.TakeLosses(server, march.Owner, march.March.MarchData.PrivateData.Army.Units, attackerLeft);
            foreach (MarchData joined in participants)
                joined.PrivateData.Army.Units = UnitsHandlers.TakeLosses(server, server.World.Find(joined.PlayerId), joined.PrivateData.Army.Units, attackerLeft);
            UnitsHandlers.TakeLosses(server, defender, null, defenderLeft);
            // The stationed marches' owners are told of the units they hold now (a new version); one left with none goes home.
            foreach (World.ServerMarch defending in stationed)
            {
                defending.March.MarchData.PrivateData.Army.Units = UnitsHandlers.TakeLosses(server, defending.Owner, defending.March.MarchData.PrivateData.Army.Units, defenderLeft);
                defending.March.Version++;
                if (defending.March.MarchData.PrivateData.Army.Units.Count == 0)
                    server.World.Recall(defending);
            }
        }

        /// <summary>
        /// An attack on a mercenary base fights its defenders (DefendersPerMercenaryLevel a
        /// level): the more units win, and a beaten base leaves the map, its loot the march's. The attacker is told
        /// (MarchBattleArrival notice) and gets the battle's report.
        /// </summary>
        private static void MercenaryBattle(Server server, World.ServerMarch march)
        {
            WorldMapObject target;
            if (!server.World.MapObjects.TryGetValue(march.March.TargetWorldMapObjectId, out target) || target.MercenaryBaseData == null)
                return;
            long attack = march.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount);
            long defense = target.MercenaryBaseData.Level * server.World.DefendersPerMercenaryLevel;
            MarchBattleArrivalNotice notice = BattleOutcome(attack, defense, Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.MERC_BASE_ATTACK, target.Position, out double attackerLeft, out double defenderLeft);
            if (notice.AttackerWon)
                server.World.Loot(march, target.MercenaryBaseData);
            notice.MailId = MailHandlers.ReportBattle(server, march, null, notice.AttackerWon, attackerLeft, defenderLeft, target.Position, new Dictionary<int, long> { { server.World.MercenaryUnitWodId, defense } },
                null, Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.MERC_BASE_ATTACK, server.World.MercenaryBaseName);
            march.March.MarchData.PrivateData.Army.Units = UnitsHandlers.TakeLosses(server, march.Owner, march.March.MarchData.PrivateData.Army.Units, attackerLeft);
            if (notice.AttackerWon)
            {
                server.World.MapObjects.Remove(target.Id);
                PushAreaUpdate(server, null, target);
            }
            server.PushTo(march.Owner, MarchBattleArrivalNoticeId, notice.ToBytes());
        }

        /// <summary>
        /// The interceptors meet the march they were sent to, on its way or where it stands; the
        /// more units win, and a march left with none (beaten, or in a tie) turns home from there; the target holds its survivors (a new
        /// version). Both sides get the report.
        /// </summary>
        private static void InterceptionBattle(Server server, World.ServerMarch march)
        {
            World.ServerMarch target;
            if (!server.World.Marches.TryGetValue(march.March.TargetMarchId, out target) || target.Owner == march.Owner)
                return;
            long attack = march.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount);
            long defense = target.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount);
            MarchBattleArrivalNotice notice = BattleOutcome(attack, defense, Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.PLAYER_BASE_ATTACK, march.To, out double attackerLeft, out double defenderLeft);
            notice.MailId = MailHandlers.ReportBattle(server, march, target.Owner, notice.AttackerWon, attackerLeft, defenderLeft, march.To,
                target.March.MarchData.PrivateData.Army.Units.GroupBy(u => u.WodId).ToDictionary(g => g.Key, g => g.Sum(u => u.Amount)));
            march.March.MarchData.PrivateData.Army.Units = UnitsHandlers.TakeLosses(server, march.Owner, march.March.MarchData.PrivateData.Army.Units, attackerLeft);
            target.March.MarchData.PrivateData.Army.Units = UnitsHandlers.TakeLosses(server, target.Owner, target.March.MarchData.PrivateData.Army.Units, defenderLeft);
            target.March.Version++;
            if (target.March.MarchData.PrivateData.Army.Units.Count == 0 && World.Reachable(target) && !World.Returning(target))
                server.World.Recall(target);
            PushToBothSides(server, notice, march.Owner, target.Owner);
        }

        /// <summary>
        /// The outcome of a fight: the side with more units wins and keeps the share of its units
        /// the other side did not match (percent, unrounded: the notice shows it whole).
        /// </summary>
        private static MarchBattleArrivalNotice BattleOutcome(long attack, long defense, Com.Elroria.Millennium.Protobuf.Mail.ScenarioType scenario, WorldMapPosition at, out double attackerLeft, out double defenderLeft)
        {
            bool attackerWon = attack > defense;
            attackerLeft = attackerWon ? (attack - defense) * 100.0 / attack : 0;
            defenderLeft = attackerWon ? 0 : defense == 0 ? 100 : (defense - attack) * 100.0 / defense;
            return new MarchBattleArrivalNotice
            {
                AttackerWon = attackerWon,
                AttackerMightLeftPercentage = (int)attackerLeft,
                DefenderMightLeftPercentage = (int)defenderLeft,
                ScenarioType = scenario,
                CombatPosition = at
            };
        }

        /// <summary>
        /// Tells the attacker (and those beside it: a rally's participants) and the defender (and its supporters) of a fight its outcome, each with the other as the enemy.
        /// </summary>
        private static void PushToBothSides(Server server, MarchBattleArrivalNotice notice, PlayerState attacker, PlayerState defender, IEnumerable<PlayerState> beside = null, List<PlayerState> supporting = null)
        {
            foreach (PlayerState side in new[] { attacker, defender }.Concat(beside ?? new PlayerState[0]).Concat(supporting ?? new List<PlayerState>()))
            {
                notice.EnemyIsAttacker = side == defender || supporting != null && supporting.Contains(side);
                PlayerState enemy = notice.EnemyIsAttacker ? attacker : defender;
                notice.EnemyPlayerId = enemy.Id;
                notice.EnemyName = enemy.Name;
                server.PushTo(side, MarchBattleArrivalNoticeId, notice.ToBytes());
            }
        }

        /// <summary>
        /// Tells the march's owner, the player it targets and a rally's participants that it
        /// arrived, turned home or ended (PlayerPrivateUpdate notice, 66); the owner of a march
        /// back home (and a rally's participants) hears of the units, wounded and unobtainium it brought,
        /// and its might with the units back.
        /// </summary>
        private static void PushMarch(Server server, World.ServerMarch march, RemovedMarch removed)
        {
            World world = server.World;
            PlayerPrivateUpdateNotice notice = new PlayerPrivateUpdateNotice
            {
                UpdatedMarch = removed == null ? new List<UpdatedMarch> { new UpdatedMarch { March = march.March, Reason = World.Returning(march) ? MarchUpdateReason.Returning : MarchUpdateReason.Arrived } } : new List<UpdatedMarch>(),
                RemovedMarch = removed != null ? new List<RemovedMarch> { removed } : new List<RemovedMarch>(),
                Players = new List<Player> { PlayerOf(march.Owner) }
            };
            HashSet<long> told = new HashSet<long>();
            foreach (long playerId in new[] { march.Owner.Id, march.March.TargetPlayerId }.Concat(march.March.RallyData != null ? march.March.RallyData.Marches.Select(m => m.PlayerId) : new long[0]))
            {
                PlayerState player = world.Find(playerId);
                if (player == null || !told.Add(playerId))
                    continue;
                notice.PlayerBaseData = removed != null && removed.Reason == MarchRemovalReason.ReturnedHome && player.Id != march.March.TargetPlayerId
                    ? new List<PlayerBasePrivateNoticeData> { new PlayerBasePrivateNoticeData { BaseId = player.BaseId, UnitsList = UnitsHandlers.Quantities(player.Units),
                        TrapsList = UnitsHandlers.Quantities(player.Traps), HospitalizedUnitsList = UnitsHandlers.Wounded(player), StatList = player.StatList(new[] { world.UnobtainiumStatId }).Concat(new[] { UnitsHandlers.Might(world, player) }).ToList() } }
                    : new List<PlayerBasePrivateNoticeData>();
                server.PushTo(player, 66, notice.ToBytes());
            }
        }

        /// <summary>
        /// Tells the player whose base or march a march sets out against, or a rally is begun against, that it
        /// is coming (PlayerPrivateUpdate notice, 66), as the player's marches (610) then list it.
        /// </summary>
        private static void PushIncoming(Server server, World.ServerMarch march)
        {
            PlayerState target = server.World.Find(march.March.TargetPlayerId);
            if (target != null)
                server.PushTo(target, 66, new PlayerPrivateUpdateNotice { UpdatedMarch = new List<UpdatedMarch> { new UpdatedMarch { March = march.March, Reason = MarchUpdateReason.Created } },
                    Players = new List<Player> { PlayerOf(march.Owner) } }.ToBytes());
        }

        /// <summary>
        /// Sends the player's march to the alliance's rally in set-up; null, with the reason, when
        /// it cannot join.
        /// </summary>
        private static World.ServerMarch JoinRally(World world, PlayerState player, WorldMapObjectPosition owningBase, long rallyId, List<Quantity> units, out string refusal)
        {
            world.AdvanceMarches();
            World.ServerMarch rally;
            world.Marches.TryGetValue(rallyId, out rally);
            refusal = MarchRefusal(world, player, owningBase, units)
                ?? (rally == null || rally.March.MarchData.Type != MarchType.Rally || rally.March.Status != MarchStatus.SettingUp ? "No rally to join"
                : rally.Owner == player ? "That is your own rally"
                : player.AllianceId == 0 || rally.Owner.AllianceId != player.AllianceId ? "Not your alliance's rally"
                : RallyUnits(world, rally) + units.Sum(u => u.Amount) > world.RallyCapacity ? "The rally is full"
                : null);
            World.ServerMarch join = refusal == null ? world.JoinRally(player, rally, units) : null;
            if (join == null && refusal == null)
                refusal = "The rally cannot be reached";
            return join;
        }

        /// <summary>
        /// The units of the alliance's marches defending a base, there or on their way.
        /// </summary>
        private static long DefendingUnits(World world, long baseId)
        {
            long units = 0;
            foreach (World.ServerMarch march in world.Marches.Values)
                if (march.March.MarchData.Type == MarchType.RallyDefMove && march.March.TargetWorldMapObjectId == baseId)
                    units += march.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount);
            return units;
        }

        /// <summary>
        /// The units of a rally in set-up: its leader's, its participants' and those of the marches joining it.
        /// </summary>
        private static long RallyUnits(World world, World.ServerMarch rally)
        {
            long units = rally.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount) + world.Participants(rally).Sum(m => m.PrivateData.Army.Units.Sum(u => u.Amount));
            foreach (World.ServerMarch march in world.Marches.Values)
                if (march.March.TargetMarchId == rally.March.MarchData.Id && march.March.MarchData.Type == MarchType.Join)
                    units += march.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount);
            return units;
        }

        /// <summary>
        /// A delivery march hands its load in at the spaceport, which counts it to the player with its
        /// MTF points (1 a unit below the first band, as the client reckons), and tells the player
        /// (DeliveryMarchReport notice, with the rewards of the season's milestones it reaches, and the delivery's report); it then turns home.
        /// </summary>
        private static void Deliver(Server server, World.ServerMarch march)
        {
            march.Owner.Delivered += march.Carried;
            double perUnit = 1;
            foreach (KeyValuePair<long, double> band in server.World.QuestRules.MtfHandInPoints)
                if (march.Carried >= band.Key)
                    perUnit = band.Value;
            long before = march.Owner.MtfPoints;
            march.Owner.MtfPoints += (long)(march.Carried * perUnit);
            List<Stat> rewards = new List<Stat>();
            foreach (KeyValuePair<long, Dictionary<int, long>> milestone in server.World.QuestRules.MtfMilestones)
                if (before < milestone.Key && milestone.Key <= march.Owner.MtfPoints)
                {
                    QuestHandlers.PushStats(server, march.Owner, QuestHandlers.Give(server.World, march.Owner, milestone.Value));
                    foreach (KeyValuePair<int, long> reward in milestone.Value)
                        rewards.Add(new Stat { StatId = reward.Key, CurrentValue = reward.Value });
                }
            if (rewards.Count > 0)
                server.PushTo(march.Owner, 173, new Com.Elroria.Millennium.Protobuf.Player.InventoryUpdateNotice().ToBytes());
            server.PushTo(march.Owner, DeliveryMarchReportNoticeId, new DeliveryMarchReportNotice { MillenniumDelivered = march.Carried, StatChanges = rewards }.ToBytes());
            MailHandlers.PushReport(server, march.Owner, server.World.ReportReturn(march, Com.Elroria.Millennium.Protobuf.Mail.ScenarioType.Supply));
            march.Carried = 0;
        }

        /// <summary>
        /// A march leaves the player's own base with at least one unit, of those the base holds; a
        /// delivery may go with its convoy alone (the client's set-up asks no units of it).
        /// </summary>
        private static string MarchRefusal(World world, PlayerState player, WorldMapObjectPosition owningBase, List<Quantity> units, bool convoy = false)
        {
            if (owningBase == null || owningBase.ObjectId != world.BaseOf(player).Id)
                return "Not your base";
            if (units == null || units.Count == 0 && !convoy || units.Exists(u => u.Amount <= 0))
                return "A march needs units";
            if (units.Exists(u => PlayerState.Held(player.Units, u.WodId) < u.Amount))
                return "Not so many units held";
            return null;
        }

        /// <summary>
        /// The march's units leave the base; the answer's unit list is what stays there (the client
        /// takes it as the base's complete list).
        /// </summary>
        private static List<Quantity> TakeUnits(PlayerState player, List<Quantity> units)
        {
            foreach (Quantity unit in units)
                PlayerState.Add(player.Units, unit.WodId, -unit.Amount);
            return UnitsHandlers.Quantities(player.Units);
        }

        /// <summary>
        /// A teleport or a shield paid with an item (consumable id 0: none) needs one held.
        /// </summary>
        private static string ItemRefusal(PlayerState player, int consumableId)
        {
            return consumableId != 0 && player.ConsumableCount(consumableId) < 1 ? "No item " + consumableId + " left" : null;
        }

        private static void UseItem(PlayerState player, int consumableId)
        {
            if (consumableId != 0)
                player.AddConsumables(consumableId, -1);
        }

        /// <summary>What the next scan costs: nothing (an empty list) while the free scan is due.</summary>
        private static List<Quantity> ScanCost(World world, PlayerState player)
        {
            return FreeScanDue(world, player) ? new List<Quantity>()
                : new List<Quantity> { new Quantity { WodId = world.BuildingRules.HardCurrencyStatId, Amount = world.DeepScanCost } };
        }

        /// <summary>The free scan is due again after its cooldown, or at the next vein renewal if that comes first.</summary>
        private static void StartFreeScanCooldown(World world, PlayerState player)
        {
            DateTime cooledDown = world.Clock().AddSeconds(world.FreeScanCooldownSeconds);
            DateTime renewal = world.NextVeinRenewal();
            player.NextFreeScan = cooledDown < renewal ? cooledDown : renewal;
        }

        private static bool FreeScanDue(World world, PlayerState player)
        {
            return world.Clock() >= player.NextFreeScan;
        }

        private static int RenewalSeconds(World world)
        {
            return (int)Math.Ceiling((world.NextVeinRenewal() - world.Clock()).TotalSeconds);
        }

        private static long NextFreeScanSeconds(World world, PlayerState player)
        {
            return Math.Max(0, (long)Math.Ceiling((player.NextFreeScan - world.Clock()).TotalSeconds));
        }

        /// <summary>
        /// The seconds the player's peace shield has left; the client reads the shield's duration
        /// from now too, so a base query and an activation answer both with it.
        /// </summary>
        internal static long ShieldSeconds(World world, PlayerState player)
        {
            return Math.Max(0, (long)Math.Ceiling((player.ShieldUntil - world.Clock()).TotalSeconds));
        }

        /// <summary>
        /// The base on the map shows the shield.
        /// </summary>
        private static void UpdateShield(World world, PlayerState player)
        {
            PlayerBaseData data = world.BaseOf(player).PlayerBaseData;
            data.ShieldSecondsRemaining = ShieldSeconds(world, player);
            data.HasShield = data.ShieldSecondsRemaining > 0;
        }

        /// <summary>The objects around the players changed (one added or updated, one removed): the InterestAreaUpdate notice tells them.</summary>
        private static void PushAreaUpdate(Server server, WorldMapObject changed, WorldMapObject removed)
        {
            List<WorldMapObject> objects = changed != null ? new List<WorldMapObject> { changed } : new List<WorldMapObject>();
            server.PushToAll(InterestAreaUpdateNoticeId, new InterestAreaUpdateNotice
            {
                AddedOrUpdatedWorldMapObject = objects,
                RemovedWorldMapObject = removed != null
                    ? new List<RemovedWorldMapObject> { new RemovedWorldMapObject { WorldMapObjectPosition = new WorldMapObjectPosition { ObjectId = removed.Id, Position = removed.Position }, Reason = WorldMapObjectRemovalReason.REMOVAL_DESTROYED } }
                    : new List<RemovedWorldMapObject>(),
                AddedOrUpdatedMarch = new List<March>(),
                RemovedMarch = new List<RemovedMarch>(),
                Players = PlayersOf(server.World, objects),
                Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>()
            }.ToBytes());
        }

        private static List<Player> PlayersOf(World world, List<WorldMapObject> objects)
        {
            List<Player> players = new List<Player>();
            foreach (WorldMapObject mapObject in objects)
            {
                PlayerState owner = mapObject.PlayerBaseData != null ? world.Find(mapObject.PlayerBaseData.OwnerId) : null;
                if (owner != null)
                    players.Add(PlayerOf(owner));
            }
            return players;
        }

        private static Player PlayerOf(PlayerState player)
        {
            return new Player { Id = player.Id, Name = player.Name, AllianceId = player.AllianceId };
        }
    }
}
