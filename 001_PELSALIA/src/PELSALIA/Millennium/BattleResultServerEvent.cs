/*
 * Wraps a march battle arrival notice in a game event; the notice is set once, at construction.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class BattleResultServerEvent : GameEvent {
        public BattleResultServerEvent(MarchBattleArrivalNotice notice) {
            this.Notice = notice;
        }

        public MarchBattleArrivalNotice Notice { get; private set; }
    }
}
