using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds one protobuf ErrorMessage behind a private setter; Set stores it and returns the same
	/// instance.
	/// </summary>
	public class ServerCreateAllianceError : GameEvent
	{
		public ErrorMessage ErrorMessage { get; private set; }

		public ServerCreateAllianceError Set(ErrorMessage errorMessage)
		{
			ErrorMessage = errorMessage;

			return this;
		}
	}
}
