// Stand-in for the game's server: what it keeps of one player.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        public long Id;
        public string Name;
        public string DeviceId;
        public string Email;
        public string Password;
        public string AuthenticationToken;
        public bool IsEmailConfirmed;
        public long AllianceId;
        public long BaseId;
        public int RegionId;
        public string Language;
        public string Country;
        public int VaultLevel;
        /// <summary>
        /// Stat id to value: resources and the other player stats.
        /// </summary>
        public readonly Dictionary<int, double> Stats = new Dictionary<int, double>();
    }
}
