/*
 * Fetches the server's base placement parameters and loads them into the cheat configuration
 * object as sliders. The slider list is emptied first, then refilled with one unlocked slider per
 * parameter, in the server's order, each holding that parameter's probability as a float.
 * Parameter distances are not stored. A slider's position stands for its distance, which matches
 * how SetBasePlacementParametersCheatCommand rebuilds distances as minSpacing plus the slider
 * index.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using PELSALIA.Millennium;
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Cheats
{
	public class GetBasePlacementParametersCheatCommand : ClientServerCommand<GetBasePlacementParametersCheatRequest, GetBasePlacementParametersCheatResponse>
	{
		private BasePlacementCheatScriptableObject _configObj;

		public GetBasePlacementParametersCheatCommand(BasePlacementCheatScriptableObject configObj) : base((int)GameCommands.GetBasePlacementParametersCheat)
		{
			_configObj = configObj;
		}

		
		public override void ProcessResponse(GetBasePlacementParametersCheatResponse response)
		{
			if (response.Error != null)
			{
				throw new CommandException(response.Error, MessageId);
			}
			List<BasePlacementParameterCheat> paramList = response.Parameters;
			_configObj.SliderList.RemoveRange(0, _configObj.SliderList.Count);
			for (int i=0; i<paramList.Count; i++)
			{
				_configObj.SliderList.Add(new RatioSlider{ Locked = false, Ratio=(float)paramList[i].Probability});
			}
		}

		
		public override void ProcessMockResponse() {}
	}
}
