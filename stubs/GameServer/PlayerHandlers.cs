// Stand-in for the game's server: the queries the client sends right after login, answered from
// the logged-in player's state.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Account;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Mtf;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Vault;

namespace GameServer
{
    public static class PlayerHandlers
    {

        public static void Register(Server server)
        {
            server.On<PlayerStatsQueryRequest>(27, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new PlayerStatsQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<Stat> stats = new List<Stat>();
                foreach (KeyValuePair<int, double> stat in session.Player.Stats)
                    stats.Add(new Stat { StatId = stat.Key, CurrentValue = stat.Value });
                return Reply.Ok(new PlayerStatsQueryResponse { StatList = stats }.ToBytes());
            });

            server.On<ChangeLanguageRequest>(75, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ChangeLanguageResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                session.Player.Language = request.Language;
                session.Player.Country = request.Country;
                return Reply.Ok(new ChangeLanguageResponse().ToBytes());
            });

            server.On<VaultQueryRequest>(196, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new VaultQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                return Reply.Ok(new VaultQueryResponse { VaultLevel = session.Player.VaultLevel }.ToBytes());
            });

            server.On<CurrentSeasonQueryRequest>((int)MtfProtocolMessageId.MtfCurrentSeason, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new CurrentSeasonQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                // No MTF season runs in this world: the answer carries no season.
                return Reply.Ok(new CurrentSeasonQueryResponse().ToBytes());
            });
        }
    }
}
