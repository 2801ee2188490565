/*
 * Server player update event; Set keeps the list reference and returns the same event for
 * one-expression creation and sending.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Player;
using protobuf = Com.Elroria.Millennium.Protobuf.Player;

namespace PELSALIA.Millennium
{
    public class ServerPlayersUpdateEvent : GameEvent
    {
        public List<Player> Players;
        public ServerPlayersUpdateEvent Set(List<Player> players)
        {
            Players = players;
            return this;
        }
    }
}
