// Stand-in for the game's server: player mail. A mail is a conversation (subject and messages)
// between players; each participant holds it in a category (inbox or alliance; Saved once deleted
// from there while saved) with its own read and saved state. A battle the server resolves leaves
// a report with each side (its own view of the battle, the details shared).
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Military;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace GameServer
{
    public class MailThread
    {
        public string Id;
        public string Subject;
        public readonly List<MailThreadMessage> Messages = new List<MailThreadMessage>();
        public readonly List<long> Participants = new List<long>();
    }

    public class MailThreadMessage
    {
        public PlayerState Sender;
        public string Text;
        public DateTime SentAt;
        public List<WorldMapPosition> Coordinates = new List<WorldMapPosition>();
        public List<WorldMapBookmark> WorldMapBookmarks = new List<WorldMapBookmark>();
    }

    public class MailEntry
    {
        public MailThread Thread;
        public Category Category;
        public bool Read;
        public bool Saved;
    }

    public class BattleReportEntry
    {
        public ReportMail Header;
        public BattleUpdateNotice Details;
        /// <summary>A scout report's details (the scouted base as the scouts saw it); null for a battle.</summary>
        public ScoutingReport Scouting;
        /// <summary>A crafting report's details (the equipment made); null otherwise.</summary>
        public Com.Elroria.Millennium.Protobuf.Equipment.Equipment Equipment;
        /// <summary>An occupation report's details (the march on its tile); null otherwise.</summary>
        public OccupationReport Occupation;
        /// <summary>A returning march's or a delivery's details (the unobtainium brought home or handed in); null otherwise.</summary>
        public ReturningMarchReport Returned;
        public DateTime At;
        /// <summary>Deleted from its tab while saved: held on the Saved list only.</summary>
        public bool SavedOnly;
    }

    public partial class World
    {
        private readonly Dictionary<string, MailThread> _mailThreads = new Dictionary<string, MailThread>();
        private long _lastMailId;

        public PlayerState FindByName(string name)
        {
            foreach (PlayerState player in _players.Values)
            {
                if (string.Equals(player.Name, name, StringComparison.OrdinalIgnoreCase))
                    return player;
            }
            return null;
        }

        /// <summary>
        /// Starts a conversation: every receiver gets it unread in the category, the sender read.
        /// </summary>
        public MailThread SendMail(PlayerState sender, List<PlayerState> receivers, string subject, string text, Category category, List<WorldMapPosition> coordinates = null, List<WorldMapBookmark> bookmarks = null)
        {
            MailThread thread = new MailThread { Id = "mail-" + (++_lastMailId), Subject = subject };
            _mailThreads[thread.Id] = thread;
            thread.Participants.Add(sender.Id);
            foreach (PlayerState receiver in receivers)
            {
                if (!thread.Participants.Contains(receiver.Id))
                    thread.Participants.Add(receiver.Id);
            }
            foreach (long id in thread.Participants)
                Find(id).Mails.Add(new MailEntry { Thread = thread, Category = category });
            Reply(sender, thread, text, coordinates, bookmarks);
            return thread;
        }

        /// <summary>
        /// Adds a message: the conversation turns unread for everyone but its writer (and comes
        /// back to a participant who had deleted it).
        /// </summary>
        public void Reply(PlayerState sender, MailThread thread, string text, List<WorldMapPosition> coordinates = null, List<WorldMapBookmark> bookmarks = null)
        {
            thread.Messages.Add(new MailThreadMessage { Sender = sender, Text = text, SentAt = DateTime.UtcNow, Coordinates = coordinates ?? new List<WorldMapPosition>(), WorldMapBookmarks = bookmarks ?? new List<WorldMapBookmark>() });
            Category category = Category.Inbox;
            foreach (long id in thread.Participants)
            {
                MailEntry entry = Find(id).FindMail(thread.Id);
                if (entry != null && entry.Category != Category.Saved)
                    category = entry.Category;
            }
            foreach (long id in thread.Participants)
            {
                PlayerState participant = Find(id);
                MailEntry entry = participant.FindMail(thread.Id);
                if (entry == null)
                {
                    entry = new MailEntry { Thread = thread, Category = category };
                    participant.Mails.Add(entry);
                }
                if (entry.Category == Category.Saved)
                    entry.Category = category;
                entry.Read = participant == sender;
            }
        }

        public PlayerMailHeader ToHeader(MailEntry entry)
        {
            MailThreadMessage last = entry.Thread.Messages[entry.Thread.Messages.Count - 1];
            return new PlayerMailHeader
            {
                Id = entry.Thread.Id,
                SenderName = last.Sender.Name,
                Subject = entry.Thread.Subject,
                Text = last.Text,
                Read = entry.Read,
                Saved = entry.Saved,
                SecondsSinceReceived = (long)(DateTime.UtcNow - last.SentAt).TotalSeconds,
                Badwords = new List<string>()
            };
        }

        public PlayerMailItem ToItem(MailThread thread)
        {
            PlayerMailItem item = new PlayerMailItem { Id = thread.Id, Messages = new List<MailMessage>() };
            foreach (MailThreadMessage message in thread.Messages)
            {
                item.Messages.Add(new MailMessage
                {
                    SenderName = message.Sender.Name,
                    OriginalText = message.Text,
                    SecondsSinceReceived = (long)(DateTime.UtcNow - message.SentAt).TotalSeconds,
                    AllianceId = message.Sender.AllianceId,
                    Coordinates = message.Coordinates,
                    WorldMapBookmarks = message.WorldMapBookmarks
                });
            }
            return item;
        }
    
        /// <summary>
        /// Reports a battle at a base to both sides: each side's units at the start and the share
        /// of them left after it (percent), the winner seeing a victory, the other a loss. A rally's
        /// participants (beside) fight as the leader's supporters and each gets the attackers'
        /// report, the marches stationed at the base (supporting) as the defender's and each gets the
        /// defenders' report; a mercenary base (no defender) is named by defenderName.
        /// </summary>
        public List<KeyValuePair<PlayerState, BattleReportEntry>> ReportBattle(PlayerState attacker, List<Quantity> attackingUnits, PlayerState defender, Dictionary<int, long> defendingUnits,
            bool attackerWon, double attackerLeft, double defenderLeft, WorldMapPosition position, long marchId,
            List<MarchData> beside = null, ScenarioType scenario = ScenarioType.PLAYER_BASE_ATTACK, string defenderName = null, List<MarchData> supporting = null)
        {
            List<IndividualBattleReport> attack = new List<IndividualBattleReport> { SideReport(attacker, ParticipantType.ParticipantType_1_Attacker, attackingUnits, attackerLeft, position) };
            List<PlayerState> attackers = new List<PlayerState> { attacker };
            foreach (MarchData joined in beside ?? new List<MarchData>())
            {
                PlayerState supporter = Find(joined.PlayerId);
                attack.Add(SideReport(supporter, ParticipantType.ParticipantType_2_SupportAttacker, joined.PrivateData.Army.Units, attackerLeft, position));
                if (!attackers.Contains(supporter))
                    attackers.Add(supporter);
            }
            List<Quantity> defending = new List<Quantity>();
            foreach (KeyValuePair<int, long> unit in defendingUnits)
                defending.Add(new Quantity { WodId = unit.Key, Amount = unit.Value });
            List<IndividualBattleReport> defense = new List<IndividualBattleReport> { SideReport(defender, ParticipantType.ParticipantType_3_Defender, defending, defenderLeft, position) };
            List<PlayerState> defenders = defender == null ? new List<PlayerState>() : new List<PlayerState> { defender };
            foreach (MarchData stationed in supporting ?? new List<MarchData>())
            {
                PlayerState supporter = Find(stationed.PlayerId);
                defense.Add(SideReport(supporter, ParticipantType.ParticipantType_4_SupportDefender, stationed.PrivateData.Army.Units, defenderLeft, position));
                if (!defenders.Contains(supporter))
                    defenders.Add(supporter);
            }
            if (defender == null)
                defense[0].Name = defenderName;
            CreditKills(attack, defense.Sum(Lost));
            CreditKills(defense, attack.Sum(Lost));
            string id = "report-" + (++_lastMailId);
            BattleUpdateNotice details = new BattleUpdateNotice
            {
                Location = position, MarchId = marchId, ReportId = id, ScenarioType = scenario,
                BattleReports = attack.Concat(defense).ToList()
            };
            DateTime at = Clock();
            List<KeyValuePair<PlayerState, BattleReportEntry>> reports = new List<KeyValuePair<PlayerState, BattleReportEntry>>();
            foreach (PlayerState side in attackers.Concat(defenders))
            {
                bool attacking = attackers.Contains(side);
                BattleReportEntry report = new BattleReportEntry
                {
                    Details = details, At = at,
                    Header = new ReportMail
                    {
                        Id = id, Type = ReportType.PVP, Position = position, OpponentName = attacking ? defense[0].Name : attacker.Name, OpponentAllianceTag = string.Empty,
                        Status = attackerWon == attacking ? ReportStatus.COMPLETE_VICTORY : ReportStatus.LST_LOST,
                        ParticipantType = attacking ? ParticipantType.ATTACKER : ParticipantType.DEFENDER,
                        ScenarioType = scenario
                    }
                };
                side.Stats[QuestRules.KillsStatId] = side.StatValue(QuestRules.KillsStatId) + details.BattleReports.Where(entry => entry.PlayerId == side.Id).Sum(entry => entry.EnemyUnitsKilled);
                side.Reports.Add(report);
                reports.Add(new KeyValuePair<PlayerState, BattleReportEntry>(side, report));
            }
            return reports;
        }

        /// <summary>
        /// The scouts reached a player's base: the scouting player's report names it, and tells of
        /// its owner, resources, buildings, units and traps as they are: the aggressor's report
        /// (PT_AGGRESSOR, LST_LOST), the one whose details the client asks for.
        /// </summary>
        public BattleReportEntry ReportScouting(ServerMarch march, PlayerState owner)
        {
            string id = "report-" + (++_lastMailId);
            long power = (long)UnitsHandlers.Might(this, owner).CurrentValue;
            BattleReportEntry report = new BattleReportEntry
            {
                Details = new BattleUpdateNotice(), At = Clock(),
                Scouting = new ScoutingReport
                {
                    TargetPlayer = new PlayerModule { Stage = 1, Name = owner.Name, AllianceTag = FindAlliance(owner.AllianceId)?.Tag, Power = power, VisualId = owner.VisualWodId },
                    Resources = new ResourceModule { Stage = 1, Resources = ScoutedResourceStatIds.Select(stat => new Quantity { WodId = stat, Amount = (long)owner.StatValue(stat) }).ToList() },
                    Buildings = new BuildingModule { Stage = 1, BuildingList = (owner.Buildings ?? BuildingRules.InitialBuildings).Values.ToList() },
                    DefendingTroops = new UnitModule { Stage = 1, UnitList = UnitsHandlers.Quantities(owner.Units), UnitAmount = owner.Units.Values.Sum() },
                    WallTraps = new UnitModule { Stage = 1, UnitList = UnitsHandlers.Quantities(owner.Traps), UnitAmount = owner.Traps.Values.Sum() }
                },
                Header = new ReportMail
                {
                    Id = id, Type = ReportType.Scouting, Position = march.To, OpponentName = owner.Name, OpponentAllianceTag = string.Empty,
                    Status = ReportStatus.LST_LOST, ParticipantType = ParticipantType.PT_AGGRESSOR, ScenarioType = ScenarioType.PLAYER_BASE_ATTACK
                }
            };
            march.Owner.Reports.Add(report);
            return report;
        }

        /// <summary>
        /// The march stands on the tile it occupies: its owner's report tells where, its hero
        /// (where it took the player's; its level counted from 1) and its troops.
        /// </summary>
        public BattleReportEntry ReportOccupation(ServerMarch march)
        {
            string id = "report-" + (++_lastMailId);
            bool hero = march.March.MarchData.PrivateData.HeroId != 0;
            BattleReportEntry report = new BattleReportEntry
            {
                Details = new BattleUpdateNotice(), At = Clock(),
                Occupation = new OccupationReport
                {
                    Id = id, Position = march.To, Troops = march.March.MarchData.PrivateData.Army.Units,
                    HeroName = hero ? march.Owner.HeroName : null, HeroLevel = hero ? march.Owner.HeroLevel + 1 : 0, HeroVisualWodId = hero ? march.Owner.HeroVisualWodId : -1
                },
                Header = new ReportMail { Id = id, Type = ReportType.Occupation, Position = march.To }
            };
            march.Owner.Reports.Add(report);
            return report;
        }

        /// <summary>
        /// A gathering march came home from where it gathered (ReportType.Report: the unobtainium it brought,
        /// as its LootedResources), or a delivery reached its spaceport (Supply, Status_03_Completed: its
        /// Amount the unobtainium handed in): its owner's report.
        /// </summary>
        public BattleReportEntry ReportReturn(ServerMarch march, ScenarioType scenario = ScenarioType.PLAYER_BASE_ATTACK)
        {
            string id = "report-" + (++_lastMailId);
            bool delivery = scenario == ScenarioType.Supply;
            BattleReportEntry report = new BattleReportEntry
            {
                Details = new BattleUpdateNotice(), At = Clock(),
                Returned = new ReturningMarchReport { Id = id, ScenarioType = scenario, LootedResources = delivery ? new List<Stat>() : new List<Stat> { new Stat { StatId = UnobtainiumStatId, CurrentValue = march.Carried } } },
                Header = new ReportMail
                {
                    Id = id, Type = ReportType.Report, Position = delivery ? march.To : march.From, Amount = march.Carried,
                    Status = delivery ? ReportStatus.Status_03_Completed : ReportStatus.COMPLETE_VICTORY, ScenarioType = scenario
                }
            };
            march.Owner.Reports.Add(report);
            return report;
        }

        /// <summary>
        /// The report as the player is sent it: its age counted from the battle.
        /// </summary>
        public ReportMail ToHeader(BattleReportEntry report)
        {
            report.Header.SecondsSinceEvent = (long)(Clock() - report.At).TotalSeconds;
            report.Details.SecondsSinceBattleOccured = report.Header.SecondsSinceEvent;
            return report.Header;
        }

        private IndividualBattleReport SideReport(PlayerState player, ParticipantType side, List<Quantity> units, double leftPercent, WorldMapPosition position)
        {
            List<Quantity> ended = new List<Quantity>();
            foreach (Quantity unit in units)
                ended.Add(new Quantity { WodId = unit.WodId, Amount = UnitsHandlers.Survivors(unit.Amount, leftPercent) });
            return new IndividualBattleReport
            {
                PlayerId = player?.Id ?? 0, ParticipantType = side, Name = player?.Name, BaseLocation = player != null ? BaseOf(player).Position : position,
                UnitsStartedWith = units, UnitsEndedWith = ended, UnitsWounded = new List<Quantity>(),
                TrapsStartedWith = new List<Quantity>(), TrapsEndedWith = new List<Quantity>(), ResourcesLooted = new List<Stat>(),
                ConsumablesAwarded = new List<Quantity>(), HeroBoostedStatIds = new List<int>(), ResearchBoostedStatIds = new List<int>(),
                EquipmentBoostedStatIds = new List<int>(), MaterialList = new List<Quantity>()
            };
        }

        /// <summary>
        /// Each entry of a side is credited its share of the side's kills by the units it brought,
        /// counted up to it and rounded to the nearest, so the entries add up to the kills.
        /// </summary>
        private static void CreditKills(List<IndividualBattleReport> side, long killed)
        {
            long brought = side.Sum(entry => entry.UnitsStartedWith.Sum(unit => unit.Amount)), counted = 0, credited = 0;
            foreach (IndividualBattleReport entry in side)
            {
                counted += entry.UnitsStartedWith.Sum(unit => unit.Amount);
                entry.EnemyUnitsKilled = (brought == 0 ? killed : (long)Math.Round(killed * (double)counted / brought)) - credited;
                credited += entry.EnemyUnitsKilled;
            }
        }

        private static long Lost(IndividualBattleReport side)
        {
            long lost = 0;
            for (int i = 0; i < side.UnitsStartedWith.Count; i++)
                lost += side.UnitsStartedWith[i].Amount - side.UnitsEndedWith[i].Amount;
            return lost;
        }
    }
}
