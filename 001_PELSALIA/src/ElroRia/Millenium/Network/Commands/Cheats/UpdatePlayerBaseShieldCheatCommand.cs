/*
 * Sets a base's shield to last a given number of seconds, then tells listeners both the new time
 * until expiry and the shield duration. Both events use the value that was sent. Leaving out the
 * argument means zero seconds.
 */
using Com.Elroria.Millennium.Protobuf.Base;

using ElroRia.Millenium.Network.Utils;
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Cheats
{
	public class UpdatePlayerBaseShieldCheatCommand : ClientServerCommand<UpdatePlayerBaseShieldCheatRequest, UpdatePlayerBaseShieldCheatResponse>
	{
		private int _timeInSecondsShielded;

        public UpdatePlayerBaseShieldCheatCommand(long baseId, int timeInSecondsShielded = 0) : base((int)GameCommands.UpdatePlayerBaseShieldCheat)
		{
			Request.BaseId = baseId;
			// The chained assignment stores the clamped value in the field as well, so the events
			// match what the server received. For example, -30 becomes 0 and 3600 stays 3600.
			Request.TimeInSecondsShielded = _timeInSecondsShielded = Math.Max(timeInSecondsShielded, 0);
		}

		public override void ProcessResponse(UpdatePlayerBaseShieldCheatResponse response)
		{
			if (response.Error == null)
			{
				EventsManager.SendEvent(new ServerUpdatedShieldExpirationTimeEvent().SetSecondsUntilExpired(_timeInSecondsShielded));
                EventsManager.SendEvent(new ServerUpdatedShieldDurationEvent(_timeInSecondsShielded));
            }
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse()
		{
		}
	}
}
