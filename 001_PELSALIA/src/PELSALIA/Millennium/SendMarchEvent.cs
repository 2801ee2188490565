/*
 * A game event holding send-march data, given at construction and kept in a public field.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class SendMarchEvent : GameEvent {
        public ISendMarchData SendMarchData;

        public SendMarchEvent(ISendMarchData sendMarchData) {
            SendMarchData = sendMarchData;
        }
    }
}
