/*
 * Sends the slider ratios from the cheat configuration to the server as base placement parameters.
 * Each slider becomes one parameter: its distance is minSpacing plus its index, and its
 * probability is the slider ratio. Slider order therefore sets the distances; with minSpacing 5
 * and three sliders, the distances are 5, 6 and 7. These are the same values
 * SetBasePlacementRulesCheatCommand uses for its range.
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
	public class SetBasePlacementParametersCheatCommand  : ClientServerCommand<SetBasePlacementParametersCheatRequest, SetBasePlacementParametersCheatResponse>
	{
		public SetBasePlacementParametersCheatCommand(BasePlacementCheatScriptableObject _basePlacementObj) : base((int)GameCommands.SetBasePlacementParametersCheat)
		{
			List<BasePlacementParameterCheat> paramList = new List<BasePlacementParameterCheat>();

			for (int i=0; i<_basePlacementObj.SliderList.Count; i++)
			{
				BasePlacementParameterCheat param = new BasePlacementParameterCheat
				{
					Distance = _basePlacementObj.minSpacing + i,
					Probability = _basePlacementObj.SliderList[i].Ratio
				};
				paramList.Add(param);
			}

			Request.Parameters = paramList;
		}


		public override void ProcessResponse(SetBasePlacementParametersCheatResponse response)
		{
			// technically empty message so nothing more to do
		}

		
		public override void ProcessMockResponse() {}

	}
}
