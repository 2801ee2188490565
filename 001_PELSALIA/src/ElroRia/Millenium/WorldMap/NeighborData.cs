/*
 * Caches players received as neighbors, keyed by player Id. UpdateData merges rather than
 * replaces, so entries missing from a new list stay until ClearData, and a later player with an
 * existing Id overwrites the earlier one. GetNeighborById returns null for unknown ids.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Scripts.WorldMap;

namespace ElroRia.Millenium.WorldMap
{
    public class NeighborData
    {
        private Dictionary<long, Player> _neighborDictionary = new Dictionary<long, Player>();

        public void ClearData()
        {
            _neighborDictionary.Clear();
        }

        public void UpdateData(List<Player> neighborList)
        {
            for (var i = 0; i < neighborList.Count; i++)
            {
                var neighbor = neighborList[i];
                _neighborDictionary[neighbor.Id] = neighbor;
            }
        }

        public Player GetNeighborById(long id)
        {
            return _neighborDictionary.TryGetValue(id, out var player) ? player : null;
        }
    }
}
