/*
 * Carries one March and an update reason; Set defaults the reason to MurUnknown when the caller
 * omits it, and returns the same instance.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerAddMarchEvent : GameEvent {
        public ServerAddMarchEvent() { }

        public March March {
            get; private set;
        }

        public MarchUpdateReason Reason {
            get; private set;
        }

        public ServerAddMarchEvent Set(March march, MarchUpdateReason reason = MarchUpdateReason.MurUnknown) {
            March = march;
            Reason = reason;
            return this;
        }
    }
}
