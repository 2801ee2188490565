using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds one protobuf Player behind a private setter; Set stores the reference and returns the
	/// same instance.
	/// </summary>
	public class ServerUpdatedPlayerSaveEvent : GameEvent
	{
		public Player CurrentPlayer { get; private set; }

		public ServerUpdatedPlayerSaveEvent Set(Player currentPlayer)
		{
			CurrentPlayer = currentPlayer;

			return this;
		}
	}
}
