/*
 * Event payloads for a player-name change. The request event mirrors the command's three inputs,
 * and the response event carries the server error, which is null on success, and the returned
 * player.
 */
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerName.Events {
    public class ChangePlayerNameRequestEvent : GameEvent {
        public string NewName;
        public int ConsumableWodId;
        public bool BuyAndUse;
    }

    public class ChangePlayerNameResponseEvent : GameEvent {
        public ErrorMessage Error;
        public Player Player;

        public ChangePlayerNameResponseEvent(ErrorMessage error, Player player) {
            Error = error;
            Player = player;
        }
    }
}
