// Stand-in for the game's server: the world map it keeps (bases, veins, marches) and the rules
// that move them. Positions are tiles of a region; a march moves in a straight line at
// MarchTilesPerSecond and is advanced each second of the clock and whenever the map is read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Military;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap.Metadata;

namespace GameServer
{
    public partial class World
    {
        public const int RegionWidth = 768;
        public const int RegionHeight = 768;
        /// <summary>The regions a row of the map (the client's WorldMapData), with RegionsY rows.</summary>
        public const int RegionsX = 4, RegionsY = 5;
        public double MarchTilesPerSecond = 1;
        /// <summary>How many times its units' speed a march may go at most, sped up (the client's game constant 9004).</summary>
        public double MaxSpeedMultiplier = 3;
        /// <summary>The march's speed stat (the client's active march tiles per hour).</summary>
        public int MarchSpeedStatId = 68;
        /// <summary>
        /// The beginner's boost: while the player's base level stat is at most NewbieMaxBaseLevel
        /// (the client's buffs helper), marches go the game constant's times faster (the client's
        /// newbie march and delivery march boosts).
        /// </summary>
        public int BaseLevelStatId = 50, NewbieMaxBaseLevel = 5, NewbieMarchBoostConstantId = 9002, NewbieDeliveryBoostConstantId = 9003;
        public long PeaceShieldSeconds = 8 * 3600;
        public int VeinWodId = 1;
        public int ScanRadius = 20;
        public int VeinsPerScan = 3;
        /// <summary>Treasures a scan finds besides its veins.</summary>
        public int TreasureWodId = 3;
        public int TreasuresPerScan = 1;
        /// <summary>What each treasure found by a scan and not yet revealed holds, by its map object id.</summary>
        public readonly Dictionary<long, List<Quantity>> TreasureContents = new Dictionary<long, List<Quantity>>();
        public int FreeScanCooldownSeconds = 3600;
        /// <summary>
        /// The veins around the bases renew every VeinRenewalSeconds of the clock (counted from
        /// midnight UTC); a renewal makes the free scan due again.
        /// </summary>
        public int VeinRenewalSeconds = 3600;
        public int RallySetUpSeconds = 300;
        /// <summary>The set-up times a rally leader picks from (the client's rally durations): wod id to seconds.</summary>
        public readonly Dictionary<int, int> RallyDurations = new Dictionary<int, int> { { 9201, 300 }, { 9202, 3600 } };
        /// <summary>How many units a rally takes in all (the leader's offensive rally capacity stat).</summary>
        /// <summary>How many units of the alliance's marches a player's base takes as defenders.</summary>
        public long DefendersPerBase = 200;
        public int RallyCapacityStatId = 67;
        public long RallyCapacity = 500;
        /// <summary>Hard currency a deep scan (a scan before the free one is due) costs: the prospecting balancing's rescan cost.</summary>
        public int DeepScanCost { get { return (int)ProspectingMetadata.ReScanCosts[0].Costs[0]._quantity; } }
        /// <summary>
        /// Spaceports stand in the middle of each SpaceportDistance square of a region (the
        /// client's region layout: 256 tiles a quadrant, 4 spaceports a row); delivery marches
        /// carry the unobtainium stat there.
        /// </summary>
        public int SpaceportDistance = 64;
        public int SpaceportWodId = 2;
        public int UnobtainiumStatId = 17;
        /// <summary>
        /// A mercenary base stands beside each spaceport (MercenaryBaseOffset tiles east of it),
        /// its level 1-3 by its square, defended by DefendersPerMercenaryLevel units a level.
        /// </summary>
        public int MercenaryBaseWodId = 4;
        public int MercenaryBaseConfigWodId = 1;
        public int MercenaryBaseOffset = 4;
        public long DefendersPerMercenaryLevel = 5;
        /// <summary>The unit the defenders are (the client's Rifleman).</summary>
        public int MercenaryUnitWodId = 101;
        /// <summary>The mercenary base as its battle report names it (the client's march_mercenary_base text).</summary>
        public string MercenaryBaseName = "Mercenary base";
        /// <summary>
        /// The units' march speed stats (tiles per hour), which are MarchTilesPerSecond for every unit
        /// here, the delivery convoy's (66) too; and their other deployment stats (loads, mining
        /// rate), stat id to the value of one unit, and the convoy's own unobtainium load (62). The
        /// ids are those of the client's balancing.
        /// </summary>
        public readonly List<int> UnitSpeedStats = new List<int> { 1019, 1029, 66 };
        public readonly Dictionary<int, long> UnitDeploymentStats = new Dictionary<int, long>
        {
            { 1016, 20 }, { 1017, 300 }, { 1018, 1 }, { 1026, 40 }, { 1027, 10 }, { 1028, 2 }, { 62, 100 }
        };
        /// <summary>What scouting a base costs, by the base's level (the client's scouting costs): metal.</summary>
        public int ScoutCostStatId = 10;
        /// <summary>The PvE licences an attack on a mercenary base costs (the client's production stat: held, capacity, licences an hour).</summary>
        public int PveLicenceStatId = 18, PveLicenceCapacityStatId = 25, PveLicenceProductionStatId = 35;
        public readonly Dictionary<int, long> ScoutCosts = new Dictionary<int, long> { { 1, 100 }, { 2, 200 } };
        /// <summary>The resources a scout report tells of (the HUD's: food, metal, oxygen, fuel).</summary>
        public readonly List<int> ScoutedResourceStatIds = new List<int> { 10, 11, 12, 13 };
        /// <summary>
        /// The loot of veins and treasures (their levels' loot boxes, the boxes' contents) is the
        /// prospecting and loot-box balancing the client ships; a gathering march loots one draw
        /// per VeinLootSeconds. Its load grows by the unobtainium rate stat a second for each unit,
        /// up to the unobtainium load stat for each unit (the units' deployment stats); full, or the vein empty, it turns home.
        /// </summary>
        public readonly PELSALIA.Millennium.ProspectingMetadata ProspectingMetadata = LoadWorldMapData<PELSALIA.Millennium.ProspectingMetadata>("ProspectingMetadata");
        public readonly PELSALIA.Millennium.LootboxMetadata LootboxMetadata = LoadWorldMapData<PELSALIA.Millennium.LootboxMetadata>("LootboxMetadata");
        public int VeinLootSeconds = 60;
        /// <summary>The mercenary bases' configs (their loot boxes), the client's balancing too.</summary>
        public readonly PELSALIA.Millennium.WorldmapObjectsMetaData WorldmapObjects = LoadWorldMapData<PELSALIA.Millennium.WorldmapObjectsMetaData>("WorldmapObjects", ".");
        public int UnobtainiumLoadStatId = 1017;
        public int UnobtainiumRateStatId = 1018;
        /// <summary>Told of each outbound march that reaches its target, before it gathers, stays or turns home.</summary>
        public Action<ServerMarch> Arrived;
        /// <summary>Told of the marches that changed or ended (with their ends) as they were brought up to the clock.</summary>
        public Action<List<ServerMarch>, List<RemovedMarch>> Moved;
        /// <summary>Told of each march home with loot, once it is the player's.</summary>
        public Action<ServerMarch> BroughtLoot;
        /// <summary>The server's time; a test may move it on.</summary>
        public Func<DateTime> Clock = () => DateTime.UtcNow;

        /// <summary>The PvE licences produced since they were last counted, up to the capacity.</summary>
        public void ProducePveLicences(PlayerState player)
        {
            DateTime now = Clock();
            if (player.PveLicencesCounted != DateTime.MinValue)
                Produce(player, PveLicenceStatId, PveLicenceCapacityStatId, PveLicenceProductionStatId, now - player.PveLicencesCounted);
            player.PveLicencesCounted = now;
        }

        /// <summary>
        /// What a production stat (an hour's) gives a held stat in the time given, up to its capacity
        /// stat; a stock already above the capacity is kept.
        /// </summary>
        private static void Produce(PlayerState player, int heldStatId, int capacityStatId, int productionStatId, TimeSpan elapsed)
        {
            double produced = player.StatValue(productionStatId) * elapsed.TotalHours;
            player.Stats[heldStatId] = Math.Max(player.StatValue(heldStatId), Math.Min(player.StatValue(capacityStatId), player.StatValue(heldStatId) + produced));
        }

        public readonly Dictionary<long, WorldMapObject> MapObjects = new Dictionary<long, WorldMapObject>();
        public readonly Dictionary<long, ServerMarch> Marches = new Dictionary<long, ServerMarch>();
        /// <summary>The map objects (the players' bases too) are numbered above every tile's index (TileIndex), which a march to a tile targets.</summary>
        private long _lastObjectId = (long)RegionsX * RegionWidth * RegionsY * RegionHeight + 1000;
        private long _lastMarchId;
        private readonly HashSet<int> _spaceportRegions = new HashSet<int>();

        public class ServerMarch
        {
            public March March;
            public PlayerState Owner;
            public WorldMapPosition From;
            public WorldMapPosition To;
            public DateTime Start;
            public double Seconds;
            /// <summary>Times the march's speed; each speed-up doubles it.</summary>
            public double SpeedFactor = 1;
            /// <summary>The unobtainium a delivery march carries, or a gathering march takes home.</summary>
            public long Carried;
            /// <summary>Since when a march gathers at a vein, the draws of loot made and the consumables they gave.</summary>
            public DateTime GatheringSince;
            public int LootDraws;
            public readonly List<Quantity> Looted = new List<Quantity>();
        }

        /// <summary>
        /// The player's base, placed on the first free tile from the middle of the region the
        /// first time the map is asked for.
        /// </summary>
        public WorldMapObject BaseOf(PlayerState player)
        {
            WorldMapObject found;
            if (MapObjects.TryGetValue(player.BaseId, out found))
                return found;

            WorldMapObject playerBase = new WorldMapObject
            {
                Id = player.BaseId,
                Position = FreeTileNear(player.RegionId, RegionWidth / 2, RegionHeight / 2),
                PlayerBaseData = new PlayerBaseData { Name = player.Name, OwnerId = player.Id, Level = 1 }
            };
            MapObjects[playerBase.Id] = playerBase;
            return playerBase;
        }

        public WorldMapObject ObjectAt(WorldMapPosition position)
        {
            foreach (WorldMapObject mapObject in MapObjects.Values)
                if (SameTile(mapObject.Position, position))
                    return mapObject;
            return null;
        }

        public static bool IsOnMap(WorldMapPosition position)
        {
            return position != null && position.TilePosition != null
                && position.TilePosition.X >= 0 && position.TilePosition.X < RegionWidth
                && position.TilePosition.Y >= 0 && position.TilePosition.Y < RegionHeight;
        }

        /// <summary>The tile's index on the map (the client's WorldMapSystem.GetTileIndex): what a march to a tile without an object, an occupation, targets.</summary>
        public static long TileIndex(WorldMapPosition position)
        {
            return ((long)position.RegionId / RegionsX * RegionHeight + position.TilePosition.Y) * RegionsX * RegionWidth + position.RegionId % RegionsX * RegionWidth + position.TilePosition.X;
        }

        public static bool SameTile(WorldMapPosition a, WorldMapPosition b)
        {
            return a.RegionId == b.RegionId && a.TilePosition.X == b.TilePosition.X && a.TilePosition.Y == b.TilePosition.Y;
        }

        private WorldMapPosition FreeTileNear(int regionId, int x, int y)
        {
            for (int radius = 0; radius < RegionWidth; radius++)
                for (int dy = -radius; dy <= radius; dy++)
                    for (int dx = -radius; dx <= radius; dx++)
                    {
                        WorldMapPosition position = Position(regionId, x + dx, y + dy);
                        if (IsOnMap(position) && ObjectAt(position) == null && !IsSpaceport(position))
                            return position;
                    }
            throw new InvalidOperationException("Region " + regionId + " is full");
        }

        private static WorldMapPosition Position(int regionId, int x, int y)
        {
            return new WorldMapPosition { RegionId = regionId, TilePosition = new TilePosition { X = x, Y = y } };
        }

        /// <summary>
        /// Hides undiscovered veins from everyone but the player who scanned them.
        /// </summary>
        public List<WorldMapObject> ObjectsIn(PlayerState viewer, int regionId, TilePosition topLeft, TilePosition bottomRight)
        {
            PlaceSpaceports(regionId);
            List<WorldMapObject> found = new List<WorldMapObject>();
            foreach (WorldMapObject mapObject in MapObjects.Values)
            {
                TilePosition tile = mapObject.Position.TilePosition;
                if (mapObject.Position.RegionId == regionId && tile.X >= topLeft.X && tile.X <= bottomRight.X
                    && tile.Y >= topLeft.Y && tile.Y <= bottomRight.Y && IsVisibleTo(viewer, mapObject))
                    found.Add(mapObject);
            }
            return found;
        }

        private bool IsSpaceport(WorldMapPosition position)
        {
            return position.TilePosition.X % SpaceportDistance == SpaceportDistance / 2 && position.TilePosition.Y % SpaceportDistance == SpaceportDistance / 2;
        }

        /// <summary>The region's spaceports and mercenary bases, placed the first time its map is read.</summary>
        private void PlaceSpaceports(int regionId)
        {
            if (!_spaceportRegions.Add(regionId))
                return;
            for (int y = SpaceportDistance / 2; y < RegionHeight; y += SpaceportDistance)
                for (int x = SpaceportDistance / 2; x < RegionWidth; x += SpaceportDistance)
                {
                    WorldMapPosition position = Position(regionId, x, y);
                    if (ObjectAt(position) != null)
                        continue;
                    WorldMapObject spaceport = new WorldMapObject { Id = ++_lastObjectId, WodId = SpaceportWodId, Position = position };
                    MapObjects[spaceport.Id] = spaceport;
                    WorldMapPosition mercenaryPosition = Position(regionId, x + MercenaryBaseOffset, y);
                    if (ObjectAt(mercenaryPosition) != null)
                        continue;
                    long mercenaryId = ++_lastObjectId;
                    MapObjects[mercenaryId] = new WorldMapObject
                    {
                        Id = mercenaryId,
                        WodId = MercenaryBaseWodId,
                        Position = mercenaryPosition,
                        MercenaryBaseData = new MercenaryBaseData { Id = mercenaryId, Level = 1 + (x + y) / SpaceportDistance % 3, ConfigWodId = MercenaryBaseConfigWodId }
                    };
                }
        }

        public bool IsSpaceport(WorldMapObject mapObject)
        {
            return mapObject != null && mapObject.WodId == SpaceportWodId && mapObject.PlayerBaseData == null && IsSpaceport(mapObject.Position);
        }

        private bool IsVisibleTo(PlayerState viewer, WorldMapObject mapObject)
        {
            return (mapObject.UnrevealedVeinData == null && mapObject.UnrevealedTreasureData == null) || viewer.ScannedVeins.Contains(mapObject.Id);
        }

        /// <summary>The first vein renewal after the clock's time.</summary>
        public DateTime NextVeinRenewal()
        {
            DateTime now = Clock();
            return now.Date.AddSeconds((Math.Floor((now - now.Date).TotalSeconds / VeinRenewalSeconds) + 1) * VeinRenewalSeconds);
        }

        /// <summary>
        /// Scans the tiles around the base: VeinsPerScan new veins and TreasuresPerScan treasures
        /// (each holding a draw of its level's loot boxes) on free tiles within ScanRadius, seen by
        /// this player only.
        /// </summary>
        public List<WorldMapObject> Scan(PlayerState player)
        {
            WorldMapPosition basePosition = BaseOf(player).Position;
            Random random = new Random((int)(player.Id * 7919 + player.ScannedVeins.Count));
            List<WorldMapObject> veins = new List<WorldMapObject>();
            for (int i = 0; i < VeinsPerScan; i++)
            {
                WorldMapPosition position = FreeTileNear(basePosition.RegionId,
                    basePosition.TilePosition.X + random.Next(-ScanRadius, ScanRadius + 1),
                    basePosition.TilePosition.Y + random.Next(-ScanRadius, ScanRadius + 1));
                WorldMapObject vein = new WorldMapObject
                {
                    Id = ++_lastObjectId,
                    WodId = VeinWodId,
                    Position = position,
                    UnrevealedVeinData = new UnrevealedVeinData { RichnessWodId = 1 + random.Next(3) }
                };
                MapObjects[vein.Id] = vein;
                player.ScannedVeins.Add(vein.Id);
                veins.Add(vein);
            }
            for (int i = 0; i < TreasuresPerScan; i++)
            {
                WorldMapObject treasure = new WorldMapObject
                {
                    Id = ++_lastObjectId,
                    WodId = TreasureWodId,
                    Position = FreeTileNear(basePosition.RegionId,
                        basePosition.TilePosition.X + random.Next(-ScanRadius, ScanRadius + 1),
                        basePosition.TilePosition.Y + random.Next(-ScanRadius, ScanRadius + 1)),
                    UnrevealedTreasureData = new UnrevealedTreasureData { LevelAndQualityWodId = 1 + random.Next(3) }
                };
                TreasureLevelsAndQualityWod level = Array.Find(ProspectingMetadata.TreasureLevelsAndQualities, w => w.Id == treasure.UnrevealedTreasureData.LevelAndQualityWodId);
                List<Quantity> contents = new List<Quantity>();
                Draw(level.LootBoxRewards.Select(r => new KeyValuePair<FinalItemReward, float>(r, r.TotalPowerOfItems)), random, contents);
                TreasureContents[treasure.Id] = contents;
                MapObjects[treasure.Id] = treasure;
                player.ScannedVeins.Add(treasure.Id);
                veins.Add(treasure);
            }
            return veins;
        }

        /// <summary>
        /// Sends a march from the player's base to the target; null when the target is the base
        /// itself or not on the map.
        /// </summary>
        public ServerMarch SendMarch(PlayerState player, MarchType type, WorldMapPosition target, long targetObjectId, List<Quantity> units)
        {
            WorldMapPosition from = BaseOf(player).Position;
            if (!IsOnMap(target) || target.RegionId != from.RegionId || SameTile(from, target))
                return null;

            ServerMarch march = new ServerMarch
            {
                Owner = player,
                March = new March
                {
                    MarchData = new MarchData { Id = ++_lastMarchId, OwningBaseId = player.BaseId, Type = type, PlayerId = player.Id, MarchStats = new List<Stat>() },
                    TargetWorldMapObjectId = targetObjectId,
                    AllianceId = player.AllianceId,
                    TargetPlayerId = OwnerOf(targetObjectId)
                }
            };
            march.March.MarchData.PrivateData = new PrivateData { Army = new Army { Units = units }, CanBeRecalled = true };
            Move(march, from, target, MarchStatus.Outbound, Clock());
            Marches[march.March.MarchData.Id] = march;
            return march;
        }

        /// <summary>
        /// A rally waits its set-up seconds (RallySetUpSeconds unless the leader picked others) at
        /// its leader's base for the alliance's marches to join, then sets out to the target with
        /// every joined unit.
        /// </summary>
        public ServerMarch BeginRally(PlayerState leader, WorldMapObject target, List<Quantity> units, int setUpSeconds = 0)
        {
            if (setUpSeconds <= 0)
                setUpSeconds = RallySetUpSeconds;
            ServerMarch rally = SendMarch(leader, MarchType.Rally, target.Position, target.Id, units);
            if (rally == null)
                return null;
            rally.March.Status = MarchStatus.SettingUp;
            // Waiting in its leader's base, it is out of an interception's reach.
            rally.March.CanBeIntercepted = false;
            rally.March.StationedData = new MarchStationedData { CurrentPosition = BaseOf(leader).Position };
            rally.March.MovementData = null;
            rally.Seconds = setUpSeconds;
            rally.March.DurationData = new DurationData { SecondsDuration = setUpSeconds };
            rally.March.RallyData = new RallyData { Marches = new List<MarchData> { rally.March.MarchData } };
            rally.March.MarchData.PrivateData.MarchCoefStats = new List<Stat> { new Stat { StatId = RallyCapacityStatId, CurrentValue = RallyCapacity } };
            return rally;
        }

        /// <summary>
        /// A march of the leader's alliance to the leader's base, counted in the rally once there.
        /// </summary>
        public ServerMarch JoinRally(PlayerState player, ServerMarch rally, List<Quantity> units)
        {
            ServerMarch join = SendMarch(player, MarchType.Join, BaseOf(rally.Owner).Position, rally.Owner.BaseId, units);
            if (join != null)
                join.March.TargetMarchId = rally.March.MarchData.Id;
            return join;
        }

        /// <summary>The marches that joined the rally (none for another march).</summary>
        public List<MarchData> Participants(ServerMarch rally)
        {
            return rally.March.RallyData == null ? new List<MarchData>() : rally.March.RallyData.Marches.Where(m => m.Id != rally.March.MarchData.Id).ToList();
        }

        /// <summary>
        /// A march sent to another march, to fight it where it stands or where it meets it on its way;
        /// it targets that march's owner (none when it reinforces its own camp, occupation or march).
        /// </summary>
        public ServerMarch Intercept(PlayerState player, ServerMarch target, List<Quantity> units)
        {
            ServerMarch march = SendMarch(player, MarchType.KickDefOutsideBase, PositionOf(target), 0, units);
            if (march != null)
            {
                march.March.TargetMarchId = target.March.MarchData.Id;
                march.March.TargetPlayerId = target.Owner == player ? 0 : target.Owner.Id;
                if (target.March.MovementData != null)
                    MeetOnItsWay(march, target);
            }
            return march;
        }

        /// <summary>
        /// The interception takes the time the client's set-up shows (its march movement helper's
        /// interception time): from the middle of its base tile, it meets the target going on at
        /// its way left over its seconds left, or else takes the time to the target's destination;
        /// it goes to where the target is then, at most that destination.
        /// </summary>
        private void MeetOnItsWay(ServerMarch march, ServerMarch target)
        {
            double part = (Clock() - target.Start).TotalSeconds / target.Seconds;
            double mx = target.From.TilePosition.X + (target.To.TilePosition.X - target.From.TilePosition.X) * part;
            double my = target.From.TilePosition.Y + (target.To.TilePosition.Y - target.From.TilePosition.Y) * part;
            double dx = mx - march.From.TilePosition.X - 0.5, dy = my - march.From.TilePosition.Y - 0.5;
            double rx = mx - target.To.TilePosition.X, ry = my - target.To.TilePosition.Y;
            double distance = Math.Sqrt(dx * dx + dy * dy), left = Math.Sqrt(rx * rx + ry * ry);
            double speed = MarchTilesPerSecond * Speed(march);
            double targetSpeed = left / (target.March.DurationData.SecondsDuration - target.March.DurationData.SecondsSinceStart);
            double cos = (dx * rx + dy * ry) / (distance * left);
            double seconds = Math.Sqrt((dx - rx) * (dx - rx) + (dy - ry) * (dy - ry)) / speed;
            if (Math.Abs(speed - targetSpeed) > float.Epsilon)
            {
                double a = speed * speed - targetSpeed * targetSpeed, b = 2 * targetSpeed * distance * cos;
                double t1 = (-b - Math.Sqrt(b * b + 4 * a * distance * distance)) / (2 * a);
                double t2 = (-b + Math.Sqrt(b * b + 4 * a * distance * distance)) / (2 * a);
                if (t1 > 0 && t2 < 0)
                    seconds = t1;
                else if (t2 > 0 && t1 < 0)
                    seconds = t2;
                else if (t1 > 0 && t2 > 0)
                    seconds = Math.Min(t1, t2);
            }
            else if (cos >= 0)
                seconds = distance / (2 * cos * speed);

            double along = Math.Min(left, targetSpeed * seconds) / left;
            Move(march, march.From, Position(march.To.RegionId, (int)Math.Round(mx - rx * along), (int)Math.Round(my - ry * along)), MarchStatus.Outbound, Clock());
            march.Seconds = seconds;
            march.March.DurationData.SecondsDuration = (int)Math.Ceiling(seconds);
        }

        /// <summary>
        /// What an interception reaches: a march on its way (CanBeIntercepted), or one stationed
        /// or gathering on its tile (the client's attack button on a stationed march).
        /// </summary>
        public static bool Reachable(ServerMarch march)
        {
            return march.March.Status == MarchStatus.Outbound || march.March.Status == MarchStatus.Stationed || march.March.Status == MarchStatus.Gathering;
        }

        private long OwnerOf(long objectId)
        {
            WorldMapObject target;
            return MapObjects.TryGetValue(objectId, out target) && target.PlayerBaseData != null ? target.PlayerBaseData.OwnerId : 0;
        }

        /// <summary>
        /// The set-up is over: the rally, with its participants' units (theirs still, as the client
        /// counts them), leaves for its target.
        /// </summary>
        private void SetOutRally(ServerMarch rally, List<RemovedMarch> ended)
        {
            rally.March.StationedData = null;
            Move(rally, rally.From, rally.To, MarchStatus.Outbound, rally.Start.AddSeconds(rally.Seconds));
        }

        /// <summary>
        /// Turns the march home from where it is now. Each change of a march raises its version,
        /// which the client compares to keep the newest.
        /// </summary>
        public void Recall(ServerMarch march)
        {
            TurnHome(march, PositionOf(march), BaseOf(march.Owner).Position, Clock());
        }

        /// <summary>
        /// A march on its way home moves (Outbound, the client's InTransport) with its own base as
        /// target: the client tells a returning march by that target. It no longer targets a march.
        /// </summary>
        private void TurnHome(ServerMarch march, WorldMapPosition from, WorldMapPosition home, DateTime start)
        {
            // A gathering march takes home what it mined, as much as the vein still holds.
            WorldMapObject vein;
            if (march.March.Status == MarchStatus.Gathering && MapObjects.TryGetValue(march.March.TargetWorldMapObjectId, out vein) && vein.RevealedVeinData != null)
            {
                march.Carried = Math.Min(Load(march), vein.RevealedVeinData.CurrentResourceAmount);
                vein.RevealedVeinData.CurrentResourceAmount -= march.Carried;
            }
            march.March.TargetWorldMapObjectId = march.March.MarchData.OwningBaseId;
            march.March.TargetMarchId = 0;
            march.March.StationedData = null;
            Move(march, from, home, MarchStatus.Outbound, start);
        }

        /// <summary>The march stands where it went (the client reads its place from StationedData), with no time to end.</summary>
        private static void Station(ServerMarch march, MarchStatus status)
        {
            march.March.Status = status;
            march.March.StationedData = new MarchStationedData { CurrentPosition = march.To };
            march.March.MovementData = null;
            march.March.DurationData = null;
            march.March.Version++;
        }

        /// <summary>Whether the march is on its way home.</summary>
        public static bool Returning(ServerMarch march)
        {
            return march.March.TargetWorldMapObjectId == march.March.MarchData.OwningBaseId;
        }

        /// <summary>
        /// Doubles the march's speed (up to its highest) for the rest of its way, from where it is now.
        /// </summary>
        public void SpeedUp(ServerMarch march)
        {
            march.SpeedFactor = Math.Min(march.SpeedFactor * 2, MaxSpeedMultiplier);
            Move(march, PositionOf(march), march.To, march.March.Status, Clock());
        }

        private void Move(ServerMarch march, WorldMapPosition from, WorldMapPosition to, MarchStatus status, DateTime start)
        {
            march.From = from;
            march.To = to;
            march.Start = start;
            double dx = to.TilePosition.X - from.TilePosition.X;
            double dy = to.TilePosition.Y - from.TilePosition.Y;
            double speed = Speed(march);
            march.Seconds = Math.Sqrt(dx * dx + dy * dy) / (MarchTilesPerSecond * speed);
            march.March.Status = status;
            // Whether the client offers to intercept a march on its way (a stationed one it offers to attack by its status).
            march.March.CanBeIntercepted = status == MarchStatus.Outbound;
            march.March.Version++;
            march.March.MovementData = new MovementData
            {
                OriginPosition = FloatPosition(from),
                Segment = new List<WorldMapFloatSegment>
                {
                    new WorldMapFloatSegment { RegionId = to.RegionId, Source = FloatPosition(from).TileFloatPosition, Target = FloatPosition(to).TileFloatPosition, TerrainSpeedModifierOnSegment = 1 }
                },
                DefaultSpeed = (float)(MarchTilesPerSecond * 3600),
                MaxSpeed = (float)(MarchTilesPerSecond * 3600 * MaxSpeedMultiplier)
            };
            march.March.MarchData.MarchStats = new List<Stat> { new Stat { StatId = MarchSpeedStatId, CurrentValue = MarchTilesPerSecond * speed * 3600 } };
            march.March.DurationData = new DurationData { SecondsDuration = (int)Math.Ceiling(march.Seconds) };
        }

        /// <summary>
        /// How many times its units' speed the march goes: its speed-ups times the beginner's boost
        /// (as the client's march set-up applies it: not to a conquest), up to MaxSpeedMultiplier.
        /// </summary>
        private double Speed(ServerMarch march)
        {
            double boost = march.Owner.StatValue(BaseLevelStatId) <= NewbieMaxBaseLevel && march.March.MarchData.Type != MarchType.Conquer
                ? StatsMetadata.GetGameConstantValueStat(march.March.MarchData.Type == MarchType.PlayerToPlayerTransport ? NewbieDeliveryBoostConstantId : NewbieMarchBoostConstantId).Value
                : 1;
            return Math.Min(march.SpeedFactor * boost, MaxSpeedMultiplier);
        }

        private static WorldMapFloatPosition FloatPosition(WorldMapPosition position)
        {
            return new WorldMapFloatPosition { RegionId = position.RegionId, TileFloatPosition = new TileFloatPosition { X = position.TilePosition.X, Y = position.TilePosition.Y } };
        }

        private WorldMapPosition PositionOf(ServerMarch march)
        {
            double part = march.Seconds <= 0 ? 1 : Math.Min(1, (Clock() - march.Start).TotalSeconds / march.Seconds);
            return Position(march.To.RegionId,
                (int)Math.Round(march.From.TilePosition.X + (march.To.TilePosition.X - march.From.TilePosition.X) * part),
                (int)Math.Round(march.From.TilePosition.Y + (march.To.TilePosition.Y - march.From.TilePosition.Y) * part));
        }

        /// <summary>
        /// Brings every march up to the clock: an outbound march that has arrived gathers at a
        /// vein until its load is full or the vein empty, stays on the tile it occupies or the ally's base it defends, joins its owner's camp, occupation or march on its way, or turns home; a march back home is over. Returns the marches that ended.
        /// </summary>
        public List<RemovedMarch> AdvanceMarches()
        {
            List<RemovedMarch> ended = new List<RemovedMarch>();
            List<ServerMarch> marches = new List<ServerMarch>(Marches.Values);
            Dictionary<ServerMarch, int> versions = marches.ToDictionary(m => m, m => m.March.Version);
            foreach (ServerMarch march in marches)
                AdvanceMarch(march, ended);
            if (Moved != null)
                Moved(marches.Where(m => m.March.Version != versions[m] || ended.Exists(r => r.MarchId == m.March.MarchData.Id)).ToList(), ended);
            return ended;
        }

        /// <summary>
        /// A march that arrived and turned home may be back already, so it is advanced again.
        /// </summary>
        private void AdvanceMarch(ServerMarch march, List<RemovedMarch> ended)
        {
            double elapsed = (Clock() - march.Start).TotalSeconds;
            if (march.March.DurationData != null)
                march.March.DurationData.SecondsSinceStart = (long)Math.Min(elapsed, march.Seconds);
            if (march.March.Status == MarchStatus.Gathering)
                Loot(march);
            if (elapsed < march.Seconds)
                return;
            if (march.March.Status == MarchStatus.Outbound && !Returning(march) && Arrived != null)
                Arrived(march);

            WorldMapObject target;
            if (march.March.Status == MarchStatus.SettingUp)
            {
                SetOutRally(march, ended);
                AdvanceMarch(march, ended);
            }
            else if (Returning(march))
            {
                // Its units are back in the base, with what it looted and the unobtainium it carries.
                foreach (Quantity unit in march.March.MarchData.PrivateData.Army.Units)
                    PlayerState.Add(march.Owner.Units, unit.WodId, unit.Amount);
                foreach (MarchData joined in Participants(march))
                    foreach (Quantity unit in joined.PrivateData.Army.Units)
                        PlayerState.Add(Find(joined.PlayerId).Units, unit.WodId, unit.Amount);
                foreach (Quantity item in march.Looted)
                    march.Owner.AddConsumables(item.WodId, item.Amount);
                march.Owner.Stats[UnobtainiumStatId] = march.Owner.StatValue(UnobtainiumStatId) + march.Carried;
                if (march.Looted.Count > 0 && BroughtLoot != null)
                    BroughtLoot(march);
                Marches.Remove(march.March.MarchData.Id);
                ended.Add(new RemovedMarch { MarchId = march.March.MarchData.Id, Reason = MarchRemovalReason.ReturnedHome });
            }
            else if (march.March.Status == MarchStatus.Outbound && march.March.MarchData.Type == MarchType.GatherResources
                && MapObjects.TryGetValue(march.March.TargetWorldMapObjectId, out target) && target.RevealedVeinData != null)
            {
                Station(march, MarchStatus.Gathering);
                march.From = march.To;
                Gather(march, target, march.Start.AddSeconds(march.Seconds));
                AdvanceMarch(march, ended);
            }
            else if (march.March.Status == MarchStatus.Gathering)
            {
                TurnHome(march, march.To, BaseOf(march.Owner).Position, march.Start.AddSeconds(march.Seconds));
                AdvanceMarch(march, ended);
            }
            else if (march.March.Status == MarchStatus.Outbound && march.March.MarchData.Type == MarchType.Join)
            {
                Station(march, MarchStatus.Stationed);
                ServerMarch rally;
                if (Marches.TryGetValue(march.March.TargetMarchId, out rally) && rally.March.Status == MarchStatus.SettingUp)
                {
                    // Its units are the rally's now (its participants): the march itself is over, as the
                    // client hears it (NoUnitsLeft: "rally joined" to its owner, "rally reinforced" to the leader).
                    rally.March.RallyData.Marches.Add(march.March.MarchData);
                    rally.March.Version++;
                    Marches.Remove(march.March.MarchData.Id);
                    ended.Add(new RemovedMarch { MarchId = march.March.MarchData.Id, Reason = MarchRemovalReason.NoUnitsLeft });
                }
            }
            else if (march.March.Status == MarchStatus.Outbound && (march.March.MarchData.Type == MarchType.OccupyTile || march.March.MarchData.Type == MarchType.RallyDefMove))
            {
                Station(march, MarchStatus.Stationed);
            }
            else if (march.March.Status == MarchStatus.Outbound && march.March.MarchData.Type == MarchType.KickDefOutsideBase
                && Marches.TryGetValue(march.March.TargetMarchId, out ServerMarch camp) && camp.Owner == march.Owner && !Returning(camp))
            {
                // Its owner's camp or occupation still there, or march still on its way out, takes its units (a new version; a camp
                // gathers on with them from what it has mined, as its arrival sets it); the march itself is over, as the client hears it.
                long mined = camp.March.Status == MarchStatus.Gathering ? Load(camp) : 0;
                camp.March.MarchData.PrivateData.Army.Units = camp.March.MarchData.PrivateData.Army.Units.Concat(march.March.MarchData.PrivateData.Army.Units)
                    .GroupBy(u => u.WodId).Select(g => new Quantity { WodId = g.Key, Amount = g.Sum(u => u.Amount) }).ToList();
                camp.March.Version++;
                if (camp.March.Status == MarchStatus.Gathering && MapObjects.TryGetValue(camp.March.TargetWorldMapObjectId, out target))
                    Gather(camp, target, Clock().AddSeconds(-mined / MiningRate(camp)));
                Marches.Remove(march.March.MarchData.Id);
                ended.Add(new RemovedMarch { MarchId = march.March.MarchData.Id, Reason = MarchRemovalReason.NoUnitsLeft });
            }
            else if (march.March.Status == MarchStatus.Outbound)
            {
                TurnHome(march, march.To, BaseOf(march.Owner).Position, march.Start.AddSeconds(march.Seconds));
                AdvanceMarch(march, ended);
            }
        }

        /// <summary>The march gathering at the vein, or null when nobody gathers there.</summary>
        public ServerMarch GatheringOn(WorldMapObject vein)
        {
            return Marches.Values.FirstOrDefault(m => m.March.Status == MarchStatus.Gathering && m.March.TargetWorldMapObjectId == vein.Id);
        }

        /// <summary>The level of a vein of that level and quality, or null when the balancing has none.</summary>
        public VeinLevelCharacteristics VeinLevel(int levelAndQualityWodId)
        {
            VeinLevelAndQualityWod wod = Array.Find(ProspectingMetadata.VeinLevelsAndQualities, w => w.Id == levelAndQualityWodId);
            return wod != null ? Array.Find(ProspectingMetadata.VeinLevelCharacteristics, l => l.Id == wod.LevelWodID) : null;
        }

        /// <summary>The level and quality of the revealed vein the march went to, or null.</summary>
        private VeinLevelAndQualityWod VeinOf(ServerMarch march)
        {
            WorldMapObject vein;
            return MapObjects.TryGetValue(march.March.TargetWorldMapObjectId, out vein) && vein.RevealedVeinData != null
                ? Array.Find(ProspectingMetadata.VeinLevelsAndQualities, w => w.Id == vein.RevealedVeinData.LevelAndQualityWodId) : null;
        }

        /// <summary>
        /// A camp gathering at its vein since the time given: its time there is the time until its load is
        /// full, or the vein empty first (the camp's "Full in" or "Empty in").
        /// </summary>
        private void Gather(ServerMarch march, WorldMapObject vein, DateTime since)
        {
            march.GatheringSince = march.Start = since;
            march.Seconds = Math.Min(LoadCapacity(march), vein.RevealedVeinData.CurrentResourceAmount) / MiningRate(march);
            march.March.DurationData = new DurationData { SecondsDuration = (int)Math.Ceiling(march.Seconds), SecondsSinceStart = (long)Math.Min((Clock() - since).TotalSeconds, march.Seconds) };
        }

        /// <summary>A second, times the extraction coefficient of the vein's level and quality (as the client's march set-up reckons it).</summary>
        public double MiningRate(ServerMarch march)
        {
            VeinLevelAndQualityWod wod = VeinOf(march);
            return march.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount) * UnitDeploymentStats[UnobtainiumRateStatId] * (wod != null ? wod.UnobtainiumExtractionRateCoef : 1);
        }

        public long LoadCapacity(ServerMarch march)
        {
            return march.March.MarchData.PrivateData.Army.Units.Sum(u => u.Amount) * UnitDeploymentStats[UnobtainiumLoadStatId];
        }

        public long Load(ServerMarch march)
        {
            return Math.Min(LoadCapacity(march), (long)((Clock() - march.GatheringSince).TotalSeconds * MiningRate(march)));
        }

        /// <summary>
        /// The draws due since the march began gathering (until it turns home), of the loot boxes of the vein's level
        /// (their power scaled by the vein's quality) and of its trigger-point materials, each
        /// seeded by the march and the draw's number.
        /// </summary>
        private void Loot(ServerMarch march)
        {
            VeinLevelAndQualityWod wod = VeinOf(march);
            if (wod == null)
                return;
            VeinLevelCharacteristics level = VeinLevel(wod.Id);
            VeinQualityCharacteristics quality = Array.Find(ProspectingMetadata.VeinQualityCharacteristics, q => q.Id == wod.QualityWodID);
            List<KeyValuePair<FinalItemReward, float>> boxes = level.FinalItemRewards.Select(r => new KeyValuePair<FinalItemReward, float>(r, r.TotalPowerOfItems * quality.LootBoxPowerModifier))
                .Concat(wod.MaterialItemsFromTriggerPoints.Select(r => new KeyValuePair<FinalItemReward, float>(r, r.TotalPowerOfItems))).ToList();
            for (int due = (int)(Math.Min((Clock() - march.GatheringSince).TotalSeconds, march.Seconds) / VeinLootSeconds); march.LootDraws < due; march.LootDraws++)
                Draw(boxes, new Random((int)(march.March.MarchData.Id * 7919 + march.LootDraws)), march.Looted);
        }

        /// <summary>A beaten mercenary base's loot: one draw of its config's loot boxes, as a vein's, seeded by the march.</summary>
        public void Loot(ServerMarch march, MercenaryBaseData mercenary)
        {
            MercBase config = Array.Find(WorldmapObjects.MercBases, b => b.Id == mercenary.ConfigWodId);
            Draw(config.FinalItemRewards.Select(r => new KeyValuePair<FinalItemReward, float>(r, r.TotalPowerOfItems)), new Random((int)march.March.MarchData.Id), march.Looted);
        }

        /// <summary>
        /// One draw of loot boxes, each at its power: by its chance a box gives its number of
        /// items, each one of its contents within that power (-1: no bound), 1 to MaxQuantity of
        /// it (the contents the client's loot views list), added to the loot.
        /// </summary>
        private void Draw(IEnumerable<KeyValuePair<FinalItemReward, float>> boxes, Random random, List<Quantity> loot)
        {
            foreach (KeyValuePair<FinalItemReward, float> box in boxes)
            {
                List<LootBoxContents> contents = LootboxMetadata.LootBoxContents.Where(c => c.TargetLootBoxWodId == box.Key.TargetWodId
                    && (c.LootBoxPowerRequired.MinPower == -1 || c.LootBoxPowerRequired.MinPower <= box.Value)
                    && (c.LootBoxPowerRequired.MaxPower == -1 || c.LootBoxPowerRequired.MaxPower >= box.Value)).ToList();
                if (contents.Count == 0 || random.NextDouble() >= box.Key.Chance)
                    continue;
                for (int i = 0; i < box.Key.NumberOfItems; i++)
                {
                    LootBoxContents item = contents[random.Next(contents.Count)];
                    Quantity looted = loot.Find(q => q.WodId == item.ItemWodId);
                    if (looted == null)
                        loot.Add(looted = new Quantity { WodId = item.ItemWodId });
                    looted.Amount += 1 + random.Next(item.MaxQuantity);
                }
            }
        }

        private static T LoadWorldMapData<T>(string name, string bundle = "WorldMap") where T : UnityEngine.Object
        {
            UnityEngine.AssetBundle data = UnityEngine.AssetBundle.LoadFromFile(Path.Combine(BuildingRules.FindData(), "Resources", bundle));
            T asset = data.LoadAsset<T>(name);
            data.Unload(false);
            return asset;
        }
    }
}
