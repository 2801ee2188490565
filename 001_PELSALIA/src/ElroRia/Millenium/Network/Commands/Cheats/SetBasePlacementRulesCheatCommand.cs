/*
 * Sends the server a single distance rule built from the cheat configuration. The rule holds the
 * player base wod id and a range that starts at minSpacing and ends at the last distance the
 * sliders cover.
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
	public class SetBasePlacementRulesCheatCommand : ClientServerCommand<SetBasePlacementRulesCheatRequest, SetBasePlacementRulesCheatResponse>
	{
		public SetBasePlacementRulesCheatCommand(BasePlacementCheatScriptableObject basePlacementObj) : base((int)GameCommands.SetBasePlacementRulesCheat)
		{
			List<BasePlacementDistanceRuleCheat> distRuleList = new List<BasePlacementDistanceRuleCheat>();

			int minVal = basePlacementObj.minSpacing;
			// The range ends at minSpacing + count - 1, which is the distance of the last slider.
			// For example, minSpacing 5 with three sliders gives a range of 5 to 7, matching the
			// distances SetBasePlacementParametersCheatCommand sends. With no sliders, the maximum
			// comes out one below the minimum.
			int maxVal = minVal + basePlacementObj.SliderList.Count - 1;

			BasePlacementDistanceRuleCheat distRule = new BasePlacementDistanceRuleCheat
			{
				ObjectWodId = basePlacementObj.PlayerBaseWodID,
				DistanceMin = minVal,
				DistanceMax = maxVal
			};

			distRuleList.Add(distRule);
			Request.DistanceRules = distRuleList;
		}

		
		public override void ProcessResponse(SetBasePlacementRulesCheatResponse response)
		{
			// technically empty message so nothing more to do
		}

	
		public override void ProcessMockResponse() {}

	}
}
