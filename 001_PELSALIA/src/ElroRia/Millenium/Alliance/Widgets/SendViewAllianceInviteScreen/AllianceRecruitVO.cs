/*
 * Holds one recruit record: player, candidate state, visual id and might.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using Com.Elroria.Millennium.Protobuf.Player;

namespace ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen
{
	public class AllianceRecruitVO
	{
		public PlayerWithMight Player { get; set; }
		public AlliancePlayerCandidateState AlliancePlayerCandidateState { get; set; }
		public int VisualWodId { get; set; }
		public double Might { get; set; }

		/// <summary>
		/// Fills three properties and returns this same instance for chaining; the candidate state
		/// is left as it was.
		/// </summary>
		public AllianceRecruitVO Set(PlayerWithMight player,double might, int visualWodId)
		{
			Player = player;
			VisualWodId = visualWodId;
			Might = might;
			return this;
		}
	}
}
