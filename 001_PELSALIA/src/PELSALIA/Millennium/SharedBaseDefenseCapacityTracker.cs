/*
 * Tracks base defense capacities by Id in the shared tracker; a new snapshot counts as an update
 * only when nothing is stored yet or when OccupiedCapacity or MaxCapacity differs.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace PELSALIA.Millennium {
    public class SharedBaseDefenseCapacityTracker : SharedReferenceCountedTracker<long, BaseDefenseCapacity> {
        protected override Func<BaseDefenseCapacity, long> GetId {
            get { return baseDefenseCapacity => baseDefenseCapacity.Id; }
        }

        protected override Func<BaseDefenseCapacity, BaseDefenseCapacity, bool> Same {
            get { return (player1, player2) =>
                player1 != null && player2 != null &&
                player1.Id == player2.Id &&
                player1.OccupiedCapacity == player2.OccupiedCapacity &&
                player1.MaxCapacity == player2.MaxCapacity;
            }
        }
    }
}
