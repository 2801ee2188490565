/*
 * Carries three lists of March messages: general marches, incoming marches and marches defending a
 * base. Set assigns all three references in one call and returns the same instance.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerUpdatePlayerMarchesEvent : GameEvent {
        public ServerUpdatePlayerMarchesEvent() { }

        public List<March> Marches {
            get; private set;
        }

        public List<March> IncomingMarches {
            get; private set;
        }

        public List<March> DefendingBaseMarches {
            get; private set;
        }

        public ServerUpdatePlayerMarchesEvent Set(List<March> marches, List<March> incomingMarches, List<March> defendingBaseMarches) {
            Marches = marches;
            IncomingMarches = incomingMarches;
            DefendingBaseMarches = defendingBaseMarches;
            return this;
        }
    }
}
