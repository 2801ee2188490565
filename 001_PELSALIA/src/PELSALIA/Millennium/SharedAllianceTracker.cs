/*
 * Adapts SharedReferenceCountedTracker to alliances: entries are keyed by AllianceId, and an
 * incoming alliance replaces the stored one and raises OnUpdate only when Same finds a difference
 * in the compared fields.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Alliance;

namespace PELSALIA.Millennium {
    public class SharedAllianceTracker : SharedReferenceCountedTracker<long, Alliance> {
        protected override Func<Alliance, long> GetId {
            get { return alliance => alliance.AllianceId; }
        }

        protected override Func<Alliance, Alliance, bool> Same {
            // A null side yields false, so a fresh entry with no stored alliance always takes the
            // first value and reports it as changed. Leader and size match when both are null or
            // when their listed subfields agree. Fields not named here never trigger an update.
            get { return (alliance1, alliance2) =>
                alliance1 != null && alliance2 != null &&
                alliance1.AllianceId == alliance2.AllianceId &&
                alliance1.AllianceName == alliance2.AllianceName &&
                alliance1.AllianceTag == alliance2.AllianceTag &&
                alliance1.AllianceLanguageWodId == alliance2.AllianceLanguageWodId &&
                alliance1.AllianceOpenRecruitment == alliance2.AllianceOpenRecruitment &&
                ((alliance1.AllianceLeader == null && alliance2.AllianceLeader == null) || (alliance1.AllianceLeader != null && alliance2.AllianceLeader != null && alliance1.AllianceLeader.Id == alliance2.AllianceLeader.Id && alliance1.AllianceLeader.Name == alliance2.AllianceLeader.Name && alliance1.AllianceLeader.AllianceId == alliance2.AllianceLeader.AllianceId)) &&
                ((alliance1.AllianceSize == null && alliance2.AllianceSize == null) || (alliance1.AllianceSize != null && alliance2.AllianceSize != null && alliance1.AllianceSize.CurrentAllianceSize == alliance2.AllianceSize.CurrentAllianceSize)) &&
                alliance1.AllianceSymbolWodId == alliance2.AllianceSymbolWodId &&
                alliance1.AllianceDescription == alliance2.AllianceDescription;
            }
        }
    }
}
