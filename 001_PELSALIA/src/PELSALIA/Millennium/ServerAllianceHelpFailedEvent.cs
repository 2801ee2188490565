using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds one HelpFailed value behind a private setter; Set stores it and returns the same
	/// instance.
	/// </summary>
	public class ServerAllianceHelpFailedEvent : GameEvent
	{
		public HelpFailed TaskFailed { get; private set; }

		public ServerAllianceHelpFailedEvent Set(HelpFailed taskFailed)
		{
			TaskFailed = taskFailed;

			return this;
		}
	}
}
