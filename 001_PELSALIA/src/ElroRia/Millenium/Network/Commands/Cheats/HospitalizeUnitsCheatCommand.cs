/*
 * Asks the server to move the given units into the hospital of the current account's base, then
 * passes the server's hospitalized unit list on to listeners. The base id is read from
 * AccountSystem when the command is built. The player profile is kept so that the response event
 * can carry the profile's hospital task along with the new list.
 */
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf.Military;
using Com.Elroria.Millennium.Protobuf.Commons;

using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Cheats
{
	public class HospitalizeUnitsCheatCommand : ClientServerCommand<HospitalizeUnitsCheatRequest, HospitalizeUnitsCheatResponse>
	{
		public readonly PlayerData PlayerProfile;

		public HospitalizeUnitsCheatCommand(PlayerData playerProfile, List<Quantity> units) : base((int)GameCommands.HospitalizeUnitsCheat)
		{
			PlayerProfile = playerProfile;
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
			Request.Units = units;
		}

		
		public override void ProcessResponse(HospitalizeUnitsCheatResponse response)
		{
			EventsManager.SendEvent(new ServerHospitalizedUnitsUpdatedEvent().Set(response.HospitalizedUnitsList, PlayerProfile.HospitalTask));
		}

		
		public override void ProcessMockResponse() {}
	}
}
