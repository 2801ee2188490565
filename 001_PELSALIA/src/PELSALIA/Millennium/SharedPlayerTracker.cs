/*
 * Tracks players by Id in the shared tracker, reporting an update when no player is stored yet or
 * when the Name or AllianceId differs.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Player;

namespace PELSALIA.Millennium {
    public class SharedPlayerTracker : SharedReferenceCountedTracker<long, Player> {
        protected override Func<Player, long> GetId {
            get { return player => player.Id; }
        }

        protected override Func<Player, Player, bool> Same {
            get { return (player1, player2) =>
                player1 != null && player2 != null && player1.Id == player2.Id &&
                    player1.Name == player2.Name && player1.AllianceId == player2.AllianceId;
            }
        }
    }
}
