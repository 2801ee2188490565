/*
 * Reads the server's base placement distance rules into the cheat configuration object. Only the
 * first rule is used: its minimum distance becomes minSpacing and its object wod id becomes
 * PlayerBaseWodID, so the response must hold at least one rule. Its DistanceMax is not read,
 * because SetBasePlacementRulesCheatCommand derives that value from the slider count.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Cheats
{
	public class GetBasePlacementRulesCheatCommand : ClientServerCommand<GetBasePlacementRulesCheatRequest, GetBasePlacementRulesCheatResponse>
	{
		private BasePlacementCheatScriptableObject _configObj;

		public GetBasePlacementRulesCheatCommand(BasePlacementCheatScriptableObject configObj) : base((int)GameCommands.GetBasePlacementRulesCheat)
		{
			_configObj = configObj;
		}

		public override void ProcessResponse(GetBasePlacementRulesCheatResponse response)
		{
			List<BasePlacementDistanceRuleCheat> distRuleList = response.DistanceRules;
			BasePlacementDistanceRuleCheat distRule1 = distRuleList[0];

			_configObj.minSpacing = distRule1.DistanceMin;
			_configObj.PlayerBaseWodID = distRule1.ObjectWodId;
		}

		
		public override void ProcessMockResponse() {}
	}
}
