using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;

namespace PELSALIA.Millennium {
	/// <summary>
	/// Carries a failed alliance help result; Set returns this so the event can be filled and
	/// raised in one expression.
	/// </summary>
	public class ServerAllianceHelpFaildEvent : GameEvent {
		public HelpFailed TaskFailed { get; private set; }

		public ServerAllianceHelpFaildEvent Set(HelpFailed  taskFailed) {
			TaskFailed = taskFailed;
			return this;
		}
	}
}
