/*
 * Keeps in-memory records of which players the local player has scouted, which players and map
 * positions it has fought, and whether the latest fight with each was won. Start registers the
 * component as the MarchSystem's helper and subscribes to march-update and battle-result events;
 * OnDestroy removes all listeners. The query methods read the three collections and return false
 * for anything never recorded or for null coordinates.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class BattleTracker : MonoBehaviour {
        MarchSystem _marchSystem;

        HashSet<long> _scouted = new HashSet<long>();
        Dictionary<long, bool> _playerAttack = new Dictionary<long, bool>();
        Dictionary<WorldMapCoordinates, bool> _worldMapObjectAttack = new Dictionary<WorldMapCoordinates, bool>();

        void Start() {
            _marchSystem = Systems.Get<MarchSystem>();
            _marchSystem.SetHelper(this);

            this.Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent).Add<BattleResultServerEvent>(OnPvpBattleResultServerEvent);
        }

        void OnDestroy() {
            this.Listeners().RemoveAll();
        }

        void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData) {
            for (var i = 0; i < eventData.UpdatedMarches.Count; i++) {
                var updatedMarch = eventData.UpdatedMarches[i];
                // Only the player's own marches whose update reason is outbound and whose type is
                // scout count; the stored id is the march's initial target player.
                if (_marchSystem.IsOwnMarch(updatedMarch.March) && updatedMarch.Reason == MarchUpdateReason.MurOutbound && updatedMarch.March.MarchData.Type == MarchType.MtScout) {
                    _scouted.Add(updatedMarch.March.InitialTargetPlayerId);
                }
            }
        }

        void OnPvpBattleResultServerEvent(BattleResultServerEvent eventData) {
            var enemyPlayerId = eventData.Notice.EnemyPlayerId;
            // AttackerWon is from the attacker's side, so it is inverted when the enemy attacked:
            // an enemy attacker with AttackerWon true gives playerWon false.
            var playerWon = eventData.Notice.EnemyIsAttacker ? !eventData.Notice.AttackerWon : eventData.Notice.AttackerWon;

            // A later battle overwrites the stored outcome; enemy ids of zero or less are not
            // recorded.
            if (enemyPlayerId > 0) {
                _playerAttack[enemyPlayerId] = playerWon;
            }

            var target = eventData.Notice.CombatPosition;
            if (target != null) {
                _worldMapObjectAttack[(WorldMapCoordinates)target] = playerWon;
            }
        }

        public bool DidScout(long playerId) {
            return _scouted.Contains(playerId);
        }

        public bool DidAttack(long playerId) {
            return _playerAttack.ContainsKey(playerId);
        }

        public bool DidAttack(WorldMapCoordinates coordinates) {
            return coordinates != null && _worldMapObjectAttack.ContainsKey(coordinates);
        }

        public bool DidWinAttackAgainst(long playerId) {
            bool result;
            // An unknown id leaves result at its default of false.
            _playerAttack.TryGetValue(playerId, out result);
            return result;
        }

        public bool DidWinAttackAgainst(WorldMapCoordinates coordinates) {
            var result = false;
            if (coordinates != null) {
                _worldMapObjectAttack.TryGetValue(coordinates, out result);
            }

            return result;
        }

    }
}
