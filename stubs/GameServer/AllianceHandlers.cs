// Stand-in for the game's server: alliances (create, join or apply, decide applications, open
// recruitment, members and ranks, leadership, kick, leave, disband, help), answered from the
// request and the alliances in the World.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using Com.Elroria.Millennium.Protobuf.Commons;
using Id = ElroRia.Moonshots.CoreNetwork.MessageId;
using ProtoPlayer = Com.Elroria.Millennium.Protobuf.Player.Player;

namespace GameServer
{
    public static class AllianceHandlers
    {
        /// <summary>
        /// Help a player may give a day before the daily bar is full.
        /// </summary>
        private const int MaxDailyHelp = 30;

        public static void Register(Server server)
        {
            World world = server.World;

            server.On<CreateAllianceRequest>((int)Id.NETWORK_RPC_CREATE_ALLIANCE, (session, request) =>
            {
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : session.Player.AllianceId > 0 ? AccountHandlers.Refused("Already in an alliance")
                    : string.IsNullOrWhiteSpace(request.Name) || string.IsNullOrWhiteSpace(request.Tag) || world.AllianceNameTaken(request.Name, request.Tag)
                        ? AccountHandlers.Error(ErrorCodes.JoinAllianceInvalidName, "Name or tag empty or taken")
                        : null;
                if (error != null)
                    return Reply.Fail(new CreateAllianceResponse { Error = error }.ToBytes());

                AllianceState alliance = world.CreateAlliance(session.Player, request.Name, request.Tag, request.Description, request.LanguageWodId, request.IconWodId);
                return Reply.Ok(new CreateAllianceResponse
                {
                    Alliance = world.ToMessage(alliance),
                    AllianceRankWodId = session.Player.AllianceRankWodId,
                    StatList = new List<Stat>()
                }.ToBytes());
            });

            server.On<JoinAllianceRequest>((int)Id.AllianceJoinAllianceRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : alliance == null ? AccountHandlers.Refused("No alliance " + request.AllianceId)
                    : session.Player.AllianceId > 0 ? AccountHandlers.Refused("Already in an alliance")
                    : alliance.Members.Count >= World.MaxAllianceMembers ? AccountHandlers.Refused("The alliance is full")
                    : null;
                if (error != null)
                    return Reply.Fail(new JoinAllianceResponse { Error = error }.ToBytes());

                // An open alliance takes the player in at the lowest rank; any other records an
                // application (rank 0) for its officers to decide.
                if (alliance.Recruitment == OpenRecruitmentOption.Open)
                    world.AddMember(alliance, session.Player, World.LowestRank);
                else if (!alliance.Applicants.Contains(session.Player.Id))
                    alliance.Applicants.Add(session.Player.Id);
                return Reply.Ok(new JoinAllianceResponse
                {
                    Alliance = world.ToMessage(alliance),
                    AllianceRankWodId = session.Player.AllianceRankWodId,
                    StatList = new List<Stat>()
                }.ToBytes());
            });

            server.On<DecideAllianceCandidateApplicationRequest>((int)Id.AllianceDecideCandidateApplicationRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                PlayerState candidate = world.Find(request.CandidateId);
                bool withdraw = request.ShouldAcceptApplication == AllianceApplicationDecision.Withdraw;
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : alliance == null || candidate == null || !alliance.Applicants.Contains(candidate.Id) ? AccountHandlers.Refused("No such application")
                    : withdraw ? (candidate != session.Player ? AccountHandlers.Refused("Only the candidate withdraws an application") : null)
                    : OfficerError(session.Player, alliance)
                      ?? (request.ShouldAcceptApplication == AllianceApplicationDecision.Accept && candidate.AllianceId > 0 ? AccountHandlers.Refused("The candidate is in an alliance")
                          : request.ShouldAcceptApplication == AllianceApplicationDecision.Accept && alliance.Members.Count >= World.MaxAllianceMembers ? AccountHandlers.Refused("The alliance is full")
                          : null);
                if (error != null)
                    return Reply.Fail(new DecideAllianceCandidateApplicationResponse { Error = error }.ToBytes());

                DecideAllianceCandidateApplicationResponse response = new DecideAllianceCandidateApplicationResponse { RejectedPlayerIds = new List<long>() };
                if (request.ShouldAcceptApplication == AllianceApplicationDecision.Accept)
                {
                    world.AddMember(alliance, candidate, World.LowestRank);
                    response.NewAllianceMember = world.ToMember(candidate);
                }
                else
                {
                    alliance.Applicants.Remove(candidate.Id);
                    response.RejectedPlayerIds.Add(candidate.Id);
                }
                response.Alliance = world.ToMessage(alliance);
                return Reply.Ok(response.ToBytes());
            });

            server.On<SetAllianceOpenRecruitmentOptionRequest>((int)Id.AllianceSetAllianceOpenRecruitmentOptionRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance);
                if (error != null)
                    return Reply.Fail(new SetAllianceOpenRecruitmentOptionResponse { Error = error }.ToBytes());

                alliance.Recruitment = request.AllowAutomaticRecruitment;
                return Reply.Ok(new SetAllianceOpenRecruitmentOptionResponse { Alliance = world.ToMessage(alliance) }.ToBytes());
            });

            server.On<GetAllianceRequest>((int)Id.NETWORK_RPC_GET_ALLIANCE, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn() : alliance == null ? AccountHandlers.Refused("No alliance " + request.AllianceId) : null;
                return error != null
                    ? Reply.Fail(new GetAllianceResponse { Error = error }.ToBytes())
                    : Reply.Ok(new GetAllianceResponse { Alliance = world.ToMessage(alliance) }.ToBytes());
            });

            server.On<GetAllianceMembersRequest>((int)Id.NETWORK_RPC_GET_ALLIANCE_MEMBERS, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn() : alliance == null ? AccountHandlers.Refused("No alliance " + request.AllianceId) : null;
                if (error != null)
                    return Reply.Fail(new GetAllianceMembersResponse { Error = error }.ToBytes());

                List<AllianceMember> members = new List<AllianceMember>();
                foreach (long id in alliance.Members)
                    members.Add(world.ToMember(world.Find(id)));
                return Reply.Ok(new GetAllianceMembersResponse { AllianceMembers = members }.ToBytes());
            });

            server.On<ChangeAllianceMemberRankRequest>((int)Id.NETWORK_RPC_CHANGE_ALLIANCE_MEMBER_RANK, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                PlayerState member = world.Find(request.PlayerId);
                // Only a higher rank moves a lower one, and never up to or above its own rank.
                ErrorMessage error = MemberError(session, alliance)
                    ?? (member == null || member.AllianceId != alliance.Id ? AccountHandlers.Refused("Not a member")
                        : World.RankValue(request.NewRankWodId) < 0 ? AccountHandlers.Refused("No rank " + request.NewRankWodId)
                        : World.RankValue(member.AllianceRankWodId) >= World.RankValue(session.Player.AllianceRankWodId) ||
                          World.RankValue(request.NewRankWodId) >= World.RankValue(session.Player.AllianceRankWodId) ? AccountHandlers.Refused("Rank too low")
                        : null);
                if (error != null)
                    return Reply.Fail(new ChangeAllianceMemberRankResponse { Error = error }.ToBytes());

                member.AllianceRankWodId = request.NewRankWodId;
                return Reply.Ok(new ChangeAllianceMemberRankResponse { UpdatedMember = world.ToMember(member) }.ToBytes());
            });

            server.On<TransferAllianceLeaderRequest>((int)Id.NETWORK_RPC_TRANSFER_ALLIANCE_LEADER, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                PlayerState member = world.Find(request.NewAllianceLeaderId);
                ErrorMessage error = MemberError(session, alliance)
                    ?? (alliance.LeaderId != session.Player.Id ? AccountHandlers.Refused("Only the leader hands over the lead")
                        : member == null || member.AllianceId != alliance.Id || member == session.Player ? AccountHandlers.Refused("Not another member")
                        : null);
                if (error != null)
                    return Reply.Fail(new TransferAllianceLeaderResponse { Error = error }.ToBytes());

                // The old leader takes the rank below the leader's.
                session.Player.AllianceRankWodId = World.AllianceRanks[World.AllianceRanks.Length - 2];
                member.AllianceRankWodId = World.LeaderRank;
                alliance.LeaderId = member.Id;
                return Reply.Ok(new TransferAllianceLeaderResponse
                {
                    Alliance = world.ToMessage(alliance),
                    OldLeader = world.ToMember(session.Player)
                }.ToBytes());
            });

            server.On<KickAllianceMembersRequest>((int)Id.NETWORK_RPC_KICK_ALLIANCE_MEMBERS, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                List<PlayerState> kicked = new List<PlayerState>();
                if (error == null)
                {
                    foreach (long id in request.PlayerToKickIds ?? new List<long>())
                    {
                        PlayerState member = world.Find(id);
                        if (member == null || member.AllianceId != alliance.Id)
                            error = AccountHandlers.Refused("Not a member: " + id);
                        else if (World.RankValue(member.AllianceRankWodId) >= World.RankValue(session.Player.AllianceRankWodId))
                            error = AccountHandlers.Refused("Rank too low to kick " + id);
                        else
                            kicked.Add(member);
                    }
                }
                if (error != null)
                    return Reply.Fail(new KickAllianceMembersResponse { Error = error }.ToBytes());

                List<ProtoPlayer> players = new List<ProtoPlayer>();
                foreach (PlayerState member in kicked)
                {
                    world.RemoveMember(alliance, member);
                    players.Add(world.ToMessage(member));
                }
                return Reply.Ok(new KickAllianceMembersResponse { Alliance = world.ToMessage(alliance), MembersKicked = players }.ToBytes());
            });

            server.On<LeaveAllianceRequest>((int)Id.NETWORK_RPC_LEAVE_ALLIANCE, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance)
                    ?? (alliance.LeaderId == session.Player.Id && alliance.Members.Count > 1 ? AccountHandlers.Refused("The leader hands over the lead before leaving") : null);
                if (error != null)
                    return Reply.Fail(new LeaveAllianceResponse { Error = error }.ToBytes());

                // The last member leaving ends the alliance.
                if (alliance.Members.Count == 1)
                    world.Disband(alliance);
                else
                    world.RemoveMember(alliance, session.Player);
                return Reply.Ok(new LeaveAllianceResponse { CurrentPlayer = world.ToMessage(session.Player) }.ToBytes());
            });

            server.On<DisbandAllianceRequest>((int)Id.NETWORK_RPC_DISBAND_ALLIANCE, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance)
                    ?? (alliance.LeaderId != session.Player.Id ? AccountHandlers.Refused("Only the leader disbands the alliance") : null);
                if (error != null)
                    return Reply.Fail(new DisbandAllianceResponse { Error = error }.ToBytes());

                world.Disband(alliance);
                return Reply.Ok(new DisbandAllianceResponse { Player = world.ToMessage(session.Player) }.ToBytes());
            });

            server.On<GetAllianceHelpRequest>((int)Id.NETWORK_RPC_GET_ALLIANCE_HELP, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                if (error != null)
                    return Reply.Fail(new GetAllianceHelpResponse { Error = error }.ToBytes());

                // This server keeps no building, research or hospital tasks, so no member has a
                // task to ask help for.
                DateTime now = DateTime.UtcNow;
                return Reply.Ok(new GetAllianceHelpResponse
                {
                    Helps = new List<AllianceHelp>(),
                    DailyFundsloyaltyHelpBar = new DailyAllianceHelpBar
                    {
                        MaxHelpThreshold = MaxDailyHelp,
                        SecondsUntilReset = (long)(now.Date.AddDays(1) - now).TotalSeconds
                    }
                }.ToBytes());
            });
        }

        /// <summary>
        /// Null when the session's player is a member of the alliance.
        /// </summary>
        private static ErrorMessage MemberError(Session session, AllianceState alliance)
        {
            if (session.Player == null)
                return AccountHandlers.NotLoggedIn();
            return alliance == null || session.Player.AllianceId != alliance.Id ? AccountHandlers.Refused("Not a member of this alliance") : null;
        }

        /// <summary>
        /// Recruitment is decided by the members above the lowest rank.
        /// </summary>
        private static ErrorMessage OfficerError(PlayerState player, AllianceState alliance)
        {
            return player.AllianceId != alliance.Id || player.AllianceRankWodId == World.LowestRank ? AccountHandlers.Refused("Rank too low") : null;
        }
    }
}
