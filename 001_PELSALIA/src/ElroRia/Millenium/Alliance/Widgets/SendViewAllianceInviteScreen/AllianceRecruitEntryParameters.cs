/*
 * Bundles one recruit row for the alliance entry lists, extending the members entry parameters
 * with a candidate state. The constructor used decides which state is filled: a player candidate
 * state leaves IsBlockScreen false, a manage state sets it true, and the parameterless one gives
 * ApplicationPending with IsBlockScreen left at its default false.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen
{
	public class AllianceRecruitEntryParameters : AllianceMembersEntryParameters
	{
		public bool IsBlockScreen { get; private set; }

		public AllianceRecruitEntryParameters(string name, long id, AlliancePlayerCandidateState alliancePlayerCandidateState, int might, int visualWodId)
			: base(name, id, might, visualWodId)
		{
			AlliancePlayerCandidateState = alliancePlayerCandidateState;
			IsBlockScreen = false;
		}

		/// <summary>
		/// visualWodId may be omitted here and defaults to 0.
		/// </summary>
		public AllianceRecruitEntryParameters(string name, long id, AllianceManageCandidateState allianceManageState, int might, int visualWodId = 0)
			: base(name, id, might, visualWodId)
		{
			AllianceManageState = allianceManageState;
			IsBlockScreen = true;
		}

		public AllianceRecruitEntryParameters() : base()
		{
			AlliancePlayerCandidateState = AlliancePlayerCandidateState.ApplicationPending;
		}

		public AlliancePlayerCandidateState AlliancePlayerCandidateState { get; private set; }

		public AllianceManageCandidateState AllianceManageState { get; private set; }
	}

	
}
