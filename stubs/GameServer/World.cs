// Stand-in for the game's server: all players in memory, found by id, device id and email.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace GameServer
{
    public partial class World
    {
        private readonly Dictionary<long, PlayerState> _players = new Dictionary<long, PlayerState>();
        private readonly Dictionary<string, PlayerState> _byDevice = new Dictionary<string, PlayerState>();
        private readonly Dictionary<string, PlayerState> _byEmail = new Dictionary<string, PlayerState>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// The worlds on one machine share the one chat server, whose accounts are the players' ids and
        /// nicknames their names: a world that runs beside others (a test's) counts its ids on from a
        /// base of its own, given at its creation.
        /// </summary>
        private long _lastId;

        /// <summary>
        /// The protobuf version the client was built with, given on the command line.
        /// </summary>
        public readonly string ProtoVersion;
        public readonly int RegionId;

        public World(string protoVersion, int regionId = 1, long idBase = 0)
        {
            ProtoVersion = protoVersion;
            RegionId = regionId;
            _lastId = idBase;
            _lastAllianceId = idBase + AllianceIdsFrom;
        }

        public PlayerState Register(string deviceId, string email, string password, string language, string country)
        {
            long id = ++_lastId;
            PlayerState player = new PlayerState
            {
                Id = id,
                Name = "Player" + id,
                DeviceId = deviceId,
                Email = string.IsNullOrEmpty(email) ? null : email,
                Password = password,
                AuthenticationToken = NewToken(),
                BaseId = ++_lastObjectId,
                RegionId = RegionId,
                Language = language,
                Country = country,
                VaultLevel = 1
            };
            foreach (KeyValuePair<int, double> stat in BuildingRules.PlayerStatsInit)
                player.Stats[stat.Key] = stat.Value;
            // The vault level's options are the player's stats, as the client reads them.
            foreach (KeyValuePair<int, double> stat in QuestRules.VaultLevelStats(player.VaultLevel))
                player.Stats[stat.Key] = stat.Value;
            _players[id] = player;
            if (!string.IsNullOrEmpty(deviceId))
                _byDevice[deviceId] = player;
            if (player.Email != null)
                _byEmail[player.Email] = player;
            return player;
        }

        public PlayerState Find(long id)
        {
            PlayerState player;
            return _players.TryGetValue(id, out player) ? player : null;
        }

        public PlayerState FindByDevice(string deviceId)
        {
            PlayerState player;
            return !string.IsNullOrEmpty(deviceId) && _byDevice.TryGetValue(deviceId, out player) ? player : null;
        }

        public PlayerState FindByEmail(string email)
        {
            PlayerState player;
            return !string.IsNullOrEmpty(email) && _byEmail.TryGetValue(email, out player) ? player : null;
        }

        public static string NewToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        }
    }
}
