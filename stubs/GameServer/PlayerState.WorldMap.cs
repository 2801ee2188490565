// Stand-in for the game's server: what it keeps of one player on the world map.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace GameServer
{
    public partial class PlayerState
    {
        public readonly List<WorldMapBookmark> Bookmarks = new List<WorldMapBookmark>();
        public long LastBookmarkId;
        /// <summary>The veins and treasures this player's scans found, hidden from the others until revealed.</summary>
        public readonly HashSet<long> ScannedVeins = new HashSet<long>();
        public DateTime ShieldUntil;
        /// <summary>When the player's next free scan is due.</summary>
        public DateTime NextFreeScan;
        /// <summary>The unobtainium this player's delivery marches have handed in at spaceports.</summary>
        public long Delivered;
        /// <summary>Until when the PvE licences' production is counted.</summary>
        public DateTime PveLicencesCounted;
    }
}
